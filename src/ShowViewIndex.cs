/*
 * Raises this object's parent to sibling index 26 and later restores the index it had when Start
 * ran.
 */
using UnityEngine;

public class ShowViewIndex : MonoBehaviour {

	int SiblingIndex;

	void Start () {
		SiblingIndex = gameObject.transform.parent.gameObject.GetComponent<RectTransform>().GetSiblingIndex();
	}

	public void SetPositionOnTop()
	{
		gameObject.transform.parent.gameObject.GetComponent<RectTransform> ().SetSiblingIndex (26);
	}

	/// <summary>
	/// Called before Start, this applies index 0, the field's default.
	/// </summary>
	public void Reset()
	{
		gameObject.transform.parent.gameObject.GetComponent<RectTransform> ().SetSiblingIndex (SiblingIndex);
	}
}
