// Stand-in for 2D Toolkit's tk2dTextMesh: a component that holds its text (nothing is drawn).
using UnityEngine;

/// <summary>Sprite-font text; only the text the game writes is kept.</summary>
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}
