/*
 * Sets up a chemistry lab scene and animates it while a power supply is on. Start configures the
 * Lab3D camera and scene names, fills the lab object whose gmeObj is gmeShaoBei with H2SO4 and
 * HNO3, and caches the materials, mesh and supply component that Update uses. While the supply's
 * isON flag is true, Update raises the alpha of three clip materials and shrinks the part of
 * gmeCYang's mesh that lies below the beaker's cut plane. ShowWeiGuan and HideWeiGuan switch
 * between the room view and the animator view, and both turn the supply off.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class chm_zenvano_070_S : MonoBehaviour
{
    Vector3 currentPos, currentRotation, startAngle;
    /// <summary>
    /// Assigned in Awake, before any Start in the scene runs, so other code can reach this
    /// component during its own Start.
    /// </summary>
    public static chm_zenvano_070_S _instance;
    public GameObject gmeShaoBei;
    LabObjectChem labShaoBei;
    #region 烧杯
    MeshRenderer gmeShaoBeiShape;
    MeshRenderer gmeShaoBeiLiquid;
    #endregion

    public GameObject gmeCYing, gmeCYang;
    public GameObject gmeDianYuan;
    GameObject gmeKaiGuan;
    chm_zenvano_XueShengDianYuan xueShengDianYuan_S;

    public MeshRenderer gmeDaoXian1, gmeDaoXian2;

    #region 夹子
    public GameObject gmeJiaZi1, gmeJiaZi2;
    public GameObject gameJiaZiChang, gameJiaZiDuan;
    GameObject gmeYaoShi;
    Material materialJiaZiChang;
    Material materialJiaZiDuan;
    Material materialJiaZiYaoShi;
    /// <summary>
    /// Color baseline for all three clip materials, read from the YaoShi material only, so the
    /// other two take on its color on the first powered frame.
    /// </summary>
    Color startColor;
    /// <summary>
    /// Total seconds the supply has been on. It is never reset, so after the supply is switched off
    /// and on again the fade continues from where it stopped.
    /// </summary>
    float time1;
    #endregion

    #region 帘子
    Mesh mesh;
    #endregion

    #region 铭牌
    public GameObject buttonShowWeiGuan, buttonHideWeiGuan;
    public GameObject gmeDaoDianDianZi1, gmeDaoDianDianZi2;
    #endregion

    bool isShowWeiGuan=false;
    GameObject gmeLabRoom, gmeLabRoomSimple, gmeBlackBoard;

    Camera cameraMain;

    public GameObject gmeWeiGuanAnimator;
    void Awake()
    {
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.03f, 0.17f, -0.47f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.03f, 0.15f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(),1);

        Lab3D.currentSceneName = "HX-070_jicaoWeiGuan";
        Lab3D.currentSceneTitleName = "HX-070-显微-极草微观世界";
        Lab3D.currentSceneNotesName = "HX-070图谱";
        Lab3D.titleNamePY = "jicaoweiguan";

        // Only the lab object whose gmeObj is gmeShaoBei gets the acids. CuChangeMesh later reads
        // this object's labRongQi cut plane, so the match must be found before Update runs.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = labObj as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml("H2SO4", 190f);
                labShaoBei.chemContainer.AddYP("HNO3", 0.19f);
            }
        }

        materialJiaZiChang = gameJiaZiChang.GetComponent<MeshRenderer>().material;
        materialJiaZiDuan = gameJiaZiDuan.GetComponent<MeshRenderer>().material;
        gmeYaoShi = Lab3D.GetChildGameObjectByName(gmeCYing, "黑色发光部分");
        materialJiaZiYaoShi = gmeYaoShi.GetComponent<MeshRenderer>().material;
        startColor = materialJiaZiYaoShi.color;
        startAngle = new Vector3(-42.2237f, 0, 70);
        #region 烧杯
        gmeShaoBeiShape = Lab3D.GetChildGameObjectByName(gmeShaoBei, "烧杯外壳").GetComponent<MeshRenderer>();
        gmeShaoBeiLiquid = Lab3D.GetChildGameObjectByName(gmeShaoBei, "烧杯液体").GetComponent<MeshRenderer>();
        #endregion
        #region 帘子
        mesh = gmeCYang.GetComponentInChildren<MeshFilter>().mesh;
        #endregion
        #region 夹子
        gmeKaiGuan = gmeDianYuan.transform.Find("关").gameObject;
        xueShengDianYuan_S = gmeDianYuan.GetComponent<chm_zenvano_XueShengDianYuan>();
        #endregion

        Lab3D.mouseState = 0;//设置一下默认挂取方式

        #region 铭牌
        gmeDaoDianDianZi1.SetActive(false);
        gmeDaoDianDianZi2.SetActive(false);
        #endregion

        cameraMain = GameObject.Find("Camera").GetComponent<Camera>();
        currentPos = Lab3D.labScene.initCameraPosition1;
        currentRotation = Lab3D.labScene.initLookAtPosition1;
    }
    // Update is called once per frame
    void Update()
    { 
        if(xueShengDianYuan_S.isON)
        {
            time1 += Time.deltaTime;
            // Lerp keeps RGB fixed and moves only alpha toward 1, with t = time1/20. For example,
            // a start alpha of 0.2 reaches 0.6 after 10 s powered, and Lerp clamps at full opacity
            // from 20 s on.
            materialJiaZiChang.color = Color.Lerp(startColor, new Color(startColor.r, startColor.g, startColor.b, 1f), time1 / 20);
            materialJiaZiDuan.color = Color.Lerp(startColor, new Color(startColor.r, startColor.g, startColor.b, 1f), time1 / 20);
            materialJiaZiYaoShi.color = Color.Lerp(startColor, new Color(startColor.r, startColor.g, startColor.b, 1f), time1 / 20);
            CuChangeMesh();
            if (isShowWeiGuan)
            {
                gmeDaoDianDianZi1.SetActive(true);
                gmeDaoDianDianZi2.SetActive(true);
            }
        }
        else
        {
            if (isShowWeiGuan)
            {
                gmeDaoDianDianZi1.SetActive(false);
                gmeDaoDianDianZi2.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Moves each vertex lying below the beaker's cut plane toward the local axis by 0.00001 units
    /// per second, about 1.7e-7 per frame at 60 fps. Only x changes while it is nonzero, and z
    /// changes only for vertices whose x is exactly 0. The edits apply only when the array is
    /// written back to mesh.vertices.
    /// </summary>
    void CuChangeMesh()
    {
        Vector3[] vertices = mesh.vertices;
        for (int i = 0; i < vertices.Length; i++)
        {
            // Vertices are in local space, so TransformPoint through the first child brings them
            // into world space, where their y can be compared with the world-space cut plane.
            Vector3 worldPoit = gmeCYang.transform.GetChild(0).TransformPoint(vertices[i]);
            if (worldPoit.y < labShaoBei.labRongQi.cutPlanePosition.y)
            {
                if (vertices[i].x < 0)
                {
                    vertices[i].x += 0.00001f * Time.deltaTime;
                }
                else if (vertices[i].x > 0)
                {
                    vertices[i].x -= 0.00001f * Time.deltaTime;
                }
                else if (vertices[i].z < 0)
                {
                    vertices[i].z += 0.00001f * Time.deltaTime;
                }
                else if (vertices[i].z > 0)
                {
                    vertices[i].z -= 0.00001f * Time.deltaTime;
                }
            }
        }
        mesh.vertices = vertices;
    }

    /// <summary>
    /// Tweens to `to` over a random 0.8–1.5 s, then calls itself with the endpoints swapped, so the
    /// object keeps moving back and forth until its tween is killed.
    /// </summary>
    void PingPong(GameObject gameObject, Vector3 from, Vector3 to)
    {
        gameObject.transform.DOMove(to, UnityEngine.Random.Range(0.8f, 1.5f)).OnComplete(
            () => PingPong(gameObject, to, from));

    }
    /// <summary>
    /// Clears links and resets Lab3D state, then reloads the scene whose name was set in Start,
    /// restarting the experiment.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    public void ShowWeiGuan()
    {
        isShowWeiGuan = true;
        buttonHideWeiGuan.SetActive(true);
        buttonShowWeiGuan.SetActive(false);
        // GameObject.Find skips inactive objects, so the room and blackboard are cached here
        // before being deactivated. HideWeiGuan relies on these cached references to switch them
        // back on.
        if (gmeLabRoom == null)
        {
            gmeLabRoom = GameObject.Find("LabRoom");
        }
        gmeLabRoom.SetActive(false);
        if (gmeBlackBoard == null)
        {
            gmeBlackBoard = GameObject.Find("黑板");
        }
        gmeBlackBoard.SetActive(false);
        cameraMain.clearFlags = CameraClearFlags.Skybox;
        cameraMain.backgroundColor = new Color(30 / 255f, 30 / 255f, 30 / 255f);

        gmeCYang.GetComponentInChildren<MeshRenderer>().enabled = false;
        gmeCYing.GetComponentInChildren<MeshRenderer>().enabled = false;
        gmeWeiGuanAnimator.SetActive(true);
        gmeKaiGuan.GetComponent<BoxCollider>().enabled = false;
        gmeYaoShi.SetActive(false);
        gameJiaZiChang.SetActive(false);
        gameJiaZiDuan.SetActive(false);
        // Switching the supply off stops Update's fading and mesh changes. Because isShowWeiGuan
        // is now true, the next Update also hides both DaoDianDianZi objects.
        xueShengDianYuan_S.isON = false;
    }
    public void HideWeiGuan()
    {
        isShowWeiGuan = false;
        buttonShowWeiGuan.SetActive(true);
        buttonHideWeiGuan.SetActive(false);
        // These are hidden directly because Update no longer touches them once isShowWeiGuan is
        // false.
        gmeDaoDianDianZi1.SetActive(false);
        gmeDaoDianDianZi2.SetActive(false);
        if (gmeLabRoom == null)
        {
            gmeLabRoom = GameObject.Find("LabRoom");
        }
        gmeLabRoom.SetActive(true);
        if (gmeBlackBoard == null)
        {
            gmeBlackBoard = GameObject.Find("黑板");
        }
        gmeBlackBoard.SetActive(true);

        gmeCYang.GetComponentInChildren<MeshRenderer>().enabled = true;
        gmeCYing.GetComponentInChildren<MeshRenderer>().enabled = true;
        gmeWeiGuanAnimator.SetActive(false);
        gmeKaiGuan.GetComponent<BoxCollider>().enabled = true;
        gmeYaoShi.SetActive(true);
        gameJiaZiChang.SetActive(true);
        gameJiaZiDuan.SetActive(true);
        xueShengDianYuan_S.isON = false;
    }

}
