/*
 * Drives a lab object whose burning is a per-frame state machine held in iDianRanState. Awake
 * registers it in the shared Lab3D.labObjs list, and Start seeds its sealed container with 0.1 mol
 * of NH3. When labObj.isDianRaning is set and the linked-by count is not exactly one, a match is
 * tweened to a fixed offset and the flame lights (state 2). In state 2 the body shrinks with the
 * NH3 left, and the other chemistry objects are scanned for an enclosing container whose O2
 * fraction sets flame size and reaction speed or puts the flame out (state 3). The public
 * UpdateTransFormForLink repositions it against its links unless it is being dragged.
 */
using UnityEngine;

public class chm_chu_039_MuTiao : MonoBehaviour
{
    public Material Huox;
    public GameObject gmeHuoXin;
    public GameObject gmeBodyCube;
    public GameObject gmeFire;
    private GameObject gmeSmoke;
    public GameObject gmeHuoChai;

    public int iDianRanState = 0;

    private LabObjectChem labObj;
    public GameObject gmeJiQiPing;
    void Awake()
    {
        //base
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        // Post-increment of the shared counter: if ObjNameNO is 5, the name ends in 5 and the
        // counter becomes 6, so showName below subtracts 1 to reuse the same 5.
        this.gameObject.name = "xfg_118_guan_01_MuTiao" + Lab3D.ObjNameNO++;
        labObj.name = this.gameObject.name;

        //limit
        gmeHuoChai.SetActive(false);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        // Only the lower Y bound is lifted, by 0.005 above the desktop minimum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y+0.005f, Lab3D.labScene.desktopMin.z);
        //limit link
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;



        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.parentName = string.Empty;
        labObj.isCastShadows = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isRigidbody = false;
        labObj.isFreeObject = true;


        labObj.limitMinEulerAngles = new Vector3(0,0,0);



        labObj.showName = "xfg_118_guan_01_MuTiao" + (Lab3D.ObjNameNO-1);


        Lab3D.AddTCBoxA(labObj,"xfg_118_guan_01_MuTiao");

        //menu
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "你好世界";
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);

        // Adding to the shared list is what lets other instances find this one in their own Update
        // scan.
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        labObj.chemContainer.isMiFeng = true;

