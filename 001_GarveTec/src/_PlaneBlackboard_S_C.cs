/*
 * Shows one section of the current scene's notes at a time on a blackboard panel in the 3D scene.
 * Each frame Update checks which section object, or the back object, is on the layer named by
 * AiVF0Wc6T(482). It then loads the notes text resource, cuts that section out between its start
 * and end markers and writes it into a UI Text. For two sections the text then goes through
 * ReplceSYMD and ReplceStr, which swap marker strings for prefab objects spawned over the marker
 * positions. strCurrent ties these steps together: it prevents reloading, picks the highlighted
 * section and decides which spawned objects are destroyed.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using JLSGUbWRWlHBPFk832;

public class _PlaneBlackboard_S_C : MonoBehaviour
{
    /// <summary>
    /// When this object is on the selected layer and Lab3D.mouseState is 1, Update tears down the
    /// lab state and loads another scene.
    /// </summary>
    public GameObject gmeBack;
    public GameObject gme3DTextNameOfShiYan;
    /// <summary>
    /// Update tests the six section objects gmeSYMD through gmeSYSJ in declaration order, and the
    /// first one on the selected layer wins. Each frame it also dims every one of them through its
    /// MeshRenderer colour and then brightens the current one.
    /// </summary>
    public GameObject gmeSYMD;
    public GameObject gmeSYYL;
    public GameObject gmeSYQC;
    public GameObject gmeSYBZ;
    public GameObject gmeSYJL;
    public GameObject gmeSYCJ;
    public GameObject gmeSYSJ;
    /// <summary>
    /// The mask's sizeDelta height is the visible area that Update compares against the scaled text
    /// height to size the scrollbar.
    /// </summary>
    public GameObject gmeRawImageMask;
    public GameObject gmeTextNote;
    public GameObject gmeScrollBar;
    /// <summary>
    /// This object is active only while the SYSJ section is current, because Update hides it every
    /// frame and re-enables it only for that key.
    /// </summary>
    public GameObject gmeBiaoGe;

    private float scrollVValue1;
    private RectTransform rectTransformTextNote;
    /// <summary>
    /// Holds the key string of the section whose text is loaded. A section reloads only when its
    /// key differs from this value, so switching tabs costs one resource load rather than one per
    /// frame.
    /// </summary>
    [HideInInspector] public string strCurrent;
    private Text noteText;
    /// <summary>
    /// Set on the first Update that finds a notes name, so the title and its font size are applied
    /// once, after Lab3D has a scene to describe.
    /// </summary>
    private bool isFirstUpdate;
    private string strCurrentShowModel;
    /// <summary>
    /// Found by name under this object. Its Canvas is handed to TextMoveHelper.GetPosAtText when
    /// placing spawned symbol objects.
    /// </summary>
    private GameObject gmeCanvasNotesSub1;
    /// <summary>
    /// These lists hold the symbol objects spawned by ReplceStr and ReplceSYMD. Update destroys the
    /// contents of each list once a different section becomes current.
    /// </summary>
    private List<GameObject> fuHaos_SYYL = new List<GameObject>();
    private List<GameObject> fuHaos_SYMD = new List<GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Caches the child canvas and the Text and RectTransform components that the scrolling and
        // symbol placement read every frame.
        gmeCanvasNotesSub1 = Lab3D.GetChildGameObjectByName(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6850));
        noteText = gmeTextNote.GetComponent<Text>();
        scrollVValue1 = gmeScrollBar.GetComponent<Scrollbar>().value;
        rectTransformTextNote = gmeTextNote.GetComponent<RectTransform>();
        // Starts with gmeSYMD on the selected layer, so the first section shown is the one keyed
        // by AiVF0Wc6T(6886).
        gmeSYMD.layer = LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // Nothing is shown until Lab3D names a notes resource; an empty name skips the whole
        // frame, including the scrollbar and highlighting.
        if (Lab3D.currentSceneNotesName == string.Empty)
        {
            return;
        }
        // The layer is set again here, so SYMD is also the starting section when Start ran before
        // the scene data was ready.
        if (!isFirstUpdate)
        {
            isFirstUpdate = true;
            gmeSYMD.layer = LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482));
            gme3DTextNameOfShiYan.GetComponent<TextMesh>().text = Lab3D.currentSceneTitleName;
            // Picks the title font size by length: 19 or more characters gives 17, under 16 gives
            // 25, and 16 to 18 gives 22. For example, a 17-character title gets size 22.
            if (Lab3D.currentSceneTitleName.Length >= 19)
            {
                gme3DTextNameOfShiYan.GetComponent<TextMesh>().fontSize = 17;
            }
            else if (Lab3D.currentSceneTitleName.Length < 16)
            {
                gme3DTextNameOfShiYan.GetComponent<TextMesh>().fontSize = 25;
            }
            else
            {
                gme3DTextNameOfShiYan.GetComponent<TextMesh>().fontSize = 22;
            }
        }

        // The branches are tested in order, and only the first object found on the selected layer
        // is handled this frame.
        if (gmeSYMD.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            // Comparing against strCurrent means the resource is loaded and parsed only on the
            // frame the section changes.
            if (strCurrent != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6886))
            {
                strCurrent = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6886);
                // Resources.Load returns the asset, and ToString gives the text that the markers
                // are searched in.
                string strSYMD = Resources.Load(Lab3D.currentSceneNotesName).ToString();
                // Each pass deletes the single character at the match position and searches again,
                // so the loop runs until the marker string no longer occurs anywhere.
                int index = strSYMD.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                while (index != -1)
                {
                    strSYMD = strSYMD.Substring(0, index) + strSYMD.Substring(index + 1, strSYMD.Length - index - 1);
                    index = strSYMD.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                }
                // The same deletion loop runs for a second marker before the section markers are
                // searched.
                index = strSYMD.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                while (index != -1)
                {
                    strSYMD = strSYMD.Substring(0, index) + strSYMD.Substring(index + 1, strSYMD.Length - index - 1);
                    index = strSYMD.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                }
                // The section lies between the first start marker and the first end marker in the
                // cleaned text.
                int indexStart = strSYMD.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6912));
                int indexEnd = strSYMD.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6940));
                string pText;
                if (indexStart != -1)
                {
                    // The slice begins 13 characters after the start marker's position and drops
                    // one character before the end marker. With indexStart 100 and indexEnd 200 it
                    // takes 86 characters, from index 113 through 198.
                    pText = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6964) + strSYMD.Substring(indexStart + 13, indexEnd - indexStart - 14);
                }
                else
                {
                    // Without a start marker, only the heading prefix is shown.
                    pText = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6964);
                }
                // The Text is set before ReplceSYMD runs, so the Text that the position helper
                // reads still holds the markers.
                noteText.text = pText;
                // ReplceSYMD replaces one SYMD marker and then passes the text to ReplceStr, so
                // symbols spawned here are owned by fuHaos_SYMD.
                ReplceSYMD(pText);
            }
        }
        else if (gmeSYYL.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            if (strCurrent != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6984))
            {
                strCurrent = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6984);
                string strSYYL = Resources.Load(Lab3D.currentSceneNotesName).ToString();
                int index = strSYYL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                while (index != -1)
                {
                    strSYYL = strSYYL.Substring(0, index) + strSYYL.Substring(index + 1, strSYYL.Length - index - 1);
                    index = strSYYL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                }
                index = strSYYL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                while (index != -1)
                {
                    strSYYL = strSYYL.Substring(0, index) + strSYYL.Substring(index + 1, strSYYL.Length - index - 1);
                    index = strSYYL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                }
                int indexStart = strSYYL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6996));
                int indexEnd = strSYYL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7024));
                string pString;
                if (indexStart != -1)
                {
                    pString = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7048) + strSYYL.Substring(indexStart + 13, indexEnd - indexStart - 14);
                }
                else
                {
                    pString = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7048);
                }
                noteText.text = pString;
                // Symbols spawned here stay in fuHaos_SYYL and are destroyed once another section
                // becomes current.
                ReplceStr(pString);
            }
        }
        else if (gmeSYQC.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            // This section and the next two only extract and show text; no symbol objects are
            // spawned for them.
            if (strCurrent != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7068))
            {
                strCurrent = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7068);
                string strSYQC = Resources.Load(Lab3D.currentSceneNotesName).ToString();
                int index = strSYQC.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                while (index != -1)
                {
                    strSYQC = strSYQC.Substring(0, index) + strSYQC.Substring(index + 1, strSYQC.Length - index - 1);
                    index = strSYQC.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                }
                index = strSYQC.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                while (index != -1)
                {
                    strSYQC = strSYQC.Substring(0, index) + strSYQC.Substring(index + 1, strSYQC.Length - index - 1);
                    index = strSYQC.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                }
                int indexStart = strSYQC.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7080));
                int indexEnd = strSYQC.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7108));
                string pResult;
                if (indexStart != -1)
                {
                    pResult = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7132) + strSYQC.Substring(indexStart + 13, indexEnd - indexStart - 14);
                }
                else
                {
                    pResult = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7132);
                }
                noteText.text = pResult;
            }
        }
        else if (gmeSYBZ.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            if (strCurrent != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7204))
            {
                strCurrent = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7204);
                string strSYBZ = Resources.Load(Lab3D.currentSceneNotesName).ToString();
                int index = strSYBZ.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                while (index != -1)
                {
                    strSYBZ = strSYBZ.Substring(0, index) + strSYBZ.Substring(index + 1, strSYBZ.Length - index - 1);
                    index = strSYBZ.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                }
                index = strSYBZ.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                while (index != -1)
                {
                    strSYBZ = strSYBZ.Substring(0, index) + strSYBZ.Substring(index + 1, strSYBZ.Length - index - 1);
                    index = strSYBZ.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                }
                int indexStart = strSYBZ.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7216));
                int indexEnd = strSYBZ.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7244));
                string pSteps;
                if (indexStart != -1)
                {
                    pSteps = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7268) + strSYBZ.Substring(indexStart + 13, indexEnd - indexStart - 14);
                }
                else
                {
                    pSteps = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7268);
                }
                noteText.text = pSteps;
            }
        }
        else if (gmeSYJL.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            if (strCurrent != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7288))
            {
                strCurrent = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7288);
                string strSYJL = Resources.Load(Lab3D.currentSceneNotesName).ToString();
                int index = strSYJL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                while (index != -1)
                {
                    strSYJL = strSYJL.Substring(0, index) + strSYJL.Substring(index + 1, strSYJL.Length - index - 1);
                    index = strSYJL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6898));
                }
                index = strSYJL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                while (index != -1)
                {
                    strSYJL = strSYJL.Substring(0, index) + strSYJL.Substring(index + 1, strSYJL.Length - index - 1);
                    index = strSYJL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6904));
                }
                int indexStart = strSYJL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7300));
                int indexEnd = strSYJL.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7328));
                string pRecord;
                if (indexStart != -1)
                {
                    pRecord = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7352) + strSYJL.Substring(indexStart + 13, indexEnd - indexStart - 14);
                }
                else
                {
                    pRecord = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7352);
                }
                noteText.text = pRecord;
            }
        }
        else if (gmeSYSJ.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            // This section shows a fixed string instead of text from the notes resource, and it
            // also enables gmeBiaoGe further down.
            if (strCurrent != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123176))
            {
                strCurrent = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123176);
                noteText.text = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123188);
            }
        }
        else if (gmeBack.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            // The back branch does not set strCurrent. It runs on any frame where the layer and
            // mouseState both match, until the scene load takes effect.
            AudioListener.pause = true;
            if (Lab3D.typeOf3D == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7372))
            {
                UnityEngine.Cursor.visible = true;
            }
            // Switches the camera's LED mode to the AiVF0Wc6T(7388) value only when it is
            // currently AiVF0Wc6T(7380), then applies it through the CameraMain_S found by name.
            if (CameraMain_S.NowShowModel == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7380))
            {
                CameraMain_S.NowShowModel = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7388);
                GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<CameraMain_S>().ChangeLEDShow(CameraMain_S.NowShowModel);
            }
            // The socket is closed only when both the named object and its TcpClient_S component
            // exist.
            if (GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7404)) != null
                && GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7404)).GetComponent<TcpClient_S>() != null)
            {
                GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7404)).GetComponent<TcpClient_S>().SocketQuit();
            }
            if (Lab3D.LabModel == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7426))
            {
                // The menu object is reused if it is already in the scene; otherwise it is created
                // from the prefab resource.
                GameObject gmeMenu = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7442));
                if (gmeMenu == null)
                {
                    gmeMenu = Instantiate(Resources.Load(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7480)), Vector3.zero, Quaternion.identity) as GameObject;
                }
                // The menu is rotated 90 degrees about Y for the two listed scene names and reset
                // to zero rotation for all others.
                if (Lab3D.currentSceneName == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7590)
                    || Lab3D.currentSceneName == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7616))
                {
                    gmeMenu.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                }
                else
                {
                    gmeMenu.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }
                // The instance is renamed to the name used by GameObject.Find, so a later exit
                // finds it instead of creating another.
                gmeMenu.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7442);
                gmeMenu.SetActive(true);
            }
            // Clears Lab3D's links and object list and updates the player before the single-mode
            // load replaces the current scene.
            Lab3D.RemoveAllLinkeds();
            Lab3D.labObjs.Clear();
            Lab3D.UpdatePlayerAndPlayerControl();
            SceneManager.LoadScene(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(414), LoadSceneMode.Single);
        }

        // The scrollbar logic below runs every frame for whichever text is current.
        Vector2 sizeMask = gmeRawImageMask.GetComponent<RectTransform>().sizeDelta;
        float heightMask = sizeMask.y;
        // Converts the Text's preferred height into the mask's units. A preferred height of 1005
        // gives (1005 - 5) * 0.0028 = 2.8.
        float heightText = (noteText.preferredHeight - 5f) * 0.0028f;
        rectTransformTextNote.anchoredPosition = new Vector3(0f, 0f, 0f);
        // The ratio of mask height to text height decides scrolling. With a mask of 1.4 and text
        // of 2.8 the ratio is 0.5, and a text height of 0 gives infinity, which counts as fitting.
        float ratio = Mathf.Abs(heightMask / heightText);
        // When the text is taller than the mask, the handle size is the visible fraction. The
        // offset is (text - mask) * (1 - value), so a value of 1 shows the top and 0 shifts the
        // text up by the full overflow (1.4 in the example).
        if (ratio <= 1f)
        {
            gmeScrollBar.SetActive(true);
            gmeScrollBar.GetComponent<Scrollbar>().size = ratio;
            noteText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, (heightText - heightMask) * (1f - gmeScrollBar.GetComponent<Scrollbar>().value), 0f);
        }
        else
        {
            // When the text fits, the bar is hidden and the value is reset to 1, so the next long
            // text starts at its top.
            gmeScrollBar.GetComponent<Scrollbar>().size = 1f;
            gmeScrollBar.GetComponent<Scrollbar>().value = 1f;
            gmeScrollBar.SetActive(false);
        }

        // All six section materials are reset to dark grey each frame before the current one is
        // brightened, so at most one stays highlighted.
        gmeSYMD.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeSYYL.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeSYQC.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeSYBZ.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeSYJL.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeSYSJ.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeBiaoGe.SetActive(false);

        // The highlight follows strCurrent and not the layers, so the last loaded section stays
        // lit while the back object is selected.
        if (strCurrent == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6886))
        {
            gmeSYMD.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (strCurrent == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6984))
        {
            gmeSYYL.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (strCurrent == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7068))
        {
            gmeSYQC.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (strCurrent == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7204))
        {
            gmeSYBZ.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (strCurrent == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7288))
        {
            gmeSYJL.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (strCurrent == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123176))
        {
            gmeSYSJ.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
            gmeBiaoGe.SetActive(true);
        }

        // Symbols spawned for the SYYL section are destroyed whenever a different section key is
        // current.
        if (strCurrent != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6984) && fuHaos_SYYL.Count != 0)
        {
            for (int i = 0; i < fuHaos_SYYL.Count; i++)
            {
                UnityEngine.Object.Destroy(fuHaos_SYYL[i]);
            }
        }
        // The same applies to symbols owned by the SYMD section.
        if (strCurrent != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6886) && fuHaos_SYMD.Count != 0)
        {
            for (int i = 0; i < fuHaos_SYMD.Count; i++)
            {
                UnityEngine.Object.Destroy(fuHaos_SYMD[i]);
            }
        }
    }

    /// <summary>
    /// Handles a single occurrence of the AiVF0Wc6T(7668) marker: it swaps the marker for a
    /// replacement string, spawns its prefab over the marker and then passes the rest to ReplceStr.
    /// Text without this marker is left untouched, and ReplceStr is not called.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReplceSYMD(string strSYMD)
    {
        if (strSYMD.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7668)))
        {
            Regex rSYMD = new Regex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7668));
            // The count argument 1 limits Regex.Replace to the first match, so only that
            // occurrence changes.
            strSYMD = rSYMD.Replace(strSYMD, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7674), 1);
            // The spawned object is parented under the note Text with unit scale and zero
            // rotation, so it moves with the text when it scrolls.
            GameObject goMD = Instantiate<GameObject>(Resources.Load<GameObject>(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7686)));
            goMD.transform.SetParent(gmeTextNote.transform);
            goMD.transform.localScale = Vector3.one;
            goMD.transform.localEulerAngles = Vector3.zero;
            // The lookup runs before the Text is updated, so the Text it reads still contains the
            // marker. The result is raised by 3 units on Y.
            goMD.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7668), 1) + new Vector3(0f, 3f, 0f);
            fuHaos_SYMD.Add(goMD);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            // Records how many SYYL symbols existed before ReplceStr adds more. For example, with
            // 2 existing and 3 added, GetRange(2, 3) moves the new ones here and RemoveRange(2, 3)
            // removes them from fuHaos_SYYL.
            int firstYL = fuHaos_SYYL.Count;
            ReplceStr(strSYMD);
            fuHaos_SYMD.AddRange(fuHaos_SYYL.GetRange(firstYL, fuHaos_SYYL.Count - firstYL));
            fuHaos_SYYL.RemoveRange(firstYL, fuHaos_SYYL.Count - firstYL);
        }
    }

    /// <summary>
    /// Each call handles the first occurrence of the first marker found, tested in a fixed order.
    /// It replaces that occurrence, spawns that marker's prefab at its position, writes the text
    /// and recurses. The recursion goes one level deeper per replaced marker and stops when none of
    /// the five markers is found.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReplceStr(string strSYMD)
    {
        // Markers are tested in this order, so an earlier marker is fully processed across
        // recursive calls before a later one is handled.
        if (strSYMD.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7754)))
        {
            Regex rSYMD = new Regex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7754));
            // Replaces only the first match, so each recursive level removes exactly one
            // occurrence.
            strSYMD = rSYMD.Replace(strSYMD, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7674), 1);
            GameObject goYL = Instantiate<GameObject>(Resources.Load<GameObject>(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7766)));
            goYL.transform.SetParent(gmeTextNote.transform);
            goYL.transform.localScale = Vector3.one;
            // The position is taken from the Text before it is overwritten, so the marker is still
            // present. Different markers pass different integers and offsets to the helper.
            goYL.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7754), 7) + new Vector3(-0.25f, 3f, 0f);
            fuHaos_SYYL.Add(goYL);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            // Recurses on the updated string to handle the next remaining marker.
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7868)))
        {
            // Same steps for the next marker, with its own prefab, integer argument 10 and an
            // offset that does not raise the object on Y.
            Regex rSYMD = new Regex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7868));
            strSYMD = rSYMD.Replace(strSYMD, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7674), 1);
            GameObject goYL = Instantiate<GameObject>(Resources.Load<GameObject>(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7882)));
            goYL.transform.SetParent(gmeTextNote.transform);
            goYL.transform.localScale = Vector3.one;
            goYL.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7868), 10) + new Vector3(-0.25f, 0f, 0f);
            fuHaos_SYYL.Add(goYL);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7992)))
        {
            Regex rSYMD = new Regex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7992));
            strSYMD = rSYMD.Replace(strSYMD, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7674), 1);
            GameObject goYL = Instantiate<GameObject>(Resources.Load<GameObject>(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8004)));
            goYL.transform.SetParent(gmeTextNote.transform);
            goYL.transform.localScale = Vector3.one;
            goYL.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7992), 7) + new Vector3(-0.25f, 3f, 0f);
            fuHaos_SYYL.Add(goYL);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8110)))
        {
            Regex rSYMD = new Regex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8110));
            strSYMD = rSYMD.Replace(strSYMD, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7674), 1);
            GameObject goYL = Instantiate<GameObject>(Resources.Load<GameObject>(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8122)));
            goYL.transform.SetParent(gmeTextNote.transform);
            goYL.transform.localScale = Vector3.one;
            goYL.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8110), 7) + new Vector3(-0.25f, 3f, 0f);
            fuHaos_SYYL.Add(goYL);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8366)))
        {
            Regex rSYMD = new Regex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8366));
            strSYMD = rSYMD.Replace(strSYMD, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7674), 1);
            GameObject goYL = Instantiate<GameObject>(Resources.Load<GameObject>(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8374)));
            goYL.transform.SetParent(gmeTextNote.transform);
            goYL.transform.localScale = Vector3.one;
            // This last marker's symbol is placed at the helper's position with no added offset.
            goYL.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8366), 5);
            fuHaos_SYYL.Add(goYL);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
    }

    /// <summary>
    /// Setting mouseState to 0 keeps the back branch in Update from firing until Lab3D.mouseState
    /// is set back to 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void unfree()
    {
        Lab3D.mouseState = 0;
    }
}
