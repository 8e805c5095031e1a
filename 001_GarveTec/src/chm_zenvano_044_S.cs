/*
 * Runs a two-electrode cell scene. Start sets the scene's names, background and camera, then finds
 * the beaker, the Zn and Cu objects and the two terminal objects in Lab3D.labObjs by GameObject
 * reference. Update runs every frame and uses those references to set the bubble particles and the
 * ammeter pointer. It also sets canShow and isZheng, which the UI callbacks ShowDianZi and
 * ShowDianLiu read to turn on spline-walker groups moving in opposite directions. ChangeMesh thins
 * the submerged part of the zinc mesh, and CXSY clears links and reloads the scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_044_S : MonoBehaviour
{

    public GameObject gmeShaoBei;
    public GameObject gmeCu;
    public GameObject gmeZn;
    public GameObject gmeZhengJi;
    public GameObject gmeFuJi;
    private LabObjectChem labShaoBei;
    private LabObjectChem labCu;
    private LabObjectChem labZn;
    private LabObject labZhengji;
    private LabObject labFuJi;
    public GameObject ampereMeterPointer;
    private ParticleSystem psQiPaoCu;
    private ParticleSystem psQiPaoZn;
    private GameObject gmeShapeMeiTiao;
    public GameObject buttonCXSY;

    public GameObject gmeButtonShowDianZi;
    public GameObject gmeButtonHideDianZi;
    public GameObject gmeButtonShowDianLiu;
    public GameObject gmeButtonHideDianLiu;
    public GameObject gmeDianLiu;
    public GameObject gmeDianZi;
    public GameObject gmeDianLiu2;
    public GameObject gmeDianZi2;

    /// <summary>
    /// True only while both electrodes are submerged and each has exactly one link. The Show
    /// methods check it, and Update hides both overlays on any frame where it is false.
    /// </summary>
    bool canShow;
    /// <summary>
    /// Set only in the linked branch when mouseState is 0. It is true when the Cu link comes from
    /// anything other than labFuJi, and otherwise keeps its last value.
    /// </summary>
    bool isZheng;

    // Use this for initialization
    void Start()
    {
        //设置场景信息
        Lab3D.currentSceneName = "chm_shi_yan_zenvano044_s";
        Lab3D.currentSceneTitleName = "锌铜原电池:改进版";
        Lab3D.currentSceneNotesName = "锌铜原电池:改进版";
        Lab3D.titleNamePY = "xin-tong-yuan-dian-chi:gai-jing-ban";
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.17f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.18f, -0.47f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        //处理按钮位置
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
       
        //寻找相应的gameobj
        foreach (LabObject ji in Lab3D.labObjs)
        {
            // Update reads labZn, labCu and both particle systems every frame, so each inspector
            // reference has to match an entry in Lab3D.labObjs before Start finishes.
            if (ji.gmeObj == gmeShaoBei)
            {
                // The `as` cast gives null if the entry is not a LabObjectChem.
                labShaoBei = ji as LabObjectChem;
                // Preloads the beaker's container with two YP amounts and disables its menu.
                labShaoBei.chemContainer.AddYP("Zn-boli-sheng-qi", 8f);
                labShaoBei.chemContainer.AddYP("ShaoBeiYP2", 0.3f);
                labShaoBei.isMenuEnable = false;
            }
            else if (ji.gmeObj == gmeCu)
            {
                // GetComponentInChildren also checks the object itself and returns the first
                // ParticleSystem it finds.
                psQiPaoCu = gmeCu.GetComponentInChildren<ParticleSystem>();
                labCu = ji as LabObjectChem;
            }
            else if (ji.gmeObj == gmeZn)
            {
                psQiPaoZn = gmeZn.GetComponentInChildren<ParticleSystem>();
                labZn = ji as LabObjectChem;

                // This child's mesh is the one ChangeMesh deforms while the zinc is submerged.
                gmeShapeMeiTiao = Lab3D.GetChildGameObjectByName(gmeZn, "ZnXuYaoBianXing");
            }
            else if (ji.gmeObj == gmeZhengJi)
            {
                labZhengji = ji;
            }
            else if (ji.gmeObj == gmeFuJi)
            {
                labFuJi = ji;
            }
        }
        Lab3D.mouseState = 0;
        // Only the Show buttons start visible, because the Hide methods set each pair back to that
        // state.
        gmeButtonHideDianLiu.SetActive(false);
        gmeButtonHideDianZi.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Zinc bubbles stop when the zinc has no parent or is out of the liquid. While it is
        // submerged, they play and the mesh keeps thinning every frame.
        if (labZn.chemContainer.parentLabObj == null)
        {
            psQiPaoZn.Stop();
        }
        else if (labZn.chemContainer.isInParentLiquid)
        {
            //改边锌片
            ChangeMesh(gmeShapeMeiTiao);
            if (!psQiPaoZn.isPlaying)
            {
                psQiPaoZn.Play();
            }
        }
        else
        {
            psQiPaoZn.Stop();
        }

        // This second block can override the first. When the circuit is complete, the zinc
        // emission is narrowed to 5–10 and copper bubbles start.
        if (labZn.chemContainer.parentLabObj == null || labCu.chemContainer.parentLabObj == null)
        {
            if (psQiPaoCu.isPlaying)
            {
                psQiPaoCu.Stop();
            }
            canShow = false;
        }
        else if (labZn.chemContainer.isInParentLiquid && labCu.chemContainer.isInParentLiquid
            && labCu.linkedBys.Count == 1 && labZn.linkedBys.Count == 1)
        {
            if (!psQiPaoCu.isPlaying)
            {
                psQiPaoCu.Play();
            }
            if (psQiPaoZn.isPlaying)
            {
                ParticleSystem.EmissionModule emission = psQiPaoZn.emission;
                emission.rate = new ParticleSystem.MinMaxCurve(5f, 10f);
            }
            else
            {
                psQiPaoZn.Play();
            }
            // Index 0 exists because the condition above required exactly one link.
            LabObject ljLinkBy = Lab3D.FindLabObjectByGuid(labCu.linkedBys[0].linkByGuid);
            canShow = true;
            // The pointer is driven here only while mouseState is 0.
            if (Lab3D.mouseState == 0)
            {
                if (ljLinkBy == labFuJi)
                {
                    // localEulerAngles.z always reads in [0,360). At 60 fps the pointer turns
                    // about 0.5° per frame, so from 19° it reaches 0 in roughly 38 frames. One
                    // more step reads as about 359.7, which is out of range, so the pointer stops
                    // there.
                    if (ampereMeterPointer.transform.localEulerAngles.z >= 0f && ampereMeterPointer.transform.localEulerAngles.z <= 20f)
                    {
                        ampereMeterPointer.transform.Rotate(new Vector3(0, 0, -30) * Time.deltaTime);
                    }
                    isZheng = false;
                }
                else
                {
                    // Turns the pointer the other way at 30°/s until z passes 38.
                    if (ampereMeterPointer.transform.localEulerAngles.z <= 38f)
                    {
                        ampereMeterPointer.transform.Rotate(new Vector3(0, 0, 30) * Time.deltaTime);
                    }
                    isZheng = true;
                }
            }
        }
        else
        {
            if (psQiPaoCu.isPlaying)
            {
                psQiPaoCu.Stop();
            }
            // Returns the pointer to rest near 19°. From (19.3, 40] it turns down, and from below
            // 18.8 or a wrapped value above 350 it turns up. The band 18.8–19.3 lets it settle
            // without hunting.
            if (ampereMeterPointer.transform.localEulerAngles.z > 19.3f && ampereMeterPointer.transform.localEulerAngles.z <= 40f)
            {
                ampereMeterPointer.transform.Rotate(new Vector3(0, 0, -30) * Time.deltaTime);
            }
            else if (ampereMeterPointer.transform.localEulerAngles.z < 18.8f || ampereMeterPointer.transform.localEulerAngles.z > 350f)
            {
                ampereMeterPointer.transform.Rotate(new Vector3(0, 0, 30) * Time.deltaTime);
            }
            canShow = false;
        }

        // Calling the Hide methods every frame also keeps the Show buttons visible while the
        // circuit is open.
        if (!canShow)
        {
            HideDianLiu();
            HideDianZi();
        }
    }

    /// <summary>
    /// 重新加载场景
    /// </summary>
    public void CXSY()
    {
        // Links are cleared and Lab3D reinitialised before the scene named in Start is loaded
        // again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    /// <summary>
    /// 显示电子
    /// </summary>
    public void ShowDianZi()
    {
        gmeButtonHideDianZi.SetActive(true);
        gmeButtonShowDianZi.SetActive(false);
        // The electron and current overlays are mutually exclusive, so showing one hides the
        // other.
        HideDianLiu();
        // The buttons swap even when canShow is false, but the groups turn on only while it is
        // true.
        if (canShow)
        {
            if (!gmeDianZi.activeSelf)
            {
                gmeDianZi.SetActive(true);
            }
            if (!gmeDianZi2.activeSelf)
            {
                gmeDianZi2.SetActive(true);
            }
            // Each group's direction is the reverse of what ShowDianLiu gives the matching current
            // group for the same isZheng, so electrons and current always flow opposite ways.
            if (isZheng)
            {
                for (int i = 0; i < gmeDianZi.transform.childCount; i++)
                {
                    gmeDianZi.transform.GetChild(i).GetComponent<SplineWalkerDistance>().Forward = false;
                }
                for (int i = 0; i < gmeDianZi2.transform.childCount; i++)
                {
                    gmeDianZi2.transform.GetChild(i).GetComponent<SplineWalkerDistance>().Forward = true;
                }
            }
            else
            {
                for (int i = 0; i < gmeDianZi.transform.childCount; i++)
                {
                    gmeDianZi.transform.GetChild(i).GetComponent<SplineWalkerDistance>().Forward = true;
                }
                for (int i = 0; i < gmeDianZi2.transform.childCount; i++)
                {
                    gmeDianZi2.transform.GetChild(i).GetComponent<SplineWalkerDistance>().Forward = false;
                }
            }
        }
    }

    /// <summary>
    /// Called from Update on every frame that canShow is false, as well as from ShowDianLiu.
    /// </summary>
    public void HideDianZi()
    {
        gmeButtonHideDianZi.SetActive(false);
        gmeButtonShowDianZi.SetActive(true);
        if (gmeDianZi.activeSelf)
        {
            gmeDianZi.SetActive(false);
        }
        if (gmeDianZi2.activeSelf)
        {
            gmeDianZi2.SetActive(false);
        }
    }

    /// <summary>
    /// 显示电流
    /// </summary>
    public void ShowDianLiu()
    {
        gmeButtonHideDianLiu.SetActive(true);
        gmeButtonShowDianLiu.SetActive(false);
        HideDianZi();
        if (canShow)
        {
            if (!gmeDianLiu.activeSelf)
            {
                gmeDianLiu.SetActive(true);
            }
            if (!gmeDianLiu2.activeSelf)
            {
                gmeDianLiu2.SetActive(true);
            }
            if (isZheng)
            {
                for (int i = 0; i < gmeDianLiu.transform.childCount; i++)
                {
                    gmeDianLiu.transform.GetChild(i).GetComponent<SplineWalkerDistance>().Forward = true;
                    // Each walker's first child is turned ±90° on X so that its visual matches the
                    // travel direction. Every walker therefore needs at least one child.
                    gmeDianLiu.transform.GetChild(i).GetChild(0).localEulerAngles = new Vector3(90, 0, 0);
                }
                for (int i = 0; i < gmeDianLiu2.transform.childCount; i++)
                {
                    gmeDianLiu2.transform.GetChild(i).GetComponent<SplineWalkerDistance>().Forward = false;
                    gmeDianLiu2.transform.GetChild(i).GetChild(0).localEulerAngles = new Vector3(-90, 0, 0);
                }
            }
            else
            {
                for (int i = 0; i < gmeDianLiu.transform.childCount; i++)
                {
                    gmeDianLiu.transform.GetChild(i).GetComponent<SplineWalkerDistance>().Forward = false;
                    gmeDianLiu.transform.GetChild(i).GetChild(0).localEulerAngles = new Vector3(-90, 0, 0);
                }
                for (int i = 0; i < gmeDianLiu2.transform.childCount; i++)
                {
                    gmeDianLiu2.transform.GetChild(i).GetComponent<SplineWalkerDistance>().Forward = true;
                    gmeDianLiu2.transform.GetChild(i).GetChild(0).localEulerAngles = new Vector3(90, 0, 0);
                }
            }
        }
    }

    public void HideDianLiu()
    {
        gmeButtonHideDianLiu.SetActive(false);
        gmeButtonShowDianLiu.SetActive(true);
        if (gmeDianLiu.activeSelf)
        {
            gmeDianLiu.SetActive(false);
        }
        if (gmeDianLiu2.activeSelf)
        {
            gmeDianLiu2.SetActive(false);
        }
    }

    /// <summary>
    /// 改变电极形状
    /// </summary>
    void ChangeMesh(GameObject gmeDianJi)
    {
        // MeshFilter.mesh returns this renderer's own mesh instance, so editing it does not change
        // the shared asset.
        Mesh mesh = gmeDianJi.GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            Vector3 worldVertex = gmeDianJi.transform.TransformPoint(vertices[i]);
            // Only vertices whose world position lies below the beaker's cut plane are changed.
            if (worldVertex.y < labShaoBei.labRongQi.cutPlanePosition.y)
            {
                // Local y and z move toward 0 by 0.00001 units per second, and x is left alone, so
                // the strip thins but keeps its length. At deltaTime 0.02 each step is 2e-7. A
                // coordinate at exactly 0 is not moved.
                if (vertices[i].y < 0)
                {
                    vertices[i].y += 0.00001f * Time.deltaTime;
                }
                else if (vertices[i].y > 0)
                {
                    vertices[i].y -= 0.00001f * Time.deltaTime;
                }
                if (vertices[i].z < 0)
                {
                    vertices[i].z += 0.00001f * Time.deltaTime;
                }
                else if (vertices[i].z > 0)
                {
                    vertices[i].z -= 0.00001f * Time.deltaTime;
                }
            }
        }
        // The edited array must be assigned back to the mesh. Changing the copy from mesh.vertices
        // alone leaves the mesh unchanged.
        mesh.vertices = vertices;
    }
}
