/*
 * Registers this object with Lab3D in Awake as a LabObject that holds its starting transform and
 * position, rotation and velocity limits, then each frame clamps it and moves it to follow its
 * links. When a collider whose name starts with "sp-" enters its trigger while isCaShi is set and
 * the object is under an "SP-" parent, it moves that collider away and plays the animation. After
 * the cutNa clip length it sets isQieGe and shows showQieMian. Once daleyTime has passed after
 * that, Update blends the color, _Mask and _Metallic of the qieMian material over changeColorTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chm_zenvano_011_Na : MonoBehaviour
{
    /// <summary>
    /// Created and added to Lab3D.labObjs in Awake; Start, Update and the link methods read it, so
    /// Awake must run first.
    /// </summary>
    private LabObject labObj;
    void Awake()
    {
        anima = GetComponent<Animation>();

        showQieMian = Lab3D.GetChildGameObjectByName(GameObject.Find("NA"), "CutNa");

        qieMian.color = Color.white;

        qieMian.SetFloat("_Mask", 0.93f);
        qieMian.SetFloat("_Metallic", 0.93f);
        // The color was just set to white, so primitiveColor is white, which is the start of the
        // blend in Update.
        primitiveColor = qieMian.color;

        // ObjNameNO is post-incremented, so showName below uses ObjNameNO - 1 to match the number
        // just given to the object name, e.g. "Zenvano5" and "高5".
        this.gameObject.name = "Zenvano" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = "高" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;
        // These values are captured in Awake and written back onto the transform in Start.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The band is 0.16 narrower in x and 0.08 narrower in z than the desktop: a desktop from
        // -0.5 to 0.5 in x allows -0.42 to 0.42. The y maximum adds 1000, so height is practically
        // open.
        labObj.limitMinPosition = new Vector3(
            Lab3D.labScene.desktopMin.x + 0.08f,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + 0.04f
        );

        labObj.limitMaxPosition = new Vector3(
            Lab3D.labScene.desktopMax.x - 0.08f,
            Lab3D.labScene.desktopMax.y + 1000,
            Lab3D.labScene.desktopMax.z - 0.04f
        );

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, -90, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        labObj.settingDialogName = string.Empty;
        // The entry is added in Awake, so it exists before this component's Start runs.
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes Rotate apply eulerAngles0 as an absolute rotation
        // instead of adding it to the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this branch runs only if something changes it before
        // Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running one Update pass here applies link placement and clamping before the first frame.
        Update();
    }

    void Update()
    {
        if (isQieGe == true)
        {
            timer += Time.deltaTime;
            if (timer > daleyTime)
            {
                changeTime += Time.deltaTime;
                // With changeColorTime 2, one second into the blend gives t 0.5: the color is
                // halfway to the tan target, and _Mask and _Metallic are 0.45. Lerp clamps t, so
                // the values stay at the end point afterwards.
                qieMian.color = Color.Lerp(primitiveColor, new Color(210 / 255f, 182 / 255f, 145 / 255f, 1), changeTime / changeColorTime);
                qieMian.SetFloat("_Mask", Mathf.Lerp(0.9f, 0, changeTime / changeColorTime));
                qieMian.SetFloat("_Metallic", Mathf.Lerp(0.9f, 0, changeTime / changeColorTime));
            }
        }

        if (showQieMian.activeSelf)
        {
            // Follows NaShape in x, sits 0.05 above it in y and keeps its own z.
            showQieMian.transform.position = new Vector3(NaShape.transform.position.x,
                NaShape.transform.position.y + 0.05f,
                showQieMian.transform.position.z);
        }

        if (!isCaShi)
        {
            // Detaches from an "SP-" parent every frame while isCaShi is not set.
            if (this.transform.parent != null && this.transform.parent.name.StartsWith("SP-"))
            {
                transform.parent = null;
            }
        }

        if (this.gameObject.layer == LayerMask.NameToLayer("CanMove") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (this.gameObject.transform.parent == null || !this.gameObject.transform.parent.name.StartsWith("StandXZ"))
            {
                WaringMessage._instance.ShowMessageTiShi("必须放入容器!");
            }

            // The layer changes here, so this branch runs once for each such moment. Later frames
            // take the else branch.
            this.gameObject.layer = LayerMask.NameToLayer("LabObject");
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Keeps only the vertical velocity, which zeroes horizontal drift every frame.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The link values are refreshed before the transform is moved to its links and clamped.
        // They are refreshed again afterwards so they carry the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {

    }
    public void UpdateLinkToPropertys()
    {
        // Copies the current world position into each outgoing link property.
        foreach (Lab3D.LinkToProperty a in labObj.linkToPropertys)
        {
            a.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        if (this.gameObject.layer == LayerMask.NameToLayer("CanMove") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo a in labObj.linkedTos)
        {
            if (a.linkType != "parentChild")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // For example, a link at (1, 0, 2) with relativePosition (0, 0.1, 0) places this
                // object at (1, 0.1, 2). The object becomes kinematic so physics does not move it
                // away.
                labObj.gmeObj.transform.position = a.linkByProperty.position + a.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("CanMove") || labObj.linkedTos.Count == 1)
            {
                GameObject b = Lab3D.FindLabObjectByGuid(a.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(
                    labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    b.transform.position.z
                );
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The comparison is case-sensitive, so the lowercase "sp-" for the collider differs from
        // the uppercase "SP-" checked on the parent.
        if (other.name.StartsWith("sp-"))
        {
            // Once the cut is done, later contacts are ignored.
            if (isQieGe)
            {
                return;
            }
            if (isCaShi)
            {
                if (this.transform.parent != null && this.transform.parent.name.StartsWith("SP-"))
                {
                    other.transform.position = new Vector3(0, 2001, 0);
                    anima.Play();
                    StartCoroutine(QieGeNa());
                }
                else
                {
                    WaringMessage._instance.ShowMessageJinZenvano("必须放入容器!");
                }
            }
            else
            {
                WaringMessage._instance.ShowMessageJinZenvano("请切割钠!");
            }
        }
    }
    private Animation anima;
    IEnumerator QieGeNa()
    {
        // isQieGe and the visible face are set only when the cutNa clip's length has elapsed, so
        // they match the end of the animation.
        yield return new WaitForSeconds(cutNa.length);
        isQieGe = true;
        showQieMian.SetActive(true);
    }
    public GameObject NaShape;
    /// <summary>
    /// changeColorTime and daleyTime are in seconds, because timer and changeTime add
    /// Time.deltaTime.
    /// </summary>
    public float changeColorTime;
    public bool isCaShi;
    public bool isQieGe;
    public GameObject showQieMian;
    public Material qieMian;
    private Color primitiveColor;
    private Color emissionColor;
    private float metallic;
    private float smoothness;
    public AnimationClip cutNa;
    public float daleyTime;
    /// <summary>
    /// timer advances only while isQieGe is true, so the daleyTime delay counts from the end of the
    /// cut.
    /// </summary>
    float timer;
    float changeTime;
}
