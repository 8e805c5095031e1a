/*
 * Sets up and drives a Unity lab scene: at start it finds its seven apparatus objects in the
 * shared Lab3D list, fills the three ShiJiPing bottles, and locks the menus of the burettes and
 * beaker. The two Clear methods and Update together run a two-phase routine for each burette. A
 * Clear call moves the tube into position, tilts it and raises the "ing" flag. Update then spins
 * the tube for about four seconds, restores its angle and raises the "ed" flag, which Update drops
 * once the tube's liquid volume reaches zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_136_S : MonoBehaviour
{
    public GameObject gmeShiJiPing1, gmeShiJiPing2, gmeShiJiPing3, gmeSuanShiDiDingGuan, gmeJianShiDiDingGuan, gmeShaoBei1, gmeZhuiXingPing;
    private LabObjectChem labShiJiPing1, labShiJiPing2, labShiJiPing3, labSuanShiDiDingGuan, labJianShiDiDingGuan, labShaoBei1, labZhuiXingPing;
    private float startMol;
    private int indexSuan, indexJian;
    private bool isRunXiSuanGuaning, isRunXiJianGuaning, isRunXiSuanGuaned, isRunXiJianGuaned;
    private float timerRunXiSuanGuan, timerRunXiJianGuan;
    private GameObject gmeLiquid_SuanGuan, gmeLiquid_JianGuan;
    private int state;

    /// <summary>
    /// Awake runs before any Start in the loaded scene, so other objects see this gas setting when
    /// they initialise.
    /// </summary>
    void Awake()
    {
        Lab3D.environmentQiTi = "二氧化碳";
    }
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Canvas").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_zenvano_136_S";
        Lab3D.currentSceneTitleName = "硝酸钾制备";
        Lab3D.currentSceneNotesName = "硝酸钾制备";
        Lab3D.titleNamePY = "";

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = labObj as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_ml("Mg", 250);
                labShiJiPing1.chemContainer.AddYP("盐酸", 0.05f);
                labShiJiPing1.labRongQi.speedXiShuQD = 1;
            }
            else if (labObj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labObj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("Mg", 250);
                // Random.Range over 0.005–0.02, times 5, gives 0.025–0.1 mol.
                // ClearJianShiDiDingGuan measures its emptiness threshold against this value.
                startMol = Random.Range(0.005f, 0.02f) * 5f;
                labShiJiPing2.chemContainer.AddYP("碳酸钠", startMol);
                labShiJiPing2.labRongQi.speedXiShuQD = 1;
            }
            else if (labObj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = labObj as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("Mg", 50);
                labShiJiPing3.chemContainer.AddYP("蒸馏水", 0.01f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1;
            }
            else if (labObj.gmeObj == gmeSuanShiDiDingGuan)
            {
                labSuanShiDiDingGuan = labObj as LabObjectChem;
                labSuanShiDiDingGuan.isMenuEnable = false;
                // The burette's "liquid" child is kept so Update can pin its world rotation while
                // the tube body spins.
                gmeLiquid_SuanGuan = Lab3D.GetChildGameObjectByName(gmeSuanShiDiDingGuan, "liquid");
            }
            else if (labObj.gmeObj == gmeJianShiDiDingGuan)
            {
                labJianShiDiDingGuan = labObj as LabObjectChem;
                labJianShiDiDingGuan.isMenuEnable = false;
                gmeLiquid_JianGuan = Lab3D.GetChildGameObjectByName(gmeJianShiDiDingGuan, "liquid");
            }
            else if (labObj.gmeObj == gmeShaoBei1)
            {
                labShaoBei1 = labObj as LabObjectChem;
                labShaoBei1.isMenuEnable = false;
                labShaoBei1.chemContainer.isHydrogenion = true;
            }
            else if (labObj.gmeObj == gmeZhuiXingPing)
            {
                // Only the first three menu entries (indices 0–2) keep their state; every later
                // entry is set to -1. For iCount 5, entries 3 and 4 are changed.
                for (int di = 0; di < labObj.labMenu.iCount; di++)
                {
                    if (di > 2)
                    {
                        labObj.labMenu.iMenuState[di] = -1;
                    }
                }
                labZhuiXingPing = labObj as LabObjectChem;
                labZhuiXingPing.chemContainer.isHydrogenion = true;
            }
        }

        _MessageTiShi_S._instance.ShowMessage("点击菜单中的《实验简介》了解试验步骤", "绑定瓶中加入250ml镁粉，注入稀盐酸，预先未反应的镁大概为10-25g之间，加入的的盐酸也有一定的浓度差别\n将15g的碳酸钠溶于50ml固体烧杯中，加入10ml蒸馏水。搅拌加速溶解。\n");
        Lab3D.mouseState = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The acid and base branches below are independent, so both burettes can be in their spin
        // phase in the same frame.
        if (isRunXiSuanGuaning)
        {
            // The timer is checked before it is incremented, so spinning continues until it passes
            // 4 s. At 180°/s that is about 720°, roughly two full turns, plus one frame.
            if (timerRunXiSuanGuan <= 4)
            {
                timerRunXiSuanGuan += Time.deltaTime;
                gmeSuanShiDiDingGuan.transform.Rotate(Vector3.right, 180 * Time.deltaTime);
                // This runs every frame so the liquid child stays at a fixed world angle while its
                // parent rotates.
                gmeLiquid_SuanGuan.transform.eulerAngles = new Vector3(0, 0, -90f);
            }
            else
            {
                isRunXiSuanGuaning = false;
                isRunXiSuanGuaned = true;
                // Zeroing the angle and forcing forceDeg to 0 with a full redraw undoes the -90
                // tilt set by ClearSuanShiDiDingGuan.
                gmeSuanShiDiDingGuan.transform.localEulerAngles = Vector3.zero;
                labSuanShiDiDingGuan.labRongQi.isForceDeg = true;
                labSuanShiDiDingGuan.labRongQi.forceDeg = 0;
                labSuanShiDiDingGuan.labRongQi.isReDrawAll = true;
                timerRunXiSuanGuan = 0;
            }
            // Moving the tube from layer 8 to layer 0 is rechecked every frame of the spin phase,
            // not done once.
            if (gmeSuanShiDiDingGuan.layer == 8)
            {
                gmeSuanShiDiDingGuan.layer = 0;
            }
            if (ShowLine.UseObj == gmeSuanShiDiDingGuan)
            {
                ShowLine.IsResUse = true;
            }
        }
        if (isRunXiSuanGuaned)
        {
            // The "ed" phase has no timer. It lasts until the container reports zero or negative
            // liquid volume, and the Clear method refuses to start again until then.
            if (labSuanShiDiDingGuan.labRongQi.liquidV <= 0)
            {
                indexSuan++;
                isRunXiSuanGuaned = false;
            }
        }
        if (isRunXiJianGuaning)
        {
            if (timerRunXiJianGuan <= 4)
            {
                timerRunXiJianGuan += Time.deltaTime;
                gmeJianShiDiDingGuan.transform.Rotate(Vector3.right, 180 * Time.deltaTime);
                gmeLiquid_JianGuan.transform.eulerAngles = new Vector3(0, 0, -90f);
            }
            else
            {
                isRunXiJianGuaning = false;
                isRunXiJianGuaned = true;
                gmeJianShiDiDingGuan.transform.localEulerAngles = Vector3.zero;
                labJianShiDiDingGuan.labRongQi.isForceDeg = true;
                labJianShiDiDingGuan.labRongQi.forceDeg = 0;
                labJianShiDiDingGuan.labRongQi.isReDrawAll = true;
                timerRunXiJianGuan = 0;
            }
            if (gmeJianShiDiDingGuan.layer == 8)
            {
                gmeJianShiDiDingGuan.layer = 0;
            }
            if (ShowLine.UseObj == gmeJianShiDiDingGuan)
            {
                ShowLine.IsResUse = true;
            }
        }
        if (isRunXiJianGuaned)
        {
            if (labJianShiDiDingGuan.labRongQi.liquidV <= 0)
            {
                indexJian++;
                isRunXiJianGuaned = false;
            }
        }
    }

    /// <summary>
    /// Reloads the scene by the name Start stored in Lab3D.currentSceneName, after unloading unused
    /// assets and clearing links and Lab3D state.
    /// </summary>
    public void CXSY()
    {
        Resources.UnloadUnusedAssets();
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    /// <summary>
    /// The guards run in a fixed order. An empty tube warns first, a draining tube warns next, and
    /// a spin already in progress returns silently, so repeated clicks cannot restart the timer.
    /// </summary>
    public void ClearSuanShiDiDingGuan()
    {
        // Less than 0.0006 mol of 盐酸, or none at all, counts as empty.
        if (labSuanShiDiDingGuan.chemContainer.GetYPIndex("盐酸") == -1
            || labSuanShiDiDingGuan.chemContainer.yp_mol[labSuanShiDiDingGuan.chemContainer.GetYPIndex("盐酸")] < 0.0006f)
        {
            WaringMessage._instance.ShowWarningMesssage("实验装置为空", 0, 4f);
            return;
        }
        if (isRunXiSuanGuaned)
        {
            WaringMessage._instance.ShowWarningMesssage("实验过程中不能清空实验装置", 0, 4f);
            return;
        }
        if (isRunXiSuanGuaning)
        {
            return;
        }
        // Links are removed only when the tube has more than one linked object.
        if (labSuanShiDiDingGuan.linkedTos.Count > 1)
        {
            Lab3D.RemoveLinkTos(labSuanShiDiDingGuan, true);
        }
        // The tube is repositioned and tilted to -90° before the flag is set. The first Update
        // frame then starts spinning from this pose.
        gmeSuanShiDiDingGuan.transform.position = new Vector3(0.35f, 0.1f, 0);
        gmeSuanShiDiDingGuan.transform.localEulerAngles = new Vector3(0, 0, -90f);
        labSuanShiDiDingGuan.labRongQi.isForceDeg = true;
        labSuanShiDiDingGuan.labRongQi.forceDeg = -90;
        labSuanShiDiDingGuan.labRongQi.isReDrawAll = true;
        isRunXiSuanGuaning = true;
    }
    public void ClearJianShiDiDingGuan()
    {
        // The threshold scales with the random startMol, so it always falls between 0.0003 and
        // 0.0012 mol. For example, startMol 0.05 gives 0.05 / 250 × 3 = 0.0006, the same as the
        // acid tube's fixed limit.
        if (labJianShiDiDingGuan.chemContainer.GetYPIndex("碳酸钠") == -1
            || labJianShiDiDingGuan.chemContainer.yp_mol[labJianShiDiDingGuan.chemContainer.GetYPIndex("碳酸钠")] < startMol / 250 * 3)
        {
            WaringMessage._instance.ShowWarningMesssage("实验装置为空", 0, 4f);
            return;
        }
        if (isRunXiJianGuaned)
        {
            WaringMessage._instance.ShowWarningMesssage("实验过程中不能清空实验装置", 0, 4f);
            return;
        }
        if (isRunXiJianGuaning)
        {
            return;
        }
        if (labJianShiDiDingGuan.linkedTos.Count > 1)
        {
            Lab3D.RemoveLinkTos(labJianShiDiDingGuan, true);
        }
        // Both burettes are moved to the same position, (0.35, 0.1, 0).
        gmeJianShiDiDingGuan.transform.position = new Vector3(0.35f, 0.1f, 0);
        gmeJianShiDiDingGuan.transform.localEulerAngles = new Vector3(0, 0, -90f);
        labJianShiDiDingGuan.labRongQi.isForceDeg = true;
        labJianShiDiDingGuan.labRongQi.forceDeg = -90;
        labJianShiDiDingGuan.labRongQi.isReDrawAll = true;
        isRunXiJianGuaning = true;
    }
}
