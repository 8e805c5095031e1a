/*
 * Simulates a pH test strip in a Unity lab scene: Awake registers the object with Lab3D and builds
 * a pH-to-colour table, and Start configures its chemistry container and restores the recorded
 * transform. Each Update caps the liquid held on the strip, maps the container's pH to a colour,
 * and animates two coloured dots when a reaction is signalled. A one-shot flag in intDates[0]
 * starts these animations; the top dot restarts on each reaction, and the bottom dot, once
 * started, keeps easing toward the current colour. Each Update ends by syncing link positions,
 * following linked objects and clamping the position to the desktop bounds.
 */
using UnityEngine;

//石蕊试纸
//测试PH值
public class _ShiRuiRedTestPaper_S : MonoBehaviour
{

    private LabObjectChem labObj;
    //---------------------------------
    public GameObject gmeSurfaceTop; // 上表面
    public GameObject gmeSurfaceBottom; // 下表面
    public GameObject gmeTestPaper; //检测纸

    private Material dotMaterialTop;
    private Material dotMaterialBottom;

    private float oldMouseX;
    private float oldMouseY;
    //----------------------------------------------
    Color[] colPHS;//PH值对应颜色数组
    /// <summary>
    /// Dot size factor: starts at 1, shrinks toward a floor of 0.25, and 0 means the top dot is
    /// idle until the next reaction.
    /// </summary>
    private float baseScaleTop = 1;//下去比例
    private float baseScaleBottom = 1;//下去比例
    private float col_aTop = 0;
    private float col_aBottom = 0;

    private Color colorTop;
    private Color colorBottom;

    /// <summary>
    /// Set on the first reaction; nothing here clears it, so the bottom dot keeps animating from
    /// then on.
    /// </summary>
    private bool isBottomEnabled = false;

    private void Awake()
    {
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        // Name takes the shared counter and then increments it, so showName below uses ObjNameNO -
        // 1 to get the same number.
        gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(51920) + Lab3D.ObjNameNO++;

        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(51962) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(51978);
        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[labObj.labMenu.iCount];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.iMenuState = new int[labObj.labMenu.iCount];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0.0f);

        labObj.scale0 = transform.localScale;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.name = gameObject.name;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;

