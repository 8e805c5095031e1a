/*
 * Builds a container object. Awake creates and registers its LabObjectChem record with a menu,
 * movement limits and a TC box. Start restores the stored transform, puts 0.1 of "MiFeng" in the
 * container and reshapes the "JSP" child mesh. The link methods either publish this object's
 * position to linked properties or move it after the objects it is linked to.
 */
using System.Collections.Generic;
using UnityEngine;

public class _JS_TongSi_S : MonoBehaviour
{

    LabObjectChem labObj;
    Mesh mesh;
    Vector3[] vertices;
    float max_y;
    float min_y;

    Dictionary<int, Vector3> str;

    // Use this for initialization
    void Awake()
    {
        this.gameObject.name = "JS_TongSi" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isMenuEnable = true;

        labObj.prefabName = "_ChemPrefabs/JS_TongSi_2";
        labObj.settingDialogName = string.Empty;
        // ObjNameNO was already incremented when the name was built, so subtracting one reuses
        // that number: a counter of 5 gives the name "JS_TongSi5" and a label ending in 5.
        labObj.showName = "试剂瓶" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.labMenu = new LabMenu();

        // The menu texts, the state codes and iCount all assume three entries, so they must change
        // together.
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "添加试剂瓶瓶塞";
        labObj.labMenu.strMenu[1] = "添加试剂瓶瓶塞和瓶盖";
        labObj.labMenu.strMenu[2] = "设置";

        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;

        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.isShowing = false;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.isFreeObject = true;

        // Position is held inside the desktop box, with the lowest allowed y raised 0.005 above
        // the desktop minimum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.chemContainer.isShowWDAndQY = false;

        Lab3D.AddTCBoxA(labObj, "b1");

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // MeshFilter.mesh gives this object its own mesh instance, and vertices is a copy, so
        // edits take effect only when assigned back at the end.
        mesh = transform.Find("JSP").GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;

        // The rotation is reset first so that the stored Euler angles are applied absolutely, not
        // added to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.iHeatingType = 0;
        // Clearing first makes "MiFeng" the only entry, and its index is then looked up so it can
        // be flagged with type 1.
        labObj.chemContainer.ClearYP();

        labObj.mass = 0.01f;

        labObj.chemContainer.AddYP("MiFeng", 0.1f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("MiFeng")] = 1;
        labObj.chemContainer.fanYingSpeed = 0.5f;

        max_y = vertices[0].y;
        min_y = vertices[0].y;

        for (int i = 1; i < mesh.vertexCount; i++)
        {
            if (max_y < vertices[i].x) { max_y = vertices[i].x; }
            if (min_y > vertices[i].x) { min_y = vertices[i].x; }
        }
        print("y++:" + max_y + "   y--:" + min_y + "    s:" + (max_y - min_y));

        // Each vertex is checked against the others. If another vertex lies within 0.002 in both x
        // and y and this one is higher, its y is scaled by 0.6 and the search stops. For example,
        // at y 0.100 and 0.099 the first becomes 0.060. The edits are made in place, so later
        // checks see the new values.
        for (int j = 0; j < mesh.vertexCount; j++)
        {
            for (int i2 = 0; i2 < vertices.Length; i2++)
            {
                if (i2 == j) continue;

                if (Mathf.Abs(vertices[j].x - vertices[i2].x) < 0.002f && Mathf.Abs(vertices[j].y - vertices[i2].y) < 0.002f)
                {
                    if (vertices[j].y > vertices[i2].y)
                    {
                        vertices[j] = new Vector3(vertices[j].x, vertices[j].y * 0.6f, vertices[j].z);
                        break;
                    }
                }
            }
        }
        mesh.vertices = vertices;
    }
    // Update is called once per frame
    void Update() { }

    public void UpdateLinkByPropertys()
    {
    }
    /// <summary>
    /// Copies only this object's current world position into every property that links to it.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (var toProperty in labObj.linkToPropertys)
        {
            toProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // No adjustment is made while the object is on the hideImage layer and mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("hideImage"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }

        foreach (Lab3D.LinkedTo linkToObj in labObj.linkedTos)
        {
            switch (linkToObj.linkType)
            {
                // Only z follows the linked object, while x and y stay as they are. This applies
                // only when the object is hidden or has exactly one link.
                case "LXX":

                    if (labObj.gmeObj.layer == LayerMask.NameToLayer("hideImage") || labObj.linkedTos.Count == 1)
                    {
                        GameObject gme2 = Lab3D.FindLabObjectByGuid(linkToObj.guid).gmeObj;

                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme2.transform.position.z);
                    }

                    continue;

                // The body is made kinematic and snapped to the linking property's position plus
                // the stored offset. With several links, the last one processed decides the
                // position.
                default:

                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                    labObj.gmeObj.transform.position = linkToObj.linkByProperty.position + linkToObj.relativePosition;

                    continue;
            }
        }
    }
}
