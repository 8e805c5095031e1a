/*
 * Shows a blackboard of a title, up to six 3D text labels and a scrollable note, all filled from
 * ChemCommon.chemDiscoveryNotes. Refresh loads the texts, hides empty labels and puts some labels
 * on the "Default" layer. Update then treats the lowest-numbered active label on that layer as
 * current, copies its note into the UI text and calls RefreshSub. RefreshSub greys every label,
 * brightens the current one and sizes the note area. Refresh clears strCurrent, Update sets it and
 * RefreshSub reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PlaneBlackboard_Discovery_S : MonoBehaviour
{
	public GameObject gme3DTextNameOfShiYan;

	public GameObject gmeText1;

	public GameObject gmeText2;

	public GameObject gmeText3;

	public GameObject gmeText4;

	public GameObject gmeText5;

	public GameObject gmeText6;

	public GameObject gmeRawImageMask;

	public GameObject gmeTextNote;

	private Text noteText;

	public GameObject gmeShowLine;

	public GameObject gmeScrollView;

	private RectTransform rectTransformTextNote;

	/// <summary>
	/// Holds one of the literal keys "gmeText1" to "gmeText6", or empty or null when no label is
	/// current.
	/// </summary>
	private string strCurrent;

	/// <summary>
	/// Delays the first Refresh until Update, so Start has already cached noteText and
	/// rectTransformTextNote, which RefreshSub needs.
	/// </summary>
	private bool isFirstUpdate;

	private string strCurrentShowModel;

	private void Start()
	{
		this.noteText = this.gmeTextNote.GetComponent<Text>();
		this.noteText.text = string.Empty;
		this.rectTransformTextNote = this.gmeTextNote.GetComponent<RectTransform>();
	}

	private void Update()
	{
		// Runs once, on the first frame.
		if (!this.isFirstUpdate)
		{
			this.isFirstUpdate = true;
			this.Refresh();
			this.RefreshSub();
		}
		// Because of the else-if chain, label 1 beats label 2 and so on when several are active on
		// "Default". The inner check changes the note and colours only when the choice changes,
		// not every frame.
		if (this.gmeText1.layer == LayerMask.NameToLayer("Default") && this.gmeText1.activeSelf)
		{
			if (this.strCurrent != "gmeText1")
			{
				// Only labels 1 to 3 reset Lab3D.mouseState when selected. Labels 4 to 6 leave it
				// unchanged.
				Lab3D.mouseState = 0;
				this.strCurrent = "gmeText1";
				this.noteText.text = ChemCommon.chemDiscoveryNotes.strText1_Notes;
				this.RefreshSub();
			}
		}
		else if (this.gmeText2.layer == LayerMask.NameToLayer("Default") && this.gmeText2.activeSelf)
		{
			if (this.strCurrent != "gmeText2")
			{
				Lab3D.mouseState = 0;
				this.strCurrent = "gmeText2";
				this.noteText.text = ChemCommon.chemDiscoveryNotes.strText2_Notes;
				this.RefreshSub();
			}
		}
		else if (this.gmeText3.layer == LayerMask.NameToLayer("Default") && this.gmeText3.activeSelf)
		{
			if (this.strCurrent != "gmeText3")
			{
				Lab3D.mouseState = 0;
				this.strCurrent = "gmeText3";
				this.noteText.text = ChemCommon.chemDiscoveryNotes.strText3_Notes;
				this.RefreshSub();
			}
		}
		else if (this.gmeText4.layer == LayerMask.NameToLayer("Default") && this.gmeText4.activeSelf)
		{
			if (this.strCurrent != "gmeText4")
			{
				this.strCurrent = "gmeText4";
				this.noteText.text = ChemCommon.chemDiscoveryNotes.strText4_Notes;
				this.RefreshSub();
			}
		}
		else if (this.gmeText5.layer == LayerMask.NameToLayer("Default") && this.gmeText5.activeSelf)
		{
			if (this.strCurrent != "gmeText5")
			{
				this.strCurrent = "gmeText5";
				this.noteText.text = ChemCommon.chemDiscoveryNotes.strText5_Notes;
				this.RefreshSub();
			}
		}
		else if (this.gmeText6.layer == LayerMask.NameToLayer("Default") && this.gmeText6.activeSelf)
		{
			if (this.strCurrent != "gmeText6")
			{
				this.strCurrent = "gmeText6";
				this.noteText.text = ChemCommon.chemDiscoveryNotes.strText6_Notes;
				this.RefreshSub();
			}
		}
	}

	/// <summary>
	/// Only raises Lab3D.isMouseCtrlButton. Nothing in this class clears it.
	/// </summary>
	public void OnScrollDown()
	{
		Lab3D.isMouseCtrlButton = true;
	}

	/// <summary>
	/// Reloads every text from chemDiscoveryNotes, moves all six labels to "Unselected", then shows
	/// only the filled labels and puts some of them back on "Default".
	/// </summary>
	public void Refresh()
	{
		bool firstLabelSet = false;
		this.gme3DTextNameOfShiYan.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strTitle;
		this.gmeText1.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText1;
		this.gmeText2.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText2;
		this.gmeText3.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText3;
		this.gmeText4.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText4;
		this.gmeText5.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText5;
		this.gmeText6.GetComponent<TextMesh>().text = ChemCommon.chemDiscoveryNotes.strText6;
		this.gmeTextNote.GetComponent<Text>().text = string.Empty;
		this.gmeText1.layer = LayerMask.NameToLayer("Unselected");
		this.gmeText2.layer = LayerMask.NameToLayer("Unselected");
		this.gmeText3.layer = LayerMask.NameToLayer("Unselected");
		this.gmeText4.layer = LayerMask.NameToLayer("Unselected");
		this.gmeText5.layer = LayerMask.NameToLayer("Unselected");
		this.gmeText6.layer = LayerMask.NameToLayer("Unselected");
		firstLabelSet = false;
		if (ChemCommon.chemDiscoveryNotes.strText1 == string.Empty)
		{
			this.gmeText1.SetActive(false);
		}
		else
		{
			this.gmeText1.SetActive(true);
			// firstLabelSet lets only the first filled label among these marks switch to "Default".
			if (!firstLabelSet)
			{
				firstLabelSet = true;
				this.gmeText1.layer = LayerMask.NameToLayer("Default");
			}
		}
		if (ChemCommon.chemDiscoveryNotes.strText2 == string.Empty)
		{
			this.gmeText2.SetActive(false);
		}
		else
		{
			this.gmeText2.SetActive(true);
			if (!firstLabelSet)
			{
				firstLabelSet = true;
				this.gmeText2.layer = LayerMask.NameToLayer("Default");
			}
		}
		if (ChemCommon.chemDiscoveryNotes.strText3 == string.Empty)
		{
			this.gmeText3.SetActive(false);
		}
		else
		{
			this.gmeText3.SetActive(true);
			if (!firstLabelSet)
			{
				firstLabelSet = true;
				this.gmeText3.layer = LayerMask.NameToLayer("Default");
			}
		}
		// Labels 4 to 6 go to "Default" whenever they have text, with no firstLabelSet check.
		if (ChemCommon.chemDiscoveryNotes.strText4 == string.Empty)
		{
			this.gmeText4.SetActive(false);
		}
		else
		{
			this.gmeText4.SetActive(true);
			this.gmeText4.layer = LayerMask.NameToLayer("Default");
		}
		if (ChemCommon.chemDiscoveryNotes.strText5 == string.Empty)
		{
			this.gmeText5.SetActive(false);
		}
		else
		{
			this.gmeText5.SetActive(true);
			this.gmeText5.layer = LayerMask.NameToLayer("Default");
		}
		if (ChemCommon.chemDiscoveryNotes.strText6 == string.Empty)
		{
			this.gmeText6.SetActive(false);
		}
		else
		{
			this.gmeText6.SetActive(true);
			this.gmeText6.layer = LayerMask.NameToLayer("Default");
		}
		if (ChemCommon.chemDiscoveryNotes.isShowLine)
		{
			this.gmeShowLine.SetActive(true);
		}
		else
		{
			this.gmeShowLine.SetActive(false);
		}
		// Label 1 ends on "Default" even when its text is empty. In that case Update skips it,
		// because the label is inactive.
		this.gmeText1.layer = LayerMask.NameToLayer("Default");
		// Clearing this makes the next Update treat the label it finds as a new choice and load
		// that label's note.
		this.strCurrent = string.Empty;
	}

	/// <summary>
	/// Recolours the labels from strCurrent and resizes the note area from noteText. It relies on
	/// fields cached in Start.
	/// </summary>
	public void RefreshSub()
	{
		// Accessing .material gives each renderer its own material instance, so setting its colour
		// changes only that label.
		this.gmeText1.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		this.gmeText2.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		this.gmeText3.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		this.gmeText4.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		this.gmeText5.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		this.gmeText6.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
		string current = this.strCurrent;
		// An empty strCurrent, as right after Refresh, matches no case and leaves every label
		// grey.
		if (current != null)
		{
			if (current == "gmeText1")
			{
				this.gmeText1.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			}
			else if (current == "gmeText2")
			{
				this.gmeText2.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			}
			else if (current == "gmeText3")
			{
				this.gmeText3.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			}
			else if (current == "gmeText4")
			{
				this.gmeText4.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			}
			else if (current == "gmeText5")
			{
				this.gmeText5.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			}
			else if (current == "gmeText6")
			{
				this.gmeText6.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
			}
		}
		// On the first frame this placeholder stays only if no label is active on "Default".
		// Otherwise the selection code overwrites it in the same frame.
		if (this.noteText.text == string.Empty)
		{
			this.noteText.text = "No notes.";
		}
		// The note keeps a width of 492 and takes its full preferred height, while the scroll
		// view's height is capped at 276.67. For example, a preferred height of 150 gives a
		// 150-high view, and 400 gives 276.67, so the remaining text scrolls.
		this.rectTransformTextNote.sizeDelta = new Vector2(492f, this.noteText.preferredHeight);
		if (this.noteText.preferredHeight < 276.67)
		{
			this.gmeScrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(471f, this.noteText.preferredHeight);
		}
		else
		{
			this.gmeScrollView.GetComponent<RectTransform>().sizeDelta = new Vector2(471f, 276.67f);
		}
	}
}
