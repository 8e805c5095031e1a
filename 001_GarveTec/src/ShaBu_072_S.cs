/*
 * Registers a container-type lab object with the shared Lab3D registry, then draws its contents
 * and keeps it placed relative to linked objects each frame. Awake builds the LabObjectChem,
 * records the starting transform and movement limits, and finds child meshes by name prefix. Start
 * fills the container's step tables, sets the maximum volume, resets the transform and runs Update
 * once. Each Update draws the contents, calls DealYiChu, refreshes link data, follows linked
 * objects, calls FixPosition and FixVelocity, then refreshes link data again. Every method reads
 * labObj, which only Awake creates, so Awake must run first.
 */
using System.Runtime.CompilerServices;
using UnityEngine;


public class ShaBu_072_S : MonoBehaviour
{
	//------------------------------------
	//　オブジェクトコンポーネント
	//------------------------------------

	//--- オブジェクト特有 ---
	private GameObject gmeObjMain;
	private GameObject gmeBody;
	private GameObject gmeBoLiBang;

	/// <summary>
	/// Set to 1 in Awake and used in Start only as a multiplier on the first column of HVStep, so
	/// those values stay as written.
	/// </summary>
	private GameObject gmeLiquidMesh; private float initMeshScale;
	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	
	private GameObject gmeSolidMeshFenMo;
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;

	//------------------------------------
	//　Obj共通コンポーネント
	//------------------------------------

	private LabObjectChem labObj;

	private bool isStartDiJia;
	private bool isFirstDiJia;
	private float old_H2OMass;
	private float new_H2OMass;

	private Material objMainMat;

	//------------------------------------
	//　Unity関数
	//------------------------------------

	//	Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake()
	{
		//---------------------------
		//　通常処理
		//---------------------------

		// LabObject作成
		labObj = new LabObjectChem();

		//キャッシュ
		gmeObjMain = gameObject;
		// Matched by name prefix; Awake later reads this child's MeshRenderer material, so a
		// prefab without it fails there.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Work_Cup_Classroom_01");

		// 名前
		gameObject.name = "ShaBu_072_S" + Lab3D.ObjNameNO++;

		//---------------------------
		//　初期設定
		//---------------------------

		//　名前

		labObj.name = gameObject.name;

		//　親

		labObj.parentName = string.Empty;

		//　種別
		labObj.type = LabObject.TYPE_SHISIJI;

		//　分類
		labObj.prefabName = LabObject.PREFAB_NAME_SHISIJI_T01; // 分类名称

		//　初期状態を保存
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		//　リセット時かリンク解除時に戻る状態を保存
		labObj.gmeObj = gameObject;

		//  力を受ける
		labObj.isRigidbody = false;
		// These flags reach the Rigidbody only in Start and only when isRigidbody is true, which
		// it is not here.
		labObj.isKinematic = false; // 是否不受力：true 不受力
		labObj.isUseGravity = false; // 是否启用重力
		labObj.isCastShadows = true; // 显示阴影

		//  移動制限
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// x and z are pulled 0.03 inside the desktop bounds while y uses them unchanged; for
		// example a desktopMin.x of -0.5 gives a limit of -0.47.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);

		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;

		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

		//　リンク情報
		Lab3D.AddTCBoxA(labObj, labObj.type); // 添加容器

		// Adds the object to the shared Lab3D.labObjs list alongside the AddTCBoxA call above.
		Lab3D.labObjs.Add(labObj);



		//---------------------------
		//　個別処理
		//---------------------------


		// 烧杯内外表面贴图
		objMainMat = gmeBody.GetComponent<MeshRenderer>().material;


		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShaBu_072_SolidMesh");

		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShaBu_072_SolidMeshFenMo");

		gmeSolidMeshKeLi = new GameObject[10];
		for(int i = 0; i < 10; i++)
		{
			// Because i stays below 10, "0" + i yields two-digit suffixes, "ShaBu_072_Solid00"
			// through "ShaBu_072_Solid09".
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShaBu_072_Solid0" + i);
		}


		// others
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MESH001");

		// 气体效果
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShaBu_072_GasMesh");

		initMeshScale = 1f;
	}

	//	Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start()
	{
		// HRCount must equal the first dimension of HRStep, since the array is sized from it on
		// the next lines.
		labObj.labRongQi.HRCount = 5;

		labObj.labRongQi.degStep = 6f;

		// Five rows of two values each, with the first column rising from 0.00098 to 0.04071.
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2]; // 线性内插用数组
		labObj.labRongQi.HRStep[0, 0] = 0.00098f;
		labObj.labRongQi.HRStep[0, 1] = 0.0068f;

		labObj.labRongQi.HRStep[1, 0] = 0.00271f;
		labObj.labRongQi.HRStep[1, 1] = 0.0157f;

		labObj.labRongQi.HRStep[2, 0] = 0.00519f;
		labObj.labRongQi.HRStep[2, 1] = 0.02015f;

		labObj.labRongQi.HRStep[3, 0] = 0.00964f;
		labObj.labRongQi.HRStep[3, 1] = 0.02306f;

