/*
 * Drives one chemistry demo scene. Start sets up the camera, the scene labels and the restart
 * button. It then finds the three instruments in Lab3D.labObjs by matching their GameObjects and
 * sets their menus, reaction and contents. Each Update links labShiGuan's temperature to labTongSi
 * while labTongSi is in liquid under a parent whose name starts with "ShuiYu"; otherwise
 * labShiGuan cools toward 20. Above 90 degrees the ParticleSystem_Cu effect plays, and after
 * enough hot time the TiShi panel appears. CXSY reloads the scene by the name stored in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_053_S : MonoBehaviour
{
    //仪器设备
    public GameObject gmeShiGuan;
    public GameObject gmeTongSi;
    public GameObject gmeYiChun;

    private LabObjectChem labShiGuan;
    private LabObjectChem labTongSi;
    private LabObjectChem labYiChun;

    public GameObject TiShi;
    private ParticleSystem ps_Cu;
    public GameObject buttonCXSY;

    /// <summary>
    /// Seconds the TiShi panel stays visible. It is refilled to 5 on every frame above 90 degrees,
    /// so it only counts down after heating stops.
    /// </summary>
    private float timeForTiShi=0;
    /// <summary>
    /// Total seconds spent above 90 degrees. It is never reset, so the 10-second threshold counts
    /// hot time across separate heatings.
    /// </summary>
    private float timer=0;
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.04f, 0.2f, -0.4f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.04f, 0.17f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_zenvano_053_motan";
        Lab3D.currentSceneTitleName = "王小明";
        Lab3D.currentSceneNotesName = "本模型可演示硫酸铜与色氨酸反应并用正流法除去果糖酒中的色氨酸";

        Lab3D.titleNamePY = "BMZhengLiuFangFa";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuan)
            {
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    // Every menu entry except index 9 is set to -1, and index 9 keeps whatever
                    // state it had.
                    if (i != 9)
                        item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = item as LabObjectChem;
                // Automatic reactions are off for this container, and the reaction entry named
                // "ShiGuan" is attached explicitly on the next line.
                labShiGuan.chemContainer.isAutoFanYing = false;
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("ShiGuan")]);

            }
            else if (item.gmeObj == gmeTongSi)
            {
                labTongSi = item as LabObjectChem;
            }
            else if (item.gmeObj == gmeYiChun)
            {
                labYiChun = item as LabObjectChem;
                labYiChun.chemContainer.AddYP("YiChun", 0.8f);
            }

        }
        
        // The effect starts stopped, and from here on only Update plays or stops it.
        ps_Cu = Lab3D.GetChildGameObjectByName(gmeShiGuan, "ParticleSystem_Cu").GetComponent<ParticleSystem>();
        ps_Cu.Stop();
        Lab3D.mouseState = 0;
    }

    void Update()
    {
        if (labTongSi.chemContainer.parentLabObj != null && labTongSi.chemContainer.isInParentLiquid && labTongSi.parentName.StartsWith("ShuiYu"))
        {
            // The copy happens before labTongSi cools this frame, so labShiGuan lags labTongSi by
            // one frame's drop.
            labShiGuan.chemContainer.wendu = labTongSi.chemContainer.wendu;
            // Cooling is faster above 170. With a deltaTime of 0.02 the drop is 1 degree per
            // frame, and 0.4 per frame below 170.
            if (labTongSi.chemContainer.wendu > 170)
            {
                labTongSi.chemContainer.wendu -= Time.deltaTime * 50;
            }
            else
            {
                labTongSi.chemContainer.wendu -= Time.deltaTime * 20;
            }
        }
        else
        {
            // Out of the bath, labShiGuan cools at 50 per second and is clamped at 20. From 100 it
            // reaches 20 after 80/50 = 1.6 s.
            if (labShiGuan.chemContainer.wendu > 20)
                labShiGuan.chemContainer.wendu -= Time.deltaTime * 50;
            else
                labShiGuan.chemContainer.wendu = 20;
        }

        if (labShiGuan.chemContainer.wendu > 90)
        {
            if (!ps_Cu.isPlaying)
            {
                ps_Cu.Play();
            }
            timeForTiShi = 5;
            timer += Time.deltaTime;
            // Once hot time passes 10 s and the panel is hidden, the panel is shown one second
            // later through Invoke.
            if (!TiShi.activeSelf && timer > 10)
            {
                Invoke("waitActive", 1f);
            }
        }
        else
        {
            ps_Cu.Stop();
        }

        if(TiShi.activeSelf)
        {
            timeForTiShi -= Time.deltaTime;
            if (timeForTiShi <= 0)
            {
                TiShi.SetActive(false);
            }
        }
    }

    void waitActive()
    {
        TiShi.SetActive(true);
    }
    public void CXSY()
    {
        // Links are cleared and Lab3D is reset before the scene is reloaded, so Start runs again
        // on the fresh load.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

}
