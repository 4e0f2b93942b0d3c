/*
 * Cycles the texture on the selected train's shared material through a window of four skins and
 * saves the result. ChangeSkin steps forward and ChangeSkinPrev steps back, each wrapping within N
 * - 4 to N - 1. Both then pass the material's texture to SkinSave.SetSkin and update the colour
 * swatch through SetColor. Start resets both indices and sets startMenu, so the first ChangeSkin
 * call applies skin 0 without advancing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSkinTrain : MonoBehaviour
{
	
	public static ChangeSkinTrain Instance;

	public static int selectedSkin;
	public static int selectedTrain;
	
	public static int N;
	
	[Header("Materials Trains")]
	public Renderer[] MainVagon = new Renderer[4];
	
	[Header("Textures for Trains")]
	public Texture[] mVagonTexture = new Texture[12];
	
	public Image CurColor;
	public Color32[] AllColors;
	
	public static bool startMenu;

	void Start ()
	{
		Instance = this;
		selectedSkin = 0;
		selectedTrain = 0;
		N = 4;

        startMenu = true;
	}

	public void ChangeSkin()
	{
        // On the first call after Start, the flag is cleared instead of incrementing, so the
        // current skin is applied as is.
        if (!startMenu)
        {
            selectedSkin++;
        }
        else
        {
            startMenu = false;
        }
		
		// With N = 4 the window is 0..3. Stepping from 3 to 4 fails this test and wraps to N - 4 =
		// 0.
		if(selectedSkin < N && selectedSkin >= N - 4)
		{
			// Because sharedMaterial is the material asset itself, every renderer that shares it
			// shows the new texture.
			MainVagon[selectedTrain].sharedMaterial.SetTexture("_MainTex", mVagonTexture[selectedSkin]);
			SkinSave.SetSkin(MainVagon[selectedTrain].sharedMaterial.GetTexture("_MainTex"));
			SetColor(selectedSkin);
			
		}
		else
		{
			selectedSkin = N - 4;
			MainVagon[selectedTrain].sharedMaterial.SetTexture("_MainTex", mVagonTexture[selectedSkin]);
			SkinSave.SetSkin(MainVagon[selectedTrain].sharedMaterial.GetTexture("_MainTex"));
			SetColor(selectedSkin);
		}
	}
	
	public void ChangeSkinPrev()
	{	
		selectedSkin--;
		
		// Stepping back from 0 gives -1, which is below N - 4, so the index wraps to N - 1 = 3.
		if(selectedSkin >= N - 4)
		{
			MainVagon[selectedTrain].sharedMaterial.SetTexture("_MainTex", mVagonTexture[selectedSkin]);
			SkinSave.SetSkin(MainVagon[selectedTrain].sharedMaterial.GetTexture("_MainTex"));
			SetColor(selectedSkin);
		}
		else
		{
			selectedSkin = N - 1;
			MainVagon[selectedTrain].sharedMaterial.SetTexture("_MainTex", mVagonTexture[selectedSkin]);
			SkinSave.SetSkin(MainVagon[selectedTrain].sharedMaterial.GetTexture("_MainTex"));
			SetColor(selectedSkin);
		}
		
	}

	public void SetColor(int i)
	{
		// AllColors is indexed by skin number, so it needs an entry for every skin index that can
		// be reached.
		CurColor.color = AllColors[i];
	}
}
