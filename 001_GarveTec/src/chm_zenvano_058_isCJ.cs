/*
 * Holds one public flag, isCaiJian, with empty Start and Update.
 */
using UnityEngine;
public class chm_zenvano_058_isCJ : MonoBehaviour{
  public bool isCaiJian;
  public chm_zenvano_058_isCJ() {}
  void Start() { }
  void Update() { }
}
