/*
 * Registers the object it is attached to as a lab object kept on the desk area, and each frame
 * moves it to follow whatever it is linked to. Start fills a LabObject with its starting
 * transform, position and rotation limits and two link-to properties, then adds it to the shared
 * Lab3D.labObjs list. Update first checks linked objects for one named "RuanDaoGuan…" and copies a
 * rotation from it into the minimum angle limit. It then syncs the link positions, lets Lab3D
 * resolve links, moves the transform, clamps position and velocity, and syncs the link positions
 * again.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class ZhiShuiJia_014 : MonoBehaviour
{
    private GameObject gmeObjMain;
    private LabObject labObj;
    private GameObject RuanDaoGuan;
    void Start()
    {

        labObj = new LabObject();
        gmeObjMain = gameObject;
        Lab3D.LinkToProperty linkToProperty;

        name = "GmeObj" + Lab3D.ObjNameNO++;
        labObj.guid = Lab3D.GuidCreate();
        labObj.name = gmeObjMain.name;
        labObj.nameOld = labObj.name;
        labObj.type = "Desktop";
        labObj.gmeObj = gmeObjMain;
        labObj.mesh = gmeObjMain.GetComponent<MeshFilter>().mesh.name;
        labObj.scale0 = this.transform.localScale;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.position0 = this.transform.position;
        labObj.layer = "Default";
        labObj.isVisible = true;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isCastShadows = true;
        labObj.mass = 0.02f;

        // Keeps the object 0.04 in from the desk edges on x and z and 0.013 above its lowest y;
        // for example, desktopMin.x = -0.5 gives a minimum x of -0.46.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.013f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinEulerAngles = new Vector3(90, 180, 0);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Both link-to properties start at the current position and are kept equal to it by
        // UpdateLinkToPropertys each frame.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Position";
        linkToProperty.linkNameSW = "Desktop";
        linkToProperty.position = gmeObjMain.transform.position;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.rangeMin.z = 0f;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.isStrong = true;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkType2";
        linkToProperty.linkNameSW = "Desktop";
        linkToProperty.position = gmeObjMain.transform.position;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.rangeMin.z = 0f;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.isStrong = true;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "Desktop");
        Lab3D.labObjs.Add(labObj);
    }

    // Update is called once per frame
    void Update()
    {
        GameObject beforeObj;
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            string name;
            // Linked entries whose guid no longer resolves to a lab object are skipped.
            if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) == null)
            {
                continue;
            }
            else
            {
                name = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).name;
            }
            if (name.StartsWith("RuanDaoGuan"))
            {
                RuanDaoGuan = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).gmeObj;
                beforeObj = Lab3D.GetChildGameObjectStartsWith(RuanDaoGuan, "beforeTryGO");
                // The child "beforeTryGO" supplies its local z rotation as the new minimum x
                // angle, while y and z become 270 and 90.
                labObj.limitMinEulerAngles = new Vector3(beforeObj.transform.localEulerAngles.z, 270, 90);
            }

        }
        // Link positions are synced before Lab3D resolves links so it sees this frame's position,
        // and again after the move and clamping.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The transform is moved only after Lab3D.UpdateLinkTos refreshes the links, and clamping
        // comes last so that it overrides the link movement.
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    public void UpdateLinkByPropertys()
    {

    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every link-to property just mirrors the object's world position.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // While the object is on the "TakenPut" layer and Lab3D.mouseState is 1, links do not move
        // it.
        if (gameObject.layer == LayerMask.NameToLayer("TakenPut") && Lab3D.mouseState == 1)
        {
            return;
        }
        else
        {
            foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
            {
                if (linkedTo.linkType != "Position")
                {

                    // Any link type other than "Position" places the object at the linked position
                    // plus the stored offset.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    // A "Position" link is followed only when the object is on the "TakenPut"
                    // layer or has exactly one link.
                    if (labObj.gmeObj.layer != LayerMask.NameToLayer("TakenPut") && labObj.linkedTos.Count != 1)
                    {
                        continue;
                    }
                    else if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                    {
                        continue;
                    }
                    else
                    {
                        GameObject linkToGme;
                        linkToGme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                        // Only z is taken from the linked object, so x and y stay where they are.
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkToGme.transform.position.z);
                    }
                }
            }
        }

    }
}