        // This 0.1 mol is the reference amount for the burning display: in Update, hx / 0.1f is 1
        // while the full amount remains.
        labObj.chemContainer.AddYP("NH3", 0.1f);
        labObj.chemContainer.fMaxV = 1f;

        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("NH3")] = 1;

        labObj.chemContainer.iHeatingType = 0;

        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "D9_gas02");
        // The smoke is stopped here and played only when the flame goes out while iHeatingType was
        // 3.
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
    }

    void Update()
    {
        // While being dragged (layer obj and mouseState 1), any X tilt is undone and the object
        // snaps to a fixed height at Z 0, shifted 0.02 in X.
        if (this.gameObject.layer == LayerMask.NameToLayer("obj") && Lab3D.mouseState == 1)
        {
            Vector3 v3Euler = this.gameObject.transform.localEulerAngles;
            if (v3Euler.x != 0)
            {
                this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                this.transform.position = new Vector3(this.transform.position.x + 0.02f, 0.218878f, 0f);
            }
        }

        //挪火柴
        if (labObj.isDianRaning)
        {
            // Exactly one linked-by object cancels ignition and resets the state to 0.
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;
                iDianRanState = 0;
            }
            else
            {
                if (iDianRanState == 0)
                {
                    // State 0 runs once: the match is placed at its start offset, shown, and sent
                    // on a one-second tween to a point fixed relative to this object; the state
                    // then moves to 1.
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                    gmeHuoChai.SetActive(true);
                    iTween.MoveTo(gmeHuoChai, this.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f), 1);

                    iDianRanState = 1;
                }

                if (iDianRanState == 1)
                {
                    // The target is recomputed from the current position each frame, so arrival
                    // means within 0.001 of where the target is now.
                    if (Vector3.Distance(gmeHuoChai.transform.position, this.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f)) < 0.001f)
                    {
                        labObj.isDianRaning = false;
                        gmeHuoChai.SetActive(false);
                        gmeFire.SetActive(true);
                        gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
                        gmeFire.GetComponent<ParticleSystem>().startSize = 0.1f;
                        iDianRanState = 2;
                        // On arrival the match is hidden, the flame and wick material switch on,
                        // and the state becomes 2.
                        iTween.Stop(gmeHuoChai);
                    }
                }
            }
        }


        if(iDianRanState == 2)
        {
            float hx = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("NH3")];

            // Example: hx of 0.05 gives body Y scale 0.5 and wick Y of -0.2 * 0.5 + 0.0025 =
            // -0.0975, and the flame is moved onto the wick.
            gmeBodyCube.transform.localScale = new Vector3(1, hx / 0.1f, 1);
            gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (hx / 0.1f) + 0.0025f, 0);
            gmeFire.transform.position = gmeHuoXin.transform.position;

            Vector3 vFire = gmeFire.transform.position;

            //重新找回母体
            LabObjectChem g = null;

            // Each other LabObjectChem is tested in its own local space; g stays non-null after
            // the loop only when a break keeps it as the enclosing container, since every other
            // path sets g to null.
            foreach (LabObject lo in Lab3D.labObjs)
            {
                if (lo.name == labObj.name) { continue; }

                g = lo as LabObjectChem;

                if (g == null) { continue; }

                //判断火焰是不是在管子里
                Vector3 v3 = g.gmeObj.transform.InverseTransformPoint(vFire);

                // Only the part of the tube axis at least 0.02 below its top counts; which side of
                // the cut plane is inside depends on isDaoZhi.
                if (v3.y >= g.labRongQi.daoGuanAxisMin.y && v3.y <= g.labRongQi.daoGuanAxisMax.y - 0.02f)
                {
                    bool isInPipe = g.labRongQi.isDaoZhi ? v3.y < g.labRongQi.cutPlanePosition.y : v3.y > g.labRongQi.cutPlanePosition.y;
                    //是否在圆管半径以内
                    float cl = v3.x * v3.x + v3.z * v3.z;

                    if (isInPipe)
                    {
                        if (cl <= g.labRongQi.daoGuanAxisR * g.labRongQi.daoGuanAxisR)
                        {
                            labObj.parentName = g.name;
                            break;
                        }
                        labObj.parentName = string.Empty;
                        g = null;
                        continue;
                    }

                    // Within the radius but outside the pipe side of the cut plane, the flame is
                    // put out and the state becomes 3.
                    if (cl <= g.labRongQi.daoGuanAxisR * g.labRongQi.daoGuanAxisR)
                    {
                        labObj.chemContainer.iHeatingType = 0;
                        gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                        gmeFire.GetComponent<ParticleSystem>().Stop();
                        labObj.parentName = string.Empty;
                        g = null;
                        iDianRanState = 3;
                        break;
                    }
                    labObj.parentName = string.Empty;
                    g = null;
                    continue;
                }

                // The gmeJiQiPing object is tested in world space instead: flame within 0.026 in X
                // and at Y no higher than 0.127.
                if (g.gmeObj == gmeJiQiPing)
                {
                    //判断集气瓶可是否变换氛围
                    Vector3 mv = gmeFire.transform.position;
                    Vector3 v33 = gmeJiQiPing.transform.position;
                    if (Mathf.Abs(mv.x - v33.x) <= 0.026f && mv.y <= 0.127f)
                    {
                        labObj.parentName = g.name;
                        break;
                    }
                    labObj.parentName = string.Empty;
                    g = null;
                    continue;
                }

                labObj.parentName = string.Empty;
                g = null;
            }

            //计算剩余氧气
            float fRatio = 0;
            // With no enclosing container the O2 fraction defaults to 0.21.
            if (g != null)
            {
                float fMol = 0;
                int n_NH3Idx = g.chemContainer.GetYPIndex("O2");
                if (n_NH3Idx != -1)
                {
                    fMol = g.chemContainer.yp_mol[n_NH3Idx];
                }

                // A near-zero total gas amount gives a fraction of 0 instead of dividing, which
                // leads to the flame going out below.
                if (g.chemContainer.all_qiti_mol < 0.0000000001f)
                {
                    fRatio = 0;
                }
                else
                {
                    fRatio = fMol / g.chemContainer.all_qiti_mol;
                }
            }
            else
            {
                fRatio = 0.21f;
            }

            // Example: a fraction of 0.5 gives a start size of 0.05 * 0.29 + 0.02 = 0.0345 and
            // speed 1; above 0.125 up to 0.22 gives size 0.02 and speed 0.3; at or below 0.125 the
            // flame goes out.
            if (fRatio > 0.22)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (fRatio - 0.21f) + 0.02f;
                labObj.chemContainer.fanYingSpeed = 1;
            }
            else if (fRatio > 0.125)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = 0.02f;
                labObj.chemContainer.fanYingSpeed = 0.3f;
            }
            else
            {
                if (labObj.chemContainer.iHeatingType == 3)
                {
                    // Smoke plays only if heating type was 3 before it is reset to 0 on the next
                    // line.
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                labObj.chemContainer.iHeatingType = 0;
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                gmeFire.GetComponent<ParticleSystem>().Stop();
                iDianRanState = 3;
            }
        }

    }
    //更新连接位置
    public void UpdateTransFormForLink()
    {
        // Link positioning is skipped entirely while the object is being dragged.
        if (this.gameObject.layer == LayerMask.NameToLayer("obj") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "std")
            {
                // Non-std links make the rigidbody kinematic and place the object at the linked
                // position plus the stored relative offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                Vector3 v3;
                labObj.gmeObj.transform.position = v3 = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.position = v3;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("obj") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // For std links only Z is aligned with the linked object; X and Y are kept.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }
}
