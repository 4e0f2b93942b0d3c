/*
 * Keeps one skin texture in static state so it outlives scene loads; GetSkin returns null until
 * SetSkin runs.
 */
using UnityEngine;

public class SkinSave {

	static Texture skinTemp;

	public static void SetSkin (Texture inputSkin){

		skinTemp = inputSkin;

	}

	public static Texture GetSkin(){
		return skinTemp;
	}
}
