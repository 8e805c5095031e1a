/*
 * Pours liquid from the selected lab object into a container below it when the pointer goes down
 * on this control. OnPointDown fetches the object's particle and animator children, starts the
 * animation and runs OnDianDi once; OnPointUp only stops the animation. OnDianDi casts a short ray
 * down from the object and, on hitting a known container, moves all held liquid into it.
 */
using UnityEngine;

public class PMBDiJia_S : MonoBehaviour
{
    bool _InDianDi;
    float fDianDiTime;
    float fDianDiStep;
    float startTime;
    GameObject GmeTmpYiqi;
    GameObject Tishi;

    GameObject Canvas;

    LabObjectChem labObj;
    LabObjectChem tmpLabObj;
    ParticleSystem ps;
    Animator animatorJiaoTou;

    void Awake()
    {
    }

    void Start()
    {
        Canvas = GameObject.Find("Canvas");
    }

    public void OnPointDown()
    {
        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        // Children are found by name; a missing Animator component is allowed for by the null
        // checks below.
        ps = Lab3D.GetChildGameObjectByName(labObj.gmeObj, "DianDishui").GetComponent<ParticleSystem>();
        animatorJiaoTou = Lab3D.GetChildGameObjectByName(labObj.gmeObj, "PiHuaheping01").GetComponent<Animator>();

        startTime = Time.time;

        _InDianDi = true;

        Lab3D.isMouseCtrlButton = true;

        if (animatorJiaoTou != null)
        {
            animatorJiaoTou.SetBool("HuaShui", true);
        }

        OnDianDi();
    }

    public void OnPointUp()
    {
        _InDianDi = false;

       if (animatorJiaoTou != null)
        {
            animatorJiaoTou.SetBool("HuaShui", false);
        }
    }

    void OnDianDi()
    {

        Vector3 pos1;
        Ray ray;
        RaycastHit hit;
        int layerMask;
        layerMask = 1 << LayerMask.NameToLayer("YingZiRongQi");

        int mask;
        GameObject tmpContainer;

        Vector3 ptChuKou;
        float zuoDiTemp, zuoDi;

        if (Lab3D.isShowingDialog) return;

        Lab3D.isMouseCtrlButton = true;

        mask = 1 << LayerMask.NameToLayer("RongFenRongQiKou");

        pos1 = labObj.gmeObj.transform.position;
        // The ray starts at the object's pivot and follows its local down axis, so it tracks any
        // tilt; only hits within 0.5 units count.
        ray = new Ray(pos1, -labObj.gmeObj.transform.up);

        // Either layer can be hit: with layers 8 and 9 the combined mask is 0x100 | 0x200 = 0x300.
        layerMask |= mask;
        if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
        {

            tmpContainer = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);

            tmpLabObj = Lab3D.FindLabObjectByGameObject(tmpContainer) as LabObjectChem;

            if (tmpLabObj != null)
            {
                //容器的一部分
                ptChuKou = tmpContainer.transform.TransformPoint(0, tmpLabObj.labRongQi.yBottomQD, 0);

                zuoDiTemp = ptChuKou.y;

                GmeTmpYiqi = tmpContainer;

                zuoDi = 0f;

                LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, pos1, out zuoDi);

                // The whole volume is sent in one call, and only when it is above 0.01.
                if (labObj.chemContainer.all_yeti_tiji > 0.01f)
                {
                    if (ps != null)
                    {
                        ps.Play();
                    }

                    LabRongQi.SendYaoPin("液体倒在试管", labObj.chemContainer, tmpLabObj.chemContainer, labObj.chemContainer.all_yeti_tiji);
                }
            }
        }
    }
}
