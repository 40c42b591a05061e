/*
 * Ping-pongs the wings' local z scale between -0.5 and 1, sweeping one way freq times per second.
 */
using UnityEngine;

public class FlyWings : MonoBehaviour
{
	public Transform wings;

	public float freq = 12;

	private float upSize = 1;

	private float downSize = -0.5f;

	public void Update()
	{
		float span = upSize - downSize;
		float zScale = Mathf.PingPong(Time.time * freq, 1f) * span + downSize;
		wings.localScale = new Vector3(wings.localScale.x, wings.localScale.y, zScale);
	}
}
