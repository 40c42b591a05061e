/*
 * Shows a splat that plays its explosion sound, grows, then drifts left while shrinking until it
 * is destroyed.
 */
using UnityEngine;

public class animamancha : MonoBehaviour
{
	public Texture manchaimg;

	public AudioClip explodeSound;

	private Texture blankTexture;

	private float counter;

	private float frameRate = 32f;

	private float scale;

	private float factor = 2.5f;

	public void Start()
	{
		GetComponent<Renderer>().material.mainTexture = manchaimg;
		GetComponent<AudioSource>().PlayOneShot(explodeSound);
		scale = 1f;
		factor = Random.Range(2.3f, 3f);
		transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
	}

	public void Update()
	{
		// Grows at 4 per second to a random target of 2.3 to 3; once counter starts, growth never
		// resumes.
		if (scale < factor && counter == 0f)
		{
			transform.localScale = new Vector3(scale, scale, transform.localScale.z);
			scale += 4f * Time.deltaTime;
		}
		else
		{
			counter += 1f * Time.deltaTime * frameRate;
		}
		transform.position = new Vector3(transform.position.x - 0.15f * Time.deltaTime, transform.position.y, transform.position.z);
		// counter gains 32 per second, so shrinking begins one second after growth and the
		// three-second cap ends it first: from 2.5, scale is still 0.8.
		if (counter > frameRate * 1f)
		{
			transform.position = new Vector3(transform.position.x - 2.5f * Time.deltaTime, transform.position.y, transform.position.z);
			scale -= 0.85f * Time.deltaTime;
			transform.localScale = new Vector3(scale, scale, transform.localScale.z);
			if (scale < 0.2f)
			{
				Destroy(gameObject);
			}
		}
		if (counter > frameRate * 3f)
		{
			Destroy(gameObject);
		}
	}
}
