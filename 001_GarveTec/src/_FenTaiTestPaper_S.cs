/*
 * Makes this object a pH test paper in the lab scene and shows a pH colour spot on it. Awake
 * registers a LabObjectChem, and Start sets up its chemistry container. Each frame, Update caps
 * the liquid held, reads the pH and turns it into a colour from a 16-entry table. It then animates
 * two dot materials and adjusts the rigidbody for the current mouse state. Last, it moves the
 * paper to follow its links and clamps it, refreshing the link properties before and after.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class _FenTaiTestPaper_S : MonoBehaviour {
    LabObjectChem labObj;
    public GameObject gmeSurfaceTop;
    public GameObject gmeSurfaceBottom;
    public GameObject gmeTestPaper;
    Material dotMaterialTop;
    Material dotMaterialBottom;
    float oldMouseX;
    float oldMouseY;
    /// <summary>
    /// Last pH for which a colour was computed. It starts at 0, so colorPH keeps its default value
    /// until the pH first moves more than 0.01 away from 0.
    /// </summary>
    float fOldPH;
    Color colorPH;
    /// <summary>
    /// One colour per whole pH value, 0 to 15. Awake gives entries 0 to 8 one colour and 9 to 15
    /// another, so the blended colour only changes for a pH between 8 and 9.
    /// </summary>
    Color[] colPHS = new Color[16];
    /// <summary>
    /// Zero means the top dot is idle. A trigger sets it to 1, it decays to 0.25, and then it is
    /// reset to 0, which stops the animation.
    /// </summary>
    float baseScaleTop;
    float baseScaleBottom;
    float col_aTop;
    float col_aBottom;
    Color colorTop;
    Color colorBottom;
    /// <summary>
    /// Once set, this is never cleared here, so the bottom dot keeps updating every frame after the
    /// first trigger.
    /// </summary>
    bool isBottomEnabled;


    void Awake()
    {
        colPHS[14] = new Color(230.0f / 255.0f, 100.0f / 255.0f, 129.0f / 255.0f);
        colPHS[15] = new Color(230.0f / 255.0f, 100.0f / 255.0f, 129.0f / 255.0f);
        colPHS[13] = new Color(230.0f / 255.0f, 100.0f / 255.0f, 129.0f / 255.0f);
        colPHS[12] = new Color(230.0f / 255.0f, 100.0f / 255.0f, 129.0f / 255.0f);
        colPHS[11] = new Color(230.0f / 255.0f, 100.0f / 255.0f, 129.0f / 255.0f);
        colPHS[10] = new Color(230.0f / 255.0f, 100.0f / 255.0f, 129.0f / 255.0f);
        colPHS[9] = new Color(230.0f / 255.0f, 100.0f / 255.0f, 129.0f / 255.0f);
        colPHS[8] = new Color(227.0f / 255.0f, 227.0f / 255.0f, 227.0f / 255.0f);
        colPHS[7] = new Color(227.0f / 255.0f, 227.0f / 255.0f, 227.0f / 255.0f);
        colPHS[6] = new Color(227.0f / 255.0f, 227.0f / 255.0f, 227.0f / 255.0f);
        colPHS[5] = new Color(227.0f / 255.0f, 227.0f / 255.0f, 227.0f / 255.0f);
        colPHS[4] = new Color(227.0f / 255.0f, 227.0f / 255.0f, 227.0f / 255.0f);
        colPHS[3] = new Color(227.0f / 255.0f, 227.0f / 255.0f, 227.0f / 255.0f);
        colPHS[2] = new Color(227.0f / 255.0f, 227.0f / 255.0f, 227.0f / 255.0f);
        colPHS[1] = new Color(227.0f / 255.0f, 227.0f / 255.0f, 227.0f / 255.0f);
        colPHS[0] = new Color(227.0f / 255.0f, 227.0f / 255.0f, 227.0f / 255.0f);

        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;

        // Post-increment: if ObjNameNO was 3, the name is TestPaper3 and the counter becomes 4.
        // That is why showName uses ObjNameNO - 1 to reuse the same number.
        this.gameObject.name = "TestPaper" + (Lab3D.ObjNameNO++);

        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = "pH test paper" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        labObj.prefabName = "TestPaperS";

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
        // Keeps the paper 0.005 inside the desktop bounds on x and z, and exactly at the bounds on
        // y.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "force";
        linkToProperty.linkNameSW = "diban";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "diban");

        // intDates[0] acts as a trigger flag. Update starts a new dot when it reads 1 and puts it
        // back to 0.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = "MenuItem0";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "MenuItem1";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "MenuItem2";
        labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = "TestPaperSettingDialog";

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start () {
        labObj.chemContainer.fMaxV = 0.000001f;
        labObj.labRongQi.maxHeightQD = 0.1f;
        labObj.labRongQi.cutPlanePosition = Vector3.zero;
        labObj.chemContainer.isHydrogenion = true;
        labObj.chemContainer.isAutoFanYing = true;
        labObj.chemContainer.fanYingSpeed = 1.0f;
        labObj.chemContainer.isDissolving = false;
        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset to identity before rotating by eulerAngles0, so the stored angles
        // are applied absolutely and not added to the prefab's rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update directly sets the colliders, colours and link positions before the first
        // rendered frame.
        Update();
    }
	
	// Update is called once per frame
	void Update () {

        float i;
        float v;
        int j;
        float PH;
        int k;
        float s;
        float o;
        float n;
        float p;
        float t;
        float u;
        float unit;

        // The collider is a trigger only while at least one link has type "force". Otherwise it is
        // solid.
        gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;
        for (j = 0; j < labObj.linkedTos.Count; j++)
        {
            if (labObj.linkedTos[j].linkType == "force")
            {
                gmeTestPaper.GetComponent<BoxCollider>().isTrigger = true;
                break;
            }
        }

        // Caps the liquid at 0.05. For example, a total of 0.2 gives a unit of 0.25, so every
        // entry's mass, volume and moles are multiplied by 0.25.
        if (labObj.chemContainer.all_yeti_tiji > 0.05f)
        {
            unit = 0.05f / labObj.chemContainer.all_yeti_tiji;
            for (j = 0; j < labObj.chemContainer.yp.Count; j++)
            {
                labObj.chemContainer.yp_zhiliang[j] = labObj.chemContainer.yp_zhiliang[j] * unit;
                labObj.chemContainer.yp_tiji[j] = labObj.chemContainer.yp_tiji[j] * unit;
                labObj.chemContainer.yp_mol[j] = labObj.chemContainer.yp_mol[j] * unit;
            }
        }

        PH = labObj.chemContainer.GetPH();
        // The colour is only recomputed when pH moves by more than 0.01, which avoids blending the
        // colour again every frame.
        if (Mathf.Abs(fOldPH - PH) > 0.01f)
        {
            fOldPH = PH;
            colorPH = Color.black;
            if (PH <= 0)
            {
                colorPH = colPHS[0];
            }
            else if (PH >= 15)
            {
                colorPH = colPHS[15];
            }
            else
            {
                // Linear blend between neighbouring table entries. For pH 8.4, k is 8 and s is
                // 0.4, so the colour is colPHS[8] + 0.4 × (colPHS[9] − colPHS[8]) for each
                // channel.
                for (k = 0; k < 15; k++)
                {
                    if (PH >= k)
                    {
                        if (PH < k + 1)
                        {
                            s = PH - k;
                            colorPH = new Color(colPHS[k].r + s * (colPHS[k + 1].r - colPHS[k].r),
                                                colPHS[k].g + s * (colPHS[k + 1].g - colPHS[k].g),
                                                colPHS[k].b + s * (colPHS[k + 1].b - colPHS[k].b));
                            break;

                        }
                    }
                }
            }
            // Still black only if no branch matched, for example a NaN pH, where every comparison
            // is false.
            if (colorPH == Color.black)
            {
                Debug.Log("PH color is black");
            }
        }

        if (labObj.intDates[0] == 1)
        {
            labObj.intDates[0] = 0;
            colorTop = colorPH;
            col_aTop = 0;
            // If the top dot is already animating, its current scale is kept and only the fade-in
            // restarts from alpha 0.
            if (baseScaleTop == 0)
            {
                baseScaleTop = 1;
                col_aTop = 0;
            }
            // The bottom dot is set up only on the first trigger. Later triggers leave its scale
            // and colour alone.
            if (!isBottomEnabled)
            {
                isBottomEnabled = true;
                baseScaleBottom = 1;
                colorBottom = colorPH;
                col_aBottom = 0;
            }
        }

        if (baseScaleTop > 0)
        {
            // Each frame the scale loses the fraction deltaTime of itself. From 1, it takes about
            // ln 4 ≈ 1.39 seconds to reach 0.25. Alpha rises by deltaTime and reaches 1 after one
            // second.
            baseScaleTop -= baseScaleTop * Time.deltaTime;
            if (baseScaleTop < 0.25f)
            {
                baseScaleTop = 0.25f;
            }
            col_aTop += 1 * Time.deltaTime;
            if (col_aTop > 1)
            {
                col_aTop = 1;
            }
            i = baseScaleTop;
            // The texture scale is (i, 8i) and the offset is 0.5 − scale/2, which keeps the
            // texture centred while it shrinks. For i = 1 this gives scale (1, 8) and offset (0,
            // −3.5).
            v = baseScaleTop * 8;
            // Uses the current colorPH, so the top dot follows pH changes at once. It is darkened
            // to 90 percent.
            dotMaterialTop.color = new Color(colorPH.r * 0.9f, colorPH.g * 0.9f, colorPH.b * 0.9f, col_aTop);
            dotMaterialTop.SetTextureScale("_MainTex", new Vector2(i, v));
            dotMaterialTop.SetTextureOffset("_MainTex", new Vector2((-i / 2) + 0.5f, (-v / 2) + 0.5f));
            // An exact float comparison works here because the clamp above assigns 0.25 exactly.
            // The material keeps the last scale and colour set on it.
            if (baseScaleTop == 0.25f)
            {
                baseScaleTop = 0;
            }
        }

        if (isBottomEnabled)
        {
            // Unlike the top dot, the bottom scale is never reset, so it stays at 0.25 once it has
            // settled.
            baseScaleBottom -= baseScaleBottom * Time.deltaTime;
            if (baseScaleBottom < 0.25f)
            {
                baseScaleBottom = 0.25f;
            }
            col_aBottom += 1 * Time.deltaTime;
            if (col_aBottom > 1)
            {
                col_aBottom = 1;
            }
            t = baseScaleBottom;
            u = baseScaleBottom * 8;

            // The colour eases toward colorPH. Each frame the gap shrinks by the factor (1 −
            // deltaTime/2), which halves it in about 1.4 seconds. The three-argument Color
            // constructor sets alpha to 1, and alpha is applied separately below.
            n = colorPH.r - colorBottom.r;
            o = colorPH.g - colorBottom.g;
            p = colorPH.b - colorBottom.b;
            colorBottom = new Color(colorBottom.r + n/2 * Time.deltaTime, colorBottom.g + o/2 * Time.deltaTime, colorBottom.b + p/2 * Time.deltaTime);

            dotMaterialBottom.color = new Color(colorBottom.r * 0.9f, colorBottom.g * 0.9f, colorBottom.b * 0.9f, col_aBottom);
            dotMaterialBottom.SetTextureScale("_MainTex", new Vector2(t, u));
            dotMaterialBottom.SetTextureOffset("_MainTex", new Vector2((-t / 2) + 0.5f, (-u / 2) + 0.5f));
        }

        // In this state the rigidbody is frozen: gravity is off, the body is put to sleep and its
        // velocity is zeroed. Otherwise it gets labObj's gravity and kinematic settings back, is
        // woken, and keeps only its vertical velocity.
        if (gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Order matters. Link properties are refreshed, then Lab3D.UpdateLinkTos runs, then the
        // paper snaps to its links and is clamped. The properties are refreshed again so other
        // objects read the final position for this frame.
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
        // Publishes the paper's current world position on every link property.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Uses the same condition under which Update freezes the rigidbody, so no snapping happens
        // in that state.
        if (gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == 1)
        {
            return;
        }

        GameObject gmeLinkTo;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For any link type other than "link", the body becomes kinematic and the paper is
            // placed at the linked property's position plus the stored offset.
            if (linkedTo.linkType != "link")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast") || 1 == labObj.linkedTos.Count)
            {
                gmeLinkTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkTo.transform.position.z);
            }
        }
    }

}
