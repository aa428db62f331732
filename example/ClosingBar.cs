using UnityEngine;

namespace Example
{
	/// <summary>
	/// On a bar the scripts close only through an Animator value: the end of its close clip (declared in the
	/// scene builder) takes the bar off the screen. The scripts' SetActive(true) opens it again.
	/// </summary>
	public class ClosingBar : MonoBehaviour
	{
		void CloseClipEnd()
		{
			gameObject.SetActive(false);
		}
	}
}
