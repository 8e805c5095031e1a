/*
 * Runs a test paper in the lab scene: it registers a LabObjectChem record with Lab3D holding its
 * start transform and movement limits, then each frame keeps its rigidbody, links and limits in
 * step. While it stays inside certain triggers it shifts the texture scale of its top surfaces.
 * Awake builds the record, Start applies it, and Update runs link sync, linked movement and limit
 * clamping in a fixed order.
 */
using UnityEngine;
using DG.Tweening;

public class KITestPaper : MonoBehaviour {

    private LabObjectChem labObj;
    public GameObject gmeSurfaceTop;
    public GameObject gmeSurfaceTop2;
    public GameObject gmeSurfaceBottom;
    public GameObject gmeTestPaper;
    /// <summary>
    /// Gates the trigger colour changes; it starts false, so no texture scale changes until it is
    /// set.
    /// </summary>
    [HideInInspector]
    public bool canChangeColor = false;
    private Material dotMaterialTop;
    private Material dotMaterialTop2;
    private Material dotMaterialBottom;

    private float oldMouseX, oldMouseY;
    /// <summary>
    /// Shared by both trigger branches and only ever lowered, so contact with either trigger
    /// advances the same value.
    /// </summary>
    private float tillingY = 0;
    private float tillingY2 = 0;
    void Awake () {
        // .material gives each renderer its own instance, so texture scale changes affect only
        // this paper.
        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        dotMaterialTop2 = gmeSurfaceTop2.GetComponent<MeshRenderer>().material;
        dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;
        // Post-increment: with ObjNameNO at 5 the name ends in 5 and the counter becomes 6, hence
        // the minus 1 in showName.
        this.gameObject.name = "objKITestPaper" + Lab3D.ObjNameNO++;

        // labObj
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = "试纸 " + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        // rigid body
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // limit
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Inset by 0.005 on x and z from the desktop bounds; minimum y is raised later in Update.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 90, 90);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        Lab3D.AddTCBoxA(labObj, "KITestPaper");
        Lab3D.labObjs.Add(labObj);
	}
	
	void Start () {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes Rotate apply the stored angles absolutely instead of
        // adding to the prefab's rotation.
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
        Update();
    }

    void Update() {
        // Runs once: on the first frame in the objsInLab layer, limitEZType becomes 1 and minimum
        // y rises by 0.005.
        if (labObj.limitEZType == 0) {
            if (this.gameObject.layer == LayerMask.NameToLayer("objsInLab")) {
                labObj.limitEZType = 1;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.005f);
            }
        }
        // With mouseState 1 in the lab layer the rigidbody is held still; otherwise the stored
        // flags return and only vertical velocity is kept, so it can still fall.
        if (this.gameObject.layer == LayerMask.NameToLayer("objsInLab") && Lab3D.mouseState == 1) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }
        // Links are synced and applied before FixPosition and FixVelocity clamp, then synced again
        // so linkToPropertys hold the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // 通过属性给变量赋值
    public void UpdateLinkByPropertys() {

    }

    // 将当前物体的属性通过属性赋值给变量
    public void UpdateLinkToPropertys() {
        foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys) {
            lp.position = labObj.gmeObj.transform.position;
        }
    }

    // 更新被link到的物体的TransForm
    public void UpdateTransFormForLink() {

        if (this.gameObject.layer == LayerMask.NameToLayer("objsInLab")) {
            if (Lab3D.mouseState == 1) {
                return;
            }
        }

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos) {
            // Pins the object at the link position plus offset; with several such links the last
            // one wins.
            if (lt.linkType != "Link3") {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
            } else {
                // Link3 copies only z; it is skipped outside the lab layer unless this is the only
                // link, or when the guid finds nothing.
                if ((labObj.gmeObj.layer != LayerMask.NameToLayer("objsInLab") && labObj.linkedTos.Count != 1) || Lab3D.FindLabObjectByGuid(lt.guid) == null) {
                    continue;
                }
                var linkByObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkByObj.transform.position.z);
            }
        }
    }

    private void OnTriggerStay(Collider other) {
        if (other.name == "TestTubeKI") {
            if (canChangeColor == true) {
                // At deltaTime/10, 0 to -3 takes about 30 seconds of contact; the next stage at
                // full deltaTime takes about 12 more to reach -15.
                if (tillingY > -3) {
                    tillingY -= Time.deltaTime / 10;
                    dotMaterialTop.SetTextureScale("_BaseColorMap", new Vector2(0, tillingY));
                } else if (tillingY > -15) {
                    tillingY -= Time.deltaTime;
                    dotMaterialTop.SetTextureScale("_BaseColorMap", new Vector2(0, tillingY));
                } else {
                    // tillingY2 is seeded only while the first surface is active, so the handoff
                    // happens once.
                    if (gmeSurfaceTop.activeSelf) {
                        tillingY2 = tillingY;
                    }
                    gmeSurfaceTop.SetActive(false);
                    gmeSurfaceTop2.SetActive(true);
                    // Reverses the curve: about 12 seconds back to -3, then about 30 to 0, where
                    // it stops.
                    if (tillingY2 < -3) {
                        tillingY2 += Time.deltaTime;
                        dotMaterialTop2.SetTextureScale("_BaseColorMap", new Vector2(0, tillingY2));
                    } else if (tillingY2 < 0) {
                        tillingY2 += Time.deltaTime / 10;
                        dotMaterialTop2.SetTextureScale("_BaseColorMap", new Vector2(0, tillingY2));
                    }
                }
            }
        }
        if (other.name == "glassFeiZhi") {
            if (canChangeColor == true) {
                // This trigger lowers tillingY only to about -0.8, roughly 8 seconds of contact.
                if (tillingY > -0.8) {
                    tillingY -= Time.deltaTime/10;
                    dotMaterialTop.SetTextureScale("_BaseColorMap", new Vector2(0, tillingY));
                }
            }
        }
    }
}
