/*
 * Controls the music: after initialDelay it plays the MusicStart child, and once that has stopped
 * it keeps the Music child's volume tied to the player's distance from the Bubble marked
 * FinalPlanet, louder when closer. TriggerLoop starts Music and Fade lowers the volume floor over
 * time. Start records the starting distance that every later volume is measured against, so it
 * must run first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip music;

	public float minRelMusicVol = 0.07f;
	public float topMusicVol = 0.35f;
	private float musicVol ;
	
	public float extraDistance = 5;
	private Vector3 finalPlanetPos;
	private float finalPlanetScale;
	private float startingDistance;
	
	private bool fading;
	
	public float fadeSpeed = 0.03f;
	public float initialDelay = 0.6f;
	
	private float timeCount;

	private bool playing;
	private bool playingLoop;
	
	
	// Use this for initialization
	void Start () {
		
		GetMusicStartingPoint();
	}
	
	void GetMusicStartingPoint() {
	
		Player P = (Player) FindObjectOfType(typeof (Player));
		
		foreach(Object o in FindObjectsOfType(typeof (Bubble))) {
			
			Bubble b = (Bubble) o;
			
			// Only Bubbles marked FinalPlanet count; if several are marked, the last one found
			// wins.
			if(!b.FinalPlanet)
				continue;
			
			finalPlanetPos = b.transform.position;
			// Distance to the surface plus extraDistance, so at the start the relative distance is
			// slightly above zero instead of exactly zero.
			startingDistance = extraDistance + (finalPlanetPos - P.transform.position).magnitude - b.transform.localScale.x/2;

			finalPlanetScale = b.transform.localScale.x;
			
		}
		
		UpdateMusicVolume();
	}
	
	
	void UpdateMusicVolume() {
		
		Player P = (Player) FindObjectOfType(typeof (Player));

		float distance = (finalPlanetPos - P.transform.position).magnitude - (finalPlanetScale/2);
		
		// Example: startingDistance 50 and distance 25 give 0.5, eased to 0.03125, so musicVol ≈
		// 0.099 and the volume ≈ 0.035.
		float relativeDistance = 1-(distance / startingDistance);
		

		// Clamping keeps positions farther than the start at the floor and positions inside the
		// surface at full volume.
		if(relativeDistance > 1)
			relativeDistance = 1;
		if(relativeDistance < 0)
			relativeDistance = 0;
		relativeDistance = PhysicsHelper.ExponentialIn(relativeDistance);
		// Maps the eased value into minRelMusicVol..1, so the music never drops below the floor
		// while it is positive.
		musicVol = relativeDistance*(1-minRelMusicVol) + minRelMusicVol;
		
		// topMusicVol is max volume
		// musicVol is fraction
		
		transform.Find("Music").audio.volume = musicVol*topMusicVol;
		
	}
	
	
	public void TriggerLoop() {
		
		// A playing loop isn't restarted, and its volume is set immediately rather than waiting
		// for Update.
		if(!transform.Find("Music").audio.isPlaying) {
			transform.Find("Music").audio.Play();
			playingLoop = true;
			UpdateMusicVolume();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Volume tracking and fading run only after MusicStart has stopped.
		if(playing) {
			if(!transform.Find("MusicStart").audio.isPlaying) {
				UpdateMusicVolume();
				UpdateFade();
			}
			
		} else {
			
			timeCount += Time.deltaTime;
			// MusicStart is played once, after initialDelay seconds.
			if(timeCount > initialDelay && !transform.Find("MusicStart").audio.isPlaying) {
				transform.Find("MusicStart").audio.Play();
				playing = true;
				UpdateMusicVolume();
			}
			
		}
	}
	
	
	public void Fade() {
		fading = true;
	}
	
	void UpdateFade() {
		
		if(!fading)
			return;
		
		
		// The floor drops by fadeSpeed per second, so 0.07 reaches zero after about 2.3 s; the
		// audible change comes through UpdateMusicVolume.
		minRelMusicVol -= Time.deltaTime*fadeSpeed;
		
		
	}
}
