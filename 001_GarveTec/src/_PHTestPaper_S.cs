/*
 * Runs a pH test paper in the 3D lab. Awake builds its LabObjectChem record, menu and one "mark"
 * link point, and registers it in Lab3D.labObjs; Start applies container settings and the saved
 * transform. Each frame, Update trims the absorbed liquid, maps the container's pH to a color from
 * a 16-stop table, and animates colored patches on the top and bottom surface materials. Setting
 * labObj.intDates[0] to 1 starts a new stain, and Update clears that flag. Update then syncs the
 * rigidbody with suspension mode and runs the link sequence: refresh link points,
 * Lab3D.UpdateLinkTos, snap to linked objects, clamp position and velocity, then refresh again.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class _PHTestPaper_S : MonoBehaviour
{
    /// <summary>
    /// Created in Awake and read by every other method, so Awake must run before Start or Update.
    /// </summary>
    LabObjectChem labObj;

    public GameObject gmeSurfaceTop;//试纸-顶边色块
    public GameObject gmeSurfaceBottom;//试纸-底边色块
    public GameObject gmeTestPaper;

    /// <summary>
    /// Renderer.material gives each paper its own material instance, so color and texture changes
    /// here do not affect other papers.
    /// </summary>
    Material dotMaterialTop;
    Material dotMaterialBottom;

    float oldMouseX;
    float oldMouseY;

    /// <summary>
    /// Color stops indexed by whole pH value: stop i is the color for pH i, and Update interpolates
    /// between neighbours.
    /// </summary>
    Color[] colPHS = new Color[16];

    /// <summary>
    /// A top scale of 0 means the top patch is idle; a stain sets it to 1 and it shrinks back to
    /// 0.25. The bottom value is ignored until isBottomEnabled is set.
    /// </summary>
    float baseScaleTop = 0f;
    float baseScaleBottom = 0.25f;//预设比例


    /// <summary>
    /// Alphas rise from 0 to 1 at one unit per second, fading each patch in.
    /// </summary>
    float col_aTop = 0f;//透明通道
    float col_aBottom = 0f;//透明通道

    Color colorTop = new Color(1, 1, 1, 1);
    Color colorBottom = new Color(1, 1, 1, 1); 

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        labObj = new LabObjectChem();

        labObj.gmeObj = this.gameObject;

        // The shared counter gives each instance a unique name. For example, with counter 3 the
        // name is "_PHTestPaper_S3" and the counter becomes 4, so showName uses ObjNameNO - 1 to
        // get the same 3.
        gameObject.name = "_PHTestPaper_S" + Lab3D.ObjNameNO++;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];

        labObj.labMenu.strMenu[0] = "PHTestPaper_Left";
        labObj.labMenu.strMenu[1] = "PHTestPaper_Right";

        labObj.labMenu.strMenu[2] = "PHTestPaper_Delete";
        labObj.labMenu.strMenu[3] = "PHTestPaper_Setting";

        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.iMenuState[3] = 2;

        // Must match the length of the four menu arrays filled above.
        labObj.labMenu.iCount = 4;

        labObj.settingDialogName = "SettingPHTestPaper";

        // The single "Point" link property named "mark"; UpdateLinkToPropertys moves it to the
        // paper's position every frame.
        Lab3D.LinkToProperty tcBox = new Lab3D.LinkToProperty();

        tcBox.linkNameSW = "mark";
        tcBox.linkType = "Point";
        tcBox.rangeMin.y = 0.0f;
        tcBox.position = new Vector3(0.0f, 0.0f, 0.0f);

        tcBox.yRevType = 1;

        labObj.linkToPropertys.Add(tcBox);

        Lab3D.AddTCBoxA(labObj, "mark");//添加边界点


        labObj.isMenuEnable = true;


        labObj.labMenu.menuPosition = new Vector3(30.0f, 30.0f, 0);

        // Snapshot of the starting transform; Start reapplies it.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles; //角度

        labObj.scale0 = transform.localScale;

        labObj.isUseGravity = false;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;

        labObj.prefabName = "PHTestPaper_S";//Prefabs里面的预设名字-用于通过代码生成3D物体,需保留
        labObj.parentName = string.Empty;//父物体名字-用于通过代码生成3D物体,需保留

        labObj.name = gameObject.name;//物体名字-用于通过代码生成3D物体,需保留

        labObj.showName = "PHTestPaper" + (Lab3D.ObjNameNO - 1);

        // The x and z limits sit 0.005 inside the desktop bounds, while the y limits match the
        // bounds exactly.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);


        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitEZType = 0;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // intDates[0] is the stain flag that Update reads; it starts at 0, meaning no stain
        // pending.
        labObj.intDates.Add(0);


        Lab3D.labObjs.Add(labObj);

        labObj.isCastShadows = true;

        // Both surface objects must be assigned and carry a MeshRenderer, or Awake throws here.
        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;

        dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;

        colPHS[0] = new Color(176f / 255f, 84f / 255f, 90f / 255f);
        colPHS[1] = new Color(200f / 255f, 95f / 255f, 102f / 255f);
        colPHS[2] = new Color(235f / 255f, 93f / 255f, 70f / 255f);
        colPHS[3] = new Color(240f / 255f, 135f / 255f, 92f / 255f);
        colPHS[4] = new Color(250f / 255f, 140f / 255f, 65f / 255f);
        colPHS[5] = new Color(242f / 255f, 183f / 255f, 95f / 255f);
        colPHS[6] = new Color(250f / 255f, 183f / 255f, 60f / 255f);
        colPHS[7] = new Color(182f / 255f, 176f / 255f, 83f / 255f);
        colPHS[8] = new Color(130f / 255f, 143f / 255f, 91f / 255f);
        colPHS[9] = new Color(92f / 255f, 128f / 255f, 115f / 255f);
        colPHS[10] = new Color(70f / 255f, 93f / 255f, 132f / 255f);
        colPHS[11] = new Color(86f / 255f, 80f / 255f, 140f / 255f);
        colPHS[12] = new Color(94f / 255f, 71f / 255f, 140f / 255f);
        colPHS[13] = new Color(92f / 255f, 56f / 255f, 128f / 255f);
        colPHS[14] = new Color(72f / 255f, 50f / 255f, 106f / 255f);
        colPHS[15] = new Color(56f / 255f, 39f / 255f, 83f / 255f);
    }

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        labObj.labRongQi.cutPlanePosition = Vector3.zero;

        labObj.labRongQi.maxHeightQD = -0.1f;

        labObj.chemContainer.fMaxV = 0.000001f;

        labObj.chemContainer.isAutoFanYing = true;
        labObj.chemContainer.fanYingSpeed = 1f;

        labObj.chemContainer.isHydrogenion = true;
        labObj.chemContainer.isDissolving = false;

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Resets rotation to identity before rotating by the saved Euler angles, so the result
        // does not depend on the prefab's rotation.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this runs only if the flag is changed between Awake
        // and Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj); //速度

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        // Calling Update directly applies the color, physics and link state before the first
        // frame.
        Update();
    }
    float timeForJiShi;
    bool isBottomEnabled;//是否允许底部变色

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        if (labObj.chemContainer.all_yeti_tiji > 0f)
        {
            if (Time.time - timeForJiShi > 0.1f) //时间计时器
            {
                // While the container holds liquid, removes one "SHUIHUIC" entry from yp per frame
                // if present; GetYPIndex gives a negative index when it is absent.
                int index = labObj.chemContainer.GetYPIndex("SHUIHUIC");
                if (index >= 0)
                {
                    labObj.chemContainer.yp.RemoveAt(index);
                }
            }
        }

        // The collider is solid by default and becomes a trigger while any "Point" link exists. It
        // is reset every frame, so removing the link makes it solid again.
        gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;

        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (labObj.linkedTos[i].linkType == "Point")
            {
                gmeTestPaper.GetComponent<BoxCollider>().isTrigger = true;
                break;
            }
        }

        // Caps the absorbed amount by scaling every component's moles, mass and volume by 0.05 /
        // total. For example, a total of 0.2 gives ky = 0.25, so every amount is quartered.
        if (labObj.chemContainer.all_yeti_tiji > 0.05f)
        {
            float ky = 0.05f / labObj.chemContainer.all_yeti_tiji;
            for (int j = 0; j < labObj.chemContainer.yp.Count; ++j)
            {
                labObj.chemContainer.yp_mol[j] = labObj.chemContainer.yp_mol[j] * ky;
                labObj.chemContainer.yp_zhiliang[j] = labObj.chemContainer.yp_zhiliang[j] * ky;
                labObj.chemContainer.yp_tiji[j] = labObj.chemContainer.yp_tiji[j] * ky;
            }
        }

        float ph = labObj.chemContainer.GetPH();
        Color col = Color.black;

        // pH at or below 0 uses the first stop and pH at or above 15 uses the last. Otherwise the
        // loop finds i with i <= pH < i+1 and blends linearly: pH 6.3 gives i = 6, time = 0.3, and
        // col = stop6 + 0.3 × (stop7 − stop6).
        if (ph <= 0f)
        {
            col = colPHS[0];
        }
        else if (ph >= 15f)
        {
            col = colPHS[15];
        }
        else
        {
            for (int i = 0; i < 15; i++)
            {
                if (ph >= i && ph < i + 1)
                {
                    float time = ph - i;

                    col = new Color(colPHS[i].r + time * (colPHS[i + 1].r - colPHS[i].r),
                         colPHS[i].g + time * (colPHS[i + 1].g - colPHS[i].g), colPHS[i].b + time * (colPHS[i + 1].b - colPHS[i].b));
                    break;
                }
            }
        }

        // Black works as a "no match" marker because no stop or blend of stops is black; it
        // remains only when no branch matched, such as a NaN pH.
        if (col == Color.black)
        {
            Debug.Log("PHTestPaper color not found");
        }

        // The flag is cleared at once so one stain fires once. A stain during a running top
        // animation restarts the fade but not the scale. The bottom patch starts only on the first
        // stain and afterwards keeps easing.
        if (labObj.intDates[0] == 1)
        {
            labObj.intDates[0] = 0;

            colorTop = col;
            col_aTop = 0f;

            if (baseScaleTop == 0f)
            {
                baseScaleTop = 1f;
                col_aTop = 0f;
            }

            if (!isBottomEnabled)
            {
                isBottomEnabled = true;
                baseScaleBottom = 1f;
                colorBottom = col;
                col_aBottom = 0f;
            }
        }

        if (baseScaleTop > 0f)
        {
            // The scale shrinks exponentially: scale -= scale × deltaTime. Going from 1 to the
            // 0.25 floor takes about ln 4 ≈ 1.4 seconds.
            baseScaleTop = baseScaleTop - baseScaleTop * Time.deltaTime;

            if (baseScaleTop < 0.25f)
            {
                baseScaleTop = 0.25f;
            }

            col_aTop = col_aTop + 1f * Time.deltaTime;

            if (col_aTop > 1f)
            {
                col_aTop = 1f;
            }

            // The Y tiling is eight times the X tiling. The offset 0.5 − scale/2 centers the
            // texture: scale 1 gives offset 0, and scale 0.25 gives an X offset of 0.375.
            float ScaleX = baseScaleTop;
            float ScaleY = baseScaleTop * 8;

            // The top patch takes the current pH color each frame, darkened by 0.9.
            dotMaterialTop.color = new Color(col.r * 0.9f, col.g * 0.9f, col.b * 0.9f, col_aTop);

            dotMaterialTop.SetTextureScale("_MainTex", new Vector2(ScaleX, ScaleY));

            dotMaterialTop.SetTextureOffset("_MainTex", new Vector2(-ScaleX / 2 + 0.5f, -ScaleY / 2 + 0.5f));

            // The clamp above makes scale equal exactly 0.25 at the floor. The top animation then
            // stops with the material left as it is, and the container's fcs list is cleared.
            if (baseScaleTop == 0.25f)
            {
                baseScaleTop = 0f;
                labObj.chemContainer.fcs.Clear();
            }
        }

        // Once enabled, the bottom patch never stops updating; its scale settles at 0.25 and its
        // alpha at 1.
        if (isBottomEnabled)
        {
            baseScaleBottom = baseScaleBottom - baseScaleBottom * Time.deltaTime;

            if (baseScaleBottom < 0.25f)
            {
                baseScaleBottom = 0.25f;
            }

            col_aBottom = col_aBottom + 1f * Time.deltaTime;

            if (col_aBottom > 1f)
            {
                col_aBottom = 1f;
            }

            float ScaleX = baseScaleBottom;
            float ScaleY = baseScaleBottom * 8;

            // The bottom color moves toward the pH color by half the gap per second, so it lags.
            // For example, a gap of 0.4 with deltaTime 0.1 moves it by 0.02.
            colorBottom = new Color(colorBottom.r + (col.r - colorBottom.r) / 2f * Time.deltaTime,
                colorBottom.g + (col.g - colorBottom.g) / 2f * Time.deltaTime,
                colorBottom.b + (col.b - colorBottom.b) / 2f * Time.deltaTime);

            dotMaterialBottom.color = new Color(colorBottom.r * 0.9f, colorBottom.g * 0.9f, colorBottom.b * 0.9f, col_aBottom);

            dotMaterialBottom.SetTextureScale("_MainTex", new Vector2(ScaleX, ScaleY));

            dotMaterialBottom.SetTextureOffset("_MainTex", new Vector2(-ScaleX / 2 + 0.5f, -ScaleY / 2 + 0.5f));
        }

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();

        // While the paper is held in suspension mode, physics is paused and velocity zeroed.
        // Otherwise gravity and kinematic flags come from labObj, and only vertical velocity is
        // kept.
        if (gameObject.layer == LayerMask.NameToLayer("SuspensionMode") && Lab3D.mouseState == 1)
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

        // The order matters: links are resolved and positions snapped before clamping, and the
        // link points are refreshed last so they match the final clamped position.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty tcBox in labObj.linkToPropertys)
        {
            // Every link property takes the paper's world position with no offset.
            tcBox.position = labObj.gmeObj.transform.position;
        }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // While the paper is being held in suspension mode, links do not move it.
        if (gameObject.layer == LayerMask.NameToLayer("SuspensionMode") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // A link that is not "onBoard" makes the body kinematic and snaps the paper to the
            // linked point plus its relative offset; a later link overwrites an earlier one.
            if (linkedTo.linkType != "onBoard")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

                continue;
            }

            // An "onBoard" link applies only in suspension mode or when it is the paper's sole
            // link. It then aligns only z with the linked object, keeping x and y.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("SuspensionMode") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            GameObject lObj1 = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y,
                lObj1.transform.position.z);
        }
    }
}
