using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// Each frame this component shows a falling drop as two fading, shrinking textures (top and
/// bottom), trims the stored liquid volume to 0.05 and keeps the object's physics and link
/// positions in step with the lab object it registers in Awake.
/// </summary>
public class chm_chu_066_Cloth : MonoBehaviour
{
    /// <summary>
    /// Created and registered in Awake. Every other method reads or writes it, so Start and Update
    /// depend on Awake having run first.
    /// </summary>
    private LabObjectChem labObj;
    public GameObject gmeSurfaceTop;
    public GameObject SurfaceBottom;
    /// <summary>
    /// Its material is fetched only when a drop is triggered, in the same step that first sets
    /// isBottomEnabled. This guarantees dotMaterialBottom is assigned before the bottom block in
    /// Update uses it.
    /// </summary>
    public GameObject gmeSurfaceBottom;
    public GameObject gmeTestPaper;
    public GameObject gmeDiGuan;

    //电滴数
    private float DianDiCount;
    private Material dotMaterialTop;
    private Material dotMaterialBottom;
    float fOldPH;
    Color colorPH;

    Color[] colPHS;

    /// <summary>
    /// A value of 0 means the top drop has never been shown. The first drop sets it to 1; after
    /// that it decays to a floor of 0.25 and never returns to 0, so the top block runs every frame
    /// from then on.
    /// </summary>
    float baseScaleTop;
    float baseScaleBottom;
    /// <summary>
    /// This alpha ramps from 0 to 1 over one second of accumulated deltaTime.
    /// </summary>
    float col_aTop;
    float col_aBottom;

    Color colorTop;
    Color colorBottom;

    /// <summary>
    /// Set once, on the first drop. Later drops reset only the top alpha; the bottom scale and
    /// colour keep running.
    /// </summary>
    bool isBottomEnabled;

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "滴管和滴板";
        labObj.labMenu.strMenu[1] = "物质特质";
        labObj.labMenu.strMenu[2] = "液滴的表面张力";

        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;

        labObj.isMenuEnable = true;

        labObj.gmeObj = this.gameObject;
        // ObjNameNO is post-incremented, so showName's ObjNameNO - 1 reuses the number just used
        // here. For example, with a counter of 4 the name gets 4, the counter becomes 5, and
        // showName uses 5 - 1 = 4.
        gameObject.name = "实验对象" + Lab3D.ObjNameNO++;
        labObj.showName = "滴管" + (Lab3D.ObjNameNO - 1);
        //界面控制器名

        labObj.settingDialogName = "3D_滴管和滴板设置";

        labObj.prefabName = "3D_滴管和滴板";

        labObj.isKinematic = false;
        labObj.isRigidbody = false;

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The x and z limits are inset 0.005 from the desktop bounds on each side; y uses the
        // desktop bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y,
                                            Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y,
                                        Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.isUseGravity = false;

        labObj.name = gameObject.name;

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        // Slot 0 is the drop trigger. Update treats 1 as one drop and immediately resets the slot
        // to 0.
        labObj.intDates.Add(0);

        Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();

        ltp.linkType = "LinkType";
        ltp.linkNameSW = "滴管";
        ltp.position = new Vector3(0, 0, 0);
        ltp.yRevType = 1;
        ltp.rangeMin.y = 0;
        labObj.linkToPropertys.Add(ltp);

        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;

        labObj.isCastShadows = true;

        Lab3D.AddTCBoxA(labObj, "滴管");

        labObj.parentName = string.Empty;

