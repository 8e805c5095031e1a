/*
 * Runs a two-beaker chemistry scene. Start sets the shared Lab3D camera and scene names, fills the
 * first beaker, the second beaker and the jar with their starting chemicals, and caches child
 * objects found by name prefix. Each frame, Update first calls JiaoBan, which can mark the
 * container holding the rod as stirred. It then, for each stirred beaker holding O2, burns the O2
 * away over time while queuing R-OH precipitate. When a beaker's spinning and spreading children
 * stay active for over 2 seconds, it shows the shared timer panel, shows the precipitate, adds 3 g
 * of O2 and rearms a 54-step counter. Both beakers share the timer panel and the _CurrentTime
 * clock.
 */
using UnityEngine;
using System.IO.Ports;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class chm_chu_070_S : MonoBehaviour
{
    /// <summary>
    /// Timer panel shared by both beakers. Update shows it when either beaker's trigger fires, and
    /// hides precipitate handling while it is visible.
    /// </summary>
    public GameObject GmeTime;
    //烧杯
    public GameObject GmeShaoBeiShui;

    /// <summary>
    /// Rod whose layer and world position JiaoBan checks each frame.
    /// </summary>
    public GameObject GmeBoliBan;
    //广口瓶
    public GameObject GmeGuangKouPing;

    /// <summary>
    /// Second beaker. It is set up like GmeShaoBeiShui but without water, and is driven by the
    /// mirrored "_2" fields.
    /// </summary>
    public GameObject gmeShaoBei;

    /// <summary>
    /// Effect turned on when the first beaker is stirred while holding O2, and spun while
    /// _xuanzhuan is set.
    /// </summary>
    public GameObject GmePs;

    private ParticleSystem PsCD;
    private ParticleSystem PsJiaoBan;
    /// <summary>
    /// Found in Start by matching gmeObj. Update dereferences the two beaker entries without
    /// checks, so each must match an entry in Lab3D.labObjs.
    /// </summary>
    private LabObjectChem LabShaoBeiH2O;
    private LabObjectChem labGuangKouPing;
    private LabObjectChem labShaoBei;
    /// <summary>
    /// Child prefixed "NewTorus" that stands for the precipitate. It is shown when the timer fires,
    /// and hidden when stirred with O2 or when poured while the panel's _Show is false.
    /// </summary>
    private GameObject GmePsChengDian;
    private GameObject GmeXuanZhuan;
    private GameObject GmeKuoSan;
    private GameObject GmeImage_Time;
    private GameObject GmePsChengDian_2;
    private GameObject GmeXuanZhuan_2;
    private GameObject GmeKuoSan_2;
    private GameObject GmeImage_Time_2;

    /// <summary>
    /// Set once the first beaker's O2 starts being consumed. Nothing here clears it, so GmePs keeps
    /// spinning from then on.
    /// </summary>
    private bool _xuanzhuan;

    private bool _xuanzhuan_2;

    /// <summary>
    /// One clock for both beakers. It is reset on every frame where neither trigger pair is fully
    /// active, so it measures how long a pair has been active. If a pair becomes active at t=10,
    /// the trigger fires on the first frame after t=12.
    /// </summary>
    private float _CurrentTime;

    /// <summary>
    /// Frame budget for the add and reduce steps. The &gt;= 0 test lets values 54 down to 0 pass,
    /// so after rearming, 55 steps run in total across both branches.
    /// </summary>
    private int addTime;

    private int addTime_2;

     /// <summary>
     /// Mouse position from the previous frame, which JiaoBan compares against to detect movement.
     /// </summary>
     private float oldMouseX;

    private float oldMouseY;
    void Start()
    {
      // The "...1" camera settings are filled in before initCamrea is called with index 1 on the
      // home camera.
      Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
      
      Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
      //视野
      Lab3D.labScene.initfieldOfView1 = 60;

      Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);

      Lab3D.labScene.initCamrea(GameObject.Find("Canvas_Home/Camera_Home").GetComponent<Camera>(), 1);

      Lab3D.currentSceneName = "chm_chu_070_S";

      Lab3D.currentSceneTitleName = "chm_chu_070_TM";

      Lab3D.currentSceneNotesName = ("chm_chu_070_ZS");

      Lab3D.titleNamePY = "bpsyxttlxthyetshqkzxz";

      // Each registered lab object is matched against the scene references by its GameObject.
      foreach (var i in Lab3D.labObjs)
          {
             if (i.gmeObj == GmeShaoBeiShui)
             {
               LabShaoBeiH2O = i as LabObjectChem;

               // 60 g of water plus 0.01 g of Fe3+, dissolving at speed 10.
               LabShaoBeiH2O.chemContainer.AddYP_By_g("H2O", 60f);

               LabShaoBeiH2O.chemContainer.AddYP_By_g("Fe3+", 0.01f);

               LabShaoBeiH2O.chemContainer.isDissolving = true;

               LabShaoBeiH2O.chemContainer.rongJieSpeed = 10f;

               // Menu entries from index 2 up to iCount-1 are set to 0. Entries 0 and 1 keep their
               // state.
               for (int a = 2; a < LabShaoBeiH2O.labMenu.iCount; a++)
               {
                   LabShaoBeiH2O.labMenu.iMenuState[a] = 0;
               }
             }
             else if (i.gmeObj == GmeGuangKouPing)
             {
               labGuangKouPing = i as LabObjectChem;

               // The jar's O2 is added with AddYP rather than by grams, and its menu is turned
               // off.
               labGuangKouPing.chemContainer.AddYP("O2", 0.5f);

               labGuangKouPing.isMenuEnable = false;
             }
             else if (i.gmeObj == gmeShaoBei)
             {
               labShaoBei = i as LabObjectChem;

               // Only Fe3+ goes in here, with no water, unlike the first beaker.
               labShaoBei.chemContainer.AddYP_By_g("Fe3+", 0.01f);

               labShaoBei.chemContainer.isDissolving = true;

               labShaoBei.chemContainer.rongJieSpeed = 10f;

               for (int a = 2; a < labShaoBei.labMenu.iCount; a++)
               {
                   labShaoBei.labMenu.iMenuState[a] = 0;
               }
             }
      }

      PsCD = GmePs.GetComponent<ParticleSystem>();

      // Both beakers are searched with the same child-name prefixes.
      GmePsChengDian = Lab3D.GetChildGameObjectStartsWith(GmeShaoBeiShui, "NewTorus");

      GmeXuanZhuan = Lab3D.GetChildGameObjectStartsWith(GmeShaoBeiShui, "NewTubeMesh_2");
      //扩散球
      GmeKuoSan = Lab3D.GetChildGameObjectStartsWith(GmeShaoBeiShui, "KuoSan");
      //显示窗口
      GmeImage_Time = Lab3D.GetChildGameObjectStartsWith(GmeTime, "Image_Time");

      GmePsChengDian_2 = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "NewTorus");

      GmeXuanZhuan_2 = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "NewTubeMesh_2");

      GmeKuoSan_2 = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "KuoSan");

      //锁定
      Lab3D.mouseState = 0;
    }
    

    // Update is called once per frame
    void Update()
    {
       // Runs first so that an isJiaoBan flag set this frame is seen by the checks below in the
       // same frame.
       JiaoBan(GmeBoliBan);

       if (LabShaoBeiH2O.labRongQi.isJiaoBan)
       {
           // Every species is scanned, but only the O2 entry is acted on.
           for (int i = 0; i < LabShaoBeiH2O.chemContainer.yp.Count; i++)
           {
               if (LabShaoBeiH2O.chemContainer.yp[i].symbol == "O2")
               {
                   if (!GmePs.activeSelf)
                   {
                       GmePs.SetActive(true);
                   }

                   // While O2 remains, one precipitate add is queued per frame while addTime
                   // allows, and O2 drops by 0.05 mol per second. At that rate, 0.1 mol lasts
                   // about 2 seconds.
                   if (LabShaoBeiH2O.chemContainer.yp_mol[i] > 0f)
                   {
                       int p = LabShaoBeiH2O.chemContainer.GetYPIndex("R-OH");
                       if (p >= 0 && addTime >= 0)
                       {
                           addTime--;
                           LabShaoBeiH2O.chemContainer.chendian_mol_add[p] = 0.0001f;
                       }

                       LabShaoBeiH2O.chemContainer.yp_mol[i] -= Time.deltaTime * 0.05f;

                       // The container is recomputed after each change to its amounts.
                       LabRongQi.UpdateChemContainer(LabShaoBeiH2O.chemContainer, 0f);

                       _xuanzhuan = true;
                   }
                   else
                   {
                       // Clamps to zero, because the per-frame subtraction can overshoot below
                       // zero.
                       LabShaoBeiH2O.chemContainer.yp_mol[i] = 0f;

                       LabRongQi.UpdateChemContainer(LabShaoBeiH2O.chemContainer, 0f);
                   }

                   if (GmePsChengDian.activeSelf)
                   {
                       GmePsChengDian.SetActive(false);
                   }
               }
           }
       }

       if (labShaoBei.labRongQi.isJiaoBan)
       {
           for (int i = 0; i < labShaoBei.chemContainer.yp.Count; i++)
           {
               if (labShaoBei.chemContainer.yp[i].symbol == "O2")
               {
                   // The second beaker shows its own KuoSan child, not the shared GmePs.
                   if (!GmeKuoSan_2.activeSelf)
                   {
                       GmeKuoSan_2.SetActive(true);
                   }

                   if (labShaoBei.chemContainer.yp_mol[i] > 0f)
                   {
                       int p = labShaoBei.chemContainer.GetYPIndex("R-OH");
                       if (p >= 0 && addTime_2 >= 0)
                       {
                           addTime_2--;
                           labShaoBei.chemContainer.chendian_mol_add[p] = 0.0001f;
                       }

                       labShaoBei.chemContainer.yp_mol[i] -= Time.deltaTime * 0.05f;

                       LabRongQi.UpdateChemContainer(labShaoBei.chemContainer, 0f);

                       _xuanzhuan_2 = true;
                   }
                   else
                   {
                       labShaoBei.chemContainer.yp_mol[i] = 0f;

                       LabRongQi.UpdateChemContainer(labShaoBei.chemContainer, 0f);
                   }

                   if (GmePsChengDian_2.activeSelf)
                   {
                       GmePsChengDian_2.SetActive(false);
                   }
               }
           }
       }

       // Turns 2 degrees per second about the local y axis.
       if (_xuanzhuan)
       {
           //自转
           Vector3 v1 = GmePs.transform.localEulerAngles;
           GmePs.transform.localEulerAngles = new Vector3(v1.x, v1.y + Time.deltaTime * 2f, v1.z);
       }

       if (_xuanzhuan_2)
       {
           Vector3 v2 = GmeKuoSan_2.transform.localEulerAngles;
           GmeKuoSan_2.transform.localEulerAngles = new Vector3(v2.x, v2.y + Time.deltaTime * 2f, v2.z);
       }

       // This trigger needs both children active and more than 2 seconds on the shared clock.
       if (GmeXuanZhuan.activeSelf && GmeKuoSan.activeSelf)
       {
           if (Time.time - _CurrentTime > 2)
           {
               // The shared panel is shown with a dark background, and its A–D digit images are
               // blackened and shown.
               GmeTime.SetActive(true);

               GmeTime.GetComponent<Image>().color = new Color(0.09f, 0.09f, 0.09f, 0.98f);

               GmeImage_Time.SetActive(true);

               GmeImage_Time.GetComponent<UnityEngine.UI.Image>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_A").GetComponent<UnityEngine.UI.Image>().color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_A").SetActive(true);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_B").GetComponent<UnityEngine.UI.Image>().color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_B").SetActive(true);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_C").GetComponent<UnityEngine.UI.Image>().color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_C").SetActive(true);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_D").GetComponent<UnityEngine.UI.Image>().color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_D").SetActive(true);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_XDYBW").GetComponent<UnityEngine.UI.Image>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);

               // _Show is read back at the end of Update to decide whether a poured beaker hides
               // its precipitate.
               GmeImage_Time.GetComponent<_Time>()._Show = true;

               GmePsChengDian.SetActive(true);

               _CurrentTime = Time.time;

               // Hiding both children ends this trigger until both are active again.
               GmeXuanZhuan.SetActive(false);

               GmeKuoSan.SetActive(false);

               // This O2 is what the stirring branch above consumes on later frames. The counter
               // is rearmed at the same time so the add and reduce steps run again.
               LabShaoBeiH2O.chemContainer.AddYP_By_g("O2", 3);

               addTime = 54;
           }
       }

       if (GmeXuanZhuan_2.activeSelf && GmeKuoSan_2.activeSelf)
       {
           if (Time.time - _CurrentTime > 2)
           {
               GmeTime.SetActive(true);

               GmeTime.GetComponent<Image>().color = new Color(0.09f, 0.09f, 0.09f, 0.98f);

               GmeImage_Time.SetActive(true);

               GmeImage_Time.GetComponent<UnityEngine.UI.Image>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_A").GetComponent<UnityEngine.UI.Image>().color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_A").SetActive(true);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_B").GetComponent<UnityEngine.UI.Image>().color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_B").SetActive(true);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_C").GetComponent<UnityEngine.UI.Image>().color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_C").SetActive(true);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_D").GetComponent<UnityEngine.UI.Image>().color = new Color(0f / 255f, 0f / 255f, 0f / 255f, 1f);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_D").SetActive(true);

               Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "SMGAH_Time_MM_XDYBW").GetComponent<UnityEngine.UI.Image>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);

               GmeImage_Time.GetComponent<_Time>()._Show = true;

               GmePsChengDian_2.SetActive(true);

               _CurrentTime = Time.time;

               GmeXuanZhuan_2.SetActive(false);

               GmeKuoSan_2.SetActive(false);

               labShaoBei.chemContainer.AddYP_By_g("O2", 3);

               // The second beaker arms its own addTime_2, which its add branch and its reduce
               // branch both count down.
               addTime_2 = 54;
           }
       }

       // While neither pair is fully active, the clock follows the current time so the 2 second
       // delay starts fresh.
       if (!(GmeXuanZhuan.activeSelf && GmeKuoSan.activeSelf) && !(GmeXuanZhuan_2.activeSelf && GmeKuoSan_2.activeSelf))
       {
           _CurrentTime = Time.time;
       }

       // Precipitate is reduced only while the panel is hidden. This branch uses the same addTime
       // budget as the add step.
       if (GmePsChengDian.activeSelf && !GmeTime.activeSelf)
       {
           int p = LabShaoBeiH2O.chemContainer.GetYPIndex("R-OH");
           if (p >= 0 && addTime >= 0)
           {
               addTime--;
               LabShaoBeiH2O.chemContainer.chendian_mol_reduce[p] = 0.00004f;
           }
       }

       if (GmePsChengDian_2.activeSelf && !GmeTime.activeSelf)
       {
           int r = labShaoBei.chemContainer.GetYPIndex("R-OH");
           if (r >= 0 && addTime_2 >= 0)
           {
               addTime_2--;
               labShaoBei.chemContainer.chendian_mol_reduce[r] = 0.00004f;
           }
       }

       // Read once per frame and used for both beakers.
       bool show = GmeImage_Time.GetComponent<_Time>()._Show;

       // A poured beaker loses its precipitate display only after the panel's _Show goes false.
       if (GmePsChengDian.activeSelf && !show && LabShaoBeiH2O.labRongQi.isQingDao)
       {
           GmePsChengDian.SetActive(false);
       }

       if (GmePsChengDian_2.activeSelf && !show && labShaoBei.labRongQi.isQingDao)
       {
           GmePsChengDian_2.SetActive(false);
       }
    }

     public void CXSY()
    {   
        // LoadScene takes effect on the next frame, so Init1 runs before the reloaded scene's
        // Start.
        Lab3D.RemoveAllLinkeds();
        SceneManager.LoadScene("chm_chu_070_S");//重新加载这个场景
        Lab3D.Init1();
    }

    /// <summary>
    /// Sets the Lab3D isMouseCtrlButton flag to true.
    /// </summary>
    public void NoMove()
    {
        //锁定

        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// Adds 5 g of O2 to the first beaker. Stirring then consumes it through Update's O2 branch.
    /// </summary>
    public void AddCaOH2()
    {
      LabShaoBeiH2O.chemContainer.AddYP_By_g("O2", 5f);
    }


    /// <summary>
    /// Marks the container holding the rod as stirred when the mouse moves while the rod is on the
    /// "Water" layer. This method only ever sets isJiaoBan to true.
    /// </summary>
    private void JiaoBan(GameObject Game)
    {     
         LabObjectChem LinkLab = null;

        if(Game.layer == LayerMask.NameToLayer("Water"))
        {
            if (Lab3D.mouseState == 1)
            {
                // Movement counts as stirring when either axis has changed by more than 0.1 since
                // the previous frame.
                if ((Mathf.Abs(oldMouseX - Lab3D.mouseX) > 0.1f) || (Mathf.Abs(oldMouseY - Lab3D.mouseY) > 0.1f))
                {
                  // Looks up which container's water holds the rod's position. When the result is
                  // null, nothing is flagged.
                  LinkLab = LabRongQi.WorldPositionInWitchRongQiInWater(Game.transform.position);

                  if(LinkLab != null )
                  {
                    LinkLab.labRongQi.isJiaoBan = true;
                  }
                }
            }
        }

        // Stored on every frame, whatever branch ran, so movement is measured frame to frame.
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;
    }

}
