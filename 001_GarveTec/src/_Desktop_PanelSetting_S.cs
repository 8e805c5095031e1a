/*
 * Dialog that decides whether a desktop object exists in the lab scene. Awake copies
 * Lab3D.labScene.isTCBoxA into the Toggle1 child. OnOk writes the toggle back, then adds or
 * removes the object whose name starts with the desktop name. After either change it refreshes
 * player control and every object's links, and finally destroys the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Desktop_PanelSetting_S : MonoBehaviour
{
    GameObject gmeToggle1;
    Toggle toggle1;

    private void Awake()
    {
        Debug.Log("gmeToggle1.GetComponent<LabScene>().isTCBoxA:");

        // Matched by name prefix; if no child matches, the next line throws.
        gmeToggle1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Toggle1");

        toggle1 = gmeToggle1.GetComponent<Toggle>();

        if (Lab3D.labScene.isTCBoxA)
            toggle1.isOn = true;
        else
            toggle1.isOn = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnOk()
    {
        if (toggle1.isOn)
        {
            Lab3D.labScene.isTCBoxA = true;

            LabObject labObjA = Lab3D.FindLabObjectByNameSW("桌面");

            // Creating it only when none is found keeps repeated OK clicks from adding duplicates.
            if (labObjA == null)
            {
                Instantiate(Resources.Load("虚拟事物/虚拟实验台面"), new Vector3(0f, -0.0004f, 0f), Quaternion.identity);

                Lab3D.UpdatePlayerAndPlayerControl();

                foreach (LabObject labObj in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObj);
                }
            }
        }
        else
        {
            Lab3D.labScene.isTCBoxA = false;

            LabObject labObjA = Lab3D.FindLabObjectByNameSW("桌面");

            if (labObjA != null)
            {
                // Links are cleared before the surface is destroyed and rebuilt below for the
                // objects that remain.
                Lab3D.RemoveAllLinkeds();

                labObjA.gmeObj.tag = StaticTag.TAG_TC;
                DestroyImmediate(labObjA.gmeObj);
                // Dropping it from labObjs keeps the UpdateLinkTos loop from visiting the
                // destroyed object.
                Lab3D.labObjs.Remove(labObjA);

                Lab3D.UpdatePlayerAndPlayerControl();

                foreach (LabObject labObj in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObj);
                }
            }
        }

        // Runs in both branches, including when nothing changed.
        DestroyImmediate(gameObject);
    }
}
