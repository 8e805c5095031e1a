/*
 * Sets up a second lab scene in the same way, with different scene keys and contents. Start fills
 * ShaoBei and GuanKouPing, marks ShaoBeiA and ShaoBeiB as dissolving, and trims the menus of the
 * other objects. TianJiaNaClA and TianJiaNaClB add key 93002 to a container at 5 g per second
 * until 5 g have gone in. While adding, each shrinks one child object and then hides another child
 * when it finishes. Each method keeps its own flag and counter, so the two can run at the same
 * time. CXSY calls Init1 and reloads the scene without clearing links.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class chm_chu_061_S : MonoBehaviour
{
    public GameObject gmeShaoBei;
    public GameObject gmeGuanKouPing;
    public GameObject gmeShaoBeiA;
    public GameObject gmeShaoBeiB;
    public GameObject gmeLiangTong;

    LabObjectChem LabShaoBei;
    LabObjectChem LabGuanKouPing;
    LabObjectChem LabShaoBeiA;
    LabObjectChem LabShaoBeiB;
    LabObjectChem LabLiangTong;

    /// <summary>
    /// isAddingA and isAddingB turn the two adding methods on. fAdded10g and fAdded20g keep a
    /// running total of the grams each one has added, and the code stops both at 5 g.
    /// </summary>
    int _Button;
    bool isAddingA;
    bool isAddingB;
    float fAdded10g;
    float fAdded20g;

    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100754);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100780);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100816);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100902);

        foreach (LabObject current in Lab3D.labObjs)
        {
            if (current.gmeObj == gmeShaoBei)
            {
                LabShaoBei = (current as LabObjectChem);
                LabShaoBei.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 220f);
                LabShaoBei.labRongQi.speedXiShuQD = 4f;
            }
            if (current.gmeObj == gmeShaoBeiA)
            {
                LabShaoBeiA = (current as LabObjectChem);
                LabShaoBeiA.chemContainer.isDissolving = true;
            }
            if (current.gmeObj == gmeShaoBeiB)
            {
                LabShaoBeiB = (current as LabObjectChem);
                LabShaoBeiB.chemContainer.isDissolving = true;
            }
            if (current.gmeObj == gmeLiangTong)
            {
                LabLiangTong = (current as LabObjectChem);
                // LiangTong keeps menu indices 0 to 2. The else-if below leaves LiangTong out so
                // that index 2 is not zeroed again.
                for (int i = 3; i < current.labMenu.iCount; i++)
                {
                    current.labMenu.iMenuState[i] = 0;
                }
            }
            // GuanKouPing takes this branch, so the general zeroing skips it. Objects whose
            // isMenuEnable is already false are also skipped.
            if (current.gmeObj == gmeGuanKouPing)
            {
                LabGuanKouPing = (current as LabObjectChem);
                LabGuanKouPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93002), 60f);
                LabGuanKouPing.isMenuEnable = false;
            }
            else if (current.isMenuEnable && current.gmeObj != gmeLiangTong)
            {
                for (int i = 2; i < current.labMenu.iCount; i++)
                {
                    current.labMenu.iMenuState[i] = 0;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void AddNaCl()
    {
    }

    /// <summary>
    /// Meant to be called once per frame. Each call adds 5 * Time.deltaTime grams. At 60 fps that
    /// is about 0.083 g per call, so 5 g take roughly 60 calls, or one second.
    /// </summary>
    void TianJiaNaClA(GameObject gmeShaoB, LabObjectChem ShaoBei)
    {
        if (!isAddingA)
        {
            return;
        }
        float fStep = 5f * Time.deltaTime;
        // Caps the last step so the container gets exactly 5 g in total. For example, at 4.95 g a
        // step of 0.083 is cut to 0.05, and isAddingA is cleared.
        if (fAdded10g + fStep >= 5f)
        {
            fStep = 5f - fAdded10g;
            isAddingA = false;
        }
        ShaoBei.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93002), fStep);
        // Adds the uncapped step, so the counter can pass 5 after the last call. Further adding is
        // stopped by the cleared flag, not by this total.
        fAdded10g += 5f * Time.deltaTime;
        if (isAddingA)
        {
            // Shrinks the child evenly from 1 toward 0 as grams are added. At 2.5 g the scale is
            // 0.5 on all three axes.
            float scaleY = (5f - fAdded10g) / 5f;
            Lab3D.GetChildGameObjectByName(gmeShaoB, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100956)).transform.localScale = new Vector3(scaleY, scaleY, scaleY);
        }
        else
        {
            // On the final step a different child, key 100938, is deactivated instead of being
            // rescaled.
            Lab3D.GetChildGameObjectByName(gmeShaoB, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100938)).SetActive(false);
        }
    }

    /// <summary>
    /// Works the same way as TianJiaNaClA but uses isAddingB and fAdded20g, so its progress is
    /// tracked separately.
    /// </summary>
    void TianJiaNaClB(GameObject gmeShaoB, LabObjectChem ShaoBei)
    {
        if (!isAddingB)
        {
            return;
        }
        float fStep = 5f * Time.deltaTime;
        if (fAdded20g + fStep >= 5f)
        {
            fStep = 5f - fAdded20g;
            isAddingB = false;
        }
        ShaoBei.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93002), fStep);
        fAdded20g += 5f * Time.deltaTime;
        if (isAddingB)
        {
            float scaleY2 = (5f - fAdded20g) / 5f;
            Lab3D.GetChildGameObjectByName(gmeShaoB, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100956)).transform.localScale = new Vector3(scaleY2, scaleY2, scaleY2);
        }
        else
        {
            Lab3D.GetChildGameObjectByName(gmeShaoB, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100938)).SetActive(false);
        }
    }

    /// <summary>
    /// Reloads key 100754, which matches currentSceneName, so Start runs again. Unlike the other
    /// scene, it does not call RemoveAllLinkeds first.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100754));
    }
}
