/*
 * Unpacks a prefab group at start: its children become top-level objects, each listed weight is
 * recorded as belonging to the box, and the wrapper object is destroyed.
 */
using UnityEngine;

public class __FaMaXiang_FaMa_S : MonoBehaviour
{

    public GameObject gmeFaMaXiang, gmeFaMa5g, gmeFaMa5g2, gmeFaMa10g, gmeFaMa10g2, gmeFaMa20g, gmeFaMa50g, gmeFaMa100g;

    void Awake()
    {

    }

    void Start()
    {
        // Detaching first keeps the children alive when this object is destroyed below.
        base.transform.DetachChildren();

        Lab3D.FindLabObjectByGameObject(gmeFaMa5g).parentName = gmeFaMaXiang.name;
        Lab3D.FindLabObjectByGameObject(gmeFaMa5g2).parentName = gmeFaMaXiang.name;

        Lab3D.FindLabObjectByGameObject(gmeFaMa10g).parentName = gmeFaMaXiang.name;
        Lab3D.FindLabObjectByGameObject(gmeFaMa10g2).parentName = gmeFaMaXiang.name;

        Lab3D.FindLabObjectByGameObject(gmeFaMa20g).parentName = gmeFaMaXiang.name;

        Lab3D.FindLabObjectByGameObject(gmeFaMa50g).parentName = gmeFaMaXiang.name;
        Lab3D.FindLabObjectByGameObject(gmeFaMa100g).parentName = gmeFaMaXiang.name;

        DestroyImmediate(base.gameObject);

        // Called last, after the hierarchy has changed.
        Lab3D.UpdatePlayerAndPlayerControl();
    }//..

    // Update is called once per frame
    void Update()
    {
    }
    public void UpdateLinkByPropertys() {

    }//..
    public void UpdateLinkToPropertys() {

    }//..
}
