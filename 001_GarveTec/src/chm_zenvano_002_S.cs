/*
 * Sets up a lab scene with three reagent containers and a test tube, then drives a particle effect
 * inside the test tube's liquid. Start configures the camera and scene titles, fills each
 * container with its starting YP amounts, restricts their menus and caches the tube's two child
 * particle systems, which Update and LateUpdate rely on. Update polls the tube for "HAlSi2O5";
 * once it is present, Update starts psFennerelDian and keeps it under the liquid surface, and
 * LateUpdate calls PSXiuZheng every frame to keep its particles inside the liquid. CXSY resets
 * Lab3D and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class chm_zenvano_002_S : MonoBehaviour
{
    public GameObject gmeShui;
    public GameObject gmeHCl;
    public GameObject gmeBaCl2;
    public GameObject gmeShiGuan;

    /// <summary>
    /// Matched from Lab3D.labObjs in Start by comparing each entry's gmeObj with the inspector
    /// objects above; any object that is not found leaves its field null.
    /// </summary>
    LabObjectChem labShui;
    LabObjectChem labHCl;
    LabObjectChem labBaCl2;
    LabObjectChem labShiGuan;

    ParticleSystem psFennerelDian;
    /// <summary>
    /// Unity's MainModule is a handle onto psFennerelDian, so setting maxParticles on it in Update
    /// changes the live system.
    /// </summary>
    ParticleSystem.MainModule main;
    ParticleSystem psFennerelDianTypeB;

    /// <summary>
    /// Stays -1 until the tube's container reports an index for "HAlSi2O5"; Update uses it only as
    /// a started/not-started flag.
    /// </summary>
    int index_BaSO4 = -1;

    public GameObject buttonCXSY;

    // Start is called before the first frame update
    void Start()
    {

        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.26f, -0.53f);   //初始相机位置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.23f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;

        Lab3D.labScene.backGroundColor1 = new Color32(80, 80, 80, 255);

        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);    //初始化摄像机参数, 类别1

        Lab3D.currentSceneName = "ShiYanYiQi_chm_zenvano_002_S";        //当前场景名称
        Lab3D.currentSceneTitleName = "高岭土脱硅";    //当前场景标题名称
        Lab3D.currentSceneNotesName = "高岭土脱硅整体实验";
        Lab3D.titleNamePY = "高岭土脱硅";    //标题位置Y

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);   //安装不按钮的位置

        // For the three reagent objects, menu entries from index 2 upward are set to 0; on the
        // tube every entry except index 2 is set to -1.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShui)
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = 0;
                }
                labShui = labObj as LabObjectChem;
                labShui.chemContainer.AddYP("YP_29556", 2.5f);
                labShui.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObj.gmeObj == gmeHCl)
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = 0;
                }
                labHCl = labObj as LabObjectChem;     //HCl是一个LabObjectChem
                labHCl.chemContainer.AddYP("YP_29556", 2f);
                labHCl.chemContainer.AddYP("YP_82378", 0.1f);
                labHCl.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObj.gmeObj == gmeBaCl2)
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = 0;
                }
                labBaCl2 = labObj as LabObjectChem;
                labBaCl2.chemContainer.AddYP("YP_29556", 2f);
                labBaCl2.chemContainer.AddYP("YP_96874", 0.1f);
                labBaCl2.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObj.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObj as LabObjectChem;
                labShiGuan.chemContainer.isDissolving = true;
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        labObj.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan.chemContainer.AddYP_By_g("YP_93002", 0.42f);
                labShiGuan.chemContainer.AddYP_By_g("YP_22650", 0.08f);
            }
        }

        // Both particle systems must be children of gmeShiGuan; Update and LateUpdate dereference
        // them without checks.
        psFennerelDian = Lab3D.GetChildGameObjectByName(gmeShiGuan, "psFennerelDian").GetComponent<ParticleSystem>();
        main = psFennerelDian.main;
        psFennerelDianTypeB = Lab3D.GetChildGameObjectByName(gmeShiGuan, "psFennerelDianTypeB").GetComponent<ParticleSystem>();

        Lab3D.mouseState = 0;
    }

    private void LateUpdate()
    {
        // PSXiuZheng runs in LateUpdate, after Update has moved the system, so the clamping uses
        // this frame's position.
        if (psFennerelDian.isPlaying)
        {
            PSXiuZheng(psFennerelDian, labShiGuan, psFennerelDian.gameObject.transform.localPosition);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Once the index is found it is never reset, so the effect keeps running even if the
        // substance later disappears.
        if (index_BaSO4 != -1)
        {
            if (!psFennerelDian.isPlaying)
            {
                psFennerelDian.Play();
            }
            // Keeps the emitter 0.005 below the liquid's cut plane so particles spawn inside the
            // liquid.
            psFennerelDian.transform.localPosition = new Vector3(labShiGuan.labRongQi.cutPlanePosition.x, labShiGuan.labRongQi.cutPlanePosition.y - 0.005f, labShiGuan.labRongQi.cutPlanePosition.z);
            // Caps the particle count at five times the TypeB system's live count; with 40 TypeB
            // particles the limit is 200.
            main.maxParticles = psFennerelDianTypeB.particleCount * 5;
        }
        else
        {
            index_BaSO4 = labShiGuan.chemContainer.GetYPIndex("HAlSi2O5");
        }
    }
    
    //重新实验
    public void CXSY()
    {
        // Lab3D is reinitialised first, then the scene is reloaded by the name that Start stored.
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    /// <summary>
    /// Clamps every live particle of ps to the liquid region of labObj's container: below the
    /// tilted cut plane, above the lowest HRStep height and within the interpolated radius at its
    /// height. It then writes the adjusted particles back.
    /// </summary>
    public static void PSXiuZheng(ParticleSystem ps, LabObjectChem labObj, Vector3 localPosition)
    {
        ParticleSystem.Particle[] particles;
        int numParticlesAlive;
        float psSinAlpha, HRRightYSpan, x, y, h;
        float offset, distSq, rad, radius;
        int i, j;
        Vector3 position;
        particles = new ParticleSystem.Particle[ps.particleCount];
        numParticlesAlive = ps.GetParticles(particles);
        // Despite its name, this holds the tilt angle in radians, taken from forceDeg when that is
        // forced and from oldQingDaoDeg otherwise.
        psSinAlpha = 0f;
        if (labObj.labRongQi.isForceDeg)
        {
            psSinAlpha = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        }
        else
        {
            psSinAlpha = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        for (i = 0; i < numParticlesAlive; i++)
        {
            position = particles[i].position;
            // The particle's local z is treated as height and is offset by the emitter's local
            // position to get container coordinates.
            y = position.z + localPosition.y;
            x = particles[i].position.x + localPosition.x;
            h = particles[i].GetCurrentSize(ps);

            //   1   粒子大小修正
            if (h > labObj.labRongQi.liquidHeight)
            {
                // Shrinks by 20% on every frame while the particle is taller than the liquid, e.g.
                // 0.01 becomes 0.008 and then 0.0064.
                particles[i].startSize *= 0.8f;
            }
            // While frames take less than 0.2 s, a particle whose remaining lifetime falls into
            // (0.8, 1.2] is set back to 1 on each frame and so stays alive.
            if (particles[i].remainingLifetime <= 1.2f)
            {
                if (particles[i].remainingLifetime > 0.8f)
                {
                    particles[i].remainingLifetime = 1f;
                }
            }

            // Projects the particle's top onto the tilt direction (sin, cos) and compares the
            // result with the cut plane's projection; any excess is removed along that same
            // direction.
            if (x * Mathf.Sin(psSinAlpha) + y * Mathf.Cos(psSinAlpha) + h / 2 > labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(psSinAlpha) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(psSinAlpha))
            {   //在切面上方粒子移回切面
                offset = x * Mathf.Sin(psSinAlpha) + y * Mathf.Cos(psSinAlpha) + h / 2 - (labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(psSinAlpha) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(psSinAlpha));
                y -= offset * Mathf.Cos(psSinAlpha);
                x -= offset * Mathf.Sin(psSinAlpha);
                particles[i].position = new Vector3(x - localPosition.x, particles[i].position.y, y - localPosition.y);
            }

            // HRStep[0,0] is the container's lowest height, so the particle's bottom is lifted to
            // rest on it.
            if (y - h / 2 < labObj.labRongQi.HRStep[0, 0])
            {
                y = labObj.labRongQi.HRStep[0, 0] + h / 2;
                particles[i].position = new Vector3(particles[i].position.x, particles[i].position.y, y - localPosition.y);
            }

            distSq = x * x + particles[i].position.y * particles[i].position.y;
            rad = Math3D.XYToRad(x, particles[i].position.y);

            //位置修正
            for (j = 0; j < labObj.labRongQi.HRCount - 1; j++)
            {
                // HRStep rows hold a height in column 0 and a radius in column 1; the particle
                // uses the band that contains y, and a y outside every band is left unconstrained.
                if (y >= labObj.labRongQi.HRStep[j, 0] && y < labObj.labRongQi.HRStep[j + 1, 0])
                {
                    // Linear interpolation of the radius, e.g. with rows (0, 0.01) and (0.02,
                    // 0.03) and y = 0.01: 0.01 + 0.5 × 0.02 = 0.02.
                    HRRightYSpan = labObj.labRongQi.HRStep[j, 1] + (1 - (labObj.labRongQi.HRStep[j + 1, 0] - y) / (labObj.labRongQi.HRStep[j + 1, 0] - labObj.labRongQi.HRStep[j, 0])) * (labObj.labRongQi.HRStep[j + 1, 1] - labObj.labRongQi.HRStep[j, 1]);

                    if (h > HRRightYSpan * 0.95f)
                    {
                        particles[i].startSize = HRRightYSpan * 0.2f;
                    }

                    // Leaves room for half the particle size; with a radius of 0.02 and h = 0.004,
                    // particles farther out than 0.018 are pulled in along their angle.
                    radius = HRRightYSpan - h / 2;
                    if (distSq > radius * radius)
                    {
                        particles[i].position = new Vector3(radius * Mathf.Cos(rad) - localPosition.x, radius * Mathf.Sin(rad), particles[i].position.z);
                    }
                    break;
                }
            }
        }

        // Only numParticlesAlive entries are written back, matching the count GetParticles filled.
        ps.SetParticles(particles, numParticlesAlive);
    }
}
