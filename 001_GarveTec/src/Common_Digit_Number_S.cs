/*
 * Shows a single character as a seven-part digit by switching seven child objects on or off. Start
 * finds the children named Slice1 to Slice7 once and keeps them, and Update then calls UpdateShow
 * every frame. UpdateShow picks a fixed on/off pattern from Value and applies it to all seven
 * children, so changing Value from outside takes effect on the next frame.
 */
using UnityEngine;

public class Common_Digit_Number_S : MonoBehaviour
{
	/// <summary>
	/// Character to display: '0' to '9', '-' or ' ' each have a set pattern, and any other
	/// character falls to the default branch of UpdateShow.
	/// </summary>
	public char Value;

	private GameObject Slice1;

	private GameObject Slice2;

	private GameObject Slice3;

	private GameObject Slice4;

	private GameObject Slice5;

	private GameObject Slice6;

	private GameObject Slice7;

	/// <summary>
	/// All seven children must exist by these names, because UpdateShow calls SetActive on every
	/// slice with no null check.
	/// </summary>
	private void Start()
	{
		Slice1 = GetChild("Slice1");
		Slice2 = GetChild("Slice2");
		Slice3 = GetChild("Slice3");
		Slice4 = GetChild("Slice4");
		Slice5 = GetChild("Slice5");
		Slice6 = GetChild("Slice6");
		Slice7 = GetChild("Slice7");
	}

	/// <summary>
	/// The pattern is rewritten each frame with no check for whether Value changed, so repeated
	/// SetActive calls with the same state are expected.
	/// </summary>
	private void Update()
	{
		UpdateShow();
	}

	/// <summary>
	/// Searches direct children only, returns the first whose name matches exactly, and returns
	/// null when none does.
	/// </summary>
	private GameObject GetChild(string childName)
	{
		foreach (Transform child in gameObject.transform)
		{
			if (child.gameObject.name == childName)
			{
				return child.gameObject;
			}
		}
		return null;
	}

	private void UpdateShow()
	{
		char value = Value;
		switch (value)
		{
		case '0':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(true);
			Slice4.SetActive(false);
			Slice5.SetActive(true);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '1':
			Slice1.SetActive(false);
			Slice2.SetActive(false);
			Slice3.SetActive(true);
			Slice4.SetActive(false);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(false);
			break;
		case '2':
			Slice1.SetActive(true);
			Slice2.SetActive(false);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(true);
			Slice6.SetActive(false);
			Slice7.SetActive(true);
			break;
		case '3':
			Slice1.SetActive(true);
			Slice2.SetActive(false);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '4':
			Slice1.SetActive(false);
			Slice2.SetActive(true);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(false);
			break;
		case '5':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(false);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '6':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(false);
			Slice4.SetActive(true);
			Slice5.SetActive(true);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '7':
			Slice1.SetActive(true);
			Slice2.SetActive(false);
			Slice3.SetActive(true);
			Slice4.SetActive(false);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(false);
			break;
		// Lights every slice.
		case '8':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(true);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		case '9':
			Slice1.SetActive(true);
			Slice2.SetActive(true);
			Slice3.SetActive(true);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(true);
			Slice7.SetActive(true);
			break;
		// Lights only Slice4.
		case '-':
			Slice1.SetActive(false);
			Slice2.SetActive(false);
			Slice3.SetActive(false);
			Slice4.SetActive(true);
			Slice5.SetActive(false);
			Slice6.SetActive(false);
			Slice7.SetActive(false);
			break;
		default:
			// A space turns every slice off, while any other unlisted character lights all slices
			// except Slice7.
			if (value == ' ')
			{
				Slice1.SetActive(false);
				Slice2.SetActive(false);
				Slice3.SetActive(false);
				Slice4.SetActive(false);
				Slice5.SetActive(false);
				Slice6.SetActive(false);
				Slice7.SetActive(false);
			}
			else
			{
				Slice1.SetActive(true);
				Slice2.SetActive(true);
				Slice3.SetActive(true);
				Slice4.SetActive(true);
				Slice5.SetActive(true);
				Slice6.SetActive(true);
				Slice7.SetActive(false);
			}
			break;
		}
	}
}
