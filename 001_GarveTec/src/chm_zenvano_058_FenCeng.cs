/*
 * Sets up one test tube in the 3D lab. Awake names the object, builds a LabObjectChem record,
 * finds child meshes by name prefix and adds the record to Lab3D.labObjs. Start fills the record's
 * labRongQi step tables and the container's fMaxV, then builds the initial mesh and gas data.
 * Update passes the found meshes to DrawAll every frame, so it relies on the tables Start set.
 */
using UnityEngine;
//试管
public class chm_zenvano_058_FenCeng : MonoBehaviour {
  GameObject gmeObjMain;
  GameObject gmeBody;
  GameObject linkToCenter;
  GameObject gmeBoLiBang;
  GameObject gmeLiquidMesh;
  float initMeshScale;
  GameObject gmeGasMesh;
  GameObject gmeSolidMesh;
  GameObject gmeSolidMeshFenMo;
  GameObject[] gmeSolidMeshKeLi;
  GameObject gmePSQiPaoTypeA;
  GameObject gmePSQiPaoTypeB;
  GameObject gmePSFennerelDianTypeA;
  GameObject gmePSFennerelDianTypeB;

  LabObjectChem labObj;
  void Awake() {
    // Post-increment gives this instance the counter's current value, e.g. FenCeng0 when it is 0,
    // then advances the shared counter; labObj.name copies this name below, so this line must come
    // first.
    gameObject.name = "FenCeng" + Lab3D.ObjNameNO++;
    labObj = new LabObjectChem();
    labObj.gmeObj = gameObject;
    labObj.parentName = "";
    labObj.type = "staff.7.试管";
    labObj.position0 = transform.position;
    labObj.eulerAngles0 = transform.eulerAngles;
    labObj.scale0 = transform.localScale;
    //
    labObj.prefabName = "";
    labObj.name = gameObject.name;
    //
    gmeObjMain = gameObject;
    gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
    linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToCenter");
    gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "NaJinShu");
    gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
    gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas");
    gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid");
    // Fixed at 1, so each multiplication by it in Start leaves the HVStep values unchanged.
    initMeshScale = 1f;
    gmeSolidMeshKeLi = new GameObject[10];
    // Fills the ten slots from children whose names begin with DianZiK0 through DianZiK9.
    for (int i = 0; i < 10; i++)
      gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "DianZiK" + i);
    //
    Lab3D.labObjs.Add(labObj);
  }
  void Start() {
    //
    labObj.labRongQi.maxHeightQD = 0.01f;
    labObj.labRongQi.isFaMenOpen = true;
    //
    labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
    //
    labObj.labRongQi.QDCount = 2;
    labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
    // Both rows start as 60, 0, 0; row 1 is then overwritten to 15, 100, 0.
    for (int a = 0; a < labObj.labRongQi.QDCount; a++) {
      labObj.labRongQi.QDStep[a, 0] = 60f;
      labObj.labRongQi.QDStep[a, 1] = 0f;
      labObj.labRongQi.QDStep[a, 2] = 0f;
    }
    labObj.labRongQi.QDStep[1, 0] = 15f;
    labObj.labRongQi.QDStep[1, 1] = 100f;
    //
    labObj.labRongQi.HVCount = 4;
    labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
    // All four rows start as 0.057, 0; after the overrides the first column reads 0.012, 0.0169,
    // 0.0442, 0.057 and the second 0, 1, 5, 20.
    for (int a = 0; a < labObj.labRongQi.HVCount; a++) {
      labObj.labRongQi.HVStep[a, 0] = 0.057f * initMeshScale;
      labObj.labRongQi.HVStep[a, 1] = 0f;
    }
    labObj.labRongQi.HVStep[0, 0] = 0.012f * initMeshScale;
    labObj.labRongQi.HVStep[1, 0] = 0.0169f * initMeshScale;
    labObj.labRongQi.HVStep[2, 0] = 0.0442f * initMeshScale;
    labObj.labRongQi.HVStep[1, 1] = 1f;
    labObj.labRongQi.HVStep[2, 1] = 5f;
    labObj.labRongQi.HVStep[3, 1] = 20f;
    //
    labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
    //
    labObj.labRongQi.speedXiShuQD = 20f;
    labObj.labRongQi.HRCount = 2;
    labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
    labObj.labRongQi.HRStep[0, 0] = 0.012f;
    labObj.labRongQi.HRStep[1, 0] = 0.057f;
    labObj.labRongQi.HRStep[0, 1] = 0.008f;
    labObj.labRongQi.HRStep[1, 1] = 0.0365f;
    //
    labObj.labRongQi.degStep = 6f;
    labObj.labRongQi.QDSolidCount = 3;
    labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
    // After the overrides below, the first column is -90, 0, 90 and the second stays zero.
    for (int a = 0; a < labObj.labRongQi.QDSolidCount; a++) {
      labObj.labRongQi.QDSolidStep[a, 0] = 0f;
      labObj.labRongQi.QDSolidStep[a, 1] = 0f;
    }
    labObj.labRongQi.QDSolidStep[0, 0] = -90f;
    labObj.labRongQi.QDSolidStep[2, 0] = 90f;
    labObj.labRongQi.yBottomQD = 0.083f;
    labObj.labRongQi.yRongQi = 0f;
    labObj.labRongQi.CreatInitMesh(true, true , true);
    LabRongQi.initGasDX(labObj.chemContainer);
  }
  void Update() {
    // The mesh fields go by ref, so any object DrawAll assigns to them stays in these fields for
    // later frames.
    labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
  }

}
