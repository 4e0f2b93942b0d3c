/*
 * Applies the texture stored in SkinSave to the main texture of each listed renderer's shared
 * material, and leaves the default when none was stored.
 */
using UnityEngine;

public class SkinLoader : MonoBehaviour {

	public static SkinLoader Instance;

	public Renderer [] ChangeSkinTrain;

	void Awake(){
		Instance = this;
	}

	public void LoadSkin(){
		
		for (int i = 0; i < ChangeSkinTrain.Length; i++) {

			if(SkinSave.GetSkin () != null){

				ChangeSkinTrain[i].sharedMaterial.SetTexture ("_MainTex", SkinSave.GetSkin ());
				CDebug.Log ("Прогрузили скин");

			}else{

				CDebug.Log ("Зашли не из меню, поэтому статичный класс пустой. Загружен скин по умолчанию.");
			}
		}

	}

}
