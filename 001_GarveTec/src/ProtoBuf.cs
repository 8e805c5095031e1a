/*
 * Sets up one lab scene and animates a single object in it. The first behaviour's Start places the
 * camera, names the scene, turns off every menu entry of one container and adds a reagent to it,
 * disables the other container's menu, and shows a notice. Its CXSY method reloads the same scene.
 * The second behaviour lifts its object slightly once with iTween and halts the tween after 20
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class chm_zenvano_011_S : MonoBehaviour
{
    public GameObject gmeGuangKouPing, gmePeiYangMin;
    LabObjectChem labGuangKouPing, labPeiYangMin;
    public GameObject buttonCXSY;

    //----------------------------------------------------------

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.22f, -0.46f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.18f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        // This name is the one CXSY loads, so that button restarts the current scene.
        Lab3D.currentSceneName = "cgcywx_cyc_001We_1";
        Lab3D.currentSceneTitleName = "生物实验";
        Lab3D.currentSceneNotesName = "作文场景";
        Lab3D.titleNamePY = "培养物状态";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
        foreach (LabObject l in Lab3D.labObjs)
        {
            if (l.gmeObj == gmeGuangKouPing)
            {
                for (int i = 0; i < l.labMenu.iCount; i++)
                {
                    l.labMenu.iMenuState[i] = -1;
                }
                labGuangKouPing = l as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP("NaoH", 0.4f);
            }
            else if (l.gmeObj == gmePeiYangMin)
            {
                labPeiYangMin = l as LabObjectChem;
                labPeiYangMin.isMenuEnable = false;
            }
        }
        _MessageTiShi_S._instance.ShowMessage("培养物变质提示", "培养物上长了 一些白毛");
        Lab3D.mouseState = 0;
    }
    void Update() { }

    //----------------------------------------------------------

    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        // Links are cleared and Init1 runs before the load, so the shared Lab3D state is not
        // carried into the reloaded scene.
        UnityEngine.SceneManagement.SceneManager.LoadScene("cgcywx_cyc_001We_1");
    }
}
//==========================================

public class chm_zenvano_012_light : MonoBehaviour
{
    float firetime;

    void Start()
    {

    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            // This holds only on the first active frame, because firetime then grows. Nothing
            // resets it, so reactivating the object never restarts the move.
            if (firetime == 0)
            {
                Hashtable ht = new Hashtable();
                ht.Add("amount", 0.1f);
                // The target is 0.01 above the position at that first frame.
                ht.Add("position", gameObject.transform.position + new Vector3(0, 0.01f, 0));
                ht.Add("islocal", "true");
                iTween.MoveTo(gameObject, ht);
            }
            firetime += Time.deltaTime;
            // Past 20 seconds, Stop is called again on every frame.
            if (firetime > 20)
            {
                iTween.Stop(gameObject);
            }
        }
        else
        {
            iTween.Stop(gameObject);
        }
    }
}
