/*
 * Drives a blackboard panel that shows one section of a scene's notes text at a time and offers a
 * way back to the menu scene. Each frame Update picks the active view by which of five tab objects
 * sits on the Default layer. On a view change it loads the text resource named by
 * Lab3D.currentSceneNotesName, strips line breaks and cuts the section out between two marker
 * strings. For two views the section then passes through ReplceSYMD or ReplceSYYL and on to the
 * recursive ReplceStr, which swap inline markers for placeholder text and place prefab overlays at
 * those spots. Update also sizes a scrollbar from the text height, tints the tabs to show the
 * current one, and destroys overlays of views that are not current, using the two lists the
 * replace methods fill.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Attach to the blackboard object; it expects a child named CanvasNotesSub1 holding a Canvas,
/// since every overlay position is computed against that canvas.
/// </summary>
public class _PlaneBlackboard_S : MonoBehaviour {

    /// <summary>
    /// Back tab object; a mouseState of 1 leaves for SceneMenu only while this is on the Default
    /// layer and none of the section tabs is.
    /// </summary>
    public GameObject gmeBack;

	/// <summary>
	/// TextMesh that receives Lab3D.currentSceneTitleName on the first active frame, with its font
	/// size picked from the title length.
	/// </summary>
	public GameObject gme3DTextNameOfShiYan;

	/// <summary>
	/// Five section tabs; the first one found on the Default layer, in the order SYMD, SYYL, SYQC,
	/// SYBZ, SYJL, decides the view, and all five are re-tinted every frame.
	/// </summary>
	public GameObject gmeSYMD;
	public GameObject gmeSYYL;	
	public GameObject gmeSYQC;
	public GameObject gmeSYBZ;
	public GameObject gmeSYJL;	
	public GameObject gmeSYCJ;

	/// <summary>
	/// Its RectTransform height is the visible window the note text scrolls within.
	/// </summary>
	public GameObject gmeRawImageMask;
	/// <summary>
	/// Holds the Text (noteText) that shows the section and is the parent of every marker overlay,
	/// so overlays move with the text when it scrolls.
	/// </summary>
	public GameObject gmeTextNote;	
	/// <summary>
	/// Shown only when the text is taller than the mask; its value drives the vertical text offset.
	/// </summary>
	public GameObject gmeScrollBar;
	private float scrollVValue1 = 0;

	/// <summary>
	/// Same object as noteText's RectTransform; Update resets its anchored position each frame
	/// before applying any scroll offset.
	/// </summary>
	private RectTransform rectTransformTextNote;
    /// <summary>
    /// Starts as "all", which matches no view, so the first selected tab always loads its section;
    /// afterwards it stops the same section from being reloaded every frame.
    /// </summary>
    [HideInInspector]
    public string strCurrent = "all";//* SYYL     SYMD    SYQC    PicJL   SYBZ    all
    //
    private Text noteText;
	/// <summary>
	/// Holds back the title setup until a notes name exists, then lets it run once.
	/// </summary>
	private bool isFirstUpdate;
	private string strCurrentShowModel="";
    private GameObject gmeCanvasNotesSub1;
    //
    private List<GameObject> fuHaos_SYYL = new List<GameObject>();
    /// <summary>
    /// Overlays of the SYMD view, including those ReplceSYMD moves out of fuHaos_SYYL; destroyed
    /// whenever SYMD is not current.
    /// </summary>
    private List<GameObject> fuHaos_SYMD = new List<GameObject>();
    // Use this for initialization
    void Start () {
		if (true) {			
			// Puts the SYMD tab on the Default layer so the SYMD section is the one shown first.
			gmeSYMD.layer = LayerMask.NameToLayer ("Default");
			//
			gmeCanvasNotesSub1=Lab3D.GetChildGameObjectByName(this.gameObject, "CanvasNotesSub1");
		}
			
		if (true) {			
			scrollVValue1 = gmeScrollBar.GetComponent<Scrollbar> ().value;
		}
		
		if (true) {
			// Cached for Update's section loading and scroll sizing.
			noteText = gmeTextNote.GetComponent<Text> ();

		}
		rectTransformTextNote = gmeTextNote.GetComponent<RectTransform> ();
	}

	void Update () {        
        // Until Lab3D.currentSceneNotesName is non-empty the panel stays idle, with no title, tint
        // or scroll updates.
        if( Lab3D.currentSceneNotesName == string.Empty  ){
            return;
        }		

		if (!isFirstUpdate) {
			isFirstUpdate = true;
			gmeSYMD.layer = LayerMask.NameToLayer ("Default");
			gme3DTextNameOfShiYan.GetComponent<TextMesh> ().text = Lab3D.currentSceneTitleName;
			// Longer titles get smaller fonts: 19 or more characters give 17, 16 to 18 give 22,
			// shorter titles give 25; a 17-character title ends up at size 22.
			if (Lab3D.currentSceneTitleName.Length >= 19 ) {
				gme3DTextNameOfShiYan.GetComponent<TextMesh> ().fontSize = 17;
			} else if (Lab3D.currentSceneTitleName.Length >= 16) {
				gme3DTextNameOfShiYan.GetComponent<TextMesh> ().fontSize = 22;
			} else {
				gme3DTextNameOfShiYan.GetComponent<TextMesh> ().fontSize = 25;
			}
		}

		// Only the first tab found on the Default layer is handled this frame, and the Back branch
		// runs only when none of the five section tabs is on it.
		if (gmeSYMD.layer == LayerMask.NameToLayer ("Default")) {
			// SYMD
			if (strCurrent != "SYMD") {
				// Set before loading so this block runs once per view change rather than every
				// frame.
				strCurrent = "SYMD";
				// The notes resource is loaded anew on each view change and all carriage returns,
				// then all line feeds, are removed, so the section becomes one line and any line
				// breaks shown later come from markers or explicit joins.
				string strSYMD = Resources.Load (Lab3D.currentSceneNotesName).ToString ();
				int indexChar = strSYMD.IndexOf ("\r");
				while (indexChar != -1) {
					strSYMD = strSYMD.Remove (indexChar, 1);
					indexChar = strSYMD.IndexOf ("\r");
				}
				indexChar = strSYMD.IndexOf ("\n");
				while (indexChar != -1) {
					strSYMD = strSYMD.Remove (indexChar, 1);
					indexChar = strSYMD.IndexOf ("\n");
				}
				int indexSYMD1 = strSYMD.IndexOf ("#SYMDzhuban1");
				int indexSYMD2 = strSYMD.IndexOf ("#SYMDzhuban2");
				// The section lies between two twelve-character markers: the cut starts one
				// character past the end of the first marker and stops one character before the
				// second. With markers at 10 and 40 this is Substring(23, 16), characters 23 to
				// 38. A missing opening marker, or a closing marker that is missing or earlier,
				// gives an empty section.
				if (indexSYMD1 != -1 && indexSYMD2 - indexSYMD1 - 14 >= 0) {
					noteText.text = strSYMD.Substring (indexSYMD1 + 13, indexSYMD2 - indexSYMD1 - 14);
				} else {
					noteText.text = string.Empty;
				}
				// Runs after noteText holds the raw section, because overlay positions are
				// measured from markers still present in the Text.
				ReplceSYMD (noteText.text);
			}

		} else if (gmeSYYL.layer == LayerMask.NameToLayer ("Default")) {
			// SYYL
			if (strCurrent != "SYYL") {
				strCurrent = "SYYL";
				// Same load, line-break removal and marker cut as the SYMD view with the SYYL
				// marker pair; the result then goes through ReplceSYYL.
				string strSYYL = Resources.Load (Lab3D.currentSceneNotesName).ToString ();
				int indexChar = strSYYL.IndexOf ("\r");
				while (indexChar != -1) {
					strSYYL = strSYYL.Remove (indexChar, 1);
					indexChar = strSYYL.IndexOf ("\r");
				}
				indexChar = strSYYL.IndexOf ("\n");
				while (indexChar != -1) {
					strSYYL = strSYYL.Remove (indexChar, 1);
					indexChar = strSYYL.IndexOf ("\n");
				}
				int indexSYYL1 = strSYYL.IndexOf ("#SYYLzhuban1");
				int indexSYYL2 = strSYYL.IndexOf ("#SYYLzhuban2");
				if (indexSYYL1 != -1 && indexSYYL2 - indexSYYL1 - 14 >= 0) {
					noteText.text = strSYYL.Substring (indexSYYL1 + 13, indexSYYL2 - indexSYYL1 - 14);
				} else {
					noteText.text = string.Empty;
				}
				ReplceSYYL (noteText.text);
			}

		} else if (gmeSYQC.layer == LayerMask.NameToLayer ("Default")) {
			// SYQC
			if (strCurrent != "SYQC") {
				strCurrent = "SYQC";
				string strSYQC = Resources.Load (Lab3D.currentSceneNotesName).ToString ();
				int indexChar = strSYQC.IndexOf ("\r");
				while (indexChar != -1) {
					strSYQC = strSYQC.Remove (indexChar, 1);
					indexChar = strSYQC.IndexOf ("\r");
				}
				indexChar = strSYQC.IndexOf ("\n");
				while (indexChar != -1) {
					strSYQC = strSYQC.Remove (indexChar, 1);
					indexChar = strSYQC.IndexOf ("\n");
				}
				// Two marker-delimited pieces are joined with a line break; either may be missing,
				// and if only the second exists the text starts with that line break.
				string textSYQC = string.Empty;
				int indexSYQC1 = strSYQC.IndexOf ("#SYQCzhuban1");
				int indexSYQC2 = strSYQC.IndexOf ("#SYQCzhuban2");
				if (indexSYQC1 != -1 && indexSYQC2 - indexSYQC1 - 14 >= 0) {
					textSYQC = strSYQC.Substring (indexSYQC1 + 13, indexSYQC2 - indexSYQC1 - 14);
				}
				// Reuses the index variables for the second marker pair, cut by the same +13 and
				// -14 rule.
				indexSYQC1 = strSYQC.IndexOf ("#SYQCzhuban3");
				indexSYQC2 = strSYQC.IndexOf ("#SYQCzhuban4");
				if (indexSYQC1 != -1 && indexSYQC2 - indexSYQC1 - 14 >= 0) {
					textSYQC = textSYQC + "\n" + strSYQC.Substring (indexSYQC1 + 13, indexSYQC2 - indexSYQC1 - 14);
				}
				noteText.text = textSYQC;
			}

		} else if (gmeSYBZ.layer == LayerMask.NameToLayer ("Default")) {
			// SYBZ
			if (strCurrent != "SYBZ") {
				strCurrent = "SYBZ";
				string strSYBZ = Resources.Load (Lab3D.currentSceneNotesName).ToString ();
				int indexChar = strSYBZ.IndexOf ("\r");
				while (indexChar != -1) {
					strSYBZ = strSYBZ.Remove (indexChar, 1);
					indexChar = strSYBZ.IndexOf ("\r");
				}
				indexChar = strSYBZ.IndexOf ("\n");
				while (indexChar != -1) {
					strSYBZ = strSYBZ.Remove (indexChar, 1);
					indexChar = strSYBZ.IndexOf ("\n");
				}
				// Plain section with no marker processing, so no overlays are made for this view.
				int indexSYBZ1 = strSYBZ.IndexOf ("#SYBZzhuban1");
				int indexSYBZ2 = strSYBZ.IndexOf ("#SYBZzhuban2");
				if (indexSYBZ1 != -1 && indexSYBZ2 - indexSYBZ1 - 14 >= 0) {
					noteText.text = strSYBZ.Substring (indexSYBZ1 + 13, indexSYBZ2 - indexSYBZ1 - 14);
				} else {
					noteText.text = string.Empty;
				}
			}

		} else if (gmeSYJL.layer == LayerMask.NameToLayer ("Default")) {
			// SYJL
			if (strCurrent != "PicJL") {
				// This tab's view is stored as "PicJL", the value the tint switch checks for it.
				strCurrent = "PicJL";
				string strSYJL = Resources.Load (Lab3D.currentSceneNotesName).ToString ();
				int indexChar = strSYJL.IndexOf ("\r");
				while (indexChar != -1) {
					strSYJL = strSYJL.Remove (indexChar, 1);
					indexChar = strSYJL.IndexOf ("\r");
				}
				indexChar = strSYJL.IndexOf ("\n");
				while (indexChar != -1) {
					strSYJL = strSYJL.Remove (indexChar, 1);
					indexChar = strSYJL.IndexOf ("\n");
				}
				int indexSYJL1 = strSYJL.IndexOf ("#SYJLzhuban1");
				int indexSYJL2 = strSYJL.IndexOf ("#SYJLzhuban2");
				if (indexSYJL1 != -1 && indexSYJL2 - indexSYJL1 - 14 >= 0) {
					noteText.text = strSYJL.Substring (indexSYJL1 + 13, indexSYJL2 - indexSYJL1 - 14);
				} else {
					noteText.text = string.Empty;
				}
			}

		} else if (gmeBack.layer == LayerMask.NameToLayer ("Default")) {
			// Acts only while Lab3D.mouseState is 1; unfree sets it back to 0.
			if (Lab3D.mouseState == 1) {
				// Pauses all audio and, on PC, shows the cursor before leaving the scene.
				AudioListener.pause = true;
				if (Lab3D.typeOf3D == "PC") {
					Cursor.visible = true;
				}
				// check NowShowModel,  which mean LED show
				if (CameraMain_S.NowShowModel == "S8") {
					// An "S8" LED mode is reset to "S1" and pushed to the Main Camera's
					// CameraMain_S.
					CameraMain_S.NowShowModel = "S1";
					GameObject.Find ("Main Camera").GetComponent<CameraMain_S> ().ChangeLEDShow (CameraMain_S.NowShowModel);
				}
				// Closes the socket of a TcpClient_S on PanNetTmpData when that object and
				// component exist.
				if (GameObject.Find("PanNetTmpData") != null)
				{
					if (GameObject.Find("PanNetTmpData").GetComponent<TcpClient_S>() != null)
					{
						GameObject.Find("PanNetTmpData").GetComponent<TcpClient_S>().SocketQuit();
					}
				}
				// In Observe mode a Player must exist before SceneMenu loads; one is made from
				// Prefabs/Player when none is found.
				if (Lab3D.LabModel == "Observe") {
					GameObject gmePlayer = GameObject.Find ("Player");
					if (gmePlayer == null) {
						gmePlayer = Instantiate (Resources.Load ("Prefabs/Player"), Vector3.zero, Quaternion.identity) as GameObject;
					}
					// These three scenes turn the player 90 degrees about Y; all others reset its
					// rotation to zero.
					if (Lab3D.currentSceneName == "Scene_BackRotate_1" || Lab3D.currentSceneName == "Scene_BackRotate_2" || Lab3D.currentSceneName == "Scene_BackRotate_3") {
						gmePlayer.transform.localEulerAngles = new Vector3 (0, 90, 0);
					} else {
						gmePlayer.transform.localEulerAngles = new Vector3 (0, 0, 0);
					}
					// Renaming drops the "(Clone)" suffix Instantiate adds, so later lookups by
					// the name "Player" find it.
					gmePlayer.name = "Player";
					gmePlayer.SetActive (true);
				}
				// Clears Lab3D's links and lab objects and refreshes the player before loading
				// SceneMenu as the only scene.
				Lab3D.RemoveAllLinkeds ();
				Lab3D.labObjs.Clear ();
				Lab3D.UpdatePlayerAndPlayerControl ();
				UnityEngine.SceneManagement.SceneManager.LoadScene ("SceneMenu", LoadSceneMode.Single);
			}
		}

        //
        float sizDelta = gmeRawImageMask.GetComponent<RectTransform> ().sizeDelta.y;
        // Scales the text's preferred height by a fixed factor before comparing it with the mask
        // height.
        float ppreferredHeight = noteText.preferredHeight * 0.0028f;
        rectTransformTextNote.anchoredPosition = new Vector3 (0, 0, 0);
        // With a mask of 1 and a scaled text height of 2 the ratio is 0.5; an empty text with a
        // non-zero mask gives an infinite ratio and hides the scrollbar.
        float sbValue = Mathf.Abs(sizDelta/ppreferredHeight);
        //
        if (sbValue <= 1 )
        {
            gmeScrollBar.SetActive (true);
            gmeScrollBar.GetComponent<Scrollbar>().size = sbValue;
            // The offset runs from 0 at value 1 to the full overflow at value 0; in the example
            // above, value 0.25 shifts the text up by 0.75.
            noteText.GetComponent<RectTransform>().anchoredPosition = new Vector3 (0, (ppreferredHeight - sizDelta) * (1 - gmeScrollBar.GetComponent<Scrollbar>().value), 0);
        }
        else
        {
            // Text that fits resets the handle to full size and value 1 before hiding the bar, so
            // a later overflow starts at offset 0.
            gmeScrollBar.GetComponent<Scrollbar>().size = 1;
            gmeScrollBar.GetComponent<Scrollbar>().value = 1;
            gmeScrollBar.SetActive (false);
        }

        //
        gmeSYMD.GetComponent<MeshRenderer> ().material.color = new Color (0.45f, 0.45f, 0.45f);
        gmeSYYL.GetComponent<MeshRenderer> ().material.color = new Color (0.45f, 0.45f, 0.45f);
        gmeSYQC.GetComponent<MeshRenderer> ().material.color = new Color (0.45f, 0.45f, 0.45f);
        gmeSYBZ.GetComponent<MeshRenderer> ().material.color = new Color (0.45f, 0.45f, 0.45f);
        gmeSYJL.GetComponent<MeshRenderer> ().material.color = new Color (0.45f, 0.45f, 0.45f);
        switch (strCurrent) {
        case "SYMD":
            gmeSYMD.GetComponent<MeshRenderer> ().material.color = new Color (0.85f, 0.85f, 0.85f);
            break;
        case "SYYL":
            gmeSYYL.GetComponent<MeshRenderer> ().material.color = new Color (0.85f, 0.85f, 0.85f);
            break;
        case "SYQC":
            gmeSYQC.GetComponent<MeshRenderer> ().material.color = new Color (0.85f, 0.85f, 0.85f);
            break;
        case "SYBZ":
            gmeSYBZ.GetComponent<MeshRenderer> ().material.color = new Color (0.85f, 0.85f, 0.85f);
            break;
        case "PicJL":
            gmeSYJL.GetComponent<MeshRenderer> ().material.color = new Color (0.85f, 0.85f, 0.85f);
            break;
        }

        //
        if (strCurrent != "SYYL" && fuHaos_SYYL.Count != 0)
        {
            // Destroys SYYL overlays whenever another view is current; ReplceSYMD moves its own
            // entries out of this list so they are not caught here.
            for (int i = 0; i < fuHaos_SYYL.Count; i++)
            {
                Destroy(fuHaos_SYYL[i]);
            }
        }
        if (strCurrent != "SYMD" && fuHaos_SYMD.Count != 0)
        {
            // Same cleanup for the SYMD overlays when another view is current.
            for (int i = 0; i < fuHaos_SYMD.Count; i++)
            {
                Destroy(fuHaos_SYMD[i]);
            }
        }
    }

	/// <summary>
	/// Clears the mouse state the Back branch checks, so Back does nothing until the state is 1
	/// again.
	/// </summary>
	public void unfree()
	{
		Lab3D.mouseState = 0;
	}

	#region //* SYYL
	/// <summary>
	/// Handles the SYYL-only markers, then hands the text to ReplceStr for the shared ones. Each
	/// overlay is positioned while the Text still shows its marker, and only afterwards is the Text
	/// updated with the placeholder, so the position matches the marker's place.
	/// </summary>
	private void ReplceSYYL(string strSYYL)
	{		
		#region //* SYYL   //zhenzhuMID_YLyellow
		gmeTextNote.GetComponent<Text>().text = strSYYL;

		// Only the first "#SYYLzhenzhu0" becomes a line break; no overlay is made for it.
		if (strSYYL.Contains ("#SYYLzhenzhu0"))
		{
			Regex regex1 = new Regex( "#SYYLzhenzhu0" );
			strSYYL = regex1.Replace( strSYYL, "\n", 1 );
			gmeTextNote.GetComponent<Text>().text = strSYYL;
		}
        if (strSYYL.Contains("#SYYLzhenzhu1"))
		{
            Regex regex1 = new Regex( "#SYYLzhenzhu1" );
            // Regex.Replace with a count of 1 changes only the first occurrence, here to the
            // "[II]" placeholder.
            strSYYL = regex1.Replace( strSYYL, "[II]", 1 );

            GameObject tmpg1 = GameObject.Instantiate( Resources.Load<GameObject>( "SYYLzhenzhu1yellow" ) );
            //
            fuHaos_SYYL.Add(tmpg1);
            //
			tmpg1.transform.SetParent(gmeTextNote.transform);
            // Parented to the note text, then given unit scale, zero rotation and a position from
            // TextMoveHelper measured at the marker still present in the Text.
            tmpg1.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#SYYLzhenzhu1", 1) + new Vector3(0, 0,0 );
            tmpg1.transform.localScale = Vector3.one;
			tmpg1.transform.localEulerAngles = Vector3.zero;
			gmeTextNote.GetComponent<Text>().text = strSYYL;
		}
		if (strSYYL.Contains ("#SYYLzhenzhu2"))
		{
			Regex regex2 = new Regex( "#SYYLzhenzhu2" );
			strSYYL = regex2.Replace( strSYYL, "[II]", 1 );
            
            // The second marker uses the same SYYLzhenzhu1yellow prefab and the same steps.
            GameObject tmpg = GameObject.Instantiate( Resources.Load<GameObject>( "SYYLzhenzhu1yellow" ) );
            //
            fuHaos_SYYL.Add(tmpg);
            //
			tmpg.transform.SetParent(gmeTextNote.transform);
			tmpg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#SYYLzhenzhu2", 1) + new Vector3(0, 0,0 );
            tmpg.transform.localScale = Vector3.one;
			tmpg.transform.localEulerAngles = Vector3.zero;
			gmeTextNote.GetComponent<Text>().text = strSYYL;
		}
		// ReplceStr then deals with the other markers.
		ReplceStr(strSYYL);
		#endregion
	}
	#endregion


	/// <summary>
	/// Turns only the first "#" of the section, whatever follows it, into "[II]" with an SYMD-shu
	/// overlay, then runs ReplceStr on the rest. Without any "#" nothing happens and ReplceStr is
	/// not run for that text.
	/// </summary>
	private void ReplceSYMD(string strSYMD)
	{
		#region //* SYMD   
		if (strSYMD.Contains("#"))
		{
			Regex regex1 = new Regex("#");
			strSYMD = regex1.Replace(strSYMD, "[II]", 1);

			GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-shu"));
			tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
			tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#", 1) + new Vector3(0, 0,0 );
			//
			fuHaos_SYMD.Add(tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			// ReplceStr appends its overlays to fuHaos_SYYL; counting first and then moving that
			// new tail into fuHaos_SYMD keeps them alive while SYMD is current. With 3 entries
			// before and 4 added, GetRange(3, 4) is moved and the list is back to 3.
			int countSYYL = fuHaos_SYYL.Count;
			ReplceStr(strSYMD);
			fuHaos_SYMD.AddRange(fuHaos_SYYL.GetRange(countSYYL, fuHaos_SYYL.Count - countSYYL));
			fuHaos_SYYL.RemoveRange(countSYYL, fuHaos_SYYL.Count - countSYYL);
		}
		#endregion
	}


	/// <summary>
	/// Recursive: each call handles one occurrence of the first marker found in a fixed order,
	/// replaces it, places an overlay, updates the Text and calls itself on the new string,
	/// returning right after. The placeholders contain no marker text, so each call removes one
	/// marker and recursion ends when none is left. Overlays go into fuHaos_SYYL, from which
	/// ReplceSYMD moves them when it is the caller.
	/// </summary>
	void ReplceStr(string strSYMD)
	{
        #region //* SYMD 
		// "#mid1yellow" is checked before "#mid1", which is its prefix and would otherwise match
		// first.
		if (strSYMD.Contains("#mid1yellow")) {
			Regex regex1 = new Regex ("#mid1yellow");
			strSYMD = regex1.Replace (strSYMD, "[II]", 1);

			GameObject tmpgg = GameObject.Instantiate (Resources.Load<GameObject> ("SYMD-outfirstyellow"));
			tmpgg.transform.SetParent (gmeTextNote.transform);
			tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
			tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText (gmeCanvasNotesSub1.GetComponent<Canvas> (), gmeTextNote.GetComponent<Text> (), "#mid1yellow", 7) + new Vector3 (-0.25f, 3f, 0);//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr (strSYMD);
			return;
		}
		// "#mid1" through "#mid9" each load their own SYMD-out prefab; the last argument to
		// GetPosAtText and the added offset differ per marker.
		if (strSYMD.Contains("#mid1"))
        {
            Regex regex1 = new Regex("#mid1");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);
            
            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outfirst"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#mid1", 10) + new Vector3(-0.25f, 3f, 0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add(tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		if (strSYMD.Contains("#mid2"))
        {
            Regex regex1 = new Regex("#mid2");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outecond"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#mid2", 7) + new Vector3(-0.25f, 3f, 0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		if (strSYMD.Contains("#mid3"))
        {
            Regex regex1 = new Regex("#mid3");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outthire"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#mid3", 7) + new Vector3(-0.25f, 3f, 0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		if (strSYMD.Contains("#mid4"))
        {
            Regex regex1 = new Regex("#mid4");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outfourth"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#mid4", 7) + new Vector3(-0.25f, 3f, 0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		if (strSYMD.Contains("#mid5"))
        {
            Regex regex1 = new Regex("#mid5");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outfive"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#mid5", 1) + new Vector3(0, 3f,0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		if (strSYMD.Contains("#mid6"))
        {
            Regex regex1 = new Regex("#mid6");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outsix"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#mid6", 7) + new Vector3(-0.3f, 3f,0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		if (strSYMD.Contains("#mid7"))
        {
            Regex regex1 = new Regex("#mid7");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outseven"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#mid7", 7) + new Vector3(-0.3f, 3f,0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		if (strSYMD.Contains("#mid8"))
        {
            Regex regex1 = new Regex("#mid8");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outeight"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#mid8", 7) + new Vector3(-0.3f, 3f,0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		if (strSYMD.Contains("#mid9"))
        {
            Regex regex1 = new Regex("#mid9");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outnine"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#mid9", 7) + new Vector3(-0.25f, 3f,0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		// "#midline" becomes the shorter "[I]" placeholder.
		if (strSYMD.Contains("#midline"))
        {
            Regex regex1 = new Regex("#midline");
            strSYMD = regex1.Replace(strSYMD, "[I]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-outline"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#midline", 7) + new Vector3(-0.25f, 3f,0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		// A bare "#" is checked after every "#mid" form, since it matches the start of all of
		// them; it takes whichever "#" comes first in the text.
		if (strSYMD.Contains("#"))
        {
            Regex regex1 = new Regex("#");
            strSYMD = regex1.Replace(strSYMD, "[II]", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-shu"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "#", 1) + new Vector3(0, 0,0 );//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		// "▲" and "●" become two spaces, and their overlays sit at the position TextMoveHelper
		// returns, with no added offset.
		if (strSYMD.Contains("▲"))
        {
            Regex regex1 = new Regex("▲");
            strSYMD = regex1.Replace(strSYMD, "  ", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-triangle"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "▲", 0);//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		if (strSYMD.Contains("●"))
        {
            Regex regex1 = new Regex("●");
            strSYMD = regex1.Replace(strSYMD, "  ", 1);

            GameObject tmpgg = GameObject.Instantiate(Resources.Load<GameObject>("SYMD-dot"));
            tmpgg.transform.SetParent(gmeTextNote.transform);
            tmpgg.transform.localScale = Vector3.one;
			tmpgg.transform.localEulerAngles = Vector3.zero;
            tmpgg.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "●", 0);//gmeCanvasNotesSub1
			//
			fuHaos_SYYL.Add (tmpgg);
			//
			gmeTextNote.GetComponent<Text>().text = strSYMD;
			ReplceStr(strSYMD);
			return;
		}
		#endregion
	}

}
