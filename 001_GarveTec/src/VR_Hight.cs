/*
 * Highlights an object by appending a material named green, loaded from Resources, to every child
 * renderer, and removes it again to unhighlight. Each frame, Update chooses on or off from
 * ShowLine state according to StateObj. AddOrRemove records whether the material is currently
 * added, so repeated open or close calls do nothing.
 */
using UnityEngine;

public class VR_Hight : MonoBehaviour {
    public int StateObj;

    public Color LightColor = Color.green;

    private Material highlightMat;

    private int AddOrRemove;

    private void Start() {
        highlightMat = (Material) Resources.Load("green", typeof(Material));
    }

    private void Update() {
        // StateObj 0 highlights while this object is ShowLine.ObjInSelecting, 1 while it is
        // ShowLine.NormalTr, and 2 while anything is selected or IsVRUI is set. Any other value
        // uses the checks in the default case, in order.
        switch (StateObj) {
            case 0: {
                if (ShowLine.ObjInSelecting == gameObject) {
                    OpenHight();
                } else {
                    CloseHight();
                }
                break;
            }
            
            case 1: {
                if (ShowLine.NormalTr == gameObject) {
                    OpenHight();
                } else {
                    CloseHight();
                }
                break;
            }
            
            case 2: {
                if (ShowLine.ObjInSelecting != null || ShowLine.IsVRUI) {
                    OpenHight();
                } else {
                    CloseHight();
                }

                break;
            }

            default: {
                if (ShowLine.IsVRUI) {
                    OpenHight();
                    break;
                }

                if (ShowLine.ShotObj != null && ShowLine.ShotObj.name == "Btn") {
                    OpenHight();
                    break;
                }

                if (ShowLine.UseObj == null) {
                    CloseHight();
                    break;
                }

                // UseObj is known to be set here. The highlight is off only when UseObj has
                // TCControler but no VRGameObject; for example, an object with both components is
                // highlighted.
                if (ShowLine.UseObj.GetComponent<VRGameObject>() == null &&
                    ShowLine.UseObj.GetComponent<TCControler>() != null) {
                    CloseHight();
                } else {
                    OpenHight();
                }

                break;
            }
        }
    }

    public void OpenHight() {
        if (AddOrRemove == 0) {
            AddOrRemove = 1;

            var rList = GetComponentsInChildren<Renderer>();

            foreach (var r in rList) {
                if (r) {
                    var myMatList = new System.Collections.Generic.List<Material>(r.sharedMaterials);

                    myMatList.Add(highlightMat);

                    r.sharedMaterials = myMatList.ToArray();
                }
            }
        }
    }

    public void CloseHight() {
        if (AddOrRemove == 1) {
            AddOrRemove = 0;

            var rList = GetComponentsInChildren<Renderer>();

            foreach (var r in rList) {
                if (r) {
                    var myMatList = new System.Collections.Generic.List<Material>(r.sharedMaterials);

                    if (myMatList.Count > 1) {
                        // The last slot is taken to be the highlight added by OpenHight. A
                        // renderer with a single material is left unchanged.
                        myMatList.RemoveAt(myMatList.Count - 1);
                        r.sharedMaterials = myMatList.ToArray();
                    }
                }
            }
        }
    }
}
