using UnityEngine;

/// <summary>
//This script is for the Black Fade, it takes a black texture and reveals it once the scene has loaded
/// </summary>
public class FadeOut : MonoBehaviour {

	public Texture2D fadeTexture; //Material fade will use
	public float fadeSpeed = 0.2f; //speed of fade in/out

	private float alpha = 0; //fade alpha, 1 is opaque, 0 is transparent (full viewing camera);
	private bool fading;

	private int drawDepth = -1000; //order of drawing; low numbers on top
	public int fadeDir = -1; //1 for fading in -1 for fading out

	void OnGUI () 
	{ 			
			if(!fading) return;

		//alpha = sets the transparency level of GUI, and after fading brings alpha towards destination at rate defined bu fadeSpeed
			alpha -= fadeDir * fadeSpeed *Time.deltaTime; 
			alpha = Mathf.Clamp01(alpha); 

			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha); //Set color of GUI to new alpha level
			GUI.depth = drawDepth; //make black texture render on top (drawn last)
			//make black texture on screen
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height),fadeTexture); //draw texture to fit entire screen
	}

	public void Fade()
	{
		// Alpha starts at 0, so nothing is drawn until this is called.
		fading = true;
	}
}
