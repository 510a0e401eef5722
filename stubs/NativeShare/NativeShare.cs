// Stand-in for the device's share sheet: prints the text it is asked to share.
using UnityEngine;

public class NativeShare : MonoBehaviour
{
	public string LastShared;

	public void ShareScreenshotWithText (string text)
	{
		LastShared = text;
		Debug.Log ("Share: " + text);
	}
}
