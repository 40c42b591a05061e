/*
 * Drifts a Rigidbody with Perlin-noise forces around its starting local position and turns it to
 * face the drift. It runs a timed lifecycle and plays its sound at most once.
 */
using UnityEngine;

public class FlyBehav : MonoBehaviour
{
	private Vector3 displacement = new Vector3(50, 20, 50);

	private float desplVel = 5;

	private Vector3 pos0;

	private float iniRndX;

	private float iniRndY;

	private float iniRndZ;

	private bool audioOn;

	private int audioSourceMax = 4;

	private int audioSourceCurr = 0;

	private float temp;

	private float vida;

	public void Start()
	{
		// Nested ranges give each axis an integer noise offset below 500, skewed toward higher
		// values.
		iniRndX = Random.Range(Random.Range(0, 200), 500);
		iniRndY = Random.Range(Random.Range(0, 200), 500);
		iniRndZ = Random.Range(Random.Range(0, 200), 500);
		desplVel *= Random.Range(0.5f, 2f);
		temp = Time.time + 0.2f;
		vida = Time.time + 0.1f;
		pos0 = transform.localPosition;
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, Random.Range(1, 360), transform.localEulerAngles.z);
	}

	public void Update()
	{
		// vida is the start time plus 0.1 s; 3.5 s later the fly rises at 20 units/s, and at 7 s
		// it is destroyed.
		if (vida > 0)
		{
			if (Time.time - vida > 7)
			{
				vida = 0;
				Destroy(gameObject);
			}
			if (Time.time - vida > 3.5f)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y + 20 * Time.deltaTime, transform.position.z);
			}
		}
		// About 3.4 s after Start the fly leaves its parent, once, since temp is zeroed.
		if (temp > 0 && Time.time - temp > 3.2f)
		{
			temp = 0;
			transform.parent = null;
		}
		// About a 1% chance per frame; both branches set audioOn, so this is decided once per fly.
		if (!audioOn && Random.value < 0.01f)
		{
			if (CheckAudioSourcesMax())
			{
				GetComponent<AudioSource>().Play();
				audioOn = true;
			}
			else
			{
				GetComponent<AudioSource>().enabled = false;
				audioOn = true;
			}
		}
	}

	public void FixedUpdate()
	{
		UpdateDespl();
	}

	public void UpdateDespl()
	{
		// Subtracting 0.46525 from the 0..1 noise sample lets each force component go negative.
		float x = (Mathf.PerlinNoise(Time.time * desplVel + iniRndX, iniRndX) - 0.46525f) * displacement.x;
		float y = (Mathf.PerlinNoise(iniRndY, iniRndY + Time.time * desplVel) - 0.46525f) * displacement.y;
		float z = (Mathf.PerlinNoise(iniRndZ, iniRndZ + Time.time * desplVel) - 0.46525f) * displacement.z;
		Vector3 drift = new Vector3(x, y, z);
		Quaternion facing = Quaternion.LookRotation(drift, Vector3.up);
		facing.eulerAngles = new Vector3(270, facing.eulerAngles.y, facing.eulerAngles.z);
		facing.eulerAngles = new Vector3(facing.eulerAngles.x, facing.eulerAngles.y, 0);
		facing.eulerAngles = new Vector3(facing.eulerAngles.x, facing.eulerAngles.y + 90, facing.eulerAngles.z);
		GetComponent<Rigidbody>().AddForce(drift);
		transform.rotation = Quaternion.Lerp(transform.rotation, facing, 0.99f);
		// Beyond the displacement vector's length (about 73.5 units) from pos0, a force of twice
		// the offset pulls back.
		if ((transform.localPosition - pos0).sqrMagnitude > displacement.sqrMagnitude)
		{
			GetComponent<Rigidbody>().AddForce((pos0 - transform.localPosition) * 2f);
		}
	}

	public bool CheckAudioSourcesMax()
	{
		int highest = 0;
		// Each call increments the counter on every fly, this one included, so the check fails
		// once any live fly has counted more than 4.
		FlyBehav[] flies = (FlyBehav[])FindObjectsOfType(typeof(FlyBehav));
		foreach (FlyBehav fly in flies)
		{
			highest = Mathf.Max(fly.IncreaseAudioSourcesCurr(), highest);
		}
		return highest <= audioSourceMax;
	}

	public int IncreaseAudioSourcesCurr()
	{
		audioSourceCurr++;
		return audioSourceCurr;
	}
}
