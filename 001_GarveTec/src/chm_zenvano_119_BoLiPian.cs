/*
 * Sets up a lab container object and registers it with Lab3D. In Awake it finds its child meshes,
 * gives the object a numbered generated name and records a LabObjectChem holding its starting pose
 * and desktop limits. Start then fills the container's step tables, builds its initial mesh, sets
 * its capacity and restores the recorded pose. Each frame, Update shows and tints the droplet
 * child from the liquid volume and contents, and turns physics off while the object is grabbed. It
 * then redraws the contents and syncs link positions before and after position fixing. Start
 * relies on labObj and the pose that Awake stored.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_119_BoLiPian : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObjectChem labObj;

    GameObject gmeLiquidMesh;
    Material materialLiquid;
    GameObject gmeShuiDi;
    Material materialShuiDi;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;
    float timer = 0;
    Color startColor;

    void Awake()
    {
        gmeObjMain = this.gameObject;

        // The child whose name starts with "水滴" stays hidden until the container holds liquid; its
        // material instance is cached so Update can recolour it.
        gmeShuiDi = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "水滴");
        gmeShuiDi.SetActive(false);

        materialShuiDi = gmeShuiDi.GetComponent<MeshRenderer>().material;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Liquid");
        materialLiquid = gmeLiquidMesh.GetComponent<MeshRenderer>().material;

        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Gas");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "sh_149_BoLiPian_FenPenMo");
        // Ten children are looked up by the prefixes "KeLi0" to "KeLi9" and passed together to
        // DrawAll every frame.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "KeLi" + i);
        }

        // ObjNameNO is post-incremented, so showName below reuses the number just taken: with the
        // counter at 5, the name ends in 5, showName ends in 5, and the counter is left at 6.
        gmeObjMain.name = "生成的物体-" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        
        labObj.gmeObj = gmeObjMain;

        labObj.name = gmeObjMain.name;
        labObj.showName = "烧杯" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitPZType = 2;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        // The minimum Y sits 0.003 above the desktop floor, while the maximum is the desktop bound
        // itself.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z); 

        Lab3D.labObjs.Add(labObj);
    }

    // Start is called before the first frame update
    void Start()
    {
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRCount = 3;
        // Each HRStep row holds two floats; i is 1, so the multipliers leave the literal values
        // unchanged.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        int i = 1;
        labObj.labRongQi.HRStep[0, 0] = 0.002f * i;
        labObj.labRongQi.HRStep[0, 1] = 0.01f * i;
        labObj.labRongQi.HRStep[1, 0] = 0.0021f * i;
        labObj.labRongQi.HRStep[1, 1] = 0.015f * i;
        labObj.labRongQi.HRStep[2, 0] = 0.0022f * i;
        labObj.labRongQi.HRStep[2, 1] = 0.04f * i;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0022f;
        labObj.labRongQi.HVStep[1, 1] = 2;

        // Capacity is the second value of the last HV row scaled by 0.000001, here 2 × 0.000001 =
        // 0.000002.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is rebuilt from identity and the stored Euler angles applied, so the pose
        // matches what Awake recorded.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this block is skipped unless the flag changes before
        // Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // Update is called once per frame
    void Update()
    {
        if (labObj.labRongQi.liquidV > 0)
        {
            if (gmeShuiDi.activeSelf == false)
            {
                gmeShuiDi.SetActive(true);
            }

            // Without a "液体温度" entry, the droplet copies the liquid colour and stores it as the
            // start of later fades. Otherwise, the first matching branch below fades from
            // startColor towards its fixed colour over 5 seconds. Color.Lerp clamps t, so once 5
            // seconds have passed the target colour holds.
            if (this.labObj.chemContainer.GetYPIndex("液体温度") == -1)
            {
                materialShuiDi.color = materialLiquid.color;
                startColor = materialLiquid.color;
            }
            else if (this.labObj.chemContainer.GetYPIndex("ChemKey1") != -1 && this.labObj.chemContainer.GetYPIndex("ChemKey2") != -1)
            {
                timer += Time.deltaTime;
                materialShuiDi.color = Color.Lerp(startColor, new Color(30f / 255f, 30f / 255f, 70f / 255f, 250f / 255f), timer / 5f);
            }
            else if (this.labObj.chemContainer.GetYPIndex("ChemKey3") != -1 && this.labObj.chemContainer.GetYPIndex("反应时间") != -1)
            {
                timer += Time.deltaTime;
                materialShuiDi.color = Color.Lerp(startColor, new Color(184f / 255f, 198f / 255f, 204f / 255f, 50f / 255f), timer / 5f);
            }
            else if (this.labObj.chemContainer.GetYPIndex("ChemKey4") != -1 && this.labObj.chemContainer.GetYPIndex("ChemKey5") != -1)
            {
                timer += Time.deltaTime;
                materialShuiDi.color = Color.Lerp(startColor, new Color(92f / 255f, 8f / 255f, 8f / 255f, 250f / 255f), timer / 5f);
            }
            else if (this.labObj.chemContainer.GetYPIndex("固体质量") != -1)
            {
                timer += Time.deltaTime;
                materialShuiDi.color = Color.Lerp(startColor, new Color(255f / 255f, 106f / 255f, 34f / 255f, 230f / 255f), timer / 5f);
            }

            // The droplet grows with liquid volume: at liquidV 0.05 the offset is zero, giving
            // (0.01, 0.01, 0.008). At 0.1, every axis gains 0.001.
            gmeShuiDi.transform.localScale = new Vector3(0.01f, 0.01f, 0.008f) + Vector3.one * 0.001f * (labObj.labRongQi.liquidV / 0.05f - 1);
        }

        // While grabbed with mouseState 1, the body sleeps with gravity off and zero velocity.
        // Otherwise it is woken, its gravity setting restored and its horizontal velocity cleared,
        // keeping only the vertical part.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Grab") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        // Links are refreshed before and after applying linked transforms and fixing position, so
        // linkToPropertys end the frame holding the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {       
    }

    /// <summary>
    /// Copies the current world position into every outgoing link entry.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (var linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Link following is skipped entirely while the object is grabbed with mouseState 1.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Grab"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }
        foreach (var linkedTo in labObj.linkedTos)
        {
            // Links of any type other than "旋转绑定" place the object at the linked position plus the
            // stored offset; with several such links the last one wins.
            if (!(linkedTo.linkType == "旋转绑定"))
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else
            {
                // For "旋转绑定", only the Z coordinate is taken from the linked object, and only when
                // grabbed or when this is the sole link.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("Grab") || labObj.linkedTos.Count == 1)
                {
                    if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                    {
                        var gme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
                    }
                }
            }
        }
    }
}
