using UnityEngine;

/// <summary>
/// On "publicidadadmob": shows the full-screen ad.
/// </summary>
public class Menu : MonoBehaviour {

	public void MuestraCompleto(){
		Anuncio.MuestraCompleto();
	}
}
