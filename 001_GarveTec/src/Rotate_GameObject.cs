/*
 * Handles the tilting of a lab object and the angle label that goes with it. Each frame, Update
 * derives an angle from where linkToCenter1 sits relative to linkToCenter2, snaps it near right
 * angles and lets IsXuanZhuan limit it to a range. While dragging, it rotates shapesH and can
 * place linkToCenter1 on a circle around linkToCenter2. ShowDeg copies the transform's z rotation
 * into the linked LabObjectChem's tilt state and writes it into a text label on a canvas found by
 * name. The trigger callbacks set IsinZhiJia, which suppresses ShowDeg and the rotation of
 * shapesH.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using System;
using UnityEngine.UI;

public partial class Rotate_GameObject : MonoBehaviour
{
    Vector3 LocalLinkToCenter1, LocalLinkToCenter2;
    /// <summary>
    /// Anchor point: the label is placed at its screen projection, and linkToCenter1 snaps back to
    /// it when the mouse state is 0.
    /// </summary>
    public GameObject Dot;
    /// <summary>
    /// Moving link point; its offset from linkToCenter2 gives deg, and its layer decides whether
    /// the drag logic runs.
    /// </summary>
    public GameObject linkToCenter1;
    public GameObject linkToCenter2;
    /// <summary>
    /// Rotated each drag frame to deg - 90; IsXuanZhuan reads its z euler to apply the range
    /// limits.
    /// </summary>
    public GameObject shapesH;
    private GameObject gmeObjMain;
    private LabObjectChem labObj;
    private LabObjectChem LabShiGuan;
    private GameObject _Text;
    private Camera _camera;
    /// <summary>
    /// Bounds in degrees compared against shapesH's z euler; IsLianXu selects the mode: 0 none, 1
    /// clamp into the range, 2 push out of the band.
    /// </summary>
    public int minRotation;
    public int maxRotation;
    public int IsLianXu;
    /// <summary>
    /// Angle in degrees of linkToCenter1 around linkToCenter2, written in Update and possibly
    /// overwritten by IsXuanZhuan in the same frame.
    /// </summary>
    private float deg;
    public GameObject GmeShiGuanZhiJia;
    private Vector2 hotSpot;
    private RaycastHit hit;
    public float _H;
    public float _MaxH;
    private GameObject L_UI;
    private Camera L_E;
    private GameObject Mouse3D;
    private GameObject gmeCanvas;
    /// <summary>
    /// Set by the triggers and by the tilt reset in Update; while true, ShowDeg is skipped and
    /// shapesH is not rotated.
    /// </summary>
    private bool IsinZhiJia = false;


    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        gmeObjMain = gameObject;
        // A fresh wrapper used only as the lookup key for the two named-link checks in Update.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;


        _camera = Camera.main;


        LocalLinkToCenter1 = linkToCenter1.transform.localPosition;


        LocalLinkToCenter2 = linkToCenter2.transform.localPosition;

        gmeCanvas = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28412));


        LabObject labobject_1 = Lab3D.FindLabObjectByGameObject(linkToCenter1);
        // LabShiGuan becomes the registered entry whose gmeObj is this object, and the last match
        // wins; Update dereferences it every frame, so registration in Lab3D.labObjs must come
        // before Start.
        foreach (LabObject labobject_2 in Lab3D.labObjs)
        {
            if (labobject_2.gmeObj == base.gameObject)
            {
                LabShiGuan = labobject_2 as LabObjectChem;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        Vector3 localEulerAngles = base.transform.localEulerAngles;
        // When the object is tilted and has more than one link, any link of this type resets the
        // tilt. It clears the stored degree and forceDeg, requests a redraw and zeroes the
        // rotation, and it sets IsinZhiJia so the label and shapesH rotation stop.
        if (localEulerAngles.z != 0f && LabShiGuan.linkedTos.Count > 1)
        {
            for (int i = 0; i < LabShiGuan.linkedTos.Count; i++)
            {
                if (LabShiGuan.linkedTos[i].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800))
                {
                    LabShiGuan.intDates[0] = 0;
                    LabShiGuan.labRongQi.forceDeg = 0f;
                    LabShiGuan.labRongQi.isReDrawAll = true;
                    base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    IsinZhiJia = true;
                }
            }
        }

        // Caches the UI and extra cameras only in this mode or in 3D; the label placement below
        // reads L_E and L_UI without null checks.
        if (Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(14072) || CameraMain_S.Is3D)
        {
            if (L_UI == null)
            {
                L_UI = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(58648)).gameObject;
            }

            if (L_E == null)
            {
                L_E = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60232)).GetComponent<Camera>();
            }

            if (Mouse3D == null)
            {
                Mouse3D = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97668));
            }
        }

        // Repositions an existing label every frame, because the camera or the object can move
        // between ShowDeg calls.
        if (_Text != null)
        {
            if (Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7388))
            {
                Vector3 screenPoint = _camera.WorldToScreenPoint(Dot.transform.position);
                _Text.GetComponent<Text>().fontSize = 15;
                // Strips the suffix that ShowDeg appends and parses the number back. For example,
                // a shown 45 puts the label 30 px left of Dot, while 90 or more puts it 60 px
                // right.
                string degText = _Text.GetComponent<Text>().text.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86172), string.Empty);
                float shownDeg = float.Parse(degText);
                _Text.transform.position = new Vector3(screenPoint.x + 60f, screenPoint.y, 0f);
                if (shownDeg < 90f)
                {
                    _Text.transform.position = new Vector3(screenPoint.x - 30f, screenPoint.y, 0f);
                }
                else
                {
                    _Text.transform.position = new Vector3(screenPoint.x + 60f, screenPoint.y, 0f);
                }
            }
            else if (Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(14072))
            {
                Vector3 screenPoint = L_E.WorldToScreenPoint(Dot.transform.position);
                // Offsets the screen point by the position difference between the two cameras,
                // then unprojects it through the UI camera at the original depth.
                Vector3 uiScreenPoint = screenPoint - (L_E.transform.position - L_UI.transform.position);
                _Text.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(uiScreenPoint.x, uiScreenPoint.y, screenPoint.z));
                // The scale is the label's distance from the UI camera over the canvas distance. A
                // label at the canvas depth keeps scale 1, and one twice as far gets scale 2.
                float labelScale = 1f * Vector3.Distance(L_UI.transform.position, _Text.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position);
                _Text.transform.localScale = new Vector3(labelScale, labelScale, 1f);
            }

            if (Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7380))
            {
                if (CameraMain_S.Is3D)
                {
                    Vector3 screenPoint = L_E.WorldToScreenPoint(Dot.transform.position);
                    Vector3 uiScreenPoint = screenPoint - (L_E.transform.position - L_UI.transform.position);
                    _Text.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(uiScreenPoint.x, uiScreenPoint.y, screenPoint.z));
                    float labelScale = 1f * Vector3.Distance(L_UI.transform.position, _Text.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position);
                    _Text.transform.localScale = new Vector3(labelScale, labelScale, 1f);
                }
                else
                {
                    Vector3 screenPoint = _camera.WorldToScreenPoint(Dot.transform.position);
                    _Text.transform.position = new Vector3(screenPoint.x + 60f, screenPoint.y, 0f);
                }
            }
        }

        GameObject childGameObjectStartsWith = null;
        bool State = false;
        // If any link of this type still resolves to a live object, the label is hidden and the
        // rest of the frame is skipped; no angle or drag work happens.
        foreach (Lab3D.LinkedTo info in LabShiGuan.linkedTos)
        {
            if (info.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748))
            {
                if (Lab3D.FindLabObjectByGuid(info.guid) != null)
                {
                    GameObject GMEFillFilter = Lab3D.FindLabObjectByGuid(info.guid).gmeObj;
                    childGameObjectStartsWith = Lab3D.GetChildGameObjectStartsWith(GMEFillFilter, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19046));
                    State = true;
                }
            }
        }
        if (State)
        {
            if (_Text != null)
            {
                _Text.SetActive(false);
            }
            return;
        }

        float linkDistance = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
        // Floors the radius so linkToCenter1 is never placed on top of linkToCenter2 when
        // repositioned.
        if (linkDistance < 0.03f)
        {
            linkDistance = 0.03f;
        }
        float rad = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
        // Converts radians to degrees (180/π ≈ 57.295776).
        deg = 57.295776f * rad;

        // Snapping applies only when at least one of the two named links is missing. Within 2° of
        // 0, 90, 180, 270 or 360 the angle snaps, with 360 mapping to 0. For example, 88.7 becomes
        // 90 and 358.5 becomes 0.
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)) == null
            || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632)) == null)
        {
            if (Mathf.Abs(deg) < 2f)
            {
                deg = 0f;
            }
            else if (Mathf.Abs(deg - 90f) < 2f)
            {
                deg = 90f;
            }

            if (Mathf.Abs(deg - 180f) < 2f)
            {
                deg = 180f;
            }
            else if (Mathf.Abs(deg - 270f) < 2f)
            {
                deg = 270f;
            }
            else if (Mathf.Abs(deg - 360f) < 2f)
            {
                deg = 0f;
            }
        }

        // While the object is upside down (z from 90 to 270), height is the vertical reach of Dot
        // below the pivot. If that reach would go under y = 0, the pivot is lifted. For example,
        // with dotDistance 0.2 and z = 180 the height is 0.2, so a pivot at y 0.1 is raised to
        // 0.2.
        float dotDistance = Vector3.Distance(base.transform.position, Dot.transform.position);
        if (base.transform.localEulerAngles.z >= 90f && base.transform.localEulerAngles.z <= 270f)
        {
            float height;
            if (shapesH.transform.localEulerAngles.z <= 180f)
            {
                height = dotDistance * Mathf.Cos((180f - base.transform.localEulerAngles.z) * Mathf.Deg2Rad);
            }
            else
            {
                height = dotDistance * Mathf.Cos((base.transform.localEulerAngles.z - 180f) * Mathf.Deg2Rad);
            }
            if (base.transform.position.y - height < 0f)
            {
                base.transform.position = new Vector3(base.transform.position.x, height, base.transform.position.z);
            }
        }

        // The tilt readout and the lab-object update happen only while linkToCenter1 is on this
        // layer and the object is not held.
        if (!IsinZhiJia && linkToCenter1.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            ShowDeg();
        }
        // Runs every frame, and may replace deg before it is used for the drag rotation below.
        IsXuanZhuan(minRotation, maxRotation, IsLianXu);

        if (linkToCenter1.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            float degRad = deg / 180f * Mathf.PI;
            // Resets shapesH before rotating it, so it ends at exactly deg - 90 rather than
            // accumulating. For example, deg 90 gives shapesH z 0.
            shapesH.transform.rotation = Quaternion.identity;
            if (!IsinZhiJia)
            {
                shapesH.transform.Rotate(0f, 0f, deg - 90f);
                if (_Text != null)
                {
                    _Text.SetActive(true);
                }
            }
            float nowdeg = shapesH.transform.localEulerAngles.z;
            // Only when shapesH sits exactly on a range end is linkToCenter1 put on the circle of
            // radius linkDistance at angle deg, keeping its z. For example, with deg 90 and radius
            // 0.5 it lands 0.5 above linkToCenter2.
            if (nowdeg == minRotation || nowdeg == maxRotation)
            {
                linkToCenter1.transform.position = new Vector3(
                    linkToCenter2.transform.position.x + linkDistance * Mathf.Cos(degRad),
                    linkToCenter2.transform.position.y + linkDistance * Mathf.Sin(degRad),
                    linkToCenter1.transform.position.z);
            }
            return;
        }
        // Any mouse state other than 0 or 1 leaves the link point and label as they are.
        if (Lab3D.mouseState != 0)
        {
            return;
        }
        // Idle state: the link point returns to Dot and the label hides.
        linkToCenter1.transform.position = Dot.transform.position;
        if (_Text != null)
        {
            _Text.SetActive(false);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerStay(Collider other)
    {
        // Matching is by name only, so any collider with the same name as GmeShiGuanZhiJia counts.
        if (other.name == GmeShiGuanZhiJia.name)
        {
            IsinZhiJia = true;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerExit(Collider other)
    {
        if (other.name == GmeShiGuanZhiJia.name)
        {
            IsinZhiJia = false;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ShowDeg()
    {
        LabRongQi labRongQi = LabShiGuan.labRongQi;

        // Creates the label only when the canvas has no child named after this object plus the
        // suffix. It loads the prefab from Resources, names it so later lookups find it, parents
        // it to the canvas and resets its scale.
        if (Lab3D.GetChildGameObjectStartsWith(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28412)), base.transform.name + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86036)) == null)
        {
            _Text = Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86058)), Vector3.zero, Quaternion.identity) as GameObject;
            _Text.name = base.transform.name + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86036);
            _Text.transform.parent = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28412)).transform;
            _Text.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        float shownDeg = 0f;
        Vector3 localEulerAngles = base.transform.localEulerAngles;
        // A level object clears the stored previous pour angle.
        if (localEulerAngles.z == 0f)
        {
            LabShiGuan.labRongQi.oldQingDaoDeg = 0f;
        }
        // The shown degrees run clockwise from the object's up direction. For example, z 30 shows
        // 60, z 90 shows 0 and z 100 shows 350.
        if (localEulerAngles.z >= 0f && localEulerAngles.z <= 90f)
        {
            shownDeg = 90f - localEulerAngles.z;
        }
        else if (localEulerAngles.z > 90f && localEulerAngles.z <= 360f)
        {
            shownDeg = 450f - localEulerAngles.z;
        }
        if (shownDeg == 360f)
        {
            shownDeg = 0f;
        }

        if (GameObject.Find(base.transform.name + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86036)) != null)
        {
            // Appends the same suffix that Update strips before parsing, so the text must stay in
            // this number-plus-suffix form.
            _Text.GetComponent<Text>().text = shownDeg.ToString(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86164)) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86172);

            if (Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7388))
            {
                Vector3 screenPoint = _camera.WorldToScreenPoint(Dot.transform.position);
                _Text.transform.position = new Vector3(screenPoint.x + 60f, screenPoint.y, 0f);
                if (shownDeg >= 90f)
                {
                    _Text.transform.position = new Vector3(screenPoint.x + 60f, screenPoint.y, 0f);
                }
                else
                {
                    _Text.transform.position = new Vector3(screenPoint.x - 30f, screenPoint.y, 0f);
                }
            }
            else if (Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(14072))
            {
                Vector3 screenPoint = L_E.WorldToScreenPoint(Dot.transform.position);
                Vector3 uiScreenPoint = screenPoint - (L_E.transform.position - L_UI.transform.position);
                _Text.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(uiScreenPoint.x, uiScreenPoint.y, screenPoint.z));
                float labelScale = 1f * Vector3.Distance(L_UI.transform.position, _Text.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position);
                _Text.transform.localScale = new Vector3(labelScale, labelScale, 1f);
            }

            if (Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7380))
            {
                if (CameraMain_S.Is3D)
                {
                    Vector3 screenPoint = L_E.WorldToScreenPoint(Dot.transform.position);
                    Vector3 uiScreenPoint = screenPoint - (L_E.transform.position - L_UI.transform.position);
                    _Text.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(uiScreenPoint.x, uiScreenPoint.y, screenPoint.z));
                    float labelScale = 1f * Vector3.Distance(L_UI.transform.position, _Text.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position);
                    _Text.transform.localScale = new Vector3(labelScale, labelScale, 1f);
                }
                else
                {
                    Vector3 screenPoint = _camera.WorldToScreenPoint(Dot.transform.position);
                    _Text.transform.position = new Vector3(screenPoint.x + 60f, screenPoint.y, 0f);
                }
            }
        }

        // intDeg is a signed tilt: z from 0 to 95 stays positive, and z from 180 to 360 becomes z
        // - 360. For example, z 300 gives -60 and z 130 gives 130.
        int intDeg = 0;
        labRongQi.isQingDao = false;
        labRongQi.isForceDeg = true;
        if (localEulerAngles.z >= 0f && localEulerAngles.z <= 95f)
        {
            intDeg = (int)Mathf.Round(localEulerAngles.z);
        }
        if (localEulerAngles.z >= 265f && localEulerAngles.z <= 360f)
        {
            intDeg = (int)Mathf.Round(localEulerAngles.z - 360f);
        }
        if (localEulerAngles.z > 95f && localEulerAngles.z < 180f)
        {
            intDeg = (int)Mathf.Round(localEulerAngles.z);
            // Past 120° one way, or below 240° the other way, the container's liquid is cleared.
            // For example, z 200 gives -160 and clears it.
            if (localEulerAngles.z > 120f)
            {
                LabShiGuan.chemContainer.ClearLiquid();
            }
        }
        if (localEulerAngles.z >= 180f && localEulerAngles.z < 265f)
        {
            intDeg = (int)Mathf.Round(localEulerAngles.z - 360f);
            if (localEulerAngles.z < 240f)
            {
                LabShiGuan.chemContainer.ClearLiquid();
            }
        }
        // Publishes the tilt as a forced degree, marks the object as not pouring and requests a
        // full redraw.
        LabShiGuan.intDates[0] = intDeg;
        labRongQi.forceDeg = intDeg;
        LabShiGuan.labRongQi.isReDrawAll = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void IsXuanZhuan(float _min, float _max, int Connect)
    {
        // Reads shapesH's z euler, which Unity reports in [0, 360).
        float nowdeg = shapesH.transform.localEulerAngles.z;

        if (Connect == 0)
        {
            return;
        }

        // Mode 1 keeps shapesH within [_min, _max). Above _max, deg becomes _max + 89.9999, so the
        // next rotation to deg - 90 sets it just under _max. For example, with max 120 and current
        // 150, shapesH goes to 119.9999.
        if (Connect == 1)
        {
            if (nowdeg >= _min && nowdeg < _max)
            {
                return;
            }
            if (nowdeg > _max)
            {
                deg = _max + 89.9999f;
            }
            if (nowdeg < _min)
            {
                deg = _min + 90f;
            }
            return;
        }

        if (Connect != 2)
        {
            return;
        }

        // Mode 2 treats (_min, _max) as forbidden and pushes toward the nearer end. For example,
        // with min 100, max 200 and current 160, which is above the midpoint 150, deg becomes 290.
        if (nowdeg > _min && nowdeg < _max)
        {
            if (nowdeg > (_min + _max) / 2f)
            {
                deg = _max + 90f;
                if (linkToCenter1.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
                    && Lab3D.mouseState == 1)
                {
                    // Sets shapesH one degree outside the band and forces the mouse state to 0,
                    // which ends the drag; Update then snaps linkToCenter1 back to Dot.
                    Vector3 euler = shapesH.transform.localEulerAngles;
                    shapesH.transform.localEulerAngles
                        = new Vector3(euler.x, euler.y, _max + 1f);
                    Lab3D.mouseState = 0;
                }
            }
            else
            {
                deg = _min + 90f;
                if (linkToCenter1.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
                    && Lab3D.mouseState == 1)
                {
                    Lab3D.mouseState = 0;
                    Vector3 euler = shapesH.transform.localEulerAngles;
                    shapesH.transform.localEulerAngles
                        = new Vector3(euler.x, euler.y, _min - 1f);
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void XiuZhenInZhiJia()
    {
        // Zeroes the rotation whenever any link has this type; this is the same reset condition
        // Update checks, but without the other state changes.
        foreach (Lab3D.LinkedTo info in LabShiGuan.linkedTos)
        {
            if (info.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800))
            {
                if (base.transform.localEulerAngles.z != 0f)
                {
                    base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }
            }
        }
    }
}
