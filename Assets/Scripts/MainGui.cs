using UnityEngine;

/// <summary>
/// On "GooglePlay": the spider leaderboard.
/// </summary>
public class MainGui : MonoBehaviour {

	public void MuestraPuntos(){
		Social.ShowLeaderboardUI();
	}

	public void SubePuntosSpider(int puntos){
		Social.ReportScore(puntos, Settings.LeaderSpider, (bool hecho) => {
			Debug.Log("SubePuntosSpider " + puntos + ": " + hecho);
		});
	}
}
