/*
 * Each frame, this component checks whether its lab container is tilted (isQingDao) and holds at
 * least 2 units of liquid. If so, it casts a short ray down from qingDaoPoint to find another lab
 * object below. When that object's name starts with "chm_zenvano_022_HuoYanJiao" and it has a
 * "huo_yan" child, canZha is moved under that child, and the "huo_yan_child" material fades to
 * light grey. Start must run first so that labObj is set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// 高中 三化学品  实验 09 实验过程引爆
/// </summary>
public class chm_zenvano_099_YanBo : MonoBehaviour {
    // Use this for initialization
    public GameObject canZha;
    LabObjectChem labObj;
    void Start () {
        labObj = Lab3D.FindLabObjectByGameObject(gameObject) as LabObjectChem;
	}
	
	// Update is called once per frame
	void Update () {
        // A volume of 1.9 fails this check and 2 passes it, so nothing is tested until both
        // conditions hold.
        if (labObj.labRongQi.isQingDao && labObj.chemContainer.liquidV >= 2)
        {
            if (canZha != null && canZha.activeSelf)
            {
                RaycastHit hit;
                Ray ray = new Ray(labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint), Vector3.down);
                // The ray reaches only 0.5 units and hits only colliders on the "Lab3DObj" layer.
                if (Physics.Raycast(ray, out hit, 0.5f, 1 << LayerMask.NameToLayer("Lab3DObj")))
                {
                    GameObject hitRoot = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                    // A hit on its own object ends this frame's check, so the container cannot
                    // trigger itself.
                    if (hitRoot.name == labObj.name)
                        return;
                    LabObjectChem labChem = Lab3D.FindLabObjectByGameObject(hitRoot) as LabObjectChem;
                    if (labChem != null && labChem.gmeObj.name.StartsWith("chm_zenvano_022_HuoYanJiao"))
                    {
                        GameObject huoYan = Lab3D.GetChildGameObjectByName(hitRoot, "huo_yan");
                        if (huoYan != null)
                        {
                            canZha.transform.SetParent(huoYan.transform);
                            canZha.transform.localPosition = new Vector3(0f, 0.007f,0f);
                            canZha.transform.localScale = new Vector3(0.05f, 0.04f, 0.05f);
                            canZha.transform.localEulerAngles = new Vector3(0, 0, 0);
                            // Clearing canZha makes the check above fail on every later frame, so
                            // the move runs once.
                            canZha = null;
                            //改变颜色
                            GameObject yan = Lab3D.GetChildGameObjectByName(huoYan, "huo_yan_child");
                            // DOColor tweens the colour over 2 seconds on this renderer's own
                            // material instance.
                            yan.transform.GetComponent<MeshRenderer>().material.DOColor(new Color(0.8588235f, 0.8588235f, 0.8588235f, 1), 2);
                        }
                    }
                }
            }
        }
    }
}
