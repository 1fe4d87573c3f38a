using UnityEngine;

//=======================================================
/// <summary>
//  Script for changing the background as well as moving with the Camera at a parallaxed speed
/// </summary>
//=======================================================
public class FPlane : MonoBehaviour
{
	//"Constants"
	public float MinBlend = 0.0f;
	public float MaxBlend = 1.0f;

	//Public Customization
	public bool flashes;
	private bool flashing;

	public bool Blend = true; 
	public float flashSpeed = 1;
	public float flashFade;
	public float flashLength = 5;
	private float flashCount;
	private float flashCurrent;
	public float minFlashBlend = 0.2f;
	public float maxFlashBlend = 0.6f;
	private float flashDelay;
	public float delay = 1.0f;

	public bool switchMaterials;
	private float speed;
	float lerp;
	private bool increasing = true;

	public bool PlayMovie;
	public MovieTexture MovieSource;

	public bool UpdateZ;
	private float zDistance;
	private bool GotDistance;
	public float startDelay;
	private float startDelayCount;

	//How much to move the plane with respect to the camera
	//also the direction of movement
	public Vector2 ParallaxSpeed = new Vector2(1.0f, 1.0f);
	public Vector3 Direction = new Vector3(1, 2, 3);
	public float Duration = 2.0f;

	// Use this for initialization
	void Start() 
	{
		lerp = MinBlend;
		MoveByCamera();

		UpdateMaterials();
		// Sets the flash blend to its resting minimum before any flash runs.
		renderer.material.SetFloat("_Blend2", minFlashBlend);

		if(PlayMovie)
		{
			renderer.material.mainTexture = MovieSource;
			MovieSource.Play();
		}

		// The offset from the camera in z is taken once at start and reused by UpdateZDistance.
		zDistance = GameObject.Find("Camera").transform.position.z - transform.position.z;
	}
	
	// Update is called once per frame
	void Update () 
	{
		startDelayCount += Time.deltaTime;

		// Nothing moves, blends or flashes until startDelay seconds have passed.
		if(startDelayCount < startDelay)
			return;

		MoveByCamera();
		UpdateMaterials();
		UpdateZDistance();
		UpdateFlash();

	}

	//Flash after a delay
	public void Flash(float _delay)
	{
		flashDelay = _delay;
		flashing = true;
	}

	private void UpdateFlash()
	{
		if(!flashes)
			return;

		// Returns when idle; flashCount is nonzero during a fade-out, so the fade finishes after
		// flashing is cleared.
		if(!flashing && flashCount == 0)
			return;

		//Do a delay first
		if(flashDelay > 0)
		{
			flashDelay -=Time.deltaTime;
			return;
		}

		flashCount += Time.deltaTime;

		// The flash ramps up to maxFlashBlend, holds until flashLength seconds from its start,
		// fades by flashFade, then resets.
		if(flashCurrent < maxFlashBlend && flashing)
		{
			flashCurrent += flashSpeed * Time.deltaTime;
		}
		else if(flashCount < flashLength)
		{
			flashCurrent = maxFlashBlend;
		}
		else if(flashCurrent > minFlashBlend)
		{
			flashing = false;
			flashCurrent -= flashFade * Time.deltaTime;
		}
		else
		{
			flashCount = 0;
			flashCurrent = minFlashBlend;
		}

		renderer.material.SetFloat("_Blend2", flashCurrent);
	}

	//This test will keep the back plane z depth constant, so to 
	//make the planes go on forever, the player and camera will have to
	//be moved with checkpoints
	void UpdateZDistance()
	{
		if(!UpdateZ)
			return;

		transform.position = new Vector3(transform.position.x, transform.position.y, GameObject.Find("Camera").transform.position.z - zDistance);
	}

	void UpdateMaterials()
	{
		if(!switchMaterials)
			return;

		UpdateBlend();
	}

	void UpdateBlend()
	{
		if(!Blend)
			return;

		 // One full sweep from MinBlend to MaxBlend takes Duration seconds, e.g. 2 seconds at the
		 // defaults.
		 speed = Time.deltaTime * 1 / Duration;

		if(increasing)
		{
			lerp += speed;
		}
		else 
		{
			lerp -= speed;
		}

		if(lerp > MaxBlend || lerp < MinBlend)
			increasing = !increasing;

		renderer.material.SetFloat("_Blend", lerp);
	}

	void MoveByCamera()
	{
		
		//Get the dist and directions
		float x;
		float y;
		float z;
		Vector2 transform2D;
		Vector2 camera2D;
		Vector2 distance;

		transform2D = new Vector2(transform.position.x, transform.position.y);
		// Overwritten below by the player position.
		camera2D = new Vector2(Camera.main.transform.position.x * (ParallaxSpeed.x), Camera.main.transform.position.y * (ParallaxSpeed.y));

		//try to track the player to make the offset be accurately centered
		camera2D = new Vector2(GameObject.Find("Player").transform.position.x * (ParallaxSpeed.x), GameObject.Find("Player").transform.position.y * (ParallaxSpeed.y));

		// Offset between the scaled player position and the plane; each frame the plane moves by a
		// share of it set by Direction.
		distance = camera2D - transform2D;

		//We are moving the direction of the object based on the offset * the direction
		//if the value = 1 - camera x
		//if the value = 2 - camera y
		//3 for z
		if((int)Mathf.Abs(Direction.x) == 1) x = distance.x * Direction.x;
		else if((int)Mathf.Abs(Direction.x) == 2) x = distance.y * (Direction.x / 2);
		else x = 0;

		if((int)Mathf.Abs(Direction.y) == 1) y = distance.x * Direction.y;
		else if((int)Mathf.Abs(Direction.y) == 2) y = distance.y * Direction.y / 2;
		else y = 0;

		if((int)Mathf.Abs(Direction.z) == 1) z = distance.x * Direction.z;
		else if((int)Mathf.Abs(Direction.z) == 2) z = distance.y * Direction.z / 2;
		else z = 0;


		//Translate to preserve z
		transform.Translate(x, y, z);

	}
}
