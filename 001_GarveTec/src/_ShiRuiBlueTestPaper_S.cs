/*
 * Turns a blue test-paper object into a registered lab object and shows its pH as colour. Awake
 * builds a LabObjectChem with position limits, a link to "试纸抽屉" and a three-item menu, and adds it
 * to Lab3D.labObjs. Start sets up the tiny chemical container and calls Update once. Each frame,
 * Update caps the liquid volume and maps GetPH to a colour from colPHS. When intDates[0] is 1, it
 * animates two surface materials: the top one fades in and shrinks, and the bottom one drifts
 * toward the current colour. Update then syncs the Rigidbody and link positions in a fixed order.
 */
using UnityEngine;

public class _ShiRuiBlueTestPaper_S : MonoBehaviour
{
    private LabObjectChem labObj;

    public GameObject gmeSurfaceTop;

    public GameObject gmeSurfaceBottom;

    public GameObject gmeTestPaper;

    private Material dotMaterialTop;

    private Material dotMaterialBottom;


    float oldMouseX;
    float oldMouseY;

    Color[] colPHS = new Color[]
    { (new Color(0.7372549f, 0.31764707f, 0.38039216f)),
        (new Color(0.7372549f,0.31764707f,0.38039216f)),
        (new Color(0.7372549f,0.31764707f,0.38039216f)),
        (new Color(0.7372549f,0.31764707f,0.38039216f)),
        (new Color(0.7372549f,0.31764707f,0.38039216f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f)),
        (new Color(0.36078432f,0.70980394f,1f))
    };

    private float baseScaleTop = 0f;

    private float baseScaleBottom = 0f;

    private float col_aTop = 0f;

    private float col_aBottom = 0f;

    private Color colorTop;

    private Color colorBottom;

    private bool isBottomEnabled = false;

    void Awake()
    {
        // Renderer.material gives each renderer its own material instance, so changing colour and
        // texture offset later affects only this paper's two surfaces.
        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;

        // ObjNameNO is post-incremented, so showName uses ObjNameNO - 1 to repeat the same number:
        // with a counter of 7 the name becomes "化学品7", the counter becomes 8, and showName is also
        // "化学品7".
        gameObject.name = "化学品" + (Lab3D.ObjNameNO++);
        labObj = new LabObjectChem ();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "化学品" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "3DLab_化学_化学品_蓝色试纸";
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed box is the desktop bounds pulled in by 0.005 on x and z, while y keeps the
        // desktop's own range.
        labObj.limitMinPosition = new Vector3((Lab3D.labScene.desktopMin.x + 0.005f), Lab3D.labScene.desktopMin.y, (Lab3D.labScene.desktopMin.z + 0.005f));
        labObj.limitMaxPosition = new Vector3((Lab3D.labScene.desktopMax.x - 0.005f), Lab3D.labScene.desktopMax.y, (Lab3D.labScene.desktopMax.z - 0.005f));
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "跟随目标移动";
        linkToProperty.linkNameSW = "试纸抽屉";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, "试纸抽屉");
        // intDates[0] is the colour-trigger flag that Update reads; it starts at 0 so no colour
        // shows until it is set to 1.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu ();
        labObj.labMenu.menuPosition = new Vector3 (30f, 30f, 0f);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[labObj.labMenu.iCount];
        labObj.labMenu.iMenuState = new int[labObj.labMenu.iCount];
        labObj.labMenu.strMenu [0] = "传送带\u3000--->";
        labObj.labMenu.iMenuState [0] = 2;
        labObj.labMenu.strMenu [1] = "关闭传送带\u3000X";
        labObj.labMenu.iMenuState [1] = 2;
        labObj.labMenu.strMenu [2] = "去除化学物\u3000<x>";
        labObj.labMenu.iMenuState [2] = 2;

        labObj.settingDialogName = "18_化学_3D_化学品通用设置";
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        // The container is given a maximum volume of 0.000001 with automatic reaction and the
        // isHydrogenion flag set.
        labObj.labRongQi.cutPlanePosition = Vector3.zero;
        labObj.labRongQi.maxHeightQD = 0.1f;

