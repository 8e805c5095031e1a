/*
 * Gives each instance a numbered name when it wakes, and defines a coroutine that destroys the
 * object half a second after it starts if the object has no parent and is named exactly "Spore";
 * Start, Update and OnTriggerEnter have empty bodies.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class chm_chu_040_YPKL : MonoBehaviour{

    GameObject gmeObjMain;
    GameObject gmeBody;
    
    //---------------------------------------------------------------Awake--------------------------------------------------------------------

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = this.gameObject;
        // Post-increment: the shared Lab3D.ObjNameNO counter's current value is appended before it
        // advances, so with the counter at 5 the object becomes name5 and the next instance gets
        // 6.
        gmeObjMain.name = this.name + Lab3D.ObjNameNO++;

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {


    }

    //---------------------------------------------------------------Update--------------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        
    }

    //---------------------------------------------------------------碰撞--------------------------------------------------------------------

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerEnter(Collider other)
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator DelYP()
    {
        yield return new WaitForSeconds(0.5f);
        if (this.transform.parent == null)
        {
            if(this.gameObject.name == "Spore")
            {
                Destroy(this.gameObject);
            }
        }
    }
}
