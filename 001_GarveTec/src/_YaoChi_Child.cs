/*
 * Child trigger that records, in the parent chm_YaoChi_S, which chemistry object is overlapping
 * it, one at a time.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _YaoChi_Child : MonoBehaviour
{
    private chm_YaoChi_S yaochi;

    void Start()
    {
        // The parent must hold chm_YaoChi_S, because both trigger handlers use it.
        yaochi = transform.parent.GetComponent<chm_YaoChi_S>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // A new object is recorded only when the slot is empty, so a second overlapping object is
        // ignored until the first one leaves.
        if (yaochi.CollideByYaoChi == null && other.gameObject.name != Lab3D.curXiuGai.CSXG(@"覆盖床单"))
        {
            // The as-cast gives null for roots that are not LabObjectChem, and the parent itself
            // is excluded.
            LabObjectChem labO = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(other.gameObject, 1)) as LabObjectChem;
            if (labO != null && labO.gmeObj != transform.parent.gameObject)
            {
                yaochi.CollideByYaoChi = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only the recorded object leaving clears the slot.
        if (yaochi.CollideByYaoChi != null && yaochi.CollideByYaoChi == Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
        {
            yaochi.CollideByYaoChi = null;
        }
    }



}
