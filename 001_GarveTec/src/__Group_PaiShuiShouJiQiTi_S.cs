/*
 * Breaks a group prefab apart while holding gmeJiQiPing and both gmeDaoGuan objects at fixed
 * offsets from gmeShuiCao for half a second. Start flags gmeJiQiPing's container isDaoZhi, makes
 * gmeShuiCao's Rigidbody kinematic, records the offsets and detaches the children. Update
 * reapplies the offsets every frame until the timer runs out.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class __Group_PaiShuiShouJiQiTi_S : MonoBehaviour
{
    public GameObject gmeShuiCao;

    public GameObject gmeJiQiPing;

    public GameObject gmeDaoGuan_1;

    public GameObject gmeDaoGuan_2;

    private Vector3[] pYToShuiCao;

    private float timeJS;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        (Lab3D.FindLabObjectByGameObject(gmeJiQiPing) as LabObjectChem).labRongQi.isDaoZhi = true;
        // The Rigidbody is made kinematic so gmeShuiCao does not move under physics while the
        // others are pinned to it.
        gmeShuiCao.GetComponent<Rigidbody>().isKinematic = true;
        // Three offsets, taken before the children are detached.
        pYToShuiCao = new Vector3[3];
        pYToShuiCao[0] = gmeJiQiPing.transform.position - gmeShuiCao.transform.position;
        pYToShuiCao[1] = gmeDaoGuan_1.transform.position - gmeShuiCao.transform.position;
        pYToShuiCao[2] = gmeDaoGuan_2.transform.position - gmeShuiCao.transform.position;
        base.transform.DetachChildren();
        Lab3D.UpdatePlayerAndPlayerControl();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        gmeJiQiPing.transform.position = gmeShuiCao.transform.position + pYToShuiCao[0];
        gmeDaoGuan_1.transform.position = gmeShuiCao.transform.position + pYToShuiCao[1];
        gmeDaoGuan_2.transform.position = gmeShuiCao.transform.position + pYToShuiCao[2];
        timeJS += Time.deltaTime;
        // The timer goes past 0.5 after about 31 frames at 60 fps; because the children were
        // detached, only the empty group is destroyed.
        if (timeJS > 0.5f)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
