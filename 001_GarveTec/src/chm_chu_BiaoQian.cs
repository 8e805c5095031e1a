/*
 * Keeps a label object attached to its linked objects and, while another collider touches it,
 * checks the sodium share of the ion mass in one of two bottles, A or B. Awake registers the label
 * as a chemical box in the shared Lab3D.labObjs list and finds the sphere and body children of A
 * and B. Start then looks up the chemistry records of A and B in that same list and loads the
 * textures this label may show. Update re-applies the link positions every frame. OnTriggerStay
 * reads the Na1+ and Cl1- masses, and when the ratio reaches this label's target it shows the
 * bottle's sphere with a matching texture and hides the label's own sprite.
 */
using UnityEngine;

public class chm_chu_BiaoQian : MonoBehaviour
{
    /// <summary>
    /// Set only at the end of Awake, because Awake fills a local variable of the same name.
    /// UpdateTransFormForLink reads this field, so it must not run before Awake.
    /// </summary>
    LabObject labObj;
    public GameObject A;//放入口有水体的瓶子
    public GameObject B;//10s生成一次水滴的瓶子
    LabObjectChem LabA;//放入口有水体的瓶子
    LabObjectChem LabB;//10s生成一次水滴的瓶子
    GameObject QuMianA;//A瓶的球体图片
    GameObject QuMianB;//B瓶的球体图片
    /// <summary>
    /// Loaded in Start according to the object name. Label A loads both textures and label B loads
    /// only NaCl_6, which matches the only branch label B can take in OnTriggerStay.
    /// </summary>
    Texture NaCl_3;
    Texture NaCl_6;

    GameObject AShapeBody;//用来显示液体的shape
    GameObject BShapeBody;//用来显示液体的shape

