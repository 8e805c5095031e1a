/*
 * Draws an interactive graph panel for one curve object: axes, grid lines with number labels, a
 * toggle per curve, and each curve drawn as diamond dots and/or line segments. Awake creates a
 * LabObjectCurve and registers it in Lab3D.labObjs; that object holds the shared state (center
 * offset, pixels per step, units per step, colours, curve list), and every draw method reads from
 * it. Table curves ("数表2D") are filled from table columns by OnButtonRefreshClick. Live curves
 * ("数表1D") are sampled in Update while recording, driven by the Record/Pause/Stop buttons. Every
 * redraw first destroys the children with its own name prefix and then rebuilds them, so the
 * ReFresh methods can run in any order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _PanelCurveObject_S : MonoBehaviour
{
    public GameObject gmePanelBody;
    
    public GameObject gmePanelX;
    public GameObject gmePanelY;

    public GameObject gmePanelXCross;
    public GameObject gmePanelYCross;

    public GameObject gmePanelXSub;
    public GameObject gmePanelYSub;

    public GameObject gmePanelXSubDot;
    public GameObject gmePanelYSubDot;

    public Text textX;
    public Text textY;

    public Text textXNumber;
    public Text textYNumber;

    public GameObject gmePixelScaleX;
    public GameObject gmePixelScaleY;

    public GameObject gmeToggleIsShow;
    public GameObject gmePanelBaseLine;
    public GameObject gmePanelBaseDot;

    public GameObject gmeButtonRecord;
    public GameObject gmeButtonPause;
    public Text textButtonPause;
    public GameObject gmeButtonStop;
    public GameObject gmeButtonSetting;

    /// <summary>
    /// Pixel offset of the data origin from the center of gmePanelBody, in panel-local units. Curve
    /// points, axes and grid lines are all positioned relative to it.
    /// </summary>
    public float centerX;
    public float centerY;

    /// <summary>
    /// Scratch values for the current drag. For a center drag this is the mouse-to-center offset;
    /// for a scale drag it is the mouse position when the drag started.
    /// </summary>
    public float relativeX;
    public float relativeY;
    /// <summary>
    /// Pixels-per-step values captured when a scale drag starts, so that each drag event applies
    /// the total mouse delta rather than adding to the previous result.
    /// </summary>
    private float fOldScalePixelX;
    private float fOldScalePixelY;
    
    /// <summary>
    /// Cached size of gmePanelBody. Update compares the current size against it to detect a resize,
    /// and the grid and toggle layout use it as the drawing size.
    /// </summary>
    private float oldWidth;
    private float oldHeight;

    /// <summary>
    /// Shared model for this panel. It is created in Awake and removed from Lab3D.labObjs in
    /// OnDestroy; the settings panel gets the same reference.
    /// </summary>
    public LabObjectCurve labObjCurve;

    /// <summary>
    /// Minimum gap in real seconds between two live samples.
    /// </summary>
    float fStepTimeForRecord;
    /// <summary>
    /// Value of Time.realtimeSinceStartup when the last live sample was taken.
    /// </summary>
    float fOldTime;
    float fRecordTime;
    /// <summary>
    /// Record-time origin. It is shifted forward by each pause so that the paused time does not
    /// count toward fRecordTime.
    /// </summary>
    float fStartRecordTime;
    /// <summary>
    /// Time.time captured when recording was paused; resuming uses it to measure the pause length.
    /// </summary>
    float fPauseRecordTime;

    /// <summary>
    /// Set by the toggle callback so that Update performs a single full redraw on the next frame.
    /// </summary>
    bool isToggleChanged;

    void Awake()
    {
        // The GameObject is renamed to the class name here; Start later renames it to
        // labObjCurve.name.
        gameObject.name = GetType().ToString();
        // The model is created and registered here, before any Start runs, so other objects can
        // find it in Lab3D.labObjs during their own Start.
        labObjCurve = new LabObjectCurve();
        
        labObjCurve.fWidth = gameObject.GetComponent<RectTransform>().rect.width;
        labObjCurve.fHeight = gameObject.GetComponent<RectTransform>().rect.height;
        Lab3D.labObjs.Add(labObjCurve);
        labObjCurve.anchoredPosition = gameObject.GetComponent<RectTransform>().anchoredPosition;
        labObjCurve.gmeObj = gameObject;
    }

    // Start is called before the first frame update
    public void Start()
    {
        // The center and the anchored position are read back from labObjCurve instead of the
        // scene. Any values placed on the model after Awake and before Start therefore take effect
        // here.
        centerX = labObjCurve.fCenterX;
        centerY = labObjCurve.fCenterY;

        gameObject.GetComponent<RectTransform>().anchoredPosition = labObjCurve.anchoredPosition;

        // The body size is cached before the first draw, because ReFreshGrid and ReFreshCurveList
        // lay out from oldWidth and oldHeight.
        oldWidth = gmePanelBody.GetComponent<RectTransform>().rect.width;
        oldHeight = gmePanelBody.GetComponent<RectTransform>().rect.height;
        
        labObjCurve.gmeObj.name = labObjCurve.name;

        // Record states used throughout: 0 stopped, 1 recording, 2 paused.
        labObjCurve.iRecordState = 0;

        // The refresh loads the table-backed curves and then performs the first full draw.
        OnButtonRefreshClick();
    }

    // Update is called once per frame
    void Update()
    {
        // The panel position is mirrored into the model every frame, so the model always holds
        // where the user last dragged the panel.
        labObjCurve.anchoredPosition = gameObject.GetComponent<RectTransform>().anchoredPosition;
        // The X axis line follows centerY and the Y axis line follows centerX. Grid lines are
        // children of these axes, so they move with them.
        gmePanelX.GetComponent<RectTransform>().anchoredPosition = new Vector2(gmePanelX.GetComponent<RectTransform>().anchoredPosition.x, centerY);
        gmePanelY.GetComponent<RectTransform>().anchoredPosition = new Vector2(centerX, gmePanelY.GetComponent<RectTransform>().anchoredPosition.y);

        // A live sample is taken only while recording and only when more than fStepTimeForRecord
        // real seconds have passed since the last sample.
        if (labObjCurve.iRecordState == 1 && Time.realtimeSinceStartup - fOldTime > fStepTimeForRecord)
        {
            fOldTime = Time.realtimeSinceStartup;
            // Record time is measured on Lab3D.fTimeUpdate from the start time set when recording
            // began, after pause shifts.
            fRecordTime = Lab3D.fTimeUpdate - fStartRecordTime;
            for (int i = 0; i < labObjCurve.curves.Count; i++)
            {
                // Only live curves are sampled; table curves are left to OnButtonRefreshClick.
                if (labObjCurve.curves[i].strDataSourceType != "数表1D")
                {
                    continue;
                }
                LabObjectCurve.Curve.CurveData curveData = new LabObjectCurve.Curve.CurveData();
                // The reserved name "fTime" plots elapsed record time. Any other name is resolved
                // to a LabProgram variable, whose strValue must parse as a float.
                if (labObjCurve.curves[i].strNameX == "fTime")
                {
                    curveData.fDataX = fRecordTime;
                }
                else
                {
                    int iIndex = LabProgram.NameToIndex(labObjCurve.curves[i].strNameX);
                    if (iIndex != -1)
                    {
                        curveData.fDataX = float.Parse(LabProgram.BLs[iIndex].strValue);
                    }
                    else
                    {
                        // A name not found by LabProgram.NameToIndex returns -1 and records 0 for
                        // that axis.
                        curveData.fDataX = 0;//不取lab的话就取0来顶，以免出错
                    }
                }
                if (labObjCurve.curves[i].strNameY == "fTime")
                {
                    curveData.fDataY = fRecordTime;
                }
                else
                {
                    int iIndex = LabProgram.NameToIndex(labObjCurve.curves[i].strNameY);
                    if (iIndex != -1)
                    {
                        curveData.fDataY = float.Parse(LabProgram.BLs[iIndex].strValue);
                    }
                    else
                    {
                        curveData.fDataY = 0;
                    }
                }
                curveData.fTime = fRecordTime;
                labObjCurve.curves[i].curveDatas.Add(curveData);

                // The first sample has no predecessor, so only its dot is drawn, with no segment.
                // The pixel position is value * fScalePixelX / fScaleX + centerX. For example,
                // with value 2.5, fScaleX 0.5, fScalePixelX 40 and centerX 10, the position is
                // 2.5*40/0.5+10 = 210.
                if (labObjCurve.curves[i].curveDatas.Count == 1)
                {
                    float fX = labObjCurve.curves[i].curveDatas[0].fDataX * labObjCurve.fScalePixelX / labObjCurve.fScaleX + centerX;
                    float fY = labObjCurve.curves[i].curveDatas[0].fDataY * labObjCurve.fScalePixelY / labObjCurve.fScaleY + centerY;
                    if (labObjCurve.curves[i].strDrawType.Contains("点") && labObjCurve.curves[i].isShow)
                    {
                        GameObject gmeCurveDot = Instantiate(gmePanelBaseDot);
                        gmeCurveDot.SetActive(true);
                        gmeCurveDot.name = "dot_" + labObjCurve.curves[i].strShowName + "_" + 0;
                        gmeCurveDot.transform.SetParent(gmePanelBody.transform);
                        gmeCurveDot.transform.localScale = new Vector3(1, 1, 1);
                        gmeCurveDot.transform.Rotate(0, 0, 45);
                        gmeCurveDot.GetComponent<Image>().color = labObjCurve.curves[i].colFront;
                        gmeCurveDot.GetComponent<RectTransform>().anchoredPosition = new Vector2(fX, fY);
                    }
                }
                else
                {
                    // Later samples draw only the newest dot and the segment from the previous
                    // sample. Full redraws happen in ReFreshCurveBL.
                    int iCount = labObjCurve.curves[i].curveDatas.Count;
                    float fOldX = labObjCurve.curves[i].curveDatas[iCount - 2].fDataX * labObjCurve.fScalePixelX / labObjCurve.fScaleX + centerX;
                    float fOldY = labObjCurve.curves[i].curveDatas[iCount - 2].fDataY * labObjCurve.fScalePixelY / labObjCurve.fScaleY + centerY;
                    float fX = labObjCurve.curves[i].curveDatas[iCount - 1].fDataX * labObjCurve.fScalePixelX / labObjCurve.fScaleX + centerX;
                    float fY = labObjCurve.curves[i].curveDatas[iCount - 1].fDataY * labObjCurve.fScalePixelY / labObjCurve.fScaleY + centerY;

                    Rect rectContent = gmePanelBody.GetComponent<RectTransform>().rect;
                    // Coordinates are measured from the body center, so the visible range is
                    // ±width/2 and ±height/2. When both ends lie beyond the same edge, neither the
                    // dot nor the segment is created. A segment that merely crosses the view is
                    // still drawn.
                    if ((fOldX < -rectContent.width / 2 && fX < -rectContent.width / 2) ||
                        (fOldX > rectContent.width / 2 && fX > rectContent.width / 2) ||
                        (fOldY < -rectContent.height / 2 && fY < -rectContent.height / 2) ||
                        (fOldY > rectContent.height / 2 && fY > rectContent.height / 2))
                    {//两个点都在显示区域之外
                        continue;
                    }

                    if (labObjCurve.curves[i].strDrawType.Contains("点") && labObjCurve.curves[i].isShow)
                    {
                        GameObject gmeCurveDot = Instantiate(gmePanelBaseDot);
                        gmeCurveDot.SetActive(true);
                        // The dot_ and line_ prefixes match the ones ReFreshCurveBL and
                        // OnButtonClearClick remove, so objects added here are swept away on the
                        // next full redraw.
                        gmeCurveDot.name = "dot_" + labObjCurve.curves[i].strShowName + "_" + 0;
                        gmeCurveDot.transform.SetParent(gmePanelBody.transform);
                        gmeCurveDot.transform.localScale = new Vector3(1, 1, 1);
                        gmeCurveDot.transform.Rotate(0, 0, 45);
                        gmeCurveDot.GetComponent<Image>().color = labObjCurve.curves[i].colFront;
                        gmeCurveDot.GetComponent<RectTransform>().anchoredPosition = new Vector2(fX, fY);
                    }
                    if (labObjCurve.curves[i].strDrawType.Contains("箭头") && labObjCurve.curves[i].isShow)
                    {
                        GameObject gmeCurveEnd = Instantiate(gmePanelBaseLine);
                        gmeCurveEnd.SetActive(true);
                        gmeCurveEnd.name = "line_" + labObjCurve.curves[i].strShowName + "_" + iCount;
                        gmeCurveEnd.transform.SetParent(gmePanelBody.transform);
                        gmeCurveEnd.transform.localScale = new Vector3(1, 1, 1);
                        // The segment is a 1.3-pixel-thick image. Its length is the distance
                        // between the two points, it is rotated to the angle given by
                        // Math3D.XYToRad, and it is centered on the midpoint. For example, (0,0)
                        // to (30,40) gives length 50 with its center at (15,20).
                        float x = fX - fOldX;
                        float y = fY - fOldY;
                        float lineLenth = Mathf.Sqrt(x * x + y * y);
                        float fRad = Math3D.XYToRad(x, y);
                        gmeCurveEnd.GetComponent<RectTransform>().sizeDelta = new Vector2(lineLenth, 1.3f);
                        gmeCurveEnd.transform.rotation = Quaternion.identity;
                        gmeCurveEnd.transform.Rotate(0, 0, fRad * Mathf.Rad2Deg);
                        gmeCurveEnd.GetComponent<Image>().color = labObjCurve.curves[i].colFront;
                        gmeCurveEnd.GetComponent<RectTransform>().anchoredPosition = new Vector2((fX + fOldX) * 0.5f, (fY + fOldY) * 0.5f);
                    }
                }
            }
        }

        // On resize, the new size is cached first, because the ReFresh methods lay out from
        // oldWidth and oldHeight. The root size and center are also copied into the model before
        // everything is redrawn.
        if (gmePanelBody.GetComponent<RectTransform>().rect.width != oldWidth ||
            gmePanelBody.GetComponent<RectTransform>().rect.height != oldHeight)
        {
            oldWidth = gmePanelBody.GetComponent<RectTransform>().rect.width;
            oldHeight = gmePanelBody.GetComponent<RectTransform>().rect.height;
            labObjCurve.fWidth = gameObject.GetComponent<RectTransform>().rect.width;
            labObjCurve.fHeight = gameObject.GetComponent<RectTransform>().rect.height;
            labObjCurve.fCenterX = centerX;
            labObjCurve.fCenterY = centerY;
            ReFreshGrid();
            ReFreshCurveList();
            ReFreshCurveTable();
            ReFreshCurveBL();
        }
        else if (isToggleChanged)
        {
            ReFreshGrid();
            ReFreshCurveList();
            ReFreshCurveTable();
            ReFreshCurveBL();
            isToggleChanged = false;
        }
    }

    /// <summary>
    /// The mouse position is divided by lossyScale to convert screen pixels to panel-local units.
    /// The stored offset keeps the point under the cursor fixed during the drag.
    /// Lab3D.gmePanelControlDown marks this panel as the one that owns the current mouse press.
    /// </summary>
    public void OnCoordinatePanelDown()
    {
        Lab3D.isMouseCtrlButton = true;
        relativeX = centerX - Input.mousePosition.x / transform.lossyScale.x;
        relativeY = centerY - Input.mousePosition.y / transform.lossyScale.y;
        Lab3D.gmePanelControlDown = this.gameObject;
    }
    public void OnCoordinatePanelDrag()
    {
        // The new center is the local mouse position plus the offset from the press. For example,
        // with lossyScale 2, moving the mouse 100 screen pixels moves the center by 50.
        centerX = Input.mousePosition.x / transform.lossyScale.x + relativeX;
        centerY = Input.mousePosition.y / transform.lossyScale.y + relativeY;
        labObjCurve.fCenterX = centerX;
        labObjCurve.fCenterY = centerY;
        ReFreshGrid();
        ReFreshCurveTable();
        ReFreshCurveBL();
    }

    /// <summary>
    /// Starts a horizontal scale drag: the starting mouse X and the starting pixels-per-step are
    /// recorded.
    /// </summary>
    public void OnScalePixelXPanelDown()
    {
        Lab3D.isMouseCtrlButton = true;
        relativeX = Input.mousePosition.x / transform.lossyScale.x;
        fOldScalePixelX = labObjCurve.fScalePixelX;
        Lab3D.gmePanelControlDown = this.gameObject;
    }
    public void OnScalePixelXPanelDrag()
    {
        float fMousePosition = Input.mousePosition.x / transform.lossyScale.x;
        // Pixels per step change by the mouse delta since the press, with a floor of 10 pixels.
        // For example, old 40, pressed at 200 and dragged to 170 gives 10; dragging further left
        // stays at 10.
        labObjCurve.fScalePixelX = fOldScalePixelX + (fMousePosition - relativeX);
        if (labObjCurve.fScalePixelX < 10)
        {
            labObjCurve.fScalePixelX = 10;
        }
        // Only the grid and the curves are redrawn; the toggle list does not depend on scale.
        ReFreshGrid();
        ReFreshCurveTable();
        ReFreshCurveBL();
    }

    /// <summary>
    /// Same as the X scale drag, applied to the vertical axis.
    /// </summary>
    public void OnScalePixelYPanelDown()
    {
        Lab3D.isMouseCtrlButton = true;
        relativeY = Input.mousePosition.y / transform.lossyScale.y;
        fOldScalePixelY = labObjCurve.fScalePixelY;
        Lab3D.gmePanelControlDown = this.gameObject;
    }
    public void OnScalePixelYPanelDrag()
    {
        float fMousePosition = Input.mousePosition.y / transform.lossyScale.y;
        labObjCurve.fScalePixelY = fOldScalePixelY + (fMousePosition - relativeY);
        if (labObjCurve.fScalePixelY < 10)
        {
            labObjCurve.fScalePixelY = 10;
        }
        ReFreshGrid();
        ReFreshCurveTable();
        ReFreshCurveBL();
    }

    /// <summary>
    /// Marks this panel as owning the mouse press when a toggle is pressed.
    /// </summary>
    public void OnToggleDown()
    {
        Lab3D.isMouseCtrlButton = true;
        Lab3D.gmePanelControlDown = this.gameObject;
    }

    public void OnIsShowToggleChanged()
    {
        // Toggles are matched to curves by order among gmePanelBody's toggleIsShow_ children. This
        // relies on ReFreshCurveList creating one toggle per curve, in curve order, under
        // gmePanelBody; the number of toggles must not exceed labObjCurve.curves.Count.
        int j = 0;
        foreach (Transform t in gmePanelBody.transform)
        {
            if (t.gameObject.name.StartsWith("toggleIsShow_"))//把所有的改变绑定给curve
            {
                labObjCurve.curves[j].isShow = t.gameObject.GetComponent<Toggle>().isOn;
                j++;
            }
        }
        isToggleChanged = true;
    }
    /// <summary>
    /// Redraws the table curves ("数表2D"). All old pixel_ dots and curvePanel_ segments are
    /// destroyed, then each visible table curve is rebuilt as a dot per point plus a segment
    /// joining each point to the previous one. Unlike live curves, table curves have no off-screen
    /// clipping.
    /// </summary>
    private void ReFreshCurveTable()
    {
        // Children are walked from last to first. DestroyImmediate removes the child at once, so
        // walking backwards keeps the remaining indices valid.
        for (int i = gmePanelBody.transform.childCount - 1; i >= 0; i--)
        {
            if (gmePanelBody.transform.GetChild(i).gameObject.name.StartsWith("pixel_"))
            {
                DestroyImmediate(gmePanelBody.transform.GetChild(i).gameObject);
            }
        }
        for (int i = gmePanelBody.transform.childCount - 1; i >= 0; i--)
        {
            if (gmePanelBody.transform.GetChild(i).gameObject.name.StartsWith("curvePanel_"))
            {
                DestroyImmediate(gmePanelBody.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < labObjCurve.curves.Count; i++)
        {
            if (labObjCurve.curves[i].isShow && labObjCurve.curves[i].strDataSourceType == "数表2D")
            {
                // These start at 0, but the j > 0 check means they are always overwritten by point
                // 0 before any segment is drawn.
                float fOldX = 0;
                float fOldY = 0;
                for (int j = 0; j < labObjCurve.curves[i].curveDatas.Count; j++)
                {
                    float fX = labObjCurve.curves[i].curveDatas[j].fDataX;
                    fX = fX * labObjCurve.fScalePixelX / labObjCurve.fScaleX + centerX;
                    float fY = labObjCurve.curves[i].curveDatas[j].fDataY;
                    fY = fY * labObjCurve.fScalePixelY / labObjCurve.fScaleY + centerY;

                    GameObject gmeCurveDot = Instantiate(gmePanelBaseDot);
                    gmeCurveDot.SetActive(true);
                    gmeCurveDot.name = "pixel_" + labObjCurve.curves[i].strShowName + "_" + j;
                    gmeCurveDot.transform.SetParent(gmePanelBody.transform);
                    gmeCurveDot.transform.localScale = new Vector3(1, 1, 1);
                    gmeCurveDot.transform.Rotate(0, 0, 45);
                    gmeCurveDot.GetComponent<Image>().color = labObjCurve.curves[i].colFront;
                    gmeCurveDot.GetComponent<RectTransform>().anchoredPosition = new Vector2(fX, fY);

                    if (j > 0)
                    {
                        GameObject gmeCurveEnd = Instantiate(gmePanelBaseLine);
                        gmeCurveEnd.SetActive(true);
                        gmeCurveEnd.name = "curvePanel_" + labObjCurve.curves[i].strShowName + "_" + j;
                        gmeCurveEnd.transform.SetParent(gmePanelBody.transform);
                        gmeCurveEnd.transform.localScale = new Vector3(1, 1, 1);
                        float x = fX - fOldX;
                        float y = fY - fOldY;
                        float lineLenth = Mathf.Sqrt(x * x + y * y);
                        float fRad = Math3D.XYToRad(x, y);
                        gmeCurveEnd.GetComponent<RectTransform>().sizeDelta = new Vector2(lineLenth, 1.3f);
                        gmeCurveEnd.transform.rotation = Quaternion.identity;
                        gmeCurveEnd.transform.Rotate(0, 0, fRad * Mathf.Rad2Deg);
                        gmeCurveEnd.GetComponent<Image>().color = labObjCurve.curves[i].colFront;
                        gmeCurveEnd.GetComponent<RectTransform>().anchoredPosition = new Vector2((fX + fOldX) * 0.5f, (fY + fOldY) * 0.5f);
                    }
                    fOldX = fX;
                    fOldY = fY;
                }
            }
        }
    }
    /// <summary>
    /// Full redraw of the live curves. All old line_ and dot_ children are removed, then visible
    /// live curves with both axis names set are rebuilt from curveDatas. Dots are drawn when
    /// strDrawType contains "点", and segments when it contains "箭头".
    /// </summary>
    private void ReFreshCurveBL()
    {
        for (int i = gmePanelBody.transform.childCount - 1; i >= 0; i--)
        {
            string strName = gmePanelBody.transform.GetChild(i).gameObject.name;
            if (strName.StartsWith("line_") || strName.StartsWith("dot_"))
            {
                DestroyImmediate(gmePanelBody.transform.GetChild(i).gameObject);
            }
        }
        for (int j = 0; j < labObjCurve.curves.Count; j++)
        {
            if (!labObjCurve.curves[j].isShow)
            {
                continue;
            }
            if (labObjCurve.curves[j].strDataSourceType != "数表1D")
            {
                continue;
            }
            if (labObjCurve.curves[j].strNameX == string.Empty)
            {
                continue;
            }
            if (labObjCurve.curves[j].strNameY == string.Empty)
            {
                continue;
            }

            Rect rectContent = gmePanelBody.GetComponent<RectTransform>().rect;
            float fOldX = 0;
            float fOldY = 0;
            // The previous point starts as the first point, so the k = 0 pass never sees a stale
            // or zero-origin predecessor. An empty curveDatas list skips the loop entirely.
            if (labObjCurve.curves[j].curveDatas.Count > 0)
            {
                fOldX = labObjCurve.curves[j].curveDatas[0].fDataX * labObjCurve.fScalePixelX / labObjCurve.fScaleX + centerX;
                fOldY = labObjCurve.curves[j].curveDatas[0].fDataY * labObjCurve.fScalePixelY / labObjCurve.fScaleY + centerY;
            }

            for (int k = 0; k < labObjCurve.curves[j].curveDatas.Count; k++)
            {
                float fX = labObjCurve.curves[j].curveDatas[k].fDataX;
                fX = fX * labObjCurve.fScalePixelX / labObjCurve.fScaleX + centerX;
                float fY = labObjCurve.curves[j].curveDatas[k].fDataY;
                fY = fY * labObjCurve.fScalePixelY / labObjCurve.fScaleY + centerY;

                if (labObjCurve.curves[j].strDrawType.Contains("点"))
                {
                    GameObject gmeCurveDot = Instantiate(gmePanelBaseDot);
                    gmeCurveDot.SetActive(true);
                    gmeCurveDot.name = "dot_" + labObjCurve.curves[j].strShowName + "_" + k;
                    gmeCurveDot.transform.SetParent(gmePanelBody.transform);
                    gmeCurveDot.transform.localScale = new Vector3(1, 1, 1);
                    gmeCurveDot.transform.Rotate(0, 0, 45);//斜方块
                    gmeCurveDot.GetComponent<Image>().color = labObjCurve.curves[j].colFront;
                    gmeCurveDot.GetComponent<RectTransform>().anchoredPosition = new Vector2(fX, fY);
                }

                // Same rule as the live sampling in Update: a segment is dropped when both ends
                // lie beyond the same edge of the body rect. Dots are still drawn in that case.
                bool isOut = (fOldX < -rectContent.width / 2 && fX < -rectContent.width / 2) ||
                             (fOldX > rectContent.width / 2 && fX > rectContent.width / 2) ||
                             (fOldY < -rectContent.height / 2 && fY < -rectContent.height / 2) ||
                             (fOldY > rectContent.height / 2 && fY > rectContent.height / 2);

                // k > 0 ensures a segment always joins two real samples.
                if (!isOut && k > 0 && labObjCurve.curves[j].strDrawType.Contains("箭头"))
                {
                    GameObject gmeCurveBL = Instantiate(gmePanelBaseLine);
                    gmeCurveBL.SetActive(true);
                    gmeCurveBL.name = "line_" + labObjCurve.curves[j].strShowName + "_" + k;
                    gmeCurveBL.transform.SetParent(gmePanelBody.transform);
                    gmeCurveBL.transform.localScale = new Vector3(1, 1, 1);
                    float x = fX - fOldX;
                    float y = fY - fOldY;
                    float lineLenth = Mathf.Sqrt(x * x + y * y);
                    float fRad = Math3D.XYToRad(x, y);
                    gmeCurveBL.transform.rotation = Quaternion.identity;
                    gmeCurveBL.transform.Rotate(0, 0, fRad * Mathf.Rad2Deg);
                    gmeCurveBL.GetComponent<Image>().color = labObjCurve.curves[j].colFront;
                    gmeCurveBL.GetComponent<RectTransform>().sizeDelta = new Vector2(lineLenth, 1.3f);
                    gmeCurveBL.GetComponent<RectTransform>().anchoredPosition = new Vector2((fX + fOldX) * 0.5f, (fY + fOldY) * 0.5f);
                }

                fOldX = fX;
                fOldY = fY;
            }
        }
    }
    /// <summary>
    /// Rebuilds one show/hide toggle per curve, named toggleIsShow_ plus the curve name.
    /// strShowWhere selects the layout: "toggleList" is a column at the top left; "toggleList1" is
    /// at the top right; "table0" is at the bottom left; "table01" is at the bottom right. Any
    /// other value leaves no toggles.
    /// </summary>
    private void ReFreshCurveList()
    {
        for (int i = gmePanelBody.transform.childCount - 1; i >= 0; i--)
        {
            // DestroyImmediate is used so the old toggles are gone before the right-alignment pass
            // below counts toggleIsShow_ children. A deferred Destroy would leave them in the
            // child list for the rest of the frame.
            if (gmePanelBody.transform.GetChild(i).gameObject.name.StartsWith("toggleIsShow_"))//删除旧的toggleIsShow
            {
                DestroyImmediate(gmePanelBody.transform.GetChild(i).gameObject);
            }
        }

        bool isRight = labObjCurve.strShowWhere == "toggleList1" || labObjCurve.strShowWhere == "table01";
        bool isBottom = labObjCurve.strShowWhere == "table0" || labObjCurve.strShowWhere == "table01";
        if (labObjCurve.strShowWhere != "toggleList" && !isRight && !isBottom)
        {
            return;
        }

        float fPanelWidth = 0;
        for (int i = 0; i < labObjCurve.curves.Count; i++)
        {
            GameObject gmeToggleIsShowTmp = Instantiate(gmeToggleIsShow, UnityEngine.Vector3.zero, this.gmeToggleIsShow.transform.rotation);
            gmeToggleIsShowTmp.SetActive(true);
            gmeToggleIsShowTmp.name = "toggleIsShow_" + labObjCurve.curves[i].strShowName;
            gmeToggleIsShowTmp.transform.SetParent(gmeToggleIsShow.transform.parent);
            gmeToggleIsShowTmp.transform.localScale = gmeToggleIsShow.transform.localScale;
            if (isRight)
            {
                // Placeholder only: right-aligned toggles are repositioned in the pass below, once
                // the widest name is known.
                gmeToggleIsShowTmp.GetComponent<RectTransform>().anchoredPosition = new Vector2(4, 0);
            }
            else if (isBottom)
            {
                // Bottom layout stacks upward from the bottom edge in 15-pixel rows: y =
                // -oldHeight + 10 + 15*i. The top layout stacks downward: y = -10 - 15*i.
                gmeToggleIsShowTmp.GetComponent<RectTransform>().anchoredPosition = new Vector2(4, -oldHeight + 10 + 15 * i);
            }
            else
            {
                gmeToggleIsShowTmp.GetComponent<RectTransform>().anchoredPosition = new Vector2(4, -10 - 15 * i);
            }
            Lab3D.GetChildGameObjectByName(gmeToggleIsShowTmp, "text").GetComponent<Text>().text = labObjCurve.curves[i].strShowName;
            Lab3D.GetChildGameObjectByName(gmeToggleIsShowTmp, "text").GetComponent<Text>().color = labObjCurve.curves[i].colFront;
            // The toggle is set to match the model, so a redraw never changes a curve's
            // visibility.
            gmeToggleIsShowTmp.GetComponent<Toggle>().isOn = labObjCurve.curves[i].isShow;

            // Tracks the widest label's preferredWidth, used for right alignment.
            if (isRight && fPanelWidth < Lab3D.GetChildGameObjectByName(gmeToggleIsShowTmp, "text").GetComponent<Text>().preferredWidth)
            { fPanelWidth = Lab3D.GetChildGameObjectByName(gmeToggleIsShowTmp, "text").GetComponent<Text>().preferredWidth; }
        }

        if (isRight)
        {//靠右显示，按最长的名字对齐
            // The x position is oldWidth - widest*0.72 - 18. For example, with width 300 and
            // widest label 50, this gives 300 - 36 - 18 = 246. The vertical position uses the same
            // row formulas as above, counted in child order.
            int n = 0;
            for (int j = 0; j < gmePanelBody.transform.childCount; j++)
            {
                if (gmePanelBody.transform.GetChild(j).gameObject.name.StartsWith("toggleIsShow_"))
                {
                    float fY = isBottom ? -oldHeight + 10 + 15 * n : -10 - 15 * n;
                    gmePanelBody.transform.GetChild(j).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(oldWidth - fPanelWidth * 0.6f * 1.2f - 18, fY);
                    n++;
                }
            }
        }
    }
    /// <summary>
    /// Rebuilds the axes and grid from the model. Colours come from colFront and colBG, and the
    /// root background is a fixed dark grey with colBG's alpha. The unit handles are placed one
    /// step from the origin. Old grid lines, dot ticks and number labels are destroyed and rebuilt
    /// for every step index that falls within the body.
    /// </summary>
    private void ReFreshGrid()
    {
        gmePanelBody.GetComponent<Image>().color = labObjCurve.colBG;
        gameObject.GetComponent<Image>().color = new Color(0.2f, 0.2f, 0.2f, labObjCurve.colBG.a);
        gmePanelX.GetComponent<Image>().color = labObjCurve.colFront;
        gmePanelXCross.GetComponent<Image>().color = labObjCurve.colFront;
        gmePixelScaleX.GetComponent<Image>().color = labObjCurve.colFront;
        textX.color = labObjCurve.colFront;
        textX.text = labObjCurve.strX;
        gmePanelY.GetComponent<Image>().color = labObjCurve.colFront;
        gmePanelYCross.GetComponent<Image>().color = labObjCurve.colFront;
        gmePixelScaleY.GetComponent<Image>().color = labObjCurve.colFront;
        textY.color = labObjCurve.colFront;
        textY.text = labObjCurve.strY;
        // Each handle sits exactly one step (fScalePixelX or fScalePixelY pixels) from the origin.
        // This is the position of step index 1, which is why the dotted tick loops skip i == 1.
        gmePixelScaleX.GetComponent<RectTransform>().anchoredPosition = new Vector2(centerX + labObjCurve.fScalePixelX, centerY);
        gmePixelScaleY.GetComponent<RectTransform>().anchoredPosition = new Vector2(centerX, centerY + labObjCurve.fScalePixelY);

        //删除旧的
        for (int i = gmePanelX.transform.childCount - 1; i >= 0; i--)
        {
            string strName = gmePanelX.transform.GetChild(i).gameObject.name;
            if (strName.StartsWith("panelGridX_") || strName.StartsWith("panelGridXDot_"))
            {
                DestroyImmediate(gmePanelX.transform.GetChild(i).gameObject);
            }
        }
        for (int i = gmePanelY.transform.childCount - 1; i >= 0; i--)
        {
            if (gmePanelY.transform.GetChild(i).gameObject.name.StartsWith("panelYNumber_"))
            {
                DestroyImmediate(gmePanelY.transform.GetChild(i).gameObject);
            }
        }
        for (int i = gmePanelY.transform.childCount - 1; i >= 0; i--)
        {
            string strName = gmePanelY.transform.GetChild(i).gameObject.name;
            if (strName.StartsWith("panelGridY_") || strName.StartsWith("panelGridYDot_"))
            {
                DestroyImmediate(gmePanelY.transform.GetChild(i).gameObject);
            }
        }
        for (int i = gmePanelX.transform.childCount - 1; i >= 0; i--)
        {
            if (gmePanelX.transform.GetChild(i).gameObject.name.StartsWith("panelXNumber_"))
            {
                DestroyImmediate(gmePanelX.transform.GetChild(i).gameObject);
            }
        }

        // Layout uses the cached body size, which Start and the resize branch in Update keep
        // current.
        float fWidth = oldWidth;
        float fHeight = oldHeight;
        // Main grid lines use colFront at alpha 0.25 and sub grid lines at alpha 0.125.
        Color colMain = new Color(labObjCurve.colFront.r, labObjCurve.colFront.g, labObjCurve.colFront.b, 0.25f);
        Color colSub = new Color(labObjCurve.colFront.r, labObjCurve.colFront.g, labObjCurve.colFront.b, 0.125f);

        #region 生成主坐标
        //纵向求横线
        bool isFirst = true;
        // The range of step indices covers the body height. The start value truncates toward zero,
        // and the loop ends when the line would pass the top. For example, with height 200,
        // centerY 0 and 40 pixels per step, the start is (int)(-2.5) = -2 and 100 + 40i <= 200
        // stops after i = 2, so i runs from -2 to 2. Lines are placed at fScalePixelY*i, relative
        // to the X axis.
        for (int i = (int)((0 - centerY - fHeight / 2) / labObjCurve.fScalePixelY); fHeight / 2 + centerY + labObjCurve.fScalePixelY * i <= fHeight; i++)
        {
            // Only the first index draws nine sub lines below itself. Every later index draws its
            // nine above, so the sub grid also covers the partial step below the first main line.
            if (isFirst)
            {
                isFirst = false;
                if (labObjCurve.isShowSubGrid)
                {
                    for (int k = 1; k <= 9; k++)
                    {
                        GameObject gmeGridSub = Instantiate(gmePanelXSub, UnityEngine.Vector3.zero, this.gmePanelXSub.transform.rotation);
                        gmeGridSub.name = "panelGridX_" + i;
                        gmeGridSub.SetActive(true);
                        gmeGridSub.transform.SetParent(gmePanelXSub.transform.parent);
                        gmeGridSub.transform.localScale = new Vector3(1, 0.3f, 1);
                        gmeGridSub.GetComponent<Image>().color = colSub;
                        gmeGridSub.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, labObjCurve.fScalePixelY * i - labObjCurve.fScalePixelY / 10 * k);
                        gmeGridSub.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, 1);
                    }
                }
            }

            // Index 0 is the axis itself, so it gets no grid line. With the grid off, small dot
            // ticks are drawn instead, except at 0 and at 1, where the unit handle sits.
            if (i != 0 && labObjCurve.isShowGrid)
            {
                GameObject gmeGridY = Instantiate(gmePanelXSub, UnityEngine.Vector3.zero, this.gmePanelXSub.transform.rotation);
                gmeGridY.name = "panelGridX_" + i;
                gmeGridY.SetActive(true);
                gmeGridY.transform.SetParent(gmePanelXSub.transform.parent);
                gmeGridY.transform.localScale = new Vector3(1, 1, 1);
                gmeGridY.GetComponent<Image>().color = colMain;
                gmeGridY.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, labObjCurve.fScalePixelY * i);
                gmeGridY.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, 1);
            }
            else if (i != 0 && i != 1)
            {
                GameObject gmeGridYDot = Instantiate(gmePanelXSubDot, UnityEngine.Vector3.zero, this.gmePanelXSub.transform.rotation);
                gmeGridYDot.name = "panelGridXDot_" + i;
                gmeGridYDot.SetActive(true);
                gmeGridYDot.transform.SetParent(gmePanelXSub.transform.parent);
                gmeGridYDot.transform.localScale = new Vector3(1, 1, 1);
                gmeGridYDot.GetComponent<Image>().color = labObjCurve.colFront;
                gmeGridYDot.GetComponent<RectTransform>().anchoredPosition = new Vector2(centerX + 1, labObjCurve.fScalePixelY * i);
            }

            // The sub lines around the axis are drawn even when the main grid is hidden, as long
            // as the sub grid is on.
            if ((i == 0 || labObjCurve.isShowGrid) && labObjCurve.isShowSubGrid)
            {
                for (int k = 1; k <= 9; k++)
                {
                    GameObject gmeGridSub = Instantiate(gmePanelXSub, UnityEngine.Vector3.zero, this.gmePanelXSub.transform.rotation);
                    gmeGridSub.name = "panelGridX_" + i;
                    gmeGridSub.SetActive(true);
                    gmeGridSub.transform.SetParent(gmePanelXSub.transform.parent);
                    gmeGridSub.transform.localScale = new Vector3(1, 0.3f, 1);
                    gmeGridSub.GetComponent<Image>().color = colSub;
                    gmeGridSub.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, labObjCurve.fScalePixelY * i + labObjCurve.fScalePixelY / 10 * k);
                    gmeGridSub.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, 1);
                }
            }

            GameObject gmeNumY = Instantiate(textYNumber.gameObject, UnityEngine.Vector3.zero, this.gmePanelXSub.transform.rotation);
            gmeNumY.SetActive(true);
            gmeNumY.name = "panelYNumber_" + i;
            gmeNumY.transform.SetParent(textYNumber.transform.parent);
            gmeNumY.transform.localScale = new Vector3(1, 1, 1);
            // The label text is i * fScaleY, so labels show data units rather than pixels. The
            // zero label sits 10 pixels lower than the others, and the X axis draws no zero label,
            // so the origin shows a single 0.
            if (i == 0)
            {
                gmeNumY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-4, -fHeight / 2 - 19 + centerY + labObjCurve.fScalePixelY * i);
            }
            else
            {
                gmeNumY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-4, -fHeight / 2 - 9 + centerY + labObjCurve.fScalePixelY * i);
            }
            gmeNumY.GetComponent<Text>().color = labObjCurve.colFront;
            gmeNumY.GetComponent<Text>().text = (i * labObjCurve.fScaleY).ToString();
        }

        //横向求竖线
        isFirst = true;
        // The same step-index range as the horizontal pass, over the width and centerX, with lines
        // placed at fScalePixelX*i along the Y axis.
        for (int i = (int)((0 - centerX - fWidth / 2) / labObjCurve.fScalePixelX); fWidth / 2 + centerX + labObjCurve.fScalePixelX * i <= fWidth; i++)
        {
            if (isFirst)
            {
                isFirst = false;
                if (labObjCurve.isShowSubGrid)
                {
                    for (int k = 1; k <= 9; k++)
                    {
                        GameObject gmeGridSub = Instantiate(gmePanelYSub, UnityEngine.Vector3.zero, this.gmePanelYSub.transform.rotation);
                        gmeGridSub.name = "panelGridY_" + i;
                        gmeGridSub.SetActive(true);
                        gmeGridSub.transform.SetParent(gmePanelYSub.transform.parent);
                        gmeGridSub.transform.localScale = new Vector3(0.3f, 1, 1);
                        gmeGridSub.GetComponent<Image>().color = colSub;
                        gmeGridSub.GetComponent<RectTransform>().anchoredPosition = new Vector2(labObjCurve.fScalePixelX * i - labObjCurve.fScalePixelX / 10 * k, 0);
                        gmeGridSub.GetComponent<RectTransform>().sizeDelta = new Vector2(1, fHeight);
                    }
                }
            }

            if (i != 0 && labObjCurve.isShowGrid)
            {
                GameObject gmeGridX = Instantiate(gmePanelYSub, UnityEngine.Vector3.zero, this.gmePanelYSub.transform.rotation);
                gmeGridX.name = "panelGridY_" + i;
                gmeGridX.SetActive(true);
                gmeGridX.transform.SetParent(gmePanelYSub.transform.parent);
                gmeGridX.transform.localScale = new Vector3(1, 1, 1);
                gmeGridX.GetComponent<Image>().color = colMain;
                gmeGridX.GetComponent<RectTransform>().anchoredPosition = new Vector2(labObjCurve.fScalePixelX * i, 0);
                gmeGridX.GetComponent<RectTransform>().sizeDelta = new Vector2(1, fHeight);
            }
            else if (i != 0 && i != 1)
            {
                GameObject gmeGridXDot = Instantiate(gmePanelYSubDot, UnityEngine.Vector3.zero, this.gmePanelYSub.transform.rotation);
                gmeGridXDot.name = "panelGridYDot_" + i;
                gmeGridXDot.SetActive(true);
                gmeGridXDot.transform.SetParent(gmePanelYSub.transform.parent);
                gmeGridXDot.transform.localScale = new Vector3(1, 1, 1);
                gmeGridXDot.GetComponent<Image>().color = labObjCurve.colFront;
                gmeGridXDot.GetComponent<RectTransform>().anchoredPosition = new Vector2(labObjCurve.fScalePixelX * i, centerY + 1);
            }

            if ((i == 0 || labObjCurve.isShowGrid) && labObjCurve.isShowSubGrid)
            {
                for (int k = 1; k <= 9; k++)
                {
                    GameObject gmeGridSub = Instantiate(gmePanelYSub, UnityEngine.Vector3.zero, this.gmePanelYSub.transform.rotation);
                    gmeGridSub.name = "panelGridY_" + i;
                    gmeGridSub.SetActive(true);
                    gmeGridSub.transform.SetParent(gmePanelYSub.transform.parent);
                    gmeGridSub.transform.localScale = new Vector3(0.3f, 1, 1);
                    gmeGridSub.GetComponent<Image>().color = colSub;
                    gmeGridSub.GetComponent<RectTransform>().anchoredPosition = new Vector2(labObjCurve.fScalePixelX * i + labObjCurve.fScalePixelX / 10 * k, 0);
                    gmeGridSub.GetComponent<RectTransform>().sizeDelta = new Vector2(1, fHeight);
                }
            }

            // No X label is drawn at index 0; the Y axis pass has already labelled the origin.
            if (i != 0)
            {
                GameObject gmeNumX = Instantiate(textXNumber.gameObject, UnityEngine.Vector3.zero, this.gmePanelYSub.transform.rotation);
                gmeNumX.SetActive(true);
                gmeNumX.name = "panelXNumber_" + i;
                gmeNumX.transform.SetParent(textXNumber.transform.parent);
                gmeNumX.transform.localScale = new Vector3(1, 1, 1);
                // Labels are positioned from the left edge of the body (-fWidth/2), offset by
                // centerX plus i steps, which puts them under the matching vertical line.
                gmeNumX.GetComponent<RectTransform>().anchoredPosition = new Vector2(-fWidth / 2 + centerX + labObjCurve.fScalePixelX * i, -4);
                gmeNumX.GetComponent<Text>().color = labObjCurve.colFront;
                gmeNumX.GetComponent<Text>().text = (i * labObjCurve.fScaleX).ToString();
            }
        }
        #endregion
    }

    /// <summary>
    /// Removing the model keeps Lab3D.labObjs from holding a curve whose panel no longer exists.
    /// </summary>
    private void OnDestroy()
    {
        //删除时同时删除label系统
        Lab3D.labObjs.Remove(labObjCurve);
    }

    /// <summary>
    /// Record button: it is ignored while already recording. From stopped (0), live curve data is
    /// cleared and recording starts from zero record time. From paused (2), recording resumes with
    /// the start time moved forward by the pause length. Settings and Record are disabled while
    /// recording or paused.
    /// </summary>
    public void OnButtonRecordClick()
    {
        if (labObjCurve.iRecordState == 1)
        {//录制中
            return;
        }

        gmeButtonSetting.GetComponent<Button>().interactable = false;
        gmeButtonRecord.GetComponent<Button>().interactable = false;
        gmeButtonPause.GetComponent<Button>().interactable = true;
        gmeButtonStop.GetComponent<Button>().interactable = true;

        if (labObjCurve.iRecordState == 0)
        {//开始
            // Only live curves are cleared. Table curves keep their data because they are refilled
            // from tables, not recorded.
            for (int i = 0; i < labObjCurve.curves.Count; i++)
            {
                if (labObjCurve.curves[i].strDataSourceType == "数表1D")
                {
                    labObjCurve.curves[i].curveDatas.Clear();
                }
            }
            // This redraw removes the old live dots and lines before new samples start arriving in
            // Update.
            ReFreshCurveBL();
            labObjCurve.iRecordState = 1;
            fStartRecordTime = Time.time;
            fRecordTime = Time.time - fStartRecordTime;
        }
        else if(labObjCurve.iRecordState == 2)
        {//继续
            labObjCurve.iRecordState = 1;
            // For example, with a start of 10, a pause at 15 and a resume at 20, the start becomes
            // 15, so record time continues from 5 instead of jumping to 10.
            float fPauseTime = Time.time - fPauseRecordTime;
            fStartRecordTime = fStartRecordTime + fPauseTime;
        }
    }

    /// <summary>
    /// Pause toggles between recording (1) and paused (2), swapping the button label. Resuming
    /// applies the same start-time shift as OnButtonRecordClick. In any other state, only the
    /// button enabling changes.
    /// </summary>
    public void OnButtonPauseClick()
    {
        gmeButtonRecord.GetComponent<Button>().interactable = false;
        gmeButtonPause.GetComponent<Button>().interactable = true;
        gmeButtonStop.GetComponent<Button>().interactable = true;
        if (labObjCurve.iRecordState == 1)
        {
            textButtonPause.text = "继续";
            labObjCurve.iRecordState = 2;
            fPauseRecordTime = Time.time;
        }
        else if (labObjCurve.iRecordState == 2)
        {
            textButtonPause.text = "暂停";
            labObjCurve.iRecordState = 1;
            float fPauseTime = Time.time - fPauseRecordTime;
            fStartRecordTime = fStartRecordTime + fPauseTime;
        }
    }

    /// <summary>
    /// Stop returns to state 0 and re-enables Settings and Record. Recorded data is kept on screen
    /// and in the model until Record or Clear is pressed.
    /// </summary>
    public void OnButtonStopClick()
    {
        gmeButtonSetting.GetComponent<Button>().interactable = true;
        gmeButtonRecord.GetComponent<Button>().interactable = true;
        gmeButtonPause.GetComponent<Button>().interactable = false;
        gmeButtonStop.GetComponent<Button>().interactable = false;

        if (labObjCurve.iRecordState == 1 || labObjCurve.iRecordState == 2)
        {//暂停或者录制的状态下停止
            labObjCurve.iRecordState = 0;
        }
    }

    /// <summary>
    /// Removes the live dot_ and line_ objects and empties curveDatas for every curve, both table
    /// and live. The table curves' pixel_ and curvePanel_ objects stay visible until
    /// ReFreshCurveTable next runs.
    /// </summary>
    public void OnButtonClearClick()
    {
        int i, j;
        for (i = gmePanelBody.transform.childCount - 1; i >= 0; i--)
        {
            if (gmePanelBody.transform.GetChild(i).gameObject.name.StartsWith("dot_"))
            {
                DestroyImmediate(gmePanelBody.transform.GetChild(i).gameObject);
            }
        }
        for (i = gmePanelBody.transform.childCount - 1; i >= 0; i--)
        {
            if (gmePanelBody.transform.GetChild(i).gameObject.name.StartsWith("line_"))
            {
                DestroyImmediate(gmePanelBody.transform.GetChild(i).gameObject);
            }
        }
        for (j = 0; j < labObjCurve.curves.Count; j++)
        {
            labObjCurve.curves[j].curveDatas.Clear();
        }
    }

    /// <summary>
    /// Opens the settings panel only if no child of Canvas3D starts with objCSetting_, so at most
    /// one exists. The panel is created from the objCSetting_ resource, centered on screen and
    /// scaled by PanelFormScaleBase / PanelFormScale. It is then given this panel's model and
    /// GameObject.
    /// </summary>
    public void OnButtonSettingClick()
    {
        GameObject canvasMain = GameObject.Find("Canvas3D");
        GameObject gmeSetting = Lab3D.GetChildGameObjectStartsWith(canvasMain, "objCSetting_");
        if (gmeSetting == null)
        {
            gmeSetting = Instantiate(Resources.Load("objCSetting_"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as GameObject;
            gmeSetting.name = "objCSetting_";
            gmeSetting.transform.SetParent(canvasMain.transform);

            gmeSetting.transform.localScale = new Vector3(Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale,
                Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale);
            gmeSetting.transform.position = new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);

            gmeSetting.GetComponent<_PanelCurveObjectSetting_S>().labObjCurve = labObjCurve;
            gmeSetting.GetComponent<_PanelCurveObjectSetting_S>().gmePanelCurveObject = this.gameObject;
        }
    }

    /// <summary>
    /// Rebuilds every table curve's data from two table columns, then redraws everything. Each axis
    /// name has the form table.column, split at the first dot. For example, "T1.speed" looks up the
    /// table with show name "T1" and its column "speed". The name must contain a dot, because
    /// IndexOf returns -1 otherwise and Substring rejects a negative length.
    /// </summary>
    public void OnButtonRefreshClick()
    {
        int i, m;
        for (i = 0; i < labObjCurve.curves.Count; i++)
        {
            if (labObjCurve.curves[i].strDataSourceType != "数表2D")
            {
                continue;
            }
            // Data is cleared before the name checks, so a table curve with a missing table or
            // column ends up with no points rather than stale ones.
            labObjCurve.curves[i].curveDatas.Clear();
            if (labObjCurve.curves[i].strNameX == string.Empty || labObjCurve.curves[i].strNameY == string.Empty)
            {
                continue;
            }

            string strTmp = labObjCurve.curves[i].strNameX;
            string strToFindX = strTmp.Substring(0, strTmp.IndexOf("."));
            string strToFindXMdName = strTmp.Substring(strTmp.IndexOf(".") + 1, strTmp.Length - strTmp.IndexOf(".") - 1);
            LabObjectTable labObjC = Lab3D.FindLabObjectByShowName(strToFindX) as LabObjectTable;
            int iColumnIndex = -1;
            if (labObjC == null)
            {//没有用到这个table
                Debug.LogError("no Lab3D.labObjs or found");
                continue;
            }
            for (m = 0; m < labObjC.columns.Count; m++)
            {
                if (labObjC.columns[m].strShowName == strToFindXMdName)
                {
                    iColumnIndex = m;
                    break;
                }
            }
            // A column that is not found logs an error and skips only this curve.
            if (iColumnIndex == -1)
            {
                Debug.LogError("no Lab3D.labObjs or found");
                continue;
            }

            string strTmpY = labObjCurve.curves[i].strNameY;
            string strToFindY = strTmpY.Substring(0, strTmpY.IndexOf("."));
            string strToFindYMdName = strTmpY.Substring(strTmpY.IndexOf(".") + 1, strTmpY.Length - strTmpY.IndexOf(".") - 1);
            LabObjectTable labObjCY = Lab3D.FindLabObjectByShowName(strToFindY) as LabObjectTable;
            int iColumnIndexY = -1;
            if (labObjCY == null)
            {//没有用到这个table
                Debug.LogError("no Lab3D.labObjs or found");
                continue;
            }
            for (m = 0; m < labObjCY.columns.Count; m++)
            {
                if (labObjCY.columns[m].strShowName == strToFindYMdName)
                {
                    iColumnIndexY = m;
                    break;
                }
            }
            if (iColumnIndexY == -1)
            {
                Debug.LogError("no Lab3D.labObjs or found");
                continue;
            }

            // Points are paired by row index up to the longer column, and the shorter side is
            // padded with 0. For example, 3 X values and 5 Y values give 5 points, with X = 0 for
            // the last two.
            int iCountX = labObjC.columns[iColumnIndex].recordDatas.Count;
            int iCountY = labObjCY.columns[iColumnIndexY].recordDatas.Count;
            for (int k = 0; k < iCountX || k < iCountY; k++)
            {
                float fX;
                float fY;
                if (k < iCountX)
                {
                    fX = labObjC.columns[iColumnIndex].recordDatas[k].fData;
                }
                else
                {
                    fX = 0;
                }
                if (k < iCountY)
                {
                    fY = labObjCY.columns[iColumnIndexY].recordDatas[k].fData;
                }
                else
                {
                    fY = 0;
                }
                LabObjectCurve.Curve.CurveData curveData = new LabObjectCurve.Curve.CurveData();
                curveData.fDataX = fX;
                curveData.fDataY = fY;
                labObjCurve.curves[i].curveDatas.Add(curveData);
            }
        }

        // The full draw order matches the resize path in Update.
        ReFreshGrid();
        ReFreshCurveList();
        ReFreshCurveTable();
        ReFreshCurveBL();
    }
}
