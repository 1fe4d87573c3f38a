// Stand-in for the screen pixelation effect that OpeningPunch drives: it holds the size of its
// pixels, and nothing is drawn.
using UnityEngine;

public class Pixelated : MonoBehaviour
{
	public float pixelWidth;
	public float pixelHeight;
}
