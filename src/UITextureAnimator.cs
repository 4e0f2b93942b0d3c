/*
 * Plays the textures as a flipbook at speed frames per second, then waits delay seconds before
 * playing again.
 */
using UnityEngine;

public class UITextureAnimator : MonoBehaviour
{
	public Texture2D[] textures;
	public float delay;
	public float speed;
	private float frame;
	private float lastFinish;
	private UITexture tex;
	
	void Start()
	{
		tex = GetComponent<UITexture>();
	}
	
	void Update()
	{
		if ( Time.timeSinceLevelLoad > lastFinish + delay )
		{
			// frame is fractional and the cast picks the texture. For example, speed 10 at 60 fps
			// advances one texture about every six updates.
			tex.mainTexture = textures[( int ) frame];
			frame += Time.deltaTime * speed;
			if ( frame >= textures.Length )
			{
				frame = 0;
				lastFinish = Time.timeSinceLevelLoad;
			}
		}
	}
}
