using UnityEngine;


//=======================================================
/// <summary>
//  Script for generating the world
/// </summary>
//=======================================================
public class GameWorld : MonoBehaviour 
{
    public bool GenerateLevel;

	public GameWorld()
	{

	}


	void Start () 
	{
         if(GenerateLevel)
             CreateGeneratedLevel();
	}

    void CreateGeneratedLevel()
    {
         GameObject[] bubbles = GameObject.FindGameObjectsWithTag("Bubble");
         
         // Destroys every object tagged Bubble in the scene when generation is enabled.
         foreach(GameObject bubble in bubbles)
             Destroy(bubble);
         
    }


    //Update is called once per frame
	void Update () 
	{
	
	}
}
