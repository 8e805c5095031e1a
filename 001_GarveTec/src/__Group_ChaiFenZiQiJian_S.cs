/*
 * Breaks a group prefab into separate objects, finishes a delayed adjustment on one of them and
 * then removes itself. Awake raises Lab3D.isCreating_Group, and the first LateUpdate lowers it
 * again. Start chooses a target from the group's own name, detaches all children and refreshes
 * player control. LateUpdate waits more than ten frames and then searches Lab3D.labObjs. It flags
 * gmeJiQiPing's container isDaoZhi, or records gmeShiGuan's angle and moves it beside the stand.
 * The group is destroyed once no target is pending.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class __Group_ChaiFenZiQiJian_S : MonoBehaviour
{
    private GameObject gmeJiQiPing;

    private GameObject gmeShiGuan;

    private GameObject gmeTieJiaTai;

    /// <summary>
    /// Counts LateUpdate calls made while a target is pending.
    /// </summary>
    private int timeForPre;

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
    {
        Lab3D.isCreating_Group = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
    {
        // The children are still attached here, so setting the group's y to 0 also moves child 0
        // before it is detached.
        if (base.gameObject.name == "Group_Name_Unreadable" || base.gameObject.name == "块偏心组接起来后Group")
        {
            gmeJiQiPing = base.transform.GetChild(0).gameObject;
            base.transform.position = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
        }
        if (base.gameObject.name == "软偏组接起来后Group")
        {
            gmeShiGuan = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "RQDeng2-250DMY");
        }
        gmeTieJiaTai = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "RQLYJ");
        // With the children detached, destroying the group later leaves the pieces in the scene.
        base.transform.DetachChildren();
        Lab3D.UpdatePlayerAndPlayerControl();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
    {
        Lab3D.isCreating_Group = false;
        if (gmeJiQiPing != null || gmeShiGuan != null)
        {
            timeForPre++;
            // The search starts on the eleventh pending LateUpdate and repeats every frame after
            // that until its target is handled.
            if (timeForPre > 10)
            {
                foreach (LabObject labObj in Lab3D.labObjs)
                {
                    if (labObj.gmeObj == gmeJiQiPing)
                    {
                        (labObj as LabObjectChem).labRongQi.isDaoZhi = true;
                        gmeJiQiPing = null;
                        break;
                    }
                    if (labObj.gmeObj == gmeShiGuan)
                    {
                        // A target with no linkedBys is skipped in this frame and tried again in
                        // the next.
                        if (labObj.linkedBys.Count <= 0)
                        {
                            continue;
                        }
                        // intDates[0] is written on every attempt, before the stand check, and the
                        // cast truncates the angle, so 89.7 becomes 89.
                        labObj.intDates[0] = (int)gmeShiGuan.transform.eulerAngles.z;
                        if (gmeTieJiaTai == null)
                        {
                            continue;
                        }
                        // The move and the clearing of gmeShiGuan happen only if Start found
                        // gmeTieJiaTai.
                        gmeShiGuan.transform.position = Lab3D.GetChildGameObjectByName(gmeTieJiaTai, "Ding").transform.position + new Vector3(-0.19f, 0.02f, 0f);
                        gmeShiGuan = null;
                        break;
                    }
                }
            }
        }
        // If Start matched neither name, both fields are null and the group is destroyed in its
        // first LateUpdate.
        if (gmeJiQiPing == null && gmeShiGuan == null)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateLinkByPropertys()
    {
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateLinkToPropertys()
    {
    }
}
