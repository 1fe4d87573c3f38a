using UnityEngine;

public class TextureScript : MonoBehaviour {

	public Vector2 TextScrollRate = new Vector2(1,1);
	
	// Use this for initialization
	void Start () {
		// Divided once, so a rate of 1 scrolls 0.02 UV per second.
		TextScrollRate/=50;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// V scrolls opposite to the sign of its rate.
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(Time.time*TextScrollRate.x, -Time.time*TextScrollRate.y));
	}
}
