// Stands in for the ad network (not rebuilt): a full-screen ad is one line on the console.
using System;

public static class Anuncio {
	public static void MuestraCompleto() {
		Console.WriteLine("Ad: full screen");
	}
}
