/*
 * Displays a pot amount as text and can move its object to a given world position.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotPanelPlaceholder: MonoBehaviour {

	public Text potValue;

	public void setPotValue(string value)
	{
		potValue.text = value;
	}

	public void resetPosition(Vector3 postion)
	{
		gameObject.transform.position = postion;
	}
}