    void Awake()
    {
        LabObject labObj = new LabObject();
        labObj.gmeObj = gameObject;

        labObj.type = LabObject.Type.Chemical.ToString();
        labObj.name = gameObject.name;

        labObj.color = Color.white;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        Lab3D.AddTCBoxA(labObj, "BiaoQian");

        labObj.shape = LabObject.Shape.Box;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(90, 0, 0);
        // Keeps the label 0.005 inside the desktop edges in x and z, and at least 0.006 above the
        // desktop's lowest y.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z + 0.005f);

        labObj.isCastShadows = true;

        labObj.showName = "装置名称" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = string.Empty;

        // A and B must already be set when Awake runs, and each needs a child whose name starts
        // with "qiu" for OnTriggerStay to use.
        QuMianA = Lab3D.GetChildGameObjectStartsWith(A, "qiu");
        QuMianB = Lab3D.GetChildGameObjectStartsWith(B, "qiu");

        AShapeBody = Lab3D.GetChildGameObjectByName(A, "shp_Body");
        BShapeBody = Lab3D.GetChildGameObjectByName(B, "shp_Body");

        Lab3D.labObjs.Add(labObj);

        this.labObj = labObj;



    }
    void Start()
    {
      
        // Records are matched by GameObject. LabA or LabB stays null if that bottle was not
        // registered by the time Start runs, or if its record is not a LabObjectChem.
        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == A)
            {
                LabA = a as LabObjectChem;
            }
            if (a.gmeObj == B)
            {
                LabB = a as LabObjectChem;
            }
        }
        UpdateTransFormForLink();
        if (name == "chm_chu_BiaoQian_A")
        {
            NaCl_6 = Resources.Load("Textures/NaCl_6zheng") as Texture;
            NaCl_3 = Resources.Load("Textures/NaCl_3zheng") as Texture;
        }
        else if(name== "chm_chu_BiaoQian_B")
        {
            NaCl_6 = Resources.Load("Textures/NaCl_6zheng") as Texture;
        }
    }

    void Update()
    {
        UpdateTransFormForLink();
       

    }

    void OnTriggerStay(Collider other)
    {
        float zhiliangBNa=0f;
        float zhiliangBCl=0f;

        float zhiliangANa=0f;
        float zhiliangACl=0f;
        float percentA;
        float percentB;
        // Only a collider whose parent has the same name as A or B is read. A collider on a
        // top-level object leaves all four masses at zero.
        if (other.transform.parent != null)
        {
            if (other.transform.parent.name==A.name)
            {
                // If the list holds a symbol more than once, the mass of the last entry wins.
                for (int i = 0; i < LabA.chemContainer.yp.Count; i++)//物质种类
                {
                    if(LabA.chemContainer.yp[i].symbol== "Na1+")
                    {
                        zhiliangANa = LabA.chemContainer.yp_zhiliang[i];
                    }
                    if (LabA.chemContainer.yp[i].symbol== "Cl1-")
                    {
                        zhiliangACl = LabA.chemContainer.yp_zhiliang[i];
                    }
                }
            }
            if (other.transform.parent.name==B.name)
            {
                for (int i = 0; i < LabB.chemContainer.yp.Count; i++)
                {
                    if (LabB.chemContainer.yp[i].symbol== "Na1+")
                    {
                        zhiliangBNa = LabB.chemContainer.yp_zhiliang[i];
                    }
                    if (LabB.chemContainer.yp[i].symbol== "Cl1-")
                    {
                        zhiliangBCl = LabB.chemContainer.yp_zhiliang[i];
                    }
                }
            }
        }

        // This is the Na share of the combined Na and Cl mass; for example, Na 3 and Cl 97 gives
        // 0.03. A bottle that was not touched keeps 0 and 0, so 0/0 gives NaN. Every comparison
        // below is then false, and nothing changes for that bottle.
        percentA = zhiliangANa / (zhiliangANa + zhiliangACl);
        percentB = zhiliangBNa / (zhiliangBNa + zhiliangBCl);

        // Tight window from 0.029 to 0.031, and only label A reacts to it. The else branch is
        // never reached for such values anyway, since its window is 0.05 to 0.07.
        if (Mathf.Abs(percentA - 0.03f) <= 0.001f)
        {
            if (gameObject.name == "chm_chu_BiaoQian_A")
            {
                QuMianA.SetActive(true);
                QuMianA.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", NaCl_3);
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else if (Mathf.Abs(percentA - 0.06f) <= 0.01f)
        {
            // Wider window from 0.05 to 0.07; for example, Na 6 and Cl 94 gives 0.06. Only label B
            // reacts here, using the NaCl_6 texture it loaded in Start.
            if (gameObject.name == "chm_chu_BiaoQian_B")
            {
                QuMianA.SetActive(true);
                QuMianA.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", NaCl_6);
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        // Same two checks for bottle B, writing to B's sphere instead of A's.
        if (Mathf.Abs(percentB - 0.03f) <= 0.001f)
        {
            if (gameObject.name == "chm_chu_BiaoQian_A")
            {
                QuMianB.SetActive(true);
                QuMianB.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", NaCl_3);
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else if (Mathf.Abs(percentB - 0.06f) <= 0.01f)
        {
            if (gameObject.name == "chm_chu_BiaoQian_B")
            {
                QuMianB.SetActive(true);
                QuMianB.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", NaCl_6);
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }

    }


    /// <summary>
    /// Positions the label from its link records. It is called once in Start and then every frame
    /// from Update.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        //联通了其他物体
        foreach (Lab3D.LinkedTo a in labObj.linkedTos)
        {
            //查阅需要联动的物体是否依然存在
            if (Lab3D.FindLabObjectByGuid(a.guid) == null) continue;
            // This return also skips the single-link handling below. So while mouseState is 1 and
            // a live link exists, the label is not repositioned at all.
            if (Lab3D.mouseState == 1)//不在移动中，要移动物体,移动时不能考虑连带关系，而应该被克服。
            {
                return;
            }

            // While the label is on the HandUI layer, its links do not move it.
            if (gameObject.layer == LayerMask.NameToLayer("HandUI"))
            {
                return;
            }

            if (labObj.gmeObj.layer == LayerMask.NameToLayer("HandUI"))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;//联动时，去掉刚体
                labObj.limitMinEulerAngles = new Vector3(0, 0, 0);//取消纠正角度
                continue;
            }


            // Each live link overwrites the position, so with several links the last live one in
            // the list decides.
            labObj.gmeObj.transform.position = a.linkByProperty.position + a.relativePosition;

        }

        // With exactly one live link, that link's type adds a further position rule after the
        // loop.
        if (labObj.linkedTos.Count == 1 && Lab3D.FindLabObjectByGuid(labObj.linkedTos[0].guid) != null)//只可能是一条连接关系
        {
            GameObject sonObj = Lab3D.FindLabObjectByGuid(labObj.linkedTos[0].guid).gmeObj;

            if (labObj.linkedTos[0].linkType == "直线吊球")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("HandUI"))
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.limitMinEulerAngles = new Vector3(0, 0, 0);//取消纠正角度
                    return;
                }
                // Keeps the current x and y and copies only z from the linked object.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, sonObj.transform.position.z);
            }
            if (labObj.linkedTos[0].linkType == "xyz")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("HandUI"))
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.limitMinEulerAngles = new Vector3(0, 0, 0);//取消纠正角度
                    return;
                }
                // Sets the same target as the loop: the linked position plus the stored offset.
                labObj.gmeObj.transform.position = labObj.linkedTos[0].linkByProperty.position + labObj.linkedTos[0].relativePosition;
            }

        }
    }
}
