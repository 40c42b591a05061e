/*
 * Draws a stroke with a LineRenderer from the first point the pointer hits to its latest point,
 * while the button is held. Each press starts a 0.7-second window. When that window ends, the
 * GameManager's manager gets FinLinea and the line is cleared. Dibujando tells other code whether
 * a stroke is under way.
 */
using UnityEngine;

public class dibujalineas : MonoBehaviour {

	public Material lineMat;
	private Vector3 Ini;
	private Vector3 Fin;
	private bool Pulsado;
	/// <summary>
	/// This field is static, so it is shared across instances. It is true from the press until
	/// release or timeout.
	/// </summary>
	public static bool Dibujando;
	private float tempo;
	private int vertices;

	void Start () {

		Ini = Vector3.zero;
		Fin = Vector3.zero;
		Dibujando = false;
		vertices = 0;
		GetComponent<LineRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Release clears the stroke but leaves tempo set, so FinLinea is still sent when the 0.7 s
		// window runs out.
		if(Input.GetMouseButtonUp(0))
		{
			Pulsado = false;
			Ini = Vector3.zero;
			Fin = Vector3.zero;
			Dibujando = false;
			GetComponent<LineRenderer>().enabled = false;
			vertices = 0;
		}

		if(Input.GetMouseButtonDown(0))
		{
			if(!Pulsado) {
					GetComponent<LineRenderer>().SetVertexCount(2);
					GetComponent<LineRenderer>().enabled = true;
			}
			Pulsado = true;
			Dibujando = true;
			tempo = Time.time;
		}

		// A tempo of 0 means no window is running.
		if(tempo>0f)
		{
			if(Time.time - tempo > 0.7f)
			{
			   		GameObject.Find("GameManager").GetComponent("manager").SendMessage("FinLinea");


					tempo = 0f;
					Pulsado = false;
					Ini = Vector3.zero;
					Fin = Vector3.zero;
					Dibujando = false;
					GetComponent<LineRenderer>().enabled = false;
					GetComponent<LineRenderer>().SetVertexCount(0);
					vertices = 0;
			}
		}

		if(Pulsado) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			bool colision = Physics.Raycast(ray,out hit,50f);
			// Hits on an object named "pepe" add no points.
			if(colision && hit.transform && hit.transform.name!="pepe")
			{
				// A zero Ini marks that no start point is set yet. All points are lifted to y = 1.
				if(Ini==Vector3.zero) {
						Ini = hit.point;
						Ini.y = 1f;
				}

				// A new point needs to be more than 0.5 units from the last one. For example, a
				// first hit at (3,0,2) is 3.6 from the zero Fin, so vertices becomes 1 and the
				// line holds two points, Ini and Fin.
				if( Vector3.Distance(hit.point,Fin) > 0.5f) {
						Fin = hit.point;
						Fin.y = 1f;

						

						vertices++;
						GetComponent<LineRenderer>().SetVertexCount(vertices+1);


						GetComponent<LineRenderer>().SetPosition(0,Ini);
						GetComponent<LineRenderer>().SetPosition(vertices,Fin);

				}

			}
		}
			
	}
}