        labObj.isCastShadows = true;//投射阴影

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        // X and z limits sit 0.005 inside the desktop bounds so the strip cannot overhang the
        // edge; y uses the bounds as they are.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        Lab3D.LinkToProperty lp = new Lab3D.LinkToProperty();
        lp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29988);
        lp.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(52070);
        lp.position = new Vector3(0, 0, 0);
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        labObj.linkToPropertys.Add(lp);

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(52070));
        // Update treats a value of 1 as a one-shot reaction signal and resets it to 0 once it has
        // been consumed.
        labObj.intDates.Add(0);//0=是否已经开始反应

        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;

        // One colour per whole pH from 0 to 15: indices 0 to 8 are red and 9 to 15 are blue, so
        // only the 8 to 9 step blends between them.
        colPHS = new Color[16];
        colPHS[0] = new Color(0.9254902f, 0.5176471f, 0.5411765f);//0类红色
        colPHS[1] = new Color(0.9254902f, 0.5176471f, 0.5411765f);//1类红色
        colPHS[2] = new Color(0.9254902f, 0.5176471f, 0.5411765f);//2类红色
        colPHS[3] = new Color(0.9254902f, 0.5176471f, 0.5411765f);//3类红色
        colPHS[4] = new Color(0.9254902f, 0.5176471f, 0.5411765f);//4类红色
        colPHS[5] = new Color(0.9254902f, 0.5176471f, 0.5411765f);//5类红色
        colPHS[6] = new Color(0.9254902f, 0.5176471f, 0.5411765f);//6类红色
        colPHS[7] = new Color(0.9254902f, 0.5176471f, 0.5411765f);//7类红色
        colPHS[8] = new Color(0.9254902f, 0.5176471f, 0.5411765f);//8类红色
        colPHS[9] = new Color(0.4745098f, 0.5411765f, 0.8980392f);//9类蓝色
        colPHS[10] = new Color(0.4745098f, 0.5411765f, 0.8980392f);//10类蓝色
        colPHS[11] = new Color(0.4745098f, 0.5411765f, 0.8980392f);//11类蓝色
        colPHS[12] = new Color(0.4745098f, 0.5411765f, 0.8980392f);//12类蓝色
        colPHS[13] = new Color(0.4745098f, 0.5411765f, 0.8980392f);//13类蓝色
        colPHS[14] = new Color(0.4745098f, 0.5411765f, 0.8980392f);//14类蓝色
        colPHS[15] = new Color(0.4745098f, 0.5411765f, 0.8980392f);//15类蓝色

        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        labObj.labRongQi.cutPlanePosition = Vector3.zero;
        labObj.labRongQi.maxHeightQD = 0.1f;//设置最大反应高度
        labObj.chemContainer.fMaxV = 0.000001f;//_最小质量
        labObj.chemContainer.isAutoFanYing = true;
        labObj.chemContainer.fanYingSpeed = 1.0f;
        labObj.chemContainer.isHydrogenion = true;
        labObj.chemContainer.isDissolving = false;

        // Rebuilds rotation from identity and the Euler angles recorded in Awake, rather than
        // keeping whatever rotation the object had.
        labObj.gmeObj.transform.position = labObj.position0;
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

        // Runs one Update pass immediately so the dot materials, collider and link state are set
        // before the first rendered frame.
        Update();
    }

    // Update is called once per frame
    private void Update()
    {
        int i;
        float PH, iPH, h32, sPH;
        Color col;

        // The collider becomes a trigger only while some link has the same link type that Awake
        // registered; it is reset every frame, so it reverts as soon as that link is gone.
        gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;
        for (i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (labObj.linkedTos[i].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29988))
            {
                gmeTestPaper.GetComponent<BoxCollider>().isTrigger = true;
                break;
            }
        }

        // Caps the liquid held by the strip at 0.05 by scaling every species' moles, mass and
        // volume by the same ratio; for example, a total of 0.2 gives fRate 0.25.
        if (labObj.chemContainer.all_yeti_tiji > 0.05f)
        {
            float fRate = 0.05f / labObj.chemContainer.all_yeti_tiji;
            for (i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                labObj.chemContainer.yp_mol[i] = labObj.chemContainer.yp_mol[i] * fRate;
                labObj.chemContainer.yp_zhiliang[i] = labObj.chemContainer.yp_zhiliang[i] * fRate;
                labObj.chemContainer.yp_tiji[i] = labObj.chemContainer.yp_tiji[i] * fRate;
            }
        }

        PH = labObj.chemContainer.GetPH();

        col = Color.black;
        if (PH <= 0)
        {
            col = colPHS[0];
        }
        else if (PH >= 15)
        {
            col = colPHS[15];
        }
        else
        {
            // Blends linearly between the two neighbouring table entries; for pH 8.5, i is 8 and
            // iPH is 0.5, giving about (0.700, 0.529, 0.720), halfway from red to blue.
            for (i = 0; i < 15; i++)
            {
                if (PH >= i && PH < (i + 1))
                {
                    iPH = PH - i;
                    col = new Color(colPHS[i].r + iPH * (colPHS[i + 1].r - colPHS[i].r), colPHS[i].g + iPH * (colPHS[i + 1].g - colPHS[i].g), colPHS[i].b + iPH * (colPHS[i + 1].b - colPHS[i].b));
                    break;
                }
            }
        }

        if (col == Color.black)
        {
            UnityEngine.Debug.Log(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32436));
        }

        if (labObj.intDates[0] == 1)
        {
            labObj.intDates[0] = 0;
            colorTop = col;
            col_aTop = 0;
            // Restarts the top dot only if its previous animation has finished; a dot still
            // shrinking keeps its current size.
            if (baseScaleTop == 0)
            {
                baseScaleTop = 1;
            }

            if (!isBottomEnabled)
            {
                isBottomEnabled = true;
                baseScaleBottom = 1;
                colorBottom = col;
                col_aBottom = 0;
            }
        }

        if (baseScaleTop > 0)
        {
            // Shrinks by a fraction of the current size each frame, so the decay is exponential;
            // at deltaTime 0.02, 1 becomes 0.98.
            baseScaleTop -= baseScaleTop * Time.deltaTime;
            if (baseScaleTop < 0.25f)
            {
                baseScaleTop = 0.25f;
            }

            // Fades in at one alpha unit per second, so the dot is fully opaque after about one
            // second.
            col_aTop += 1 * Time.deltaTime;
            if (col_aTop > 1)
            {
                col_aTop = 1;
            }

            sPH = baseScaleTop;
            h32 = baseScaleTop * 8;
            // The top dot uses the live pH colour each frame, darkened to 90 percent, not the
            // colour saved at the reaction.
            dotMaterialTop.color = new Color(col.r * 0.9f, col.g * 0.9f, col.b * 0.9f, col_aTop);
            dotMaterialTop.SetTextureScale(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32466), new Vector2(sPH, h32));
            // An offset of 0.5 minus half the scale keeps the texture centred; for example, a
            // scale of 0.5 by 4 gives an offset of 0.25 by -1.5.
            dotMaterialTop.SetTextureOffset(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32466), new Vector2(-sPH / 2.0f + 0.5f, -h32 / 2.0f + 0.5f));

            // Once the floor is reached, the size is set to 0, which stops the top-dot block until
            // the next reaction signal.
            if (baseScaleTop == 0.25f)
            {
                baseScaleTop = 0;
            }
        }

        if (isBottomEnabled)
        {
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

            float w = baseScaleBottom;
            float h = baseScaleBottom * 8;

            float r = col.r - colorBottom.r;
            float g = col.g - colorBottom.g;
            float b = col.b - colorBottom.b;
            // Moves the bottom colour half of the remaining difference per second; for example, a
            // gap of 0.4 at deltaTime 0.02 closes by 0.004 this frame.
            colorBottom = new Color(colorBottom.r + r / 2.0f * Time.deltaTime, colorBottom.g + g / 2.0f * Time.deltaTime, colorBottom.b + b / 2.0f * Time.deltaTime);

            dotMaterialBottom.color = new Color(colorBottom.r * 0.9f, colorBottom.g * 0.9f, colorBottom.b * 0.9f, col_aBottom);
            dotMaterialBottom.SetTextureScale(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32466), new Vector2(w, h));
            dotMaterialBottom.SetTextureOffset(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32466), new Vector2(-w / 2.0f + 0.5f, -h / 2.0f + 0.5f));
        }

        // While the mouse is in state 1 and the object is on that layer, physics is frozen;
        // otherwise the Rigidbody settings come back from labObj and horizontal velocity is
        // cleared, keeping only the vertical component.
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Link positions are refreshed, links are updated and the object follows its links before
        // FixPosition clamps it, so the later refresh publishes the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //-------------link-----------
    //---更新联系到属性
    public void UpdateLinkByPropertys()
    {

    }

    //---更新关联属性
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys)
        {
            // Publishes the current position on every outgoing link property so objects linked to
            // this strip can follow it.
            lp.position = labObj.gmeObj.transform.position;
        }
    }

    //---更新变换
    public void UpdateTransFormForLink()
    {
        // Skips link-following under the same mouse-state and layer condition that freezes physics
        // in Update.
        if (Lab3D.mouseState == 1 && gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            return;
        }

        foreach (Lab3D.LinkedTo lk in labObj.linkedTos)
        {
            // For any other link type, the strip becomes kinematic and snaps to the linked
            // property's position plus the stored offset.
            if (lk.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lk.linkByProperty.position + lk.relativePosition;
                continue;
            }

            GameObject gme;
            // For the matching type, only the z coordinate is taken from the linked object, and
            // only when on that layer or when this is the sole link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
            {
                gme = Lab3D.FindLabObjectByGuid(lk.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
            }
        }
    }
}
