/*
 * Checks edge rules of scoring: a dying spider tapped again scores only once, a single kill on a
 * swipe line gives no combo coin, and a final score equal to the stored record leaves the record
 * unchanged.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, beyond what the job tests already hold.
/// </summary>
public class Reglas : Partida {

	[Fact]
	public void SegundoToqueAUnaAraniaQueMuereCuentaUnaVez(){
		E("press Restart");
		TocaUno(m.Spd1);
		E("tap 0 0");
		Assert.Equal("2", m.Puntos.text);
		E("wait 2.5");
		TocaUno(m.SpdGordo);
		E("tap 0 0");
		Assert.Equal("4", m.Puntos.text);
	}

	[Fact]
	public void UnaSolaMuerteEnLaLineaNoEsCombo(){
		E("press Restart");
		Pon(m.Spd1);
		E("swipe 0 0 -12 0", "wait 1.5");
		Assert.Equal("2", m.Puntos.text);
		Assert.False(GameObject.Find("MonedaComb(Clone)"));
	}

	[Fact]
	public void ElRecordSoloCambiaSiSeSupera(){
		// The stored record equals the 2 points this game will end with.
		PlayerPrefs.SetInt("Record", 2);
		E("press Restart");
		TocaUno(m.Spd1);
		for(int i=0;i<3;i++){
			TocaUno(m.Hombre);
		}
		Assert.Equal(new[] { "Points: 2", "" }, new[] { m.PointsTxt.text, m.RecordTxt.text });
		Assert.Equal(2, PlayerPrefs.GetInt("Record"));
	}
}
