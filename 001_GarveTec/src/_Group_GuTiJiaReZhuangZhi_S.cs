/*
 * Assembles a heating setup from child pieces, a stand with clamp, tube, stopper, delivery tube
 * and block, and then dissolves the group wrapper. Awake raises Lab3D.isCreating_Group and
 * LateUpdate lowers it again. Start finds the pieces, resets two values on the stand, detaches the
 * children and records offsets. Update then destroys the empty root.
 */
using UnityEngine;

public class _Group_GuTiJiaReZhuangZhi_S : MonoBehaviour
{
    GameObject MuKuai;
    GameObject gmeShiGuan;
    GameObject gmeTieJiaTai;
    GameObject gmeTieJia;
    GameObject gmeShiGuanSai;
    GameObject gmeDaoGuan;
    LabObjectChem labShiGuan;

    Vector3[] pYToShuiCao = new Vector3[4];
    float timeJS;
    bool isFirstUpdate;

    // Use this for initialization
    void Awake()
    {
        // The flag stays raised from Awake until this object's first LateUpdate, which covers the
        // whole creation frame.
        Lab3D.isCreating_Group = true;
    }
    void Start()
    {
        gmeTieJiaTai = Lab3D.GetChildGameObjectStartsWith(gameObject, "TieJiaTai");

        gmeTieJia = Lab3D.GetChildGameObjectByName(gmeTieJiaTai, "TieJia");

        MuKuai = Lab3D.GetChildGameObjectStartsWith(gameObject, "MuKuai");
        gmeShiGuanSai = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShiGuanSai");
        gmeShiGuan = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShiGuan");

        labShiGuan = Lab3D.FindLabObjectByGameObject(gmeShiGuan) as LabObjectChem;

        gmeDaoGuan = Lab3D.GetChildGameObjectStartsWith(gameObject, "DaoGuan");

        LabObject labObj = Lab3D.FindLabObjectByGameObject(gmeTieJiaTai);
        labObj.intDates[1] = 0;
        labObj.intDates[2] = 0;

        // Detaching keeps each piece's world position, and lets the pieces outlive the root when
        // it is destroyed in Update.
        transform.DetachChildren();

        // The tube, stopper and delivery tube are measured from the clamp, but the block is
        // measured from the stand itself.
        pYToShuiCao[0] = gmeShiGuan.transform.position - gmeTieJia.transform.position;
        pYToShuiCao[1] = gmeShiGuanSai.transform.position - gmeTieJia.transform.position;
        pYToShuiCao[2] = gmeDaoGuan.transform.position - gmeTieJia.transform.position;
        pYToShuiCao[3] = MuKuai.transform.position - gmeTieJiaTai.transform.position;

        Lab3D.UpdatePlayerAndPlayerControl();
        LabRongQi.initGasDX(labShiGuan.chemContainer);
    }
    // Update is called once per frame
    void Update()
    {
        if (isFirstUpdate)
        {
            isFirstUpdate = false;

            gmeShiGuan.transform.position = gmeTieJia.transform.position + pYToShuiCao[0];
            gmeShiGuanSai.transform.position = gmeTieJia.transform.position + pYToShuiCao[1];
            gmeDaoGuan.transform.position = gmeTieJia.transform.position + pYToShuiCao[2];
            MuKuai.transform.position = gmeTieJiaTai.transform.position + pYToShuiCao[3];
            return;
        }

        // Only the wrapper is destroyed, because its children were already detached in Start.
        Destroy(gameObject);
    }

    void LateUpdate()
    {
        Lab3D.isCreating_Group = false;
    }
}