        labObj.chemContainer.fMaxV = 0.000001f;
        labObj.chemContainer.isAutoFanYing = true;
        labObj.chemContainer.fanYingSpeed = 1f;
        labObj.chemContainer.isHydrogenion = true;
        labObj.chemContainer.isDissolving = false;

        // The transform is rebuilt from the values recorded in Awake: rotation is reset to
        // identity before applying eulerAngles0, so the angles are not added to any prefab
        // rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // This block runs only when isRigidbody is true, and Awake sets it to false.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Update is called directly so the colour, physics and link state are applied once before
        // the first frame.
        Update();
    }

    void Update()
    {
        // The collider becomes a trigger only while some linkedTos entry has type "跟随目标移动", so a
        // paper following a target does not collide physically; otherwise it stays solid.
        gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;
        for (int iLink = 0; iLink < labObj.linkedTos.Count; iLink++)
        {
            if (labObj.linkedTos[iLink].linkType == "跟随目标移动")
            {
                gmeTestPaper.GetComponent<BoxCollider>().isTrigger = true;
                break;
            }
        }

        // When the total liquid volume exceeds 0.05, every entry's moles, mass and volume are
        // scaled by the same factor d. For example, a total of 0.2 gives d = 0.25.
        if (this.labObj.chemContainer.all_yeti_tiji > 0.05f)
        {
            float d = 0.05f / this.labObj.chemContainer.all_yeti_tiji;
            for (var i3 = 0; i3 < this.labObj.chemContainer.yp.Count; i3++)
            {
                this.labObj.chemContainer.yp_mol[i3] *= d;
                this.labObj.chemContainer.yp_zhiliang[i3] *= d;
                this.labObj.chemContainer.yp_tiji[i3] *= d;
            }
        }

        float pH = labObj.chemContainer.GetPH();

        int i, nC;
        float r;
        Color col = UnityEngine.Color.black;
        // pH at or below 0 uses the first table entry, and pH of 15 or more uses the last. In
        // between, the colour is interpolated linearly between entries nC and nC+1. For example,
        // pH 4.5 gives nC = 4 and r = 0.5, halfway between index 4 (the first colour) and index 5
        // (the second colour).
        if (pH <= 0)
        {
            col = new Color(colPHS[0].r, colPHS[0].g, colPHS[0].b);
        }
        else if (pH >= 15)
        {
            col = new Color(colPHS[15].r, colPHS[15].g, colPHS[15].b);
        }
        else
        {
            for (i = 0; i < 15; i++)
                if (pH >= i && pH < i + 1)
                {
                    nC = i;
                    r = (pH - nC) / 1f;//区间比例
                    col = new Color(colPHS[nC].r + r * (colPHS[nC + 1].r - colPHS[nC].r), colPHS[nC].g + r * (colPHS[nC + 1].g - colPHS[nC].g), colPHS[nC].b + r * (colPHS[nC + 1].b - colPHS[nC].b));
                    break;
                }
        }

        if (col == UnityEngine.Color.black)
        {
            UnityEngine.Debug.Log("Scaling to 0");
        }

        // The flag is reset right away, so each time it is set to 1 it restarts the top animation
        // exactly once. The bottom surface is only initialised the first time.
        if (labObj.intDates[0] == 1)//开启显色
        {
            labObj.intDates[0] = 0;
            colorTop = col;
            col_aTop = 0f;
            if (baseScaleTop == 0f)
            {
                baseScaleTop = 1.0f;
            }

            if (!isBottomEnabled)
            {
                isBottomEnabled = true;
                baseScaleBottom = 1f;
                colorBottom = col;
                col_aBottom = 0f;
            }
        }

        // The top scale shrinks by the fraction deltaTime of itself each frame, so it decays
        // roughly exponentially from 1 until it drops below 0.25. At that point it is clamped to
        // 0.25, drawn once at that size, and then set to 0, which stops the block until the next
        // trigger.
        if (baseScaleTop > 0)
        {
            baseScaleTop -= baseScaleTop * Time.deltaTime;
            if (baseScaleTop < 0.25f)
                baseScaleTop = 0.25f;

            //保护一下
            col_aTop += 1f * Time.deltaTime;
            if (col_aTop > 1f)
                col_aTop = 1f;

            var js = baseScaleTop;
            var js8 = baseScaleTop * 8f;
            // The top surface uses the current frame's pH colour, darkened to 90 percent.
            dotMaterialTop.color = new Color(col.r * 0.9f, col.g * 0.9f, col.b * 0.9f, col_aTop);
            dotMaterialTop.SetTextureScale("_MainTex", new Vector2(js, js8));
            // The offset keeps the scaled texture centred at UV 0.5: with js = 0.25 the scale is
            // (0.25, 2) and the offset is (0.375, -0.5), so offset plus half the scale gives 0.5
            // on each axis.
            dotMaterialTop.SetTextureOffset("_MainTex", new Vector2(-(js / 2f) + 0.5f, -(js8 / 2f) + 0.5f));

            if (baseScaleTop == 0.25f)
                baseScaleTop = 0f;
        }

        // Once enabled, the bottom block runs every frame. Its scale settles at the 0.25 clamp,
        // because each frame's decay drops it below 0.25 and the clamp restores it.
        if (isBottomEnabled)
        {
            baseScaleBottom -= baseScaleBottom * Time.deltaTime;
            if (baseScaleBottom < 0.25f)
                baseScaleBottom = 0.25f;

            //保护一下
            col_aBottom += 1f * Time.deltaTime;
            if (col_aBottom > 1f)
                col_aBottom = 1f;

            var js2 = baseScaleBottom;
            var js28 = baseScaleBottom * 8f;

            float fsd;
            fsd = (col.r - colorBottom.r);
            float fsd2;
            fsd2 = (col.g - colorBottom.g);
            float fsd3;
            fsd3 = (col.b - colorBottom.b);

            // The bottom colour moves toward the current pH colour by half the remaining
            // difference per second, so it changes gradually instead of jumping.
            colorBottom = new Color(colorBottom.r + fsd / 2f * Time.deltaTime,
                                    colorBottom.g + fsd2 / 2f * Time.deltaTime,
                                    colorBottom.b + fsd3 / 2f * Time.deltaTime);

            dotMaterialBottom.color = new Color(colorBottom.r * 0.9f, colorBottom.g * 0.9f, colorBottom.b * 0.9f, col_aBottom);
            dotMaterialBottom.SetTextureScale("_MainTex", new Vector2(js2, js28));
            dotMaterialBottom.SetTextureOffset("_MainTex", new Vector2(-(js2 / 2f) + 0.5f, -(js28 / 2f) + 0.5f));
        }

        // While the object is on the "卡位" layer and mouseState is 1, any Rigidbody is frozen in
        // place. Otherwise its gravity and kinematic flags come from labObj, and horizontal
        // velocity is zeroed while vertical velocity is kept.
        if (this.gameObject.layer == LayerMask.NameToLayer("卡位") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(00f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Properties are refreshed, Lab3D resolves the links, the transform follows them, and the
        // position and velocity limits are applied. The properties are then refreshed again so
        // linked objects read the final clamped position.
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
        // Each outgoing link property is given this paper's current world position, which objects
        // linked to the paper use as their reference.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Link following is skipped under the same layer and mouse condition that freezes the
        // Rigidbody.
        if (this.gameObject.layer == LayerMask.NameToLayer("卡位") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "只跟随方向")
            {
                // Following a target places the paper at the
                // target's position plus the stored offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("卡位") || labObj.linkedTos.Count == 1)
            {
                // For "只跟随方向" links, only the z coordinate is copied from the linked object, and
                // only when the paper is on the "卡位" layer or has exactly one link.
                GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
            }
        }
    }
}
