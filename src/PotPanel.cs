/*
 * Drives the pot display's animations: show, chip bounce and a winner animation chosen by seat.
 * Start saves the panel's sibling index and position and disables the animator. The winner
 * animation raises the panel to sibling index 26 to draw it above its siblings. WinnerAnimEnd
 * restores the saved index and position, resets the alpha of the images and text, and hides the
 * panel. Reset restores the saved values only after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class PotPanel:MonoBehaviour {

	public Image ChipsIconImage;
	public Image ChipsPotImage;
	public Text ChipsText;

	Animator PotAnimator;
	int SiblingIndex;
	Vector3 Position;

	bool Started;

	void Start ()
	{
		Started = true;
		SiblingIndex = gameObject.GetComponent<RectTransform>().GetSiblingIndex(); 
		PotAnimator = GetComponent<Animator> ();
		PotAnimator.enabled = false;
		Position = gameObject.transform.position; 
	}

	/// <summary>
	/// Fetches the Animator directly rather than using PotAnimator, so it also works before Start.
	/// </summary>
	public void startShowPotAnimation()
	{
		Animator Anim = GetComponent<Animator> ();
		Anim.enabled = true;
		Anim.Play("ShowPot State");
	}

	public void startChipsAnimation()
	{
		Animator Anim = GetComponent<Animator> ();
		Anim.enabled = true;
		Anim.Play("ChipBounce State");
	}

	/// <summary>
	/// Seats 0 to 4 map to "Winner State0" to "Winner State4". Any other value still enables the
	/// animator and raises the panel, but plays no state.
	/// </summary>
	public void PlayWinnerAnim(int LocalPosition)
	{
		PotAnimator.enabled = true;
		gameObject.GetComponent<RectTransform>().SetSiblingIndex (26);
		switch (LocalPosition) {
		case 0:
			PotAnimator.Play("Winner State0");
			break;
		case 1:
			PotAnimator.Play("Winner State1");
			break;
		case 2:
			PotAnimator.Play("Winner State2");
			break;
		case 3:
			PotAnimator.Play("Winner State3");
			break;
		case 4:
			PotAnimator.Play("Winner State4");
			break;

		default:
			break;
		}
	}
	
	public void HidePot()
	{
		gameObject.SetActive (false);
	}

	public void ShowPot()
	{
		gameObject.SetActive (true);
	}

	/// <summary>
	/// Restores the alpha to 1 on the images and text before hiding the panel.
	/// </summary>
	public void WinnerAnimEnd()
	{
		VLog.d ("WinnerAnimEndEvent".Colored (Colors.cyan));
		PotAnimator.enabled = false;
		gameObject.GetComponent<RectTransform>().SetSiblingIndex (SiblingIndex);
		gameObject.transform.position = Position;
		ResetAlpha (ChipsIconImage);
		ResetAlpha (ChipsPotImage);
		ResetAlpha (ChipsText);
		HidePot ();
	}

	/// <summary>
	/// Before Start the saved index and position are still defaults, so nothing is applied.
	/// </summary>
	public void Reset()
	{
		if (Started) {
			gameObject.GetComponent<RectTransform>().SetSiblingIndex (SiblingIndex);
			gameObject.transform.position = Position;
		}
	}

	void ResetAlpha(Image Object)
	{
		Color Color = Object.color;
		Color.a = 1.0f;
		Object.color = Color;
	}

	void ResetAlpha(Text Object)
	{
		Color Color = Object.color;
		Color.a = 1.0f;
		Object.color = Color;
	}
}
