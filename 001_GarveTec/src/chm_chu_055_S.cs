/*
 * Sets up the lab scene by placing the camera, recording scene names, binding each inspector
 * GameObject to its matching entry in Lab3D.labObjs, and loading starting reagents into the bound
 * containers. Each frame it then decides whether the _ShiGuan_S055 component on gmeShiGuan sets
 * isNeedLayer, based on shaking, tilt and how many liquid reagents the tube holds. Update
 * dereferences labShiGuan and labShiGuanInside, so Start must have bound them first. CSXY calls
 * Lab3D.Init1 and then reloads this same scene.
 */
using UnityEngine;

public class chm_chu_055_S : MonoBehaviour
{
    public GameObject gmeShiGuanZhiJia;
    public GameObject gmeShiJiPing;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuanInside;
    public GameObject gmeShiGuanTiDai;
    public GameObject gmeXiKouPing;

    private LabObjectChem labShiJiPing, labShiGuan, labShiGuanInside, labShiGuanTiDai, labXiKouPing;
    private LabObject labShiGuanZhiJia;

    private float fLiquidYPAmount, fLiquidYPHave;



    // 开始
    private void Start()
    {

        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);

        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255, 80.0f / 255, 80.0f / 255, 1);

        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_chu_055_S";
        Lab3D.currentSceneTitleName = "硝酸的性质";
        Lab3D.currentSceneNotesName = "chm_chu_056_S";
        Lab3D.titleNamePY = "TITLE_NAME_PY";

        // Matching is by GameObject reference, so any field whose object is not in the list stays
        // null.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeShiGuanZhiJia)
                labShiGuanZhiJia = labObject;
            if (labObject.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = labObject as LabObjectChem;
                labShiJiPing.chemContainer.AddYP("yp_juhetiHNO3", 2);//硝酸
                labShiJiPing.chemContainer.AddYP("yp_juhetiC", 0.8f);//碳
            }
            if (labObject.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObject as LabObjectChem;
                labShiGuan.chemContainer.AddYP("yp_juhetiHNO3", 0.4f);//硝酸
                labShiGuan.chemContainer.AddYP("yp_juhetiH2O", 0.00001f);//水
                labShiGuan.labMenu.iMenuState[7] = -1;
            }
            if (labObject.gmeObj == gmeShiGuanInside)
                labShiGuanInside = labObject as LabObjectChem;
            if (labObject.gmeObj == gmeShiGuanTiDai)
            {
                labShiGuanTiDai = labObject as LabObjectChem;
                labShiGuanTiDai.chemContainer.AddYP("yp_juhetiHNO3", 0.4f);//硝酸
                labShiGuanTiDai.chemContainer.AddYP("yp_juhetiH2O", 0.00001f);//水
            }
            if (labObject.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = labObject as LabObjectChem;
                labXiKouPing.chemContainer.AddYP("yp_juhetiH2O", 1);//水
            }
        }
    }

    // 更新
    void Update()
    {
        // Reset each frame so the liquid count starts from zero.
        fLiquidYPAmount = 0.0f;
        fLiquidYPHave = 0.0f;

        // While the tube is being shaken, layering is switched off and the tilt checks are
        // skipped.
        if (labShiGuan.labRongQi.isZhenDang)
        {
            gmeShiGuan.GetComponent<_ShiGuan_S055>().isNeedLayer = false;
            return;
        }

        Vector3 vtChenditiYPAngle = gmeShiGuan.transform.eulerAngles;

        // eulerAngles are reported in 0 to 360, so any nonzero z tilt enters this branch; a tilt
        // of -5 degrees reads as 355.
        if (vtChenditiYPAngle.z > 0)
        {
            for (int i = 0; i < labShiGuan.chemContainer.yp.Count; i++)
            {
                if (labShiGuan.chemContainer.yp[i].wutai == "LIQUID_STATE")
                    fLiquidYPAmount++;
            }

            // Two LIQUID_STATE entries give 2 > 1 and turn layering on; with one or none, this
            // branch leaves isNeedLayer at its previous value.
            if (fLiquidYPAmount > 1) gmeShiGuan.GetComponent<_ShiGuan_S055>().isNeedLayer = true;
        }
        else if (labShiGuanInside.chemContainer.all_yeti_tiji > 0.001f)
            gmeShiGuan.GetComponent<_ShiGuan_S055>().isNeedLayer = true;
        else
            gmeShiGuan.GetComponent<_ShiGuan_S055>().isNeedLayer = false;
    }

    public void CSXY()
    {
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("chm_chu_055_S");
    }





}
