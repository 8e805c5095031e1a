/*
 * Sets up a Unity chemistry lab scene. Start places and colours the main camera through
 * Lab3D.labScene, records the scene names, then scans Lab3D.labObjs to bind the three inspector
 * GameObjects to their lab objects and fill the tube with NH3·H2O and NaSCN. Update clamps the
 * tube's wendu every frame, and CSXY reinitialises Lab3D and reloads the same scene. _MianHua_s
 * attaches its object to the tube's "_mianhua" child on trigger contact and switches the tube's
 * menu depending on whether the tube holds H2O.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class chm_chu_020_S : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //初始化场景和初始化场景摄像机
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.350f, -0.80f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        //场景初始化
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_020_S";
        Lab3D.currentSceneTitleName = "（检验碱的性质）锥形瓶";
        Lab3D.currentSceneNotesName = "";
        Lab3D.titleNamePY = "铁夹台";
        //为物体设置更详细的操作菜单
        foreach (LabObject i in Lab3D.labObjs)
        {
            if (i.gmeObj == gmeShiGuan)
            {
                // The `as` cast gives null if this entry is not a LabObjectChem.
                labShiGuan = i as LabObjectChem;
                labShiGuan.intDates[0] = -95;
                labShiGuan.chemContainer.AddYP("NH3·H2O", 0.15f);
                labShiGuan.chemContainer.AddYP("NaSCN", 0.10f);
                labShiGuan.chemContainer.fanYingSpeed = 2;
                labShiGuan.chemContainer.isDissolving = false;
                labShiGuan.isMenuEnable = false;
                continue;
            }
            if (i.gmeObj == gmeJiQiPing)
            {
                labJiQiPing = i as LabObjectChem;
                labJiQiPing.labMenu.iMenuState[1] = -1;
                continue;
            }
            if (i.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = i;
                labTieJiaTaiV.intDates[0] = 1;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
                continue;
            }
        }
    }

    public GameObject gmeShiGuan;
    public GameObject gmeTieJiaTaiV;
    public GameObject gmeJiQiPing;
    public LabObjectChem labShiGuan, labJiQiPing;
    public LabObject labTieJiaTaiV;


    void Update()
    {
        // The limit is 650 - 294 = 356, so a wendu of 400 is set back to 356.
        if (labShiGuan.chemContainer.wendu > 650f - 294f)
        {
            labShiGuan.chemContainer.wendu = 650f - 294f;
        }
    }
    public void CSXY()
    {

        // Lab3D is reinitialised first, so the reloaded scene's Start runs against the state Init1
        // leaves.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_020_S");
    }
}
public partial class _MianHua_s : MonoBehaviour
{
    public GameObject ShiGuan;
    GameObject _mianhua;
    LabObjectChem labObjShiGuan;
    Vector3 startPosition;
    void Start()
    {
        _mianhua = ShiGuan.transform.Find("_mianhua").gameObject;

        startPosition = transform.position;
        foreach (LabObject i in Lab3D.labObjs)
        {
            // Entries with no GameObject are skipped before the reference comparison.
            if (i.gmeObj == null)
            {
                continue;
            }
            if (i.gmeObj == ShiGuan)
            {
                labObjShiGuan = i as LabObjectChem;
                continue;
            }
        }
    }
    void Update()
    {
        // While attached, the object is moved onto the _mianhua point again every frame.
        if (transform.parent == _mianhua.transform)
        {
            transform.position = _mianhua.transform.position;
        }
        bool hasWater = false;
        // yp and yp_mol are read with the same index. Only H2O with positive moles counts, so H2O
        // at 0 leaves hasWater false.
        for (int i = 0; i < labObjShiGuan.chemContainer.yp.Count; i++)
        {
            if (labObjShiGuan.chemContainer.yp[i].symbol == "H2O")
            {
                if (labObjShiGuan.chemContainer.yp_mol[i] > 0)
                {
                    hasWater = true;
                    break;
                }
            }
        }
        if (hasWater)
        {
            // With water but no parent, the tube moves to the Default layer and its menu is
            // disabled. With a parent, the menu is enabled. Without water, neither setting
            // changes.
            if (transform.parent == null)
            {
                ShiGuan.gameObject.layer = LayerMask.NameToLayer("Default");
                labObjShiGuan.isMenuEnable = false;
                return;
            }
            labObjShiGuan.isMenuEnable = true;
        }
    }
    private void OnTriggerEnter(Collider Other)
    {
        // Only an unattached object can attach. The match is by name, so any collider named like
        // ShiGuan triggers it.
        if (transform.parent == null)
        {
            if (Other.transform.name == ShiGuan.name)
            {
                transform.parent = _mianhua.transform;
                transform.position = _mianhua.transform.position;
                transform.localEulerAngles = new Vector3(270, 0, 0);
                return;
            }
        }
    }
}
