/*
 * Launches a pickup upward that homes on the player and, above height 9, beeps and awards one
 * point to the GameManager.
 */
using UnityEngine;

public class experience : MonoBehaviour
{
	private GameObject target;

	public AudioClip Beep;

	private bool Muerto;

	public void Start()
	{
		Muerto = false;
		target = GameObject.Find("player");
		GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-20, 20), 30, Random.Range(-20, 20));
	}

	public void Update()
	{
		if (target != null)
		{
			Vector3 direction = target.transform.position - transform.position;
			direction = direction.normalized;
			GetComponent<Rigidbody>().AddForce(direction * 5000f * Time.deltaTime);
		}
		// Muerto makes the point and sound happen once while the object waits out its two-second
		// destroy delay.
		if (transform.position.y > 9 && !Muerto)
		{
			Muerto = true;
			Destroy(gameObject, 2f);
			GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.2f);
			GetComponent<AudioSource>().PlayOneShot(Beep);
			GameObject.Find("GameManager").GetComponent("manager").SendMessage("RecibePuntos", 1);
		}
	}
}
