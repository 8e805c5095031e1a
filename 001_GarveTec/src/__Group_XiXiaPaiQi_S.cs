/*
 * Detaches a group's children and keeps gmeDaoGuan at its starting offset from gmeJiQiPing until
 * just over 0.4 s have passed, then destroys the empty group. Lab3D.isCreating_Group is raised in
 * Awake and lowered in the first LateUpdate.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class __Group_XiXiaPaiQi_S : MonoBehaviour
{
    public GameObject gmeJiQiPing;

    public GameObject gmeDaoGuan;

    private Vector3 pYToJQP;

    private float timeJS;

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
    {
        Lab3D.isCreating_Group = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
    {
        pYToJQP = gmeDaoGuan.transform.position - gmeJiQiPing.transform.position;
        base.transform.DetachChildren();
        Lab3D.UpdatePlayerAndPlayerControl();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
    {
        timeJS += Time.deltaTime;
        // The offset is reapplied before the timer check, so the frame that destroys the group
        // still moves gmeDaoGuan.
        gmeDaoGuan.transform.position = gmeJiQiPing.transform.position + pYToJQP;
        if (timeJS > 0.4f)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
    {
        Lab3D.isCreating_Group = false;
    }
}
