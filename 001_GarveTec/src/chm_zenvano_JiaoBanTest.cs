/*
 * Plays a timed stirring step. When this object, on the ONlyRead layer, enters a Model_boliban
 * root holding solid, it moves far off to x=100 and shows that object's Model_boliban child. After
 * four seconds Update hides the child and puts this object back beside the container.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_JiaoBanTest : MonoBehaviour {

    GameObject gmeBoLiBangJiaoBan;

    LabObjectChem labShaoBei;

    bool startJiaoBan = false;

    float timer = 0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (startJiaoBan)
        {
            timer += Time.deltaTime;
            if (timer > 4f)
            {
                if (gmeBoLiBangJiaoBan != null)
                {
                    gmeBoLiBangJiaoBan.SetActive(false);
                    // Only x follows the container, 0.05 to its right; y and z are set to 0.
                    transform.position = new Vector3(labShaoBei.gmeObj.transform.position.x + 0.05f, 0f, 0f);
                    timer = 0f;
                    startJiaoBan = false;
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        GameObject other_root = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
        if (other_root.name.StartsWith("Model_boliban"))
        {
            if (gameObject.layer == LayerMask.NameToLayer("ONlyRead"))
            {
                // Each qualifying entry overwrites labShaoBei, so Update uses the most recent one.
                labShaoBei = Lab3D.FindLabObjectByGameObject(other_root) as LabObjectChem;
                if (labShaoBei == null)
                {
                    return;
                }

                if (labShaoBei.chemContainer.all_guti_tiji > 0)
                {
                    gmeBoLiBangJiaoBan = Lab3D.GetChildGameObjectByName(labShaoBei.gmeObj, "Model_boliban");
                    gmeBoLiBangJiaoBan.SetActive(true);

                    if (ShowLine.UseObj == gameObject)
                    {
                        ShowLine.UseObj = null;
                    }

                    transform.position = new Vector3(100f, 0f, 0f);

                    startJiaoBan = true;
                    // Flags the container's labRongQi for stirring and for a solid redraw; nothing
                    // here clears them.
                    labShaoBei.labRongQi.isJiaoBan = true;
                    labShaoBei.labRongQi.isReDrawSolid = true;
                }
            }
        }
    }
}
