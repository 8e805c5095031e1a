/*
 * Clears a fixed set of scene objects by name as soon as this canvas wakes, removing each one only
 * when it is found.
 */
using UnityEngine;
using UnityEngine.UI;


public class Canvas_S : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        #region 清除  
        GameObject go;

        // GameObject.Find sees only active objects and returns one match, so inactive copies or
        // duplicate names are left in the scene.
        go = GameObject.Find("contM");
        // DestroyImmediate removes the object at once, so code that runs later in the same frame
        // can no longer find it.
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("M_Edit");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("M_OutContent");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("Main_Camera");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("LeftoverObject1");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("LeftoverObject2");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("P");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("LeftoverObject3");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("btnLangSet");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("text_ScanCode");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("LeftoverObject4");
        if (go != null) DestroyImmediate(go);

        go = GameObject.Find("LeftoverObject5");
        if (go != null) DestroyImmediate(go);

        #endregion

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
