/*
 * Drives a notes panel in a Unity UI: a top panel that grows or shrinks with a sine-eased scale,
 * and a sub panel that flies from a label to the canvas centre while scaling up, filled with one
 * text section cut from the scene's notes resource. Public Show, Hide and ShowSY* methods only set
 * flags, an angle and iState = -1. Update then moves the angle one step per frame until it reaches
 * π/2 or 0. It sets iState to 0, 1 or 2 for a one-frame finishing action, then parks at iState 3,
 * where it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Runtime.CompilerServices;

public partial class _CanvasNotes_S : MonoBehaviour
{
	private GameObject gmeCanvasNotes;

	private GameObject gmeCanvasNotesTop;

	private GameObject gmeCanvasNotesSub1;

	private GameObject gmeRawImageBackGround;

	private GameObject gmeRawImageBackGroundSub;

	private GameObject gmeTextExperimentName;

	private RectTransform rectTransformCanvasNotes;

	private RectTransform rectTransformCanvasNotesTop;

	private RectTransform rectTransformCanvasNotesSub1;

	private RectTransform rTRawImageBackGround;

	private RectTransform rTRawImageBackGroundSub;

	private RectTransform rTTextExperimentName;

	/// <summary>
	/// Re-read from the canvas in each Update that is not idle, so initPosition0 is the canvas's
	/// current world position, which the sub panel snaps to when it finishes opening.
	/// </summary>
	private Vector3 scale0, initPositionTop, initPosition0;

	private float width0;

	private float height0;

	private float fStep;

	/// <summary>
	/// Animation angle in radians, kept between 0 and about π/2; the scale used is its sine.
	/// </summary>
	private float radStep;

	/// <summary>
	/// Set to π/36 in Start, so a full 0 to π/2 run takes 18 frames, give or take one for float
	/// rounding.
	/// </summary>
	private float littleStep;

	/// <summary>
	/// x0 and y0 are the world start point of the sub panel's flight (a label's position) and x1,
	/// y1 its end point (the canvas position), set by the ShowSY* methods.
	/// </summary>
	private float x0;

	private float y0;

	private float x1;

	private float y1;

	private GameObject gmeTextNote;

	private RectTransform rectTransformTextNote;

	private GameObject gmeScrollbar1;

	private GameObject gmeRawImageMask;

	private GameObject gmePanelSYQC;

	private GameObject gmePanelSYQCMask;

	private float speed = 0.1f;

	/// <summary>
	/// Update advances at most one of these flags per frame, checking sub-closing, sub-showing,
	/// closing and showing in that order.
	/// </summary>
	public bool isClosing;

	public bool isShowing;

	public bool isSubShowing;

	public bool isSubClosing;

	public bool out0;

	public bool in0;

	/// <summary>
	/// -1 while animating, 0, 1 or 2 to run one finishing action on the next Update pass, and 3
	/// when idle so Update returns at once.
	/// </summary>
	public int iState = -1;

	/// <summary>
	/// Records which ShowSY* method opened the sub panel; when the sub panel finishes opening, only
	/// "zfka" triggers the mask scrollbar layout.
	/// </summary>
	private string strSub;

	private string notesFileName;

	/// <summary>
	/// Last scrollbar value, read in Start and in Srollbar1Changed; 1 means the text is scrolled to
	/// the top.
	/// </summary>
	private float scrollVValue1;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The closing branch of Update finds this object by this name with GameObject.Find.
		base.gameObject.name = "canvas_notes";
		gmeCanvasNotes = base.gameObject;
		// Makes the first Update disable the top panel's canvas and go idle, so the panel starts
		// hidden.
		iState = 2;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Children are looked up by name prefix through Lab3D; every later method assumes these
		// lookups succeeded.
		gmeCanvasNotesTop = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Panel_top");
		gmeCanvasNotesSub1 = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Panel_sub1_view");
		gmeRawImageBackGround = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "RawImage_background");
		gmeRawImageBackGroundSub = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "RawImage_background_sub");
		gmeScrollbar1 = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Scrollbar1");
		gmePanelSYQC = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Panel_sysc");
		gmePanelSYQCMask = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Panel_sysc_mask");
		gmeTextNote = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "text_note");
		gmeTextExperimentName = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Text_experimentname");
		gmeRawImageMask = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "RawImage_mask");
		rectTransformCanvasNotes = gmeCanvasNotes.GetComponent<RectTransform>();
		rectTransformCanvasNotesTop = gmeCanvasNotesTop.GetComponent<RectTransform>();
		rectTransformCanvasNotesSub1 = gmeCanvasNotesSub1.GetComponent<RectTransform>();
		rTRawImageBackGroundSub = gmeRawImageBackGroundSub.GetComponent<RectTransform>();
		rTRawImageBackGround = gmeRawImageBackGround.GetComponent<RectTransform>();
		rTTextExperimentName = gmeTextExperimentName.GetComponent<RectTransform>();
		rectTransformTextNote = gmeTextNote.GetComponent<RectTransform>();
		scrollVValue1 = gmeScrollbar1.GetComponent<Scrollbar>().value;
		width0 = rectTransformCanvasNotes.rect.width;
		height0 = rectTransformCanvasNotes.rect.height;
		littleStep = (float)Math.PI / 36f;
		scale0 = rectTransformCanvasNotes.localScale;
		initPositionTop = gmeCanvasNotesTop.GetComponent<RectTransform>().position;
		initPosition0 = rectTransformCanvasNotes.position;
	}

	/// <summary>
	/// Restores the resting state of the top view: top panel visible at full scale, sub panel
	/// hidden, all four animation flags cleared. Update calls it when a top-show or sub-close
	/// animation ends and then sets iState to 3.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void init()
	{
		gmeCanvasNotesTop.GetComponent<Canvas>().enabled = true;
		gmeCanvasNotesTop.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = false;
		isClosing = false;
		isShowing = false;
		isSubClosing = false;
		isSubShowing = false;
		iState = 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		float x;
		float y;
		// State 3 is idle; nothing below runs until a public method sets iState again.
		if (iState == 3)
		{
			return;
		}
		width0 = rectTransformCanvasNotes.rect.width;
		height0 = rectTransformCanvasNotes.rect.height;
		scale0 = rectTransformCanvasNotes.localScale;
		initPosition0 = rectTransformCanvasNotes.position;
		initPositionTop = rectTransformCanvasNotesTop.position;
		if (isSubClosing)
		{
			radStep -= littleStep;
			// Position and scale share sin(radStep). For example, with x0 = 100, x1 = 500 and
			// radStep = π/6 the sine is 0.5, so x is 300 and the panel is at half size.
			x = x0 + (x1 - x0) * Mathf.Sin(radStep);
			y = y0 + (y1 - y0) * Mathf.Sin(radStep);
			rectTransformCanvasNotesSub1.localScale = new Vector3(Mathf.Sin(radStep), Mathf.Sin(radStep), 1f);
			rectTransformCanvasNotesSub1.position = new Vector3(x, y, initPosition0.z);
			// Starting from π/2 with steps of π/36, the angle reaches 0 after about 18 frames;
			// iState 0 then makes the code below run init, which hides the sub panel and shows the
			// top one.
			if (radStep <= 0f)
			{
				isSubClosing = false;
				iState = 0;
			}
		}
		else if (isSubShowing)
		{
			radStep += littleStep;
			x = x0 + (x1 - x0) * Mathf.Sin(radStep);
			y = y0 + (y1 - y0) * Mathf.Sin(radStep);
			rectTransformCanvasNotesSub1.localScale = new Vector3(Mathf.Sin(radStep), Mathf.Sin(radStep), 1f);
			rectTransformCanvasNotesSub1.position = new Vector3(x, y, initPosition0.z);
			// After the last step the sine is close to 1; iState 1 makes the code below snap the
			// panel exactly onto initPosition0.
			if (radStep >= (float)Math.PI / 2f)
			{
				isSubShowing = false;
				iState = 1;
				// Only ShowSYQC sets this value, so only that view sizes the scrollbar against the
				// mask panel's layout group.
				if (strSub == "zfka")
				{
					float height = gmePanelSYQC.GetComponent<RectTransform>().rect.height;
					float contentHeight = gmePanelSYQCMask.GetComponent<LayoutGroup>().preferredHeight;
					if (contentHeight > height)
					{
						// Size is the visible share. The mask is placed using the stored
						// scrollVValue1, and the scrollbar value is set to 1 afterwards. For
						// example, height 300 and content height 600 give size 0.5. A stored value
						// of 1 then gives y = 150, and a stored value of 0 gives 150 + 400 = 550.
						gmeScrollbar1.GetComponent<Scrollbar>().size = height / contentHeight;
						gmePanelSYQCMask.GetComponent<RectTransform>().localPosition = new Vector3(0f, height / 2f + (1f - scrollVValue1) * (contentHeight - height / 3f * 2f), 0f);
						gmeScrollbar1.SetActive(true);
						gmeScrollbar1.GetComponent<Scrollbar>().value = 1f;
					}
					else
					{
						gmeScrollbar1.GetComponent<Scrollbar>().size = 1f;
						gmeScrollbar1.SetActive(false);
					}
				}
			}
		}
		else if (isClosing)
		{
			radStep -= littleStep;
			rectTransformCanvasNotesTop.localScale = new Vector3(Mathf.Sin(radStep), Mathf.Sin(radStep), 1f);
			if (radStep <= 0f)
			{
				isClosing = false;
				iState = 2;
				// The whole notes canvas is switched off and the object named "canvas_notes_top"
				// gets its canvas back, then Lab3D.isFreeze is cleared; iState 2 disables the top
				// panel's canvas below.
				GameObject canvasNotes = GameObject.Find("canvas_notes");
				GameObject canvasNotesTop = GameObject.Find("canvas_notes_top");
				canvasNotes.GetComponent<Canvas>().enabled = false;
				canvasNotesTop.GetComponent<Canvas>().enabled = true;
				Lab3D.isFreeze = false;
			}
		}
		else if (isShowing)
		{
			radStep += littleStep;
			rectTransformCanvasNotesTop.localScale = new Vector3(Mathf.Sin(radStep), Mathf.Sin(radStep), 1f);
			if (radStep >= (float)Math.PI / 2f)
			{
				isShowing = false;
				iState = 0;
			}
		}
		// Finishing actions, each run on one frame and followed by the idle state 3.
		if (iState == 0)
		{
			init();
			iState = 3;
		}
		else if (iState == 1)
		{
			rectTransformCanvasNotesSub1.position = initPosition0;
			iState = 3;
		}
		else if (iState == 2)
		{
			gmeCanvasNotesTop.GetComponent<Canvas>().enabled = false;
			iState = 3;
		}
	}

	/// <summary>
	/// Opens the sub panel on the section between the "#zfka" and "czxx" markers of the notes
	/// resource. The panel starts at scale 0 and flies from the Text_syfp label to the canvas.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ShowSYQC()
	{
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
		rectTransformCanvasNotesSub1.localScale = new Vector3(0f, 0f, 1f);
		rectTransformCanvasNotesSub1.position = initPosition0;
		gmePanelSYQC.GetComponent<Image>().enabled = false;
		strSub = "zfka";
		GameObject startLabel = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Text_syfp");
		x0 = startLabel.transform.position.x;
		y0 = startLabel.transform.position.y;
		x1 = gmeCanvasNotes.transform.position.x;
		y1 = gmeCanvasNotes.transform.position.y;
		isSubShowing = true;
		radStep = 0f;
		// Leaves the idle state so Update runs the isSubShowing branch from the next frame.
		iState = -1;
		Text textNote = gmeTextNote.GetComponent<Text>();
		// Resources.Load returns the asset named by Lab3D.currentSceneNotesName, and for a text
		// asset ToString gives its text. If no asset is found, Load returns null and this line
		// throws.
		string notes = Resources.Load(Lab3D.currentSceneNotesName).ToString();
		int startIndex = notes.IndexOf("#zfka");
		int endIndex = notes.IndexOf("czxx");
		string section;
		// The text starts 13 characters after the start marker's first character and stops one
		// character before the end marker. For example, start 100 and end 300 give Substring(113,
		// 186), characters 113 to 298. A missing start marker gives empty text. The end marker is
		// not checked: if it is missing or fewer than 14 characters past the start, the length is
		// negative and Substring throws.
		if (startIndex != -1)
		{
			section = notes.Substring(startIndex + 13, endIndex - startIndex - 14);
		}
		else
		{
			section = "";
		}
		textNote.text = section;
		float viewHeight = gmeRawImageMask.GetComponent<RectTransform>().rect.height;
		float textHeight = textNote.preferredHeight;
		// Puts the text top 20 units below the mask top; that 20 is counted into the text height
		// in the overflow test below and in Srollbar1Changed.
		rectTransformTextNote.anchoredPosition = new Vector2(0f, -20f);
		if (textHeight + 20f > viewHeight)
		{
			// Size is the visible share: a mask 300 high and text 580 high give 300 / 600 = 0.5,
			// and value 1 is the top. When the text fits, the scrollbar is hidden at full size.
			gmeScrollbar1.GetComponent<Scrollbar>().size = viewHeight / (textHeight + 20f);
			gmeScrollbar1.SetActive(true);
			gmeScrollbar1.GetComponent<Scrollbar>().value = 1f;
		}
		else
		{
			gmeScrollbar1.GetComponent<Scrollbar>().size = 1f;
			gmeScrollbar1.SetActive(false);
		}
	}

	/// <summary>
	/// Same steps as ShowSYQC, but the flight starts at the Text_syks label and strSub is "zyyl".
	/// The text is cut between the "ksms" and "#zyyl" markers with the same 13 and 14 offsets, and
	/// a log line is written when the scrollbar is shown.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ShowSYYL()
	{
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
		rectTransformCanvasNotesSub1.localScale = new Vector3(0f, 0f, 1f);
		rectTransformCanvasNotesSub1.position = initPosition0;
		gmePanelSYQC.GetComponent<Image>().enabled = false;
		strSub = "zyyl";
		GameObject startLabel = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Text_syks");
		x0 = startLabel.transform.position.x;
		y0 = startLabel.transform.position.y;
		x1 = gmeCanvasNotes.transform.position.x;
		y1 = gmeCanvasNotes.transform.position.y;
		isSubShowing = true;
		radStep = 0f;
		iState = -1;
		Text textNote = gmeTextNote.GetComponent<Text>();
		string notes = Resources.Load(Lab3D.currentSceneNotesName).ToString();
		int startIndex = notes.IndexOf("ksms");
		int endIndex = notes.IndexOf("#zyyl");
		if (startIndex != -1)
		{
			notes = notes.Substring(startIndex + 13, endIndex - startIndex - 14);
		}
		else
		{
			notes = "";
		}
		textNote.text = notes;
		float viewHeight = gmeRawImageMask.GetComponent<RectTransform>().rect.height;
		float textHeight = textNote.preferredHeight;
		rectTransformTextNote.anchoredPosition = new Vector2(0f, -20f);
		if (textHeight + 20f > viewHeight)
		{
			gmeScrollbar1.GetComponent<Scrollbar>().size = viewHeight / (textHeight + 20f);
			gmeScrollbar1.SetActive(true);
			gmeScrollbar1.GetComponent<Scrollbar>().value = 1f;
			Debug.Log("ShowSYYL");
		}
		else
		{
			gmeScrollbar1.GetComponent<Scrollbar>().size = 1f;
			gmeScrollbar1.SetActive(false);
		}
	}

	/// <summary>
	/// Same steps as ShowSYQC from the Text_syfp label, with strSub "zyfp" and the text between the
	/// "zyfp" and "#syfp" markers.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ShowSYBZ()
	{
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
		rectTransformCanvasNotesSub1.localScale = new Vector3(0f, 0f, 1f);
		rectTransformCanvasNotesSub1.position = initPosition0;
		gmePanelSYQC.GetComponent<Image>().enabled = false;
		strSub = "zyfp";
		GameObject startLabel = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Text_syfp");
		x0 = startLabel.transform.position.x;
		y0 = startLabel.transform.position.y;
		x1 = gmeCanvasNotes.transform.position.x;
		y1 = gmeCanvasNotes.transform.position.y;
		isSubShowing = true;
		radStep = 0f;
		iState = -1;
		Text textNote = gmeTextNote.GetComponent<Text>();
		string notes = Resources.Load(Lab3D.currentSceneNotesName).ToString();
		int startIndex = notes.IndexOf("zyfp");
		int endIndex = notes.IndexOf("#syfp");
		if (startIndex != -1)
		{
			notes = notes.Substring(startIndex + 13, endIndex - startIndex - 14);
		}
		else
		{
			notes = "";
		}
		textNote.text = notes;
		float viewHeight = gmeRawImageMask.GetComponent<RectTransform>().rect.height;
		float textHeight = textNote.preferredHeight;
		rectTransformTextNote.anchoredPosition = new Vector2(0f, -20f);
		if (textHeight + 20f > viewHeight)
		{
			gmeScrollbar1.GetComponent<Scrollbar>().size = viewHeight / (textHeight + 20f);
			gmeScrollbar1.SetActive(true);
			gmeScrollbar1.GetComponent<Scrollbar>().value = 1f;
		}
		else
		{
			gmeScrollbar1.GetComponent<Scrollbar>().size = 1f;
			gmeScrollbar1.SetActive(false);
		}
	}

	/// <summary>
	/// Same steps as ShowSYQC from the Text_syfp label, with strSub "zyjl" and the text between the
	/// "exyy" and "jlsm" markers.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ShowSYJL()
	{
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
		rectTransformCanvasNotesSub1.localScale = new Vector3(0f, 0f, 1f);
		rectTransformCanvasNotesSub1.position = initPosition0;
		gmePanelSYQC.GetComponent<Image>().enabled = false;
		strSub = "zyjl";
		GameObject startLabel = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Text_syfp");
		x0 = startLabel.transform.position.x;
		y0 = startLabel.transform.position.y;
		x1 = gmeCanvasNotes.transform.position.x;
		y1 = gmeCanvasNotes.transform.position.y;
		isSubShowing = true;
		radStep = 0f;
		iState = -1;
		Text textNote = gmeTextNote.GetComponent<Text>();
		string notes = Resources.Load(Lab3D.currentSceneNotesName).ToString();
		int startIndex = notes.IndexOf("exyy");
		int endIndex = notes.IndexOf("jlsm");
		if (startIndex != -1)
		{
			notes = notes.Substring(startIndex + 13, endIndex - startIndex - 14);
		}
		else
		{
			notes = "";
		}
		textNote.text = notes;
		float viewHeight = gmeRawImageMask.GetComponent<RectTransform>().rect.height;
		float textHeight = textNote.preferredHeight;
		rectTransformTextNote.anchoredPosition = new Vector2(0f, -20f);
		if (textHeight + 20f > viewHeight)
		{
			gmeScrollbar1.GetComponent<Scrollbar>().size = viewHeight / (textHeight + 20f);
			gmeScrollbar1.SetActive(true);
			gmeScrollbar1.GetComponent<Scrollbar>().value = 1f;
		}
		else
		{
			gmeScrollbar1.GetComponent<Scrollbar>().size = 1f;
			gmeScrollbar1.SetActive(false);
		}
	}

	/// <summary>
	/// Same steps as ShowSYQC from the Text_syfp label, with strSub "zmd" and the text between the
	/// "xmdk" and "#zmd" markers.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ShowSYMD()
	{
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = true;
		rectTransformCanvasNotesSub1.localScale = new Vector3(0f, 0f, 1f);
		rectTransformCanvasNotesSub1.position = initPosition0;
		gmePanelSYQC.GetComponent<Image>().enabled = false;
		strSub = "zmd";
		GameObject startLabel = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Text_syfp");
		x0 = startLabel.transform.position.x;
		y0 = startLabel.transform.position.y;
		x1 = gmeCanvasNotes.transform.position.x;
		y1 = gmeCanvasNotes.transform.position.y;
		isSubShowing = true;
		radStep = 0f;
		iState = -1;
		Text textNote = gmeTextNote.GetComponent<Text>();
		string notes = Resources.Load(Lab3D.currentSceneNotesName).ToString();
		int startIndex = notes.IndexOf("xmdk");
		int endIndex = notes.IndexOf("#zmd");
		if (startIndex != -1)
		{
			notes = notes.Substring(startIndex + 13, endIndex - startIndex - 14);
		}
		else
		{
			notes = "";
		}
		textNote.text = notes;
		float viewHeight = gmeRawImageMask.GetComponent<RectTransform>().rect.height;
		float textHeight = textNote.preferredHeight;
		rectTransformTextNote.anchoredPosition = new Vector2(0f, -20f);
		if (textHeight + 20f > viewHeight)
		{
			gmeScrollbar1.GetComponent<Scrollbar>().size = viewHeight / (textHeight + 20f);
			gmeScrollbar1.SetActive(true);
			gmeScrollbar1.GetComponent<Scrollbar>().value = 1f;
		}
		else
		{
			gmeScrollbar1.GetComponent<Scrollbar>().size = 1f;
			gmeScrollbar1.SetActive(false);
		}
	}

	/// <summary>
	/// Reverses the sub panel's opening: from π/2, Update shrinks it back toward the start label,
	/// and at 0 calls init, which shows the top panel and hides the sub panel.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void BackToIntroduce()
	{
		isSubClosing = true;
		radStep = (float)Math.PI / 2f;
		iState = -1;
		strSub = string.Empty;
	}

	/// <summary>
	/// Hides the sub panel at once and starts shrinking the top panel from full scale. Update
	/// switches the notes canvas off when the angle reaches 0. Lab3D.isFreeze is cleared both here
	/// and at that point.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Hide()
	{
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = false;
		isClosing = true;
		radStep = (float)Math.PI / 2f;
		iState = -1;
		Lab3D.isFreeze = false;
	}

	/// <summary>
	/// Switches the notes canvas and both panels' canvases off without animation, after looking
	/// both panels up again by prefix. iState 2 makes the next Update disable the top canvas and go
	/// idle. Animation flags are not cleared, so one already under way keeps running in Update.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void HideImmediately()
	{
		gmeCanvasNotes.GetComponent<Canvas>().enabled = false;
		gmeCanvasNotesTop = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Panel_top");
		gmeCanvasNotesSub1 = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Panel_sub1_view");
		gmeCanvasNotesTop.GetComponent<Canvas>().enabled = false;
		gmeCanvasNotesSub1.GetComponent<Canvas>().enabled = false;
		iState = 2;
	}

	/// <summary>
	/// Enables both canvases and grows the top panel over about 18 frames, starting at sin(π/36) ≈
	/// 0.087. At the end Update sets iState 0, and init sets the scale to exactly 1.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Show()
	{
		gmeCanvasNotesTop.GetComponent<Canvas>().enabled = true;
		gmeCanvasNotes.GetComponent<Canvas>().enabled = true;
		isShowing = true;
		radStep = 0f;
		iState = -1;
	}

	/// <summary>
	/// Shows the canvas and top panel without animation; iState 0 makes the next Update run init,
	/// which sets full scale, hides the sub panel and clears the flags.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ShowImmediately()
	{
		gmeCanvasNotes.GetComponent<Canvas>().enabled = true;
		gmeCanvasNotesTop = Lab3D.GetChildGameObjectStartsWith(gmeCanvasNotes, "Panel_top");
		gmeCanvasNotesTop.GetComponent<Canvas>().enabled = true;
		iState = 0;
	}

	/// <summary>
	/// Stores the scrollbar value for the zfka layout in Update and moves the note text. When the
	/// text fits the mask, it stays where the ShowSY* method placed it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Srollbar1Changed()
	{
		scrollVValue1 = gmeScrollbar1.GetComponent<Scrollbar>().value;
		Text textNote = gmeTextNote.GetComponent<Text>();
		float viewHeight = gmeRawImageMask.GetComponent<RectTransform>().rect.height;
		float textHeight = textNote.preferredHeight;
		if (textHeight + 20f > viewHeight)
		{
			// A value of 1 places the text top at viewHeight/2 - 20. Each step toward 0 shifts it up
			// by the overflow. For example, a mask 300 high and text 580 high with a value of 0.5
			// give 130 + 0.5 × 300 = 280.
			rectTransformTextNote.localPosition = new Vector3(0f, viewHeight / 2f - 20f + (1f - scrollVValue1) * (textHeight + 20f - viewHeight), 0f);
		}
	}

	/// <summary>
	/// Loads the scene named by Lab3D.currentSceneName through Application.LoadLevel, replacing the
	/// current one.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Load3DScene()
	{
		Application.LoadLevel(Lab3D.currentSceneName);
	}
}
