/*
 * On the first collision it swaps the title objects out, switches which colliders are active and
 * stops ring transmission. It then reveals the children of PartC, Stage 4 and Stage 5 in that
 * order across later frames. The child counts recorded at collision time are the bounds that
 * Update walks through one step per frame until finishedLoading is set.
 */
using UnityEngine;

public class ReachMiddle : MonoBehaviour {

	private bool reachedMiddle;
	
	// Use this for initialization
	void Start () {
        
	}
	
	int stageFourChildren;
	int stageFiveChildren;
	int currentFourChild;
	int currentFiveChild;
	
	int textChildren;
	int currentText;
	
	bool finishedLoading;
	
	void OnCollisionEnter (Collision c) {
		// Later collisions are ignored, so the setup and the counts are recorded only once.
		if(reachedMiddle)
			return;
		reachedMiddle = true;
		
		GameObject.Find ("Jordan").active = false;
		GameObject.Find ("presents").active = false;
		GameObject.Find ("Casey").active = false;
		GameObject.Find ("birth").active = false;
		
		GameObject.Find ("SphereStart").GetComponent<SphereCollider>().enabled = false;
		// Disabling the start sphere's collider and enabling the skip pyramid's collider changes
		// which trigger objects the player can hit from now on.
		GameObject.Find ("PyramidSkip").GetComponent<MeshCollider>().enabled = true;
		
		// Counts are captured now; any children added later are not revealed.
		stageFiveChildren = GameObject.Find ("Stage 5").transform.GetChildCount ();
		stageFourChildren = GameObject.Find ("Stage 4").transform.GetChildCount ();
		textChildren = GameObject.Find ("PartC").transform.GetChildCount();
		
		UnityEngine.Debug.Log (stageFiveChildren);
		UnityEngine.Debug.Log (stageFourChildren);
		
		// Turns off the RingManager on this same object, halting new ring bursts.
		gameObject.GetComponent<RingManager>().TransmitSignal = false;
		
	}
	
	// Update is called once per frame
		void Update () {
        if (reachedMiddle && ! finishedLoading) {
			// Each branch first activates the child's inactive grandchildren one per frame,
			// returning after each, and only then activates the child and advances the index; a
			// child with three inactive grandchildren takes four frames.
			if(currentText < textChildren) {
				int grandchildren = GameObject.Find ("PartC").transform.GetChild(currentText).GetChildCount();
				if(grandchildren > 0) {
					for(int i=0;i<grandchildren;i++) {
						if(!GameObject.Find ("PartC").transform.GetChild(currentText).GetChild(i).gameObject.active) {
							GameObject.Find ("PartC").transform.GetChild(currentText).GetChild(i).gameObject.SetActiveRecursively(true);
							return;
						}
					}
				}
				GameObject.Find ("PartC").transform.GetChild(currentText).gameObject.active = true;
				currentText++;
			}
			else if(currentFourChild < stageFourChildren) {
				int grandchildren = GameObject.Find ("Stage 4").transform.GetChild(currentFourChild).GetChildCount();
				if(grandchildren > 0) {
					for(int i=0;i<grandchildren;i++) {
						if(!GameObject.Find ("Stage 4").transform.GetChild(currentFourChild).GetChild(i).gameObject.active) {
							GameObject.Find ("Stage 4").transform.GetChild(currentFourChild).GetChild(i).gameObject.SetActiveRecursively(true);
							return;
						}
					}
				}
				GameObject.Find ("Stage 4").transform.GetChild(currentFourChild).gameObject.active = true;
				currentFourChild++;
			}
			else if(currentFiveChild < stageFiveChildren) {
				int grandchildren = GameObject.Find ("Stage 5").transform.GetChild(currentFiveChild).GetChildCount();
				if(grandchildren > 0) {
					for(int i=0;i<grandchildren;i++) {
						if(!GameObject.Find ("Stage 5").transform.GetChild(currentFiveChild).GetChild(i).gameObject.active) {
							GameObject.Find ("Stage 5").transform.GetChild(currentFiveChild).GetChild(i).gameObject.SetActiveRecursively(true);
							return;
						}
					}
				}
				GameObject.Find ("Stage 5").transform.GetChild(currentFiveChild).gameObject.active = true;
				currentFiveChild++;
			} else {
				// Once all three groups are exhausted this stops further Update work.
				finishedLoading = true;
			}
			
		}
        
    }
}
