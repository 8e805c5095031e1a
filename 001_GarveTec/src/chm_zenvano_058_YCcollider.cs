/*
 * Records which lab object currently touches the parent YaoChi object, and warns while a YCSLide
 * piece sits in it in the wrong state. Start caches the parent's chm_zenvano_058_YaoChi and
 * LabObjectChem. The trigger callbacks then keep the root of the touching object in
 * yaochi.CollideByYaoChi, which holds one object at a time.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_058_YCcollider : MonoBehaviour {

    private chm_zenvano_058_YaoChi yaochi;
    private LabObjectChem labYaoChi;

    // Use this for initialization
    void Start () {
        yaochi = transform.parent.GetComponent<chm_zenvano_058_YaoChi>();
        labYaoChi = Lab3D.FindLabObjectByGameObject(transform.parent.gameObject) as LabObjectChem;
    }

    // Update is called once per frame
    void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        // The first accepted object wins: while one is recorded, later entries are ignored until
        // that same root leaves.
        if (yaochi.CollideByYaoChi != null)
        {
            return;
        }
        if (other.gameObject.name == "YC_koulu")
        {
            return;
        }

        LabObjectChem _obj = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(other.gameObject, 1)) as LabObjectChem;
        // Skips colliders with no lab object behind them, and skips the parent itself.
        if (_obj == null || _obj.gmeObj == transform.parent.gameObject)
        {
            return;
        }

        // A YCSLide root counts only while its first child is active.
        if (_obj.gmeObj.name.StartsWith("YCSLide"))
        {
            if (!_obj.gmeObj.transform.GetChild(0).gameObject.activeSelf)
            {
                return;
            }
        }

        yaochi.CollideByYaoChi = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
    }

    void OnTriggerExit(Collider other)
    {
        // Only the recorded root clears the slot, so other objects exiting leave it untouched.
        if (yaochi.CollideByYaoChi == Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
        {
            yaochi.CollideByYaoChi = null;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (yaochi.CollideByYaoChi != null && yaochi.CollideByYaoChi == Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
        {
            yaochi.CollideByYaoChi = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
        }

        // Tests the collider's own name, not its root's. The warning needs four things: the slide
        // has fewer than two linkedBys, the parent holds solid volume, the parent is on the
        // ONlyRead layer, and Lab3D.mouseState is 0. It can repeat on every physics step while
        // these hold.
        if (other.name.StartsWith("YCSLide"))
        {
            GameObject _root = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);

            LabObject _obj = Lab3D.FindLabObjectByGameObject(_root);
            if (_obj == null) return;
            if (_obj.linkedBys.Count >= 2) return;

            if (labYaoChi == null) return;

            if (!(labYaoChi.chemContainer.all_guti_tiji > 0f))
            {
                return;
            }
            else if (labYaoChi.gmeObj.layer != LayerMask.NameToLayer("ONlyRead"))
            {
                return;
            }
            else if (Lab3D.mouseState != 0)
            {
                return;
            }

            WaringMessage._instance.ShowMessageTiShi("此装置不是正确的状态，无法进行该实验。");
        }
    }
    
}