		labObj.labRongQi.HRStep[4, 0] = 0.04071f;
		labObj.labRongQi.HRStep[4, 1] = 0.02683f;

		// First Create
		labObj.labRongQi.CreatInitMesh(true, true, true);


		labObj.labRongQi.HVCount = 4;
		// The first column reuses HRStep rows 0, 1, 2 and 4, leaving out 0.00964; the second
		// column runs 1, 3, 5, 50.
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2]; // 线性内插用数组
		labObj.labRongQi.HVStep[0, 0] = 0.00098f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 1f;

		labObj.labRongQi.HVStep[1, 0] = 0.00271f * initMeshScale;
		labObj.labRongQi.HVStep[1, 1] = 3f;

		labObj.labRongQi.HVStep[2, 0] = 0.00519f * initMeshScale;
		labObj.labRongQi.HVStep[2, 1] = 5f;

		labObj.labRongQi.HVStep[3, 0] = 0.04071f * initMeshScale;
		labObj.labRongQi.HVStep[3, 1] = 50f;


		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 60f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;

		labObj.labRongQi.QDStep[1, 0] = 15f;
		labObj.labRongQi.QDStep[1, 1] = 100f;
		labObj.labRongQi.QDStep[1, 2] = 0f;


		// Solid 棒状物设定
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0f;

		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;

		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = 0f;


		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f); 

		labObj.labRongQi.isFaMenOpen = true;

		labObj.labRongQi.yBottomQD = 0.083f;

		labObj.labRongQi.yRongQi = 0f;

		labObj.labRongQi.maxHeightQD = 0.01f;

		// GuanLianXPart
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;

		// Runs after fMaxV is taken from the last HVStep row: 50 × 1e-6 gives 5e-5.
		LabRongQi.initGasDX(labObj.chemContainer);

		// 初始化
		labObj.gmeObj.transform.position = labObj.position0;

		// Transform.Rotate turns relative to the current rotation, so it is cleared first;
		// otherwise eulerAngles0 would be added on top of whatever rotation the object already
		// has.
		labObj.gmeObj.transform.rotation = Quaternion.identity; // 先复位到世界坐标系

		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

		labObj.gmeObj.transform.localScale = labObj.scale0;

		// 设置刚体状态
		if(labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();

		// 刷新关联物
		UpdateLinkToPropertys();

		// Update one time
		Update();
	}

	//	Update is called once per frame
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		//---------------------------
		//　Draw
		//---------------------------

		labObj.chemContainer.isMiFeng = false;
		// isMiFeng is cleared each frame just before DrawAll.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

		//---------------------------
		//　Detach
		//---------------------------

		// 掉落处理：独自
		labObj.labRongQi.DealYiChu(labObj);

		//---------------------------
		//　リンク_座標移動
		//---------------------------

		UpdateLinkByPropertys();

		// Refreshed once before UpdateLinkTos and again after the transform moves, so
		// linkToPropertys[0] ends the frame holding the final position.
		UpdateLinkToPropertys();

		// 刷新物体之间的关系
		Lab3D.UpdateLinkTos(labObj);

		//---------------------------
		//　Transform更新
		//---------------------------

		UpdateTransFormForLink();

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();

		UpdateLinkToPropertys();
	}

	//------------------------------------
	//　リンク先座標更新
	//------------------------------------

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{


	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// linkToPropertys needs at least one entry, or indexing slot 0 throws.
		labObj.linkToPropertys[0].position = gameObject.transform.position;
	
	}

	//------------------------------------
	//　リンク先Transform更新
	//------------------------------------

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		//--------------------
		//　マウス操作中
		//--------------------

		if (gameObject.layer == LayerMask.NameToLayer(Lab3D.LAYER_NAME_GRAB) && Lab3D.mouseState == 1)
		{
			// While the object is on the grab layer and mouseState is 1, link following is skipped
			// so it does not override the drag.
			return;
		}

		// Each non-child link overwrites the whole position, so with several such links the last
		// one in the list wins.
		foreach (var lkdTo in labObj.linkedTos)
		{
			// 被リンク先座標変更

			if (lkdTo.linkType != LabObject.LINK_TYPE_CHILD)
			{
				// 式
				/*
					リンクオブジェクトの座標 　=　リンクコンテナの座標　＋　リンクコンテナからリンクオブジェクトへの距離
				*/

				// 更新
				labObj.gmeObj.transform.position = lkdTo.linkByProperty.position
				                                   + lkdTo.relativePosition;

				continue;
			}

			// 自分が掴まれていない場合

			if (labObj.gmeObj.layer != LayerMask.NameToLayer(Lab3D.LAYER_NAME_GRAB) && labObj.linkedTos.Count != 1)
			{
				// Child links act only when the object is on the grab layer or has exactly one
				// linked entry.
				continue;
			}

			GameObject lnkToObj = Lab3D.FindLabObjectByGuid(lkdTo.guid).gmeObj;

			// Only z comes from the linked object; x and y are kept, so a position of (1, 2, 3)
			// linked to an object at z = 5 becomes (1, 2, 5).
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, lnkToObj.transform.position.z);
		}
	}
}