        Lab3D.labObjs.Add(labObj);
    }
    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes Rotate apply eulerAngles0 as an absolute orientation
        // rather than adding to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }

        labObj.chemContainer.fMaxV = 0.000001f;
        labObj.chemContainer.isHydrogenion = true;

        labObj.chemContainer.isAutoFanYing = true;

        labObj.chemContainer.fanYingSpeed = 1;

        labObj.chemContainer.isDissolving = false;

        labObj.labRongQi.maxHeightQD = 0.03f;

        labObj.labRongQi.cutPlanePosition = Vector3.zero;

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update here applies the textures, physics flags and link positions once before
        // the first regular frame.
        Update();
    }
    //-------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        int i;
        float a;
        float c, e, m;
        float scaleX, scaleY;

        gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;

        //物质混合
        if (labObj.chemContainer.all_yeti_tiji > 0.05f)
        {
            // This rescales every species so the total volume becomes 0.05 while the proportions
            // stay the same. For example, with a total of 0.2, a = 0.25, and each volume, mol and
            // mass entry is multiplied by 0.25.
            a = 0.05f / labObj.chemContainer.all_yeti_tiji;
            for (i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                //减少
                labObj.chemContainer.yp_tiji[i] = labObj.chemContainer.yp_tiji[i] * a;
                labObj.chemContainer.yp_mol[i] = labObj.chemContainer.yp_mol[i] * a;
                labObj.chemContainer.yp_zhiliang[i] = labObj.chemContainer.yp_zhiliang[i] * a;
            }
        }

        //滴下一滴
        if (labObj.intDates[0] == 1)
        {
            //电滴数
            DianDiCount += 1;

            dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;
            // Clearing the flag makes each setting of 1 count as exactly one drop.
            labObj.intDates[0] = 0;

            colorTop = colorPH;
            // Every drop restarts the top fade-in from transparent. The scale is reset to 1 only
            // when it was 0, so later drops keep the already shrunk size.
            col_aTop = 0;
            if (baseScaleTop == 0)
                baseScaleTop = 1;

            if (!isBottomEnabled)
            {
                isBottomEnabled = true;
                baseScaleBottom = 1;
                colorBottom = colorPH;
                col_aBottom = 0;
            }
        }

        //表位颜色
        if (baseScaleTop > 0)
        {
            // Multiplying by (1 - deltaTime) each frame gives roughly exponential decay. The scale
            // goes from 1 to the 0.25 floor in about ln 4 ≈ 1.4 seconds.
            baseScaleTop -= baseScaleTop * Time.deltaTime;
            if (baseScaleTop < 0.25f)
                baseScaleTop = 0.25f;

            col_aTop += Time.deltaTime;
            if (col_aTop > 1)
                col_aTop = 1;

            // The offset keeps the texture centred as it scales, because UV 0.5 maps to 0.5 ×
            // scale + offset = 0.5. At scale 1 this gives tiling (2, 8) with offset (-0.5, -3.5);
            // at the 0.25 floor it gives tiling (0.5, 2) with offset (0.25, -0.5).
            scaleX = baseScaleTop * 2;
            scaleY = baseScaleTop * 8;

            //scale
            dotMaterialTop.color = new Color(colorPH.r * 0.9f, colorPH.g * 0.9f, colorPH.b * 0.9f, col_aTop);
            dotMaterialTop.SetTextureScale("_Cutoff", new Vector2(scaleX, scaleY));
            dotMaterialTop.SetTextureOffset("_Cutoff", new Vector2(-scaleX / 2 + 0.5f, -scaleY / 2 + 0.5f));
        }

        if (isBottomEnabled)
        {
            baseScaleBottom -= baseScaleBottom * Time.deltaTime;
            if (baseScaleBottom < 0.25f)
                baseScaleBottom = 0.25f;

            col_aBottom += Time.deltaTime;
            if (col_aBottom > 1)
                col_aBottom = 1;

            scaleX = baseScaleBottom * 2;
            scaleY = baseScaleBottom * 8;

            //表位颜色
            c = colorPH.r - colorBottom.r;
            e = colorPH.g - colorBottom.g;
            m = colorPH.b - colorBottom.b;
            colorBottom = new Color(colorBottom.r + c / 2 * Time.deltaTime, colorBottom.g + e / 2 * Time.deltaTime, colorBottom.b + m / 2 * Time.deltaTime);

            //scale
            dotMaterialBottom.color = new Color(colorBottom.r * 0.9f, colorBottom.g * 0.9f, colorBottom.b * 0.9f, col_aBottom);
            dotMaterialBottom.SetTextureScale("_Cutoff", new Vector2(scaleX, scaleY));
            dotMaterialBottom.SetTextureOffset("_Cutoff", new Vector2(-scaleX / 2 + 0.5f, -scaleY / 2 + 0.5f));
        }

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // While the object is on the highlight layer and mouseState is 1, the body is frozen:
        // gravity is off and it is put to sleep with zero velocity. Otherwise its flags are
        // restored from labObj and only the vertical velocity is kept.
        if (this.gameObject.layer == LayerMask.NameToLayer("HighLightLayer") && Lab3D.mouseState == 1)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
            rigidbody.WakeUp();
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
        }

        // The order matters. Link properties are refreshed, the link state is updated and the
        // object is moved to its parent, then position and velocity are clamped. The properties
        // are refreshed again last so other objects read the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    //-------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            // Each outgoing link property follows this object's current world position.
            ltp.position = labObj.gmeObj.transform.position;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // This uses the same held condition as Update, so the object is not snapped to its parent
        // while the mouse holds it.
        if (this.gameObject.layer == LayerMask.NameToLayer("HighLightLayer") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link type other than "ExcludedLinkType" makes the body kinematic and places the
            // object at the parent's position plus the stored offset. When several such links
            // exist, the last one in the list wins.
            if (linkedTo.linkType != "ExcludedLinkType")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position +
                                                   linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("HighLightLayer") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position =
                    new Vector3(labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,
                        gmeObj.transform.position.z);
            }
        }
    }
}
