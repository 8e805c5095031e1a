/*
 * Registers each instance as a Lab3D lab object and drives its physics and link behaviour every
 * frame. Awake picks one of six variants from the GameObject's name prefix and renames the object
 * using the shared Lab3D.ObjNameNO counter. It then fills a LabObject with a prefab name, minimum
 * height and link type for that variant, and appends it to Lab3D.labObjs. Start pushes the stored
 * transform and rigidbody settings back onto the object and runs Update once. Update then handles,
 * in order: flipping near the floor, stopping the body in one layer and mouse state, shadow mode
 * and the link refresh sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System;

public class _GuangKouPinGai_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    /// <summary>
    /// Variant key set in Awake from the name prefix. It stays null when no prefix matches, so
    /// every later branch on it falls through and limitMinPosition and the link type keep their
    /// defaults.
    /// </summary>
    string mlType;
    /// <summary>
    /// Collider on the root object. Update resets isTrigger to false each frame, and the near-floor
    /// and link branches may set it back to true.
    /// </summary>
    Collider colliders;
    LabObject labObj;

    void Awake()
    {
        gmeObjMain = gameObject;

        // Child whose Renderer gets the shadow mode in Update, so that child must exist.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34508));

        // Prefixes are tested in order and the first match wins. The name takes the counter's
        // current value and then increments it: if ObjNameNO is 7, the name ends in 7 and the
        // counter becomes 8.
        if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34528)))
        {
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34582) + Lab3D.ObjNameNO++;
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34570);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34624)))
        {
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34678) + Lab3D.ObjNameNO++;
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34666);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34720)))
        {
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34774) + Lab3D.ObjNameNO++;
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34762);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34816)))
        {
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34870) + Lab3D.ObjNameNO++;
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34858);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34912)))
        {
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34962) + Lab3D.ObjNameNO++;
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34952);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35002)))
        {
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35052) + Lab3D.ObjNameNO++;
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35042);
        }
        else
        {
            // An unmatched name is only logged; the object keeps its name and Awake carries on.
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35092));
        }
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        // Maps the variant key to a prefab name, checking the same six keys as the chain above.
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34570))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35118);
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34666))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35210);
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34762))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35302);
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34858))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35394);
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34952))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35486);
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35042))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35576);
        }
        else
        {
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35092));
        }
        labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33286);
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // The mass is stored on the LabObject only; the Rigidbody's own mass is not set here.
        labObj.mass = 0.02f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Variants share a minimum height above the desktop in pairs: 0.0192 for the first two
        // keys, 0.01533 for the next two and 0.01193 for the last two. For example, with
        // desktopMin.y = 0.8 the first pair gets a minimum y of 0.8192, and x and z are inset
        // 0.005 from the desktop edge.
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34570) || mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34666))
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.0192f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34762) || mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34858))
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01533f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34952) || mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35042))
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01193f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        // Only x and z are inset at the top end; the maximum y is the desktop maximum itself.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        // A single link property whose link type is chosen per variant pair, like the height
        // above. Its position is overwritten on each call to UpdateLinkToPropertys.
        Lab3D.LinkToProperty ltp0 = new Lab3D.LinkToProperty();
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34570) || mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34666))
        {
            ltp0.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34268);
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34762) || mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34858))
        {
            ltp0.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34302);
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34952) || mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35042))
        {
            ltp0.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34336);
        }
        ltp0.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33286);
        ltp0.isStrong = true;
        ltp0.position = new Vector3(0f, 0f, 0f);
        ltp0.xRevType = 1;
        ltp0.yRevType = 1;
        ltp0.zRevType = 1;
        ltp0.rangeMin.x = 0f;
        ltp0.rangeMin.y = 0f;
        ltp0.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(ltp0);
        // AddTCBoxA gets the LabObject before it is added to Lab3D.labObjs.
        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33286));

        Lab3D.labObjs.Add(labObj);

        // Cached once; Update uses it without a null check, so the root object needs a Collider.
        colliders = transform.GetComponent<Collider>();
    }

    private void Start()
    {
        // Resetting to identity and then rotating by the stored Euler angles gives the same
        // orientation as assigning eulerAngles0 directly.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Awake sets isRigidbody to true, so the object needs a Rigidbody for this branch.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running Update here applies the flip, link and clamping logic before the first regular
        // frame.
        Update();
    }

    void Update()
    {
        // Cleared every frame; only the branches below that need a trigger collider turn it back
        // on.
        colliders.isTrigger = false;
        Vector3 position = gameObject.transform.position;
        // At or below a height of 0.04 the object is turned toward z = 180; above it, it turns
        // back toward upright.
        if (position.y <= 0.04f)
        {
            // The rotation turns toward (0,0,180) by up to 10 degrees a frame, so the turn
            // happens gradually over frames rather than in one snap.
            gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, 0, 180), 10f);
            Vector3 tempE = gameObject.transform.eulerAngles;
            // While the turn is under way the collider is a trigger and y is held at 0.04.
            // Starting from z = 0, frames give z = 10, 20 … 170 with y pinned, and once z reaches
            // 180 the pin stops.
            if (tempE.z < 179)
            {
                colliders.isTrigger = true;
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.04f, gameObject.transform.position.z);
            }
        }
        else
        {
            gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, 0, 0), 10f);
        }

        // On the layer named by AiVF0Wc6T(482) with Lab3D.mouseState equal to 1, gravity is off
        // and the body is put to sleep with zero velocity, while isKinematic stays false.
        if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // In every other case the stored gravity and kinematic flags are restored. Horizontal
            // velocity is zeroed each frame while vertical velocity is kept, so the object can
            // fall but not slide.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The global flag forces shadows on; otherwise they are cast only while the object is on
        // that same layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // The order is: link properties, then Lab3D.UpdateLinkTos, then this object's own
        // link-driven move, then clamping. The property updates run again last so they carry the
        // clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

   

    /// <summary>
    /// Does nothing for this object, but Start calls it and Update calls it twice.
    /// </summary>
    public void UpdateLinkByPropertys()
    {

    }
    /// <summary>
    /// 吸收更新主动物体的旋转和位置  
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Copies the world position into link properties 0 and 1, so the list must hold at least
        // two entries or the indexer throws.
        labObj.linkToPropertys[0].position = gameObject.transform.position;
        labObj.linkToPropertys[1].position = gameObject.transform.position;
    }
    /// <summary>  
    /// 更新被链接物体的的属性（旋转、位置）  
    /// </summary>  
    public void UpdateTransFormForLink()
    {
        // Same layer and mouse-state check as in Update; in that case linked objects do not move
        // this one.
        if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }

        IEnumerator<Lab3D.LinkedTo> linkedToIEnumerator = labObj.linkedTos.GetEnumerator();

        try
        {
            while (linkedToIEnumerator.MoveNext())
            {
                Lab3D.LinkedTo lt = linkedToIEnumerator.Current;
                // A link whose type differs from AiVF0Wc6T(648) snaps the object to the linked
                // property's position plus the stored offset. It also makes the body kinematic and
                // the collider a trigger, which lasts until the next Update clears it.
                if (lt.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                    colliders.isTrigger = true;
                    continue;
                }

                // Other links move the object only when it is on that layer or has exactly one
                // link.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && labObj.linkedTos.Count != 1)
                {
                    continue;
                }

                // Only z is copied from the linked object, so x and y stay the object's own; a
                // guid that finds nothing is skipped.
                if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
                {
                    GameObject targetGameObject = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, targetGameObject.transform.position.z);
                }
            }
        }
        finally
        {
            // Disposing in finally releases the enumerator even when the loop throws, as a foreach
            // would.
            linkedToIEnumerator.Dispose();
        }
    }

}
