/*
 * Turns this object into a physics-driven "Body" block in the Lab3D scene, keeps its link points
 * matched to its transform, and moves it to follow whatever it is linked to. Awake builds a
 * LabObject record with desktop limits, one link-by point and one link-to point, and adds it to
 * Lab3D.labObjs. Start applies the stored pose and physics flags. Each Update sets physics by hand
 * state, refreshes link points, lets Lab3D resolve links, applies them, clamps the block, then
 * refreshes link points again.
 */
using UnityEngine;

public class _MuKuai_S : MonoBehaviour {
  private GameObject gmeObjMain, linkByCenter;
  private LabObject labObj;

  private void Awake() {
    gmeObjMain = gameObject;
    // Post-increment gives each instance the counter's current value, so with the counter at 5
    // this becomes "MuKuai_5" and the counter moves to 6.
    gmeObjMain.name = "MuKuai_" + Lab3D.ObjNameNO++;
    linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, @"LinkByCenter");

    labObj = new LabObject();
    labObj.gmeObj = gmeObjMain;
    labObj.name = gmeObjMain.name;
    labObj.parentName = string.Empty;
    labObj.prefabName = @"MuKuai";
    labObj.type = "Body";
    labObj.position0 = transform.position;
    labObj.eulerAngles0 = transform.eulerAngles;
    labObj.scale0 = transform.localScale;
    labObj.isCastShadows = true;
    labObj.isRigidbody = true;
    labObj.isUseGravity = true;
    labObj.isKinematic = false;
    labObj.mass = gmeObjMain.GetComponent<Rigidbody>().mass;
    labObj.limitPXType = 2;
    labObj.limitPYType = 2;
    labObj.limitPZType = 2;
    // The limits are pulled 0.05 in from the desktop edges on x and z only. If desktopMin.x is -1,
    // the block's minimum x is -0.95.
    labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05F, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05F);
    labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05F, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05F);
    labObj.limitEXType = 1;
    labObj.limitEYType = 1;
    labObj.limitEZType = 1;
    labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

    Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
    linkByProperty.linkType = "Body";
    linkByProperty.linkNameSW = @"LinkByCenter";
    // This link point takes at most one link, with an offset window of ±0.05 on x and z, and -0.02
    // to 0.03 on y.
    linkByProperty.maxLinkCount = 1;
    linkByProperty.rangeMin.x = -0.05F;
    linkByProperty.rangeMax.x = 0.05F;
    linkByProperty.rangeMin.y = -0.02F;
    linkByProperty.rangeMax.y = 0.03F;
    linkByProperty.rangeMin.z = -0.05F;
    linkByProperty.rangeMax.z = 0.05F;
    labObj.linkByPropertys.Add(linkByProperty);

    Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
    linkToProperty.linkType = "linkByCenter";
    linkToProperty.linkNameSW = "Body";
    linkToProperty.position = new Vector3(0, 0, 0);
    linkToProperty.xRevType = 2;
    linkToProperty.rangeMin.x = -0.02F;
    linkToProperty.rangeMax.x = 0.02F;
    linkToProperty.yRevType = 1;
    linkToProperty.rangeMin.y = 0;
    linkToProperty.zRevType = 1;
    linkToProperty.rangeMin.z = 0;
    labObj.linkToPropertys.Add(linkToProperty);

    Lab3D.AddTCBoxA(labObj, "Body");
    Lab3D.labObjs.Add(labObj);
    // Copies the current child and body positions into the link records before the first frame
    // runs.
    UpdateLinkByPropertys();
    UpdateLinkToPropertys();
  }

  private void Start() {
    labObj.gmeObj.transform.position = labObj.position0;
    // Resetting to identity before Rotate makes the final rotation equal eulerAngles0, whatever
    // rotation the block had before.
    labObj.gmeObj.transform.rotation = Quaternion.identity;
    labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
    labObj.gmeObj.transform.localScale = labObj.scale0;
    if (labObj.isRigidbody) {
      labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
      labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
    }
    Lab3D.FixPosition(labObj);
    Lab3D.FixVelocity(labObj);
    UpdateLinkByPropertys();
    UpdateLinkToPropertys();
  }

  private void Update() {
    // On the FingerColliders layer with mouseState 1, gravity is off, the body sleeps and its
    // velocity is zeroed, so physics does not move the block.
    if (gmeObjMain.layer == LayerMask.NameToLayer("FingerColliders") && Lab3D.mouseState == 1) {
      if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
        labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
        labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
      }
    } else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
      labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
      labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
      // Otherwise horizontal velocity is cleared every frame and only vertical velocity is kept,
      // so the block can fall but not slide.
      labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
    }

    // The anchor stays 0.08 above the block's origin. It must move before UpdateLinkByPropertys
    // copies its position.
    linkByCenter.transform.position = gmeObjMain.transform.position + new Vector3(0, 0.08F, 0);
    UpdateLinkByPropertys();
    UpdateLinkToPropertys();
    Lab3D.UpdateLinkTos(labObj);
    UpdateTransFormForLink();
    // FixPosition may move the block, so the link positions are refreshed again after clamping.
    Lab3D.FixPosition(labObj);
    Lab3D.FixVelocity(labObj);
    UpdateLinkByPropertys();
    UpdateLinkToPropertys();
  }

  public void UpdateLinkByPropertys() {
    // Assumes the single link-by entry that Awake added at index 0.
    labObj.linkByPropertys[0].position = linkByCenter.transform.position;
  }

  public void UpdateLinkToPropertys() {
    foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
      linkToProperty.position = labObj.gmeObj.transform.position;
    }
  }

  public void UpdateTransFormForLink() {
    if (gmeObjMain.layer == LayerMask.NameToLayer("FingerColliders") && Lab3D.mouseState == 1) {
      return;
    }

    foreach (Lab3D.LinkedTo l in labObj.linkedTos) {
      // A link that is not "LinkByProperty" makes the body kinematic and places it at the
      // partner's point plus the stored offset.
      if (l.linkType != "LinkByProperty") {
        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
        labObj.gmeObj.transform.position = l.linkByProperty.position + l.relativePosition;
        continue;
      }
      // A LinkByProperty link is applied only while the block is on the finger layer or has
      // exactly one link. The block then takes the linked object's z and keeps its own x and y.
      if (labObj.gmeObj.layer != LayerMask.NameToLayer("FingerColliders") && labObj.linkedTos.Count != 1) {
        continue;
      }
      if (Lab3D.FindLabObjectByGuid(l.guid) == null) {
        continue;
      }
      GameObject gmeObjS = Lab3D.FindLabObjectByGuid(l.guid).gmeObj;
      Vector3 v = labObj.gmeObj.transform.position;
      labObj.gmeObj.transform.position = new Vector3(v.x, v.y, gmeObjS.transform.position.z);
    }
  }
}
