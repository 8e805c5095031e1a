/*
 * Registers its GameObject with Lab3D as a "Normal" lab object. Awake stores the starting
 * transform, limits and one link property in labObj and adds it to Lab3D.labObjs. Start reapplies
 * that transform and the physics flags. Update and LateUpdate cancel horizontal velocity, keep the
 * link property on the object and, while it is linked, snap the object to what it links to.
 */
using UnityEngine;

/// <summary>
/// Normal物体
/// </summary>
public class _NormalObj : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObject labObj;
    
    void Awake (){
        gmeObjMain = gameObject; 
        
        labObj = new LabObject();
        
        // The name is read before the rename below, so labObj.name keeps the scene name.
        labObj.name = gmeObjMain.name ;
               
        labObj.position0 = this.transform.position;
        
        labObj.scale0 = this.transform.localScale;
        
        labObj.eulerAngles0 = this.transform.eulerAngles;
        
        // The counter is post-incremented: if Lab3D.ObjNameNO is 5, this object becomes "Normal5"
        // and the counter moves to 6.
        gmeObjMain.name = "Normal" + Lab3D.ObjNameNO++;
                
        labObj.gmeObj = gmeObjMain ; 
        
        labObj.isCastShadows = true;
        
        labObj.isRigidbody = true;
        
        labObj.isUseGravity = true;
        
        labObj.isKinematic = false;
        
        labObj.parentName = string.Empty;
        
        labObj.limitMinPosition = new Vector3(-0.74f, 0.01f, -0.39f);
        
        labObj.limitMaxPosition = new Vector3(0.74f, 3.0f, 0.39f);
        
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0); 
        
        labObj.limitPXType = 2;
        
        labObj.limitPYType = 2;
        
        labObj.limitPZType = 2;
        
        labObj.limitEXType = 1;
        
        labObj.limitEYType = 1;
        
        labObj.limitEZType = 1;
        
        labObj.type = "Normal";
        
        labObj.prefabName = "~TELVOVIO/NormalPre";
        
        Lab3D.LinkToProperty lp = new Lab3D.LinkToProperty();
        
        lp.position = new Vector3(0, 0, 0);
        
        lp.linkType =  "EB0FEEFC-3968-42E9-BB35-885667589161";

        lp.linkNameSW = "Normal";

        lp.ry = 0.026f;

        lp.yRevType = 1;
        
        lp.ryRevType = 1;
        
        lp.rangeMin.y = 0.01f;
        
        labObj.linkToPropertys.Add (lp);

        Lab3D.labObjs.Add (labObj);
    }

	void Start () {
        if( labObj.isRigidbody )
        {
            labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity ;            

            labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic ;
        }
        else
        {
           Lab3D.FixPosition(labObj);
        }

		labObj.gmeObj.transform.position = labObj.position0;

		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Resetting to identity first makes Rotate, which works in local space, give exactly the
		// recorded Euler angles instead of adding them to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;

		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
        
        Lab3D.FixVelocity(labObj);

        // Index 0 is the link property added in Awake, the only one this class adds.
        labObj.linkToPropertys [0].position = labObj.gmeObj.transform.position;
        
	}

	void Update () {
        
        if( gmeObjMain.layer == LayerMask.NameToLayer("UI") ) return;

        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {             
            // Only vertical velocity is kept, so gravity still acts while horizontal drift is
            // cancelled each frame.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0) ;
        }
        else
        {
            Lab3D.FixPosition(labObj);
        }

        labObj.linkToPropertys[0].position = labObj.gmeObj.transform.position;

        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            if (labObj.linkedTos.Count > 0)
            {
                Lab3D.UpdateLinkTos(labObj);

                // Snapping runs only while Lab3D.mouseState is 1; with several linked entries, the
                // last one in the loop sets the final position.
                if (Lab3D.mouseState != 1)
                    return;

                foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().Sleep();

                    labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                }
            }
        }
	}

	void LateUpdate (){
        if (labObj.linkedTos.Count > 0)
        {
            Lab3D.FixPosition(labObj);
            
            Lab3D.FixVelocity(labObj);

            // The snap is repeated in LateUpdate, after every Update has run, so link-property
            // positions that other objects set this frame are already current.
            foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();

                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
            }
        }
        labObj.linkToPropertys[0].position = labObj.gmeObj.transform.position;
	}
}
