/*
 * Shows or hides its own game object as the caller asks.
 */
using UnityEngine;

public class CPanel : MonoBehaviour {

	public void Muestra(bool ver){
		gameObject.SetActive(ver);
	}
}
