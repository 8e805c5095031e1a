/*
 * Sets up a chemistry lab scene and then watches it for two steps. Awake sets the environment
 * value in Lab3D. Start walks Lab3D.labObjs, resets each object's menu states, and matches each
 * object's gmeObj against the inspector fields to fill the LabObjectChem fields and load their
 * containers. Update keeps labShaoBei's temperature fixed and passes labShiGuan1, labShiGuan2 and
 * labShiGuan3 to CheckShiGuan, whose shared state field moves from 0 to 1 to 2 as conditions are
 * met, with a message at each move. CXSY resets Lab3D and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class chm_zenvano_102_S : MonoBehaviour
{
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiGuan3;
    public GameObject gmeShiGuan5;
    public GameObject gmeShiGuan6;

    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiJiPing4;
    public GameObject gmeShiJiPingDiGuan4;
    public GameObject gmeShiJiPing5;
    public GameObject gmeShiJiPingDiGuan5;

    public GameObject gmeShaoBei;

    LabObjectChem labShiGuan1;
    LabObjectChem labShiGuan2;
    LabObjectChem labShiGuan3;
    LabObjectChem labShiGuan5;
    LabObjectChem labShiGuan6;

    LabObjectChem labShiJiPing1;
    LabObjectChem labShiJiPingDiGuan1;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;
    LabObjectChem labShiJiPing3;
    LabObjectChem labShiJiPingDiGuan3;
    LabObjectChem labShiJiPing4;
    LabObjectChem labShiJiPingDiGuan4;
    LabObjectChem labShiJiPing5;
    LabObjectChem labShiJiPingDiGuan5;

    LabObjectChem labShaoBei;
    /// <summary>
    /// Step counter shared by every CheckShiGuan call. It starts at 0, and only a scene reload
    /// resets it.
    /// </summary>
    int state;
    private void Awake()
    {
        // Set in Awake so the value is in place before any Start method in the scene reads it.
        Lab3D.environmentQiTi = "Çâ";
    }
    void Start()
    {
        // Lab3D.labObjs is reached through the type, so it is static and must already hold this
        // scene's objects when Start runs.
        foreach (LabObject item in Lab3D.labObjs)
        {
            //µäअֽÎïڈһղ๦օ؜֭
            for (int i = 0; i < item.labMenu.iCount; i++)
            {
                // Every menu entry from 0 to iCount-1 of each object is set to -1, whether or not
                // the object matches one of the fields below.
                item.labMenu.iMenuState[i] = -1;
            }
            //ÊÔ¼Áݹ¬׃׽C
            if (item.gmeObj == gmeShiGuan5)
            {
                labShiGuan5 = item as LabObjectChem;
                labShiGuan5.labRongQi.SetDeng(true, 15.45490f, 19.28378f, 0.7019237f, 0.05786722f);
                labShiGuan5.chemContainer.AddYP("ÇâÑõ»¯¼Ø",1);
                labShiGuan5.chemContainer.fanYingSpeed = 0.1f;
            }
            //ÊÔ¼ÁݹC
            if (item.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = item as LabObjectChem;
                labShiGuan1.labRongQi.SetDeng(true, 23.2f, 51.0f, 1.414f, 0.2414f);
                labShiGuan1.chemContainer.AddYP("ÁòËá", 1f);
                labShiGuan1.chemContainer.fanYingSpeed = 0.1f;
            }
            if (item.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = item as LabObjectChem;
                labShiGuan2.labRongQi.SetDeng(true, 19f, 48f, 0.414f, 0.2414f);
                labShiGuan2.chemContainer.AddYP("ÐÂÊìÇâÑõ»¯Í­³ÁµíYP", 0.2f);
                labShiGuan2.chemContainer.fanYingSpeed = 0.1f;
            }
            if (item.gmeObj == gmeShiGuan3)
            {
                labShiGuan3 = item as LabObjectChem;
                // labShiGuan3 gets only a reaction speed here, so its container starts with
                // nothing added by this method.
                labShiGuan3.chemContainer.fanYingSpeed = 0.1f;
            }
            if (item.gmeObj == gmeShiGuan6)
            {
                labShiGuan6 = item as LabObjectChem;
                labShiGuan6.labRongQi.SetDeng(true, 19f, 48f, 0.414f, 0.2414f);
                labShiGuan6.chemContainer.AddYP("ÁòËáÌúï§YP", 0.2f);
                labShiGuan6.chemContainer.fanYingSpeed = 0.1f;
            }
            if (item.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = item as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP("Âȱ´½ðÉôêÒ", 0.05f);
                labShiJiPing1.labRongQi.speedXiShuQD = 1f;
            }
            if (item.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = item as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP("ÐÂÊìÇâÑõ»¯Í­³ÁµíYP", 0.05f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1f;
            }
            if (item.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = item as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP("ÁòËáÌúï§YP", 0.05f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1f;
            }
            if (item.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = item as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP("ʯ»ÒË®", 0.05f);
                labShiJiPing4.labRongQi.speedXiShuQD = 1f;
            }
            if (item.gmeObj == gmeShiJiPing5)
            {
                labShiJiPing5 = item as LabObjectChem;
                labShiJiPing5.chemContainer.AddYP("ÇâÑõ»¯¼ØÈÜŒÁ", 0.05f);
                labShiJiPing5.labRongQi.speedXiShuQD = 1f;
            }
            if (item.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = item as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP("ÔÆÊÆÝ‚YPG", 2f);
            }
            if (item.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = item as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP("Ë®", 2f);
            }
            if (item.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = item as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP("ÔÆÊÆÝ‚YPG", 2f);
            }
            if (item.gmeObj == gmeShiJiPingDiGuan4)
            {
                labShiJiPingDiGuan4 = item as LabObjectChem;
                labShiJiPingDiGuan4.chemContainer.AddYP("Ë®", 2f);
            }
            if (item.gmeObj == gmeShiJiPingDiGuan5)
            {
                labShiJiPingDiGuan5 = item as LabObjectChem;
                labShiJiPingDiGuan5.chemContainer.AddYP("ÔÆÊÆÝ‚YPG", 2f);
            }
            //ÉÕ±­
            if (item.gmeObj == gmeShaoBei)
            {
                labShaoBei = item as LabObjectChem;
                labShaoBei.chemContainer.AddYP("ÔÆÊÆÝ‚YPG", 1.5f);
                // Update sets the same value again every frame.
                labShaoBei.chemContainer.wendu = 40f;
                // Turns off the menu for this object alone; the other objects keep their reset
                // menus.
                labShaoBei.isMenuEnable = false;
            }
        }
        _MessageTiShi_S._instance.ShowMessage("нìÇâÑõ»¯ÌúÐÐ³ÉµÄϜºÏŠw", "tÈÜÒº");
        
        Lab3D.titleNamePY = "ÎåÔ‚¾«ØwËØ";
        Lab3D.currentSceneName = "PM_MT_109_S";
        Lab3D.currentSceneTitleName = "¹ÏŒÁl³É\nÇåœ|£¨ÎâÒ­Ôª԰£©";
        Lab3D.currentSceneNotesName = "ÊÖ²áµÚ1453Ò³";
        // Each colour channel is 80/255, about 0.31, which gives a mid-grey with full alpha.
        Lab3D.labScene.backGroundColor1 = new Color(80f/255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.initCamreraLinkedButton(Camera.main, 1);
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.04f, 0.22f, -0.59f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.04f, 0.19f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        // buttonCXSY must be assigned in the inspector, otherwise this call throws during Start.
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
        Lab3D.mouseState = 0;
    }
    void Update()
    {
        // Rewriting the temperature every frame overrides any change made to it elsewhere, so it
        // stays at 40. If Start never matched gmeShaoBei, this line throws every frame.
        labShaoBei.chemContainer.wendu = 40f;
        // The three checks run in order in the same frame and share state. If labShiGuan1 moves
        // state to 1, the calls for labShiGuan2 and labShiGuan3 that follow already test the
        // state-1 condition. labShiGuan5 and labShiGuan6 are not passed here.
        CheckShiGuan(labShiGuan1);
        CheckShiGuan(labShiGuan2);
        CheckShiGuan(labShiGuan3);
    }
    private void CheckShiGuan(LabObjectChem labShiGuan)
    {
        // State 0 needs three things on the same frame: both named entries present in the
        // container (GetYPIndex returns -1 when an entry is absent) and isZhenDang true. If any
        // one is missing, state stays 0 and nothing is shown.
        if (state == 0)
        {
            if (labShiGuan.chemContainer.GetYPIndex("ÐÂÊìÇâÑõ»¯Í­³ÁµíYP") != -1)
            {
                if (labShiGuan.chemContainer.GetYPIndex("ÁòËáÌúï§YP") != -1)
                {
                    if (labShiGuan.labRongQi.isZhenDang)
                    {
                        _MessageTiShi_S._instance.ShowMessage("ÊµøÄÊÔ¹Ü·ųÖÃÔ‚Çå£º¿É²¿·ÖÆúÈ¥ÇâÑõ»¯¼ØÅäÖÆµÄÌúï§ÈÜŒÁ¼ÓÈëµ½ÊÔ¹ÜÖÐ", "ÈÜÒºÎÞÃ÷ÏÔų̈");
                        // Moving to 1 keeps the message above from showing again, because later
                        // calls skip this branch.
                        state = 1;
                    }
                }
            }
        }
        else if (state == 1)
        {
            // Any of the three containers holding this entry is enough, even one other than the
            // container that passed the state-0 check.
            if (labShiGuan.chemContainer.GetYPIndex("Ë«ÑõË®YPŠÈ") != -1)
            {
                _MessageTiShi_S._instance.ShowMessage("ÔÚ²»¶ÏŽÅÓ†¿Ë£¬ŒÌÐø¼ÓÈÈ", "²¶³öÆøÅÝ");
                // At state 2 neither branch matches, so CheckShiGuan does nothing from then on.
                state = 2;
            }
        }
    }
    
    //´¥·¢º¯Êý

    //³õ֊»¯
    public void CXSY()
    {
        // Lab3D's static fields survive LoadScene, so its links are cleared and it is
        // reinitialized before loading; the reloaded scene's Start then fills them again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        // Loads whatever name Lab3D.currentSceneName holds at call time, which Start set.
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    /// <summary>
    /// Inspector reference that Start moves to anchored position (-46.6, 0).
    /// </summary>
    public GameObject buttonCXSY;
}
