/*
 * Sets up a chemistry scene in which three containers get reagents at start, then each frame
 * drives a precipitate particle effect and a liquid tint in gmeShiGuan from that container's
 * reagent amounts and temperature. Start caches the lab objects, particle system and liquid
 * material that LateUpdate reads, so it has to run first. The precipitate reagent's index is
 * looked up lazily. Once it is found, the particle count and tint follow its mole amount. When
 * heating passes 60 degrees, the particles switch to a rising yellow state and the tint fades from
 * the last saved color. CXSY reloads the scene.
 */
using UnityEngine;
using static Lab3D;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class chm_zenvano_063_S : MonoBehaviour
{
    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiGuan;

    private LabObjectChem labShiJiPing;
    private LabObjectChem labShiJiPingDiGuan;
    private LabObjectChem labShiGuan;

    private ParticleSystem psFennerelDian;

    private ParticleSystem psShiGuanFennerelDianTypeA;
    private ParticleSystem.MainModule main_ShiGuan2;
    private Material liquidMaterial;

    private int state = 0;

    public GameObject buttonCXSY;

    private float timer;

    private int index_DBZ = -1;
    private bool isHeart;
    private Color color;

    void Start()
    {
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = (LabObjectChem)obj;
                labShiJiPing.chemContainer.AddYP_By_ml("okm2cd059095d00", 50);
                labShiJiPing.chemContainer.AddYP("okm000000999", 0.1f);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = (LabObjectChem)obj;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("okm2cd059095d00", 2);
                labShiJiPingDiGuan.chemContainer.AddYP("okm000000999", 0.004f);
            }
            else if (obj.gmeObj == gmeShiGuan)
            {
                // Every menu entry of this object except index 2 gets state -1.
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    if (i == 2)
                    {
                        continue;
                    }

                    obj.labMenu.iMenuState[i] = -1;
                }

                labShiGuan = (LabObjectChem)obj;
                labShiGuan.chemContainer.AddYP_By_ml("okm2cd059095d00", 5);
                labShiGuan.chemContainer.AddYP("okm27621640b06b", 0.004f);

                psFennerelDian = Lab3D.GetChildGameObjectByName(gmeShiGuan, "粉末_二氧化硅、氧化铝").GetComponent<ParticleSystem>();

                psShiGuanFennerelDianTypeA = Lab3D.GetChildGameObjectByName(gmeShiGuan, "粉末_沉淀Type_a").GetComponent<ParticleSystem>();
                main_ShiGuan2 = psShiGuanFennerelDianTypeA.main;

                liquidMaterial = Lab3D.GetChildGameObjectByName(gmeShiGuan, "液体_盐酸").GetComponent<MeshRenderer>().material;
            }
        }

        ///scene
        Lab3D.mouseState = MouseState.点击;
        Lab3D.titleNamePY = "okm1d3d4d913230";
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.03f, 0.25f, -0.49f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.currentSceneName = "chm_zenvano_063";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        Lab3D.currentSceneTitleName = "okm1d3d4d913296";
        Lab3D.currentSceneNotesName = "okm1d3d4d913314";
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.03f, 0.2f, 0);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
    }


    private void LateUpdate()
    {
        // Heating counts only while the container holds this reagent and its temperature is above
        // 60. timer keeps growing over frames and nothing here resets it.
        if (labShiGuan.chemContainer.GetYPIndex("okm000000999") != -1 && labShiGuan.chemContainer.wendu > 60)
        {
            timer += Time.deltaTime;
            // isHeart makes the particle switch happen once. It also stops the unheated tint
            // branch below from overwriting color, which freezes the start point of this fade.
            if (!isHeart)
            {
                psShiGuanFennerelDianTypeA.Clear();
                main_ShiGuan2.gravityModifier = -0.05f;
                main_ShiGuan2.startColor = Color.yellow;
                isHeart = true;
            }

            // Color.Lerp clamps t, so the tint reaches the target after 5 seconds of heating; at
            // timer 2.5 it is halfway.
            liquidMaterial.color = Color.Lerp(color, new Color(184f / 255f, 198f / 255f, 204f / 255f, 50f / 255f), timer / 5);
        }

        LabRongQi.PSXiuZheng(psShiGuanFennerelDianTypeA, labShiGuan, psShiGuanFennerelDianTypeA.transform.localPosition, 1);
        // Keeps the emitter one particle start size below the container's cut plane height, so it
        // follows that plane as it moves.
        psShiGuanFennerelDianTypeA.transform.localPosition = new Vector3(0,
            labShiGuan.labRongQi.cutPlanePosition.y - psShiGuanFennerelDianTypeA.startSize, 0);

        // index_DBZ starts at -1, so the lookup below runs each frame until the precipitate
        // reagent is found.
        if (index_DBZ != -1)
        {
            if (!psShiGuanFennerelDianTypeA.isPlaying)
            {
                psShiGuanFennerelDianTypeA.Play();
            }

            // Twenty particles per whole 0.0001 mol, truncated: 0.00035 mol gives 3 * 20 = 60.
            main_ShiGuan2.maxParticles =
                (int)(labShiGuan.chemContainer.yp_mol[index_DBZ] / 0.0001f) *
                20;
            if (psShiGuanFennerelDianTypeA.particleCount < main_ShiGuan2.maxParticles)
            {
                // Emits only the missing particles, topping up to the cap without clearing
                // existing ones.
                psShiGuanFennerelDianTypeA.Emit(main_ShiGuan2.maxParticles - psShiGuanFennerelDianTypeA.particleCount);
            }

            if (!isHeart)
            {
                // t is the mole amount over 0.001, so 0.0005 mol gives a halfway tint, and 0.001
                // mol or more gives the full white at alpha 180/255.
                liquidMaterial.color = Color.Lerp(new Color(184f / 255f, 198f / 255f, 204f / 255f, 50f / 255f),
                    new Color(1f, 1f, 1f, 180 / 255f),
                    (labShiGuan.chemContainer.yp_mol[index_DBZ]) / (1f * 0.001f));
                // Saved as the starting point of the heating fade above.
                color = liquidMaterial.color;
            }
        }
        else
        {
            // GetYPIndex returns -1 while the reagent is absent, so the lookup repeats next frame.
            index_DBZ = labShiGuan.chemContainer.GetYPIndex("okm221153219999");
        }
    }

    public void CXSY()
    {
        // Runs RemoveAllLinkeds and Init1, then reloads the scene whose name Start stored in
        // currentSceneName.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
