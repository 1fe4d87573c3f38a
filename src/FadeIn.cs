using UnityEngine;

/// <summary>
//This script is for the fade in, it takes a white texture and reveals it once the scene has loaded
/// </summary>
public class FadeIn : MonoBehaviour {

	public Texture2D fadeTexture; //Material fade will use
	public float fadeSpeed = 0.2f; //speed of fade in/out

	private bool fading;

	private int drawDepth = -1000; //order of drawing; low numbers on top
	private float alpha = 1.0f; //fade alpha, 1 is opaque, 0 is transparent (full viewing camera);
	public int fadeDir = 1; //1 for fading in -1 for fading out

	public bool fadeOnStart = true;

	void Start () 
	{
		if(fadeOnStart)
		{
			alpha = 1 ;
		}
		else
		{
			alpha = 0;
		}

		fading = fadeOnStart;
	}
	
	void OnGUI () 
	{ 
			//alpha = sets the transparency level of GUI, and after fading brings alpha towards destination at rate defined bu fadeSpeed		
			if(!fading) return;

			// With fadeDir 1 the alpha falls toward transparent; at the default speed 0.2 a full
			// fade takes about 5 seconds.
			alpha -= fadeDir * fadeSpeed *Time.deltaTime; 
			// Clamping holds alpha at the end value, but drawing continues every GUI pass while
			// fading stays true.
			alpha = Mathf.Clamp01(alpha); 

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha); //Set color of GUI to new alpha level
			// GUI depth is set so the overlay draws above other OnGUI content that uses a higher
			// depth.
			GUI.depth = drawDepth; //make black texture render on top (drawn last)
			//make black texture on screen
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height),fadeTexture); //draw texture to fit entire screen
	}

	public void Fade()
	{
		fading = true;
	}

}
