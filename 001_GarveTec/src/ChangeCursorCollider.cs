using UnityEngine;

public class ChangeCursorCollider : MonoBehaviour {
    public GameObject gmeShiGuan;
    
    public LabObjectChem labShiGuan;
   
    // Use this for initialization
    void Start () {
        // The cast yields null if the found item is not a LabObjectChem.
        labShiGuan= Lab3D.FindLabObjectByGameObject(gmeShiGuan) as LabObjectChem;
    }

    // Update is called once per frame
    void Update () {
        
	}
  
  
}
