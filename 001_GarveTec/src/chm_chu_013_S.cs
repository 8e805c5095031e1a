/*
 * Sets up a lab scene by putting starting amounts into two chemical containers and placing the
 * camera. Each frame it then fades two translucent children of gmeShiGuan while isZhenDang is set
 * and the liquid reaches them. Start must run before Update, because Update reads LabShiGuan,
 * gmeWuZi1 and gmeWuZi2 found there. The fade is time-limited through _time, which is cleared when
 * isQingDao is set and no H2O remains. chm_chu_013_ShiGuanShua also lowers the same two materials'
 * alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_013_S : MonoBehaviour
{
    GameObject gmeWuZi1, gmeWuZi2;
    public GameObject gmeShiGuan, gmeShaoBeiH2O, gmeShiGuanShua;

    LabObjectChem LabShiGuan, LabShaoBeiH2O;

    /// <summary>
    /// Holds Time.time stamps added while fading. Only the span from the first to the latest stamp
    /// is checked, so fading stops one second after the first stamp until the list is cleared.
    /// </summary>
    List<float> _time = new List<float>();


    void Start()
    {

        Lab3D.currentSceneTitleName = "氨气量研究";
        Lab3D.currentSceneNotesName = "SceneNotesName";
        Lab3D.titleNamePY = "SceneTitlePY";

        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);



        gmeWuZi2 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "WaterCube");

        // gmeShiGuan must be among Lab3D.labObjs, because Update reads LabShiGuan without a null
        // check.
        foreach (LabObject c in Lab3D.labObjs)
        {
            if (c.gmeObj == gmeShiGuan)
            {
                LabShiGuan = c as LabObjectChem;
                // The NH3 amount 0.01 set here is the exact value Update compares against to block
                // the fade.
                LabShiGuan.chemContainer.AddYP("H2O", 0.6f);
                LabShiGuan.chemContainer.AddYP("NH3", 0.01f);
            }
            if (c.gmeObj == gmeShaoBeiH2O)
            {
                LabShaoBeiH2O = c as LabObjectChem;
                LabShaoBeiH2O.chemContainer.AddYP("H2O", 2.5f);
                LabShaoBeiH2O.labRongQi.speedXiShuQD = 1.5f;
            }
        }

        // Both fading children start at alpha 0.35, which leaves room for the drop toward 0.17 and
        // 0.2 in Update.
        gmeWuZi1 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Liquid_ZH10");
        ((gmeWuZi1.GetComponent<MeshRenderer>().material)).SetColor("_Color", new Color(1, 1, 1, 0.35f));

        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.22f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1); 
        ((gmeWuZi2.GetComponent<MeshRenderer>().material)).SetColor("_Color", new Color(1, 1, 1, 0.35f));

        Lab3D.currentSceneName = "chm_chu_013_S";


        // The brush starts tilted at x = -90. Update resets it to (0,0,180) once it is on layer
        // chuao with mouseState 1.
        gmeShiGuanShua.transform.localEulerAngles = new Vector3(-90, 0, 0);


    }


    void Update()
    {

        // Compared below with each child's world-space height above gmeShiGuan's origin, to decide
        // whether the liquid has reached that child.
        float liquidHeight = LabShiGuan.labRongQi.liquidHeight;

        if (gmeShiGuanShua.layer == LayerMask.NameToLayer("chuao") && Lab3D.mouseState == 1)
        {
            Vector3 angles = gmeShiGuanShua.transform.localEulerAngles;
            if (angles.x != 0f)
                gmeShiGuanShua.transform.localEulerAngles = new Vector3(0, 0, 180);
        }

        if (LabShiGuan.labRongQi.isZhenDang)
        {
            bool hasWater = false;
            for (int i = 0; i < LabShiGuan.chemContainer.yp.Count; i++)
            {
                if (LabShiGuan.chemContainer.yp[i].symbol == "H2O" && LabShiGuan.chemContainer.yp_mol[i] > 0f)
                    hasWater = true;
            }
            // Runs after the H2O check, so an NH3 amount still exactly 0.01 overrides any water
            // found and blocks both fades.
            for (int i = 0; i < LabShiGuan.chemContainer.yp.Count; i++)
            {
                if (LabShiGuan.chemContainer.yp[i].symbol == "NH3" && LabShiGuan.chemContainer.yp_mol[i] == 0.01f)
                    hasWater = false;
            }

            if (liquidHeight >= gmeWuZi1.transform.position.y - gmeShiGuan.transform.position.y && hasWater)
            {
                // Both blocks add to the same list, so a frame with both children covered adds two
                // stamps. The first stamp alone fixes the one-second window.
                _time.Add(Time.time);
                if (_time[_time.Count - 1] - _time[0] < 1f)
                {
                    float alpha1 = ((gmeWuZi1.GetComponent<MeshRenderer>().material)).GetColor("_Color").a;
                    if (alpha1 >= 0.17f)
                    {
                        // This is a per-frame step. At 60 frames per second the window allows
                        // about 60 steps, a drop of about 0.03 from 0.35, so reaching the 0.17
                        // floor needs the window to restart.
                        alpha1 -= 0.0005f;
                        ((gmeWuZi1.GetComponent<MeshRenderer>().material)).SetColor("_Color", new Color(1, 1, 1, alpha1));
                    }
                }
            }

            if (liquidHeight >= gmeWuZi2.transform.position.y - gmeShiGuan.transform.position.y && hasWater)
            {
                _time.Add(Time.time);
                if (_time[_time.Count - 1] - _time[0] < 1f)
                {
                    float alpha2 = ((gmeWuZi2.GetComponent<MeshRenderer>().material)).GetColor("_Color").a;
                    if (alpha2 >= 0.2f)
                    {
                        alpha2 -= 0.0005f;
                        ((gmeWuZi2.GetComponent<MeshRenderer>().material)).SetColor("_Color", new Color(1, 1, 1, alpha2));
                    }
                }
            }
        }

        // Clearing _time restarts the one-second window for a later shake, but only once no H2O
        // with a non-zero amount is left.
        if (LabShiGuan.labRongQi.isQingDao)
        {
            bool hasWater = false;
            for (int i = 0; i < LabShiGuan.chemContainer.yp.Count; i++)
            {
                if (LabShiGuan.chemContainer.yp[i].symbol == "H2O" && LabShiGuan.chemContainer.yp_mol[i] != 0f)
                    hasWater = true;
            }

            if (!hasWater)
                _time.Clear();
        }

    }



    public void CXSY()
    {
        // LoadScene completes on the next frame, so Lab3D.Init1 runs before the reloaded scene's
        // Start sets the scene values again.
        UnityEngine.SceneManagement.SceneManager.LoadScene("chm_chu_013_S");
        Lab3D.Init1();
    }
}
