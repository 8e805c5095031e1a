/*
 * On Start, this component scans Lab3D.labObjs for the entry whose gmeObj is this GameObject and
 * caches its Rigidbody. Each frame, if the container is tilted, it casts a ray down from
 * qingDaoPoint. When the object hit has a root named "chm_zenvano_041_Guolv…", a visible suiYe is
 * swapped for that object's "fun_wu_gu_1029" child. Otherwise, if isHaveY is set, a completion
 * warning is shown. The Rigidbody mass then follows isHaveY.
 */
using UnityEngine;

public class chm_zenvano_SuiYe : MonoBehaviour {
    LabObjectChem labLvZhi;
    // Use this for initialization
    public GameObject suiYe;
    public bool isHaveY = false;//是否有渣
   
    Rigidbody rigidbody;
    void Start () {
        // If no entry matches, labLvZhi stays null. If several match, the last one wins.
        foreach (var labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == this.gameObject)
            {
                labLvZhi = labObj as LabObjectChem;
            }
        }
        rigidbody = this.gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update () {
        // With no suiYe assigned, everything below is skipped, including the mass update.
        if (suiYe == null)
            return;
        if (labLvZhi.labRongQi.isQingDao)
        {
            RaycastHit hit;
            Ray ray = new Ray(labLvZhi.gmeObj.transform.TransformPoint(labLvZhi.labRongQi.qingDaoPoint), Vector3.down);
            if (Physics.Raycast(ray, out hit, 0.5f, 1 << LayerMask.NameToLayer("Lab3DObj")))
            {
                GameObject hitRoot = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);
                if (hitRoot.name.StartsWith("chm_zenvano_041_Guolv"))
                {
                    if (suiYe.activeSelf)
                    {
                        GameObject wuSuiYe = Lab3D.GetChildGameObjectByName(hitRoot, "fun_wu_gu_1029");
                        wuSuiYe.SetActive(true);
                        suiYe.SetActive(false);
                        isHaveY = false;
                    }
                    else if (!WaringMessage._instance.waringPanel.activeSelf && isHaveY)
                    {
                        WaringMessage._instance.ShowWarningMesssage("过滤操作完成", 0, 4f);
                    }
                }
            }
        }
        // Mass is 0.006 while isHaveY is true and 0.001 otherwise.
        if (isHaveY)
        {
            rigidbody.mass = 0.006f;
        }
        else
        {
            rigidbody.mass = 0.001f;
        }
	}
}
