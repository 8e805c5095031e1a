/*
 * Registers this scene object with the Lab3D framework and keeps its transform, rigidbody and link
 * data in step every frame. Awake builds a LabObject record with position limits set from the
 * desktop bounds, a one-entry menu and property text-box bindings, then adds it to Lab3D.labObjs.
 * Start applies the stored transform, clamps it and runs one Update pass. Update switches the
 * rigidbody setup according to the layer and Lab3D.mouseState, applies links, clamps position and
 * velocity, and then publishes the corrected position to link properties.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class _GanGuoQian_S : MonoBehaviour {
    private LabObject labObj;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake() {
        // The post-increment gives each instance its own suffix, and showName subtracts 1 to reuse
        // that same number. For example, a counter of 4 gives name and showName both ending in 4
        // and leaves the counter at 5.
        gameObject.name = "_GanGuoQian_S" + (Lab3D.ObjNameNO++);
        labObj = new LabObject();
        labObj.prefabName = "_GanGuoQian_S";
        labObj.settingDialogName = "";
        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "_GanGuoQian_S" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isCastShadows = true;
        labObj.isMenuEnable = true;

        // The position limits are inset 0.08 from the desktop bounds on x and 0.04 on z. The y
        // limits are the desktop's own.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        labObj.limitMinVelocity = new Vector3(0.0f, 0.0f, 0.0f);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = 1;
        labObj.labMenu.menuPosition = new Vector3(30.0f, 30.0f, 0.0f);
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "关闭文件";
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 2;

        Lab3D.AddTCBoxA(labObj, "1,0:transform.position|x:X=;1,1:transform.position|y:Y=;1,2:transform.position|z:Z=;2,2:transform.localEulerAngles|x:X=;2,0:transform.localEulerAngles|y:Y=;2,1:transform.localEulerAngles|z:Z=");

        Lab3D.labObjs.Add(labObj);
    }
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start() {
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity before Rotate, so eulerAngles0 is applied as an absolute
        // orientation and not on top of the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody == true) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calls Update directly, so a full sync and clamp also happens inside Start, in addition
        // to the first regular Update.
        Update();
    }
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update() {
        // When this holds, physics is held still: gravity is off, the body sleeps and velocity is
        // zeroed.
        if (gameObject.layer == LayerMask.NameToLayer("LabObject") && Lab3D.mouseState == 1) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
        else {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Horizontal velocity is cleared but vertical velocity is kept, so the object can
                // still fall when gravity is on.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
            }
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Refreshing again after FixPosition ensures link properties carry the clamped position
        // and not the position before the clamp.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys() {

	}
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys() {
		// Publishes the current world position to each LinkToProperty that other objects may read.
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink() {
        // Uses the same mouse and layer condition as Update, so links are not applied while
        // physics is held.
        if (gameObject.layer == LayerMask.NameToLayer("LabObject") && Lab3D.mouseState == 1) { return; }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            GameObject labObject;
            if (linkedTo.linkType == "位置") {
                // Only z is copied from the linked object; x and y stay where they are.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("LabObject") || labObj.linkedTos.Count == 1) {
                    labObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, labObject.transform.position.z);
			    }
            }
            else {
			    if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
			        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
			    }
                // Marks the body kinematic so physics does not fight the forced position. With
                // several links, the last one processed sets the final position.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
		}
	}
}
