/*
 * Moves and fades in response to trigger contact with gmeShiGuan. On entry it tweens to the To1
 * marker and rotates. While contact lasts, it shuttles between To1 and To2 until both child
 * materials are fully transparent, and each frame spent at To2 lowers their alpha. Contact is
 * ignored while gmeShiGuan is on layer chuao with mouseState 1. Start must find all five children
 * of gmeShiGuan before any trigger or Update uses them.
 */
using UnityEngine;



public class chm_chu_013_ShiGuanShua : MonoBehaviour
{
    GameObject gmeWuZi1, gmeWuZi2;
    public GameObject gmeShiGuan;
    /// <summary>
    /// Set on trigger entry and cleared by the next Update, so the rotation tween starts once per
    /// entry.
    /// </summary>
    bool _RotateTo;

    GameObject From, To1, To2;

    void Start()
    {
        From = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "gmeZhangKaiYuan");
        To1 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "gmeShengXiaYuan");
        To2 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "gmeShengShangYuan");
        gmeWuZi1 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Liquid_ZH10");
        gmeWuZi2 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "WaterCube");



    }

    int State;
    void Update()
    {

        if (_RotateTo)
        {
            // The target z is gmeShiGuan's current z minus 180; for example, 180 gives 0.
            iTween.RotateTo(gameObject, new Vector3(0f, 0f, gmeShiGuan.transform.localEulerAngles.z - 180f), 0.3f);


            _RotateTo = false;
        }


        if (this.transform.position == To2.transform.position)
        {
            // Drops by 0.02 per frame and clamps at 0, so from 0.35 both reach zero after 18
            // frames at To2.
            float a1 = gmeWuZi1.GetComponent<MeshRenderer>().material.GetColor("_Color").a - 0.02f;
            if (a1 <= 0) a1 = 0;
            gmeWuZi1.GetComponent<MeshRenderer>().material.SetColor("_Color", new Vector4(1, 1, 1, a1));

            float a2 = (gmeWuZi2.GetComponent<MeshRenderer>().material).GetColor("_Color").a - 0.02f;
            if (a2 <= 0) a2 = 0;
            (gmeWuZi2.GetComponent<MeshRenderer>().material).SetColor("_Color", new Vector4(1, 1, 1, a2));
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == gmeShiGuan.name)
        {
            if (gmeShiGuan.layer == LayerMask.NameToLayer("chuao") && Lab3D.mouseState == 1)
                return;

            _RotateTo = true;
            State = 1;

            iTween.MoveTo(gameObject, To1.transform.position, 1f);
        }
    }



    private void OnTriggerStay(Collider other)
    {

        if (other.name == gmeShiGuan.name)
        {
            if (gmeShiGuan.layer == LayerMask.NameToLayer("chuao") && Lab3D.mouseState == 1)
                return;

            other.GetComponent<CapsuleCollider>().isTrigger = true;

            // While either alpha is non-zero, a 0.1 s tween starts from whichever marker the
            // object sits on, so it swings To1 to To2 and back. Unity's Vector3 == compares
            // approximately, which lets a finished tween count as arrival.
            if (((gmeWuZi1.GetComponent<MeshRenderer>().material)).GetColor("_Color").a != 0 || ((gmeWuZi2.GetComponent<MeshRenderer>().material)).GetColor("_Color").a != 0)
            {
                if (this.transform.position == To1.transform.position)
                {
                    iTween.MoveTo(gameObject, To2.transform.position, 0.1f);
                }

                if (this.transform.position == To2.transform.position)
                {
                    iTween.MoveTo(gameObject, To1.transform.position, 0.1f);
                }
            }

            // Only when the rotation has ended exactly at (0,0,180) does it snap x and z onto
            // From, keeping its height. State 2 stops this from repeating.
            if (State == 1 && this.transform.localEulerAngles == new Vector3(0, 0, 180))
            {
                this.transform.position = new Vector3(From.transform.position.x, this.transform.position.y, From.transform.position.z);

                State = 2;
            }
        }

    }


    private void OnTriggerExit(Collider other)
    {
        if (other.name == gmeShiGuan.name)
        {

        }
    }
}
