/*
 * Sets up and drives one container object in a 3D lab scene: it registers a LabObjectChem
 * describing the object, builds its vessel profile and volume tables, and then runs its contents,
 * links and physics each frame. Awake fills in identity, table limits, link points and the menu,
 * then adds the object to Lab3D.labObjs. Start pairs it with a child free object, fills the
 * labRongQi geometry tables and particle systems, and applies the starting transform. Update moves
 * flagged contents into the paired child, sets the sealed flag, draws contents, handles the switch
 * and the rubber tube, and settles the object against its links. UpdateLinkByPropertys and
 * UpdateLinkToPropertys copy current world positions into the link records and are called again
 * after any step that moves the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class _QiPuFaShengQiMain_S : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private GameObject gmeFreeObject;

	private GameObject gmeLinkByCenterDaoGuan;

	private GameObject gmeXiangPiGuan;

	/// <summary>
	/// Public and never assigned in this class, so it must be set from outside; Update rotates it
	/// to show fSwitch1.
	/// </summary>
	public GameObject gmeShapeKaiGuan;

	private GameObject gmeLiquidMesh;

	/// <summary>
	/// Scale factor for every hard-coded length in this class: the body's x scale divided by 6.3,
	/// so a body scaled 6.3 gives 1 and one scaled 3.15 gives 0.5.
	/// </summary>
	private float initMeshScale;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten child objects whose names are a shared prefix plus the digits 0 to 9, filled in Awake
	/// and handed to DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	private GameObject gmePSFennerelDianTypeA;

	private GameObject gmePSFennerelDianTypeB;

	private LabObjectChem labObj;

	/// <summary>
	/// The LabObjectChem of the child free object found in Start; Update sends contents into its
	/// chemContainer.
	/// </summary>
	private LabObjectChem labObjFreeObject;

	/// <summary>
	/// Chosen from the object's name prefix in Awake; later parsed with float.Parse to scale every
	/// volume figure by mlType/250.
	/// </summary>
	private string mlType;

	/// <summary>
	/// Inset from each desktop edge in x and z, so the object's allowed positions stay that far
	/// inside the desktop bounds.
	/// </summary>
	private float halfR;

	private void Awake()
	{
		this.gmeObjMain = base.gameObject;
		// Each lookup finds a child by the start of its name, so renamed clones still resolve as
		// long as the prefix stays the same.
		this.gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32486));
		this.gmeLinkByCenterDaoGuan = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41346));
		this.gmeXiangPiGuan = Lab3D.GetChildGameObjectStartsWith(this.gmeLinkByCenterDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41388));
		this.gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
		this.gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
		this.gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
		this.gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
		// Picks the variant from the name prefix and renames the object to a fresh prefix plus
		// Lab3D.ObjNameNO, then increments that counter. If neither prefix matches, mlType stays
		// null and the counter is not advanced.
		if (this.gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41424)))
		{
			this.mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33476);
			this.gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41474) + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41524)))
		{
			this.mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100);
			this.gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41574) + Lab3D.ObjNameNO++;
		}
		this.gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
		this.gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
		// Must run after gmeBody is found, and before the menu position and every table in Start,
		// since they all multiply by initMeshScale.
		this.initMeshScale = this.gmeBody.transform.localScale.x / 6.3f;
		this.gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
		this.gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
		this.gmeSolidMeshKeLi = new GameObject[10];
		int i = 0;
		while (i < 10)
		{
			this.gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
			i++;
		}
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = this.gmeObjMain;
		this.labObj.name = this.gmeObjMain.name;
		// ObjNameNO - 1 is the number just used in the rename above, so the shown name and the
		// object's name carry the same number.
		this.labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41624) + (Lab3D.ObjNameNO - 1);
		this.labObj.parentName = string.Empty;
		if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33476))
		{
			this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41638);
			this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41738);
			// The two variants differ here only in the inset used for the desktop limits below:
			// 0.035 or 0.045.
			this.halfR = 0.035f;
		}
		else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100))
		{
			this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41786);
			this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41886);
			this.halfR = 0.045f;
		}
		else
		{
			UnityEngine.Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41934));
		}
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = true;
		this.labObj.isUseGravity = true;
		this.labObj.isKinematic = false;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		// Example: with desktopMin.x = -1 and halfR = 0.035, the lowest allowed x is -0.965; y
		// gets no inset.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + this.halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + this.halfR);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - this.halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - this.halfR);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		// First link-by point, an area around the object's own position where another object can
		// attach; UpdateLinkByPropertys writes index 0 as the object's position, so this entry has
		// to stay first.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41958);
		linkByProperty.maxLinkCount = 1;
		if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33100))
		{
			linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41996);
			linkByProperty.rangeMin.x = -0.04f;
			linkByProperty.rangeMax.x = 0.04f;
			linkByProperty.rangeMin.y = -0.04f;
			linkByProperty.rangeMax.y = 0.08f;
			linkByProperty.rangeMin.z = -0.04f;
			linkByProperty.rangeMax.z = 0.04f;
		}
		else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33476))
		{
			linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42040);
			linkByProperty.rangeMin.x = -0.03f;
			linkByProperty.rangeMax.x = 0.03f;
			// These bounds equal 0.2/6.3 and 0.4/6.3, the same divisor that is used for
			// initMeshScale.
			linkByProperty.rangeMin.y = -0.03174603f;
			linkByProperty.rangeMax.y = 0.06349206f;
			linkByProperty.rangeMin.z = -0.03f;
			linkByProperty.rangeMax.z = 0.03f;
		}
		this.labObj.linkByPropertys.Add(linkByProperty);
		// Second link-by point, at the centre tube child, with a very thin z range; its linkType
		// key 18496 is the same one Update checks to show or hide the rubber tube, and it must
		// stay at index 1.
		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18496);
		linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41346);
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.01f;
		linkByProperty.rangeMax.x = 0.01f;
		linkByProperty.rangeMin.y = -0.01f;
		linkByProperty.rangeMax.y = 0.01f;
		linkByProperty.rangeMin.z = -0.0001f;
		linkByProperty.rangeMax.z = 0.0001f;
		this.labObj.linkByPropertys.Add(linkByProperty);
		// Two link-to entries share one linkNameSW and differ only in linkType; both start at the
		// origin, and UpdateLinkToPropertys then moves them to the object's position.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41958);
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		this.labObj.linkToPropertys.Add(linkToProperty);
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17604);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41958);
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		this.labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(this.labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41958));
		this.labObj.intDates.Add(0);
		this.labObj.strDates.Add(string.Empty);
		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		// The menu offset scales with the body: 30 units on each axis at initMeshScale 1, 15 at
		// 0.5. All four entries start with state 1.
		this.labObj.labMenu.menuPosition = new Vector3(30f * this.initMeshScale, 30f * this.initMeshScale, 0f);
		this.labObj.labMenu.iCount = 4;
		this.labObj.labMenu.strMenu = new string[4];
		this.labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
		this.labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
		this.labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
		this.labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
		this.labObj.labMenu.iMenuState = new int[4];
		this.labObj.labMenu.iMenuState[0] = 1;
		this.labObj.labMenu.iMenuState[1] = 1;
		this.labObj.labMenu.iMenuState[2] = 1;
		this.labObj.labMenu.iMenuState[3] = 1;
		this.labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
		// Registering here, in Awake, puts the object in Lab3D.labObjs before Start runs, when the
		// paired child is looked for.
		Lab3D.labObjs.Add(this.labObj);
	}

	private void Start()
	{
		// This is done in Start and not in Awake because Unity calls Awake on active objects
		// before any Start, so by now the child's own component has registered its LabObject. The
		// first search matches that record by its GameObject, then links parent and child
		// containers both ways.
		this.gmeFreeObject = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42084));
		UnityEngine.Debug.Log(this.gmeFreeObject.name);
		bool isFreeObjectFound = false;
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == this.gmeFreeObject)
			{
				this.labObjFreeObject = labObject as LabObjectChem;
				this.labObjFreeObject.parentName = base.gameObject.name;
				this.labObjFreeObject.chemContainer.parentLabObj = this.labObj;
				this.labObj.chemContainer.sonLabObj = this.labObjFreeObject;
				isFreeObjectFound = true;
				break;
			}
		}
		// Fallback when no record points at the child GameObject: take a record whose parentName
		// is this object and whose name has the free-object prefix, then bind it to the child by
		// copying its name, setting gmeObj and giving it to the child's _FreeObjectForQiPu_S.
		if (!isFreeObjectFound)
		{
			foreach (LabObject labObject2 in Lab3D.labObjs)
			{
				if (labObject2.parentName == this.labObj.name && labObject2.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42084)))
				{
					this.labObjFreeObject = labObject2 as LabObjectChem;
					this.labObjFreeObject.chemContainer.parentLabObj = this.labObj;
					this.labObj.chemContainer.sonLabObj = this.labObjFreeObject;
					this.gmeFreeObject.name = this.labObjFreeObject.name;
					this.labObjFreeObject.gmeObj = this.gmeFreeObject;
					this.gmeFreeObject.GetComponent<_FreeObjectForQiPu_S>().labObj = labObject2 as LabObjectChem;
					isFreeObjectFound = true;
					break;
				}
			}
		}
		// The rubber tube starts hidden; Update shows it only while a tube-type link is attached.
		this.gmeXiangPiGuan.SetActive(false);
		// Profile table of 41 rows with degStep 6. Column 0 holds heights rising from 0.002 to
		// 0.14813, and column 1 holds a value at each height; both are scaled by initMeshScale.
		this.labObj.labRongQi.HRCount = 41;
		this.labObj.labRongQi.degStep = 6f;
		this.labObj.labRongQi.HRStep = new float[this.labObj.labRongQi.HRCount, 2];
		this.labObj.labRongQi.HRStep[0, 0] = 0.002f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[1, 0] = 0.00819f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[2, 0] = 0.0099f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[3, 0] = 0.01189f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[4, 0] = 0.01413f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[5, 0] = 0.01701f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[6, 0] = 0.02005f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[7, 0] = 0.02344f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[8, 0] = 0.02714f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[9, 0] = 0.03168f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[10, 0] = 0.03732f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[11, 0] = 0.03976f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[12, 0] = 0.04384f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[13, 0] = 0.04614f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[14, 0] = 0.04977f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[15, 0] = 0.05452f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[16, 0] = 0.06019f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[17, 0] = 0.06274f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[18, 0] = 0.06514f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[19, 0] = 0.07168f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[20, 0] = 0.07357f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[21, 0] = 0.07536f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[22, 0] = 0.07684f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[23, 0] = 0.07771f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[24, 0] = 0.07879f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[25, 0] = 0.08017f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[26, 0] = 0.08242f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[27, 0] = 0.08498f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[28, 0] = 0.08825f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[29, 0] = 0.09096f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[30, 0] = 0.095f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[31, 0] = 0.10006f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[32, 0] = 0.10512f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[33, 0] = 0.10977f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[34, 0] = 0.11279f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[35, 0] = 0.11631f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[36, 0] = 0.12035f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[37, 0] = 0.12786f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[38, 0] = 0.13339f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[39, 0] = 0.13942f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[40, 0] = 0.14813f * this.initMeshScale;
		// Every column-1 value is reduced by 0.0003 scaled units; at scale 1, row 0 becomes
		// 0.02305 - 0.0003 = 0.02275.
		this.labObj.labRongQi.HRStep[0, 1] = 0.02305f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[1, 1] = 0.04137f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[2, 1] = 0.04439f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[3, 1] = 0.04673f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[4, 1] = 0.04858f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[5, 1] = 0.05018f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[6, 1] = 0.0511f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[7, 1] = 0.05144f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[8, 1] = 0.05101f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[9, 1] = 0.04999f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[10, 1] = 0.04786f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[11, 1] = 0.04659f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[12, 1] = 0.04344f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[13, 1] = 0.04114f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[14, 1] = 0.03761f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[15, 1] = 0.0325f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[16, 1] = 0.02509f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[17, 1] = 0.01998f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[18, 1] = 0.01329f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[19, 1] = 0.01298f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[20, 1] = 0.01329f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[21, 1] = 0.01395f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[22, 1] = 0.01523f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[23, 1] = 0.01687f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[24, 1] = 0.01922f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[25, 1] = 0.02157f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[26, 1] = 0.02459f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[27, 1] = 0.02745f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[28, 1] = 0.03016f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[29, 1] = 0.03185f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[30, 1] = 0.03364f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[31, 1] = 0.03461f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[32, 1] = 0.03451f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[33, 1] = 0.03374f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[34, 1] = 0.03302f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[35, 1] = 0.03216f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[36, 1] = 0.03068f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[37, 1] = 0.02674f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[38, 1] = 0.02127f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[39, 1] = 0.01529f * this.initMeshScale - 0.0003f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[40, 1] = 0.01545f * this.initMeshScale - 0.0003f * this.initMeshScale;
		// CreatInitMesh is called only after all 41 rows have been filled.
		this.labObj.labRongQi.CreatInitMesh(true, true, true);
		// Five height-to-volume pairs, with heights scaled by initMeshScale and volumes by
		// mlType/250. Example: if mlType parses to 500, the volumes 250, 260, 400 and 410 become
		// 500, 520, 800 and 820.
		this.labObj.labRongQi.HVCount = 5;
		this.labObj.labRongQi.HVStep = new float[this.labObj.labRongQi.HVCount, 2];
		this.labObj.labRongQi.HVStep[0, 0] = 0.002f * this.initMeshScale;
		this.labObj.labRongQi.HVStep[0, 1] = 0f;
		this.labObj.labRongQi.HVStep[1, 0] = 0.0656f * this.initMeshScale;
		this.labObj.labRongQi.HVStep[1, 1] = 250f * float.Parse(this.mlType) / 250f;
		this.labObj.labRongQi.HVStep[2, 0] = 0.0776f * this.initMeshScale;
		this.labObj.labRongQi.HVStep[2, 1] = 260f * float.Parse(this.mlType) / 250f;
		this.labObj.labRongQi.HVStep[3, 0] = 0.1398f * this.initMeshScale;
		this.labObj.labRongQi.HVStep[3, 1] = 400f * float.Parse(this.mlType) / 250f;
		this.labObj.labRongQi.HVStep[4, 0] = 0.148f * this.initMeshScale;
		this.labObj.labRongQi.HVStep[4, 1] = 410f * float.Parse(this.mlType) / 250f;
		// Two rows of three values each: an angle of 90 with zeros, then 28 with 435·mlType/250,
		// which is above the 410·mlType/250 top of the volume table.
		this.labObj.labRongQi.QDCount = 2;
		this.labObj.labRongQi.QDStep = new float[this.labObj.labRongQi.QDCount, 3];
		this.labObj.labRongQi.QDStep[0, 0] = 90f;
		this.labObj.labRongQi.QDStep[0, 1] = 0f;
		this.labObj.labRongQi.QDStep[0, 2] = 0f;
		this.labObj.labRongQi.QDStep[1, 0] = 28f;
		this.labObj.labRongQi.QDStep[1, 1] = 435f * float.Parse(this.mlType) / 250f;
		this.labObj.labRongQi.QDStep[1, 2] = 0f;
		// Three angle/offset pairs (-90, 0 and 90 degrees) with offsets of +0.018, 0 and -0.018
		// scaled units.
		this.labObj.labRongQi.QDSolidCount = 3;
		this.labObj.labRongQi.QDSolidStep = new float[this.labObj.labRongQi.QDSolidCount, 2];
		this.labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		this.labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * this.initMeshScale;
		this.labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		this.labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		this.labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		this.labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * this.initMeshScale;
		// The pour point and the top of the tube axis both sit at height 0.1777 scaled units;
		// maxHeightQD adds a fixed 0.05 that is not scaled.
		this.labObj.labRongQi.qingDaoPoint = new Vector2(-0.02f * this.initMeshScale, 0.1777f * this.initMeshScale);
		this.labObj.labRongQi.yBottomQD = 0.002f;
		this.labObj.labRongQi.maxHeightQD = 0.1777f * this.initMeshScale + 0.05f;
		this.labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * this.initMeshScale, 0f);
		this.labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1777f * this.initMeshScale, 0f);
		this.labObj.labRongQi.daoGuanAxisR = 0.01f * this.initMeshScale;
		// Capacity equals the last volume entry, 410·mlType/250, times 1E-06; the gas setup on the
		// next line is called only after this is set.
		this.labObj.chemContainer.fMaxV = 410f * float.Parse(this.mlType) / 250f * 1E-06f;
		LabRongQi.initGasDX(this.labObj.chemContainer);
		this.labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		this.labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		this.labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
		// Each particle system gets its emission and shape modules cached and is stopped at the
		// start; DrawQiPao and DrawFennerelDian receive the same objects each frame.
		this.labObj.labRongQi.psSolidQiPao = this.gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		this.labObj.labRongQi.emSolidQiPao = this.labObj.labRongQi.psSolidQiPao.emission;
		this.labObj.labRongQi.shapeSolidQiPao = this.labObj.labRongQi.psSolidQiPao.shape;
		this.labObj.labRongQi.psSolidQiPao.Stop();
		this.labObj.labRongQi.psLiquidQiPao = this.gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		this.labObj.labRongQi.emLiquidQiPao = this.labObj.labRongQi.psLiquidQiPao.emission;
		this.labObj.labRongQi.shapeLiquidQiPao = this.labObj.labRongQi.psLiquidQiPao.shape;
		this.labObj.labRongQi.psLiquidQiPao.Stop();
		this.labObj.labRongQi.psFennerelDianTypeA = this.gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
		this.labObj.labRongQi.emFennerelDianTypeA = this.labObj.labRongQi.psFennerelDianTypeA.emission;
		this.labObj.labRongQi.shapeFennerelDianTypeA = this.labObj.labRongQi.psFennerelDianTypeA.shape;
		this.labObj.labRongQi.psFennerelDianTypeA.Stop();
		this.labObj.labRongQi.psFennerelDianTypeB = this.gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
		this.labObj.labRongQi.emFennerelDianTypeB = this.labObj.labRongQi.psFennerelDianTypeB.emission;
		this.labObj.labRongQi.shapeFennerelDianTypeB = this.labObj.labRongQi.psFennerelDianTypeB.shape;
		this.labObj.labRongQi.psFennerelDianTypeB.Stop();
		// Rebuilds the transform from the values recorded in Awake: position, then identity
		// rotation followed by a Rotate by eulerAngles0, then scale.
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		if (this.labObj.isRigidbody)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
		}
		// Clamps to the desktop limits before the first link positions are written, so the link
		// records start from a valid place.
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	private void LateUpdate()
	{
		// Runs after Update each frame and passes each particle object's local position along with
		// the labObj; the last argument is 0 for both bubble systems and 1 for the
		// FennerelDianTypeA system.
		LabRongQi.PSXiuZheng(this.labObj.labRongQi.psSolidQiPao, this.labObj, this.gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(this.labObj.labRongQi.psLiquidQiPao, this.labObj, this.gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(this.labObj.labRongQi.psFennerelDianTypeA, this.labObj, this.gmePSFennerelDianTypeA.transform.localPosition, 1);
	}

	private void Update()
	{
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		int i = 0;
		while (i < this.labObj.chemContainer.yp.Count)
		{
			// Items whose subWuTai matches key 42122 are sent to the child's container by symbol,
			// with a limit of 1E+08 that the call is given as its amount. A return of -1 logs an
			// error; any other index is marked iType 1 in the child.
			if (this.labObj.chemContainer.yp[i].subWuTai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42122))
			{
				int ypIndex = LabRongQi.SendYPBySymbol(this.labObj.chemContainer.yp[i].symbol, this.labObj.chemContainer, this.labObjFreeObject.chemContainer, 1E+08f, true);
				if (ypIndex == -1)
				{
					UnityEngine.Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42130));
				}
				else
				{
					this.labObjFreeObject.chemContainer.iType[ypIndex] = 1;
				}
			}
			i++;
		}
		// Reset on every frame, so the sealed flag holds only while the matching link still passes
		// the distance test below.
		this.labObj.chemContainer.isMiFeng = false;
		GameObject linkedObj = null;
		LabObjectChem labObjectChem = null;
		foreach (Lab3D.LinkedBy linkedBy in this.labObj.linkedBys)
		{
			if (linkedBy.linkType.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41958)))
			{
				labObjectChem = (LabObjectChem)Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
				linkedObj = labObjectChem.gmeObj;
				// Sealed means the linked object, once lowered by 0.04 scaled units, lies within
				// 0.001 of this object's position. The loop stops at the first link of the
				// matching type, whether or not it passes.
				if (Vector3.Distance(linkedObj.transform.position - new Vector3(0f, 0.04f * this.initMeshScale, 0f), base.transform.position) < 0.001)
				{
					this.labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
		}
		// The drawing calls take the child objects by ref, and they run after the sealed flag and
		// the content transfer for this frame.
		this.labObj.labRongQi.DrawAll(this.labObj, ref this.gmeLiquidMesh, ref this.gmeGasMesh, ref this.gmeSolidMeshFenMo, ref this.gmeSolidMeshKeLi);
		this.labObj.labRongQi.DrawQiPao(this.labObj, ref this.gmePSQiPaoTypeA, ref this.gmePSQiPaoTypeB);
		this.labObj.labRongQi.DrawFennerelDian(this.labObj, ref this.gmePSFennerelDianTypeA, ref this.gmePSFennerelDianTypeB);
		this.labObj.labRongQi.DealQingDao(this.labObj, 0f);
		this.labObj.labRongQi.DealYiChu(this.labObj);
		this.gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
		// fSwitch1 maps to a turn about y: a value of 1 gives 0 degrees and 0 gives 90 degrees.
		this.gmeShapeKaiGuan.transform.Rotate(0f, 90f - 90f * this.labObj.fSwitch1, 0f);
		// When the cut plane rises above 0.1175 scaled units while the switch is open, the switch
		// is forced shut, re-rotated and a warning shown, and any slider panel bound to this
		// object is destroyed.
		if (this.labObj.labRongQi.cutPlanePosition.y > 0.1175f * this.initMeshScale && this.labObj.fSwitch1 != 0f)
		{
			this.labObj.fSwitch1 = 0f;
			this.gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
			this.gmeShapeKaiGuan.transform.Rotate(0f, 90f - 90f * this.labObj.fSwitch1, 0f);
			Lab3D.ShowWaringPanel(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42156));
			GameObject sliderPanel = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32910));
			if (sliderPanel != null && sliderPanel.GetComponent<_PanelSliderBar_S>().labObject == this.labObj)
			{
				UnityEngine.Object.DestroyImmediate(sliderPanel);
			}
		}
		// Gas moves to the linked object only while one is found above, this object's liquid
		// stands below 0.04 scaled units, and the linked object's liquidV is under 0.001.
		if (linkedObj != null && this.labObj.labRongQi.liquidHeight < 0.04f * this.initMeshScale && labObjectChem.labRongQi.liquidV < 0.001)
		{
			ChemKernel.SendQTBetween2RongQi(this.labObj, labObjectChem);
		}
		// While the object is on the layer named by key 482 with mouseState 1, or while it is
		// pouring, gravity is switched off and the body is put to sleep with zero velocity so it
		// stays where it is held.
		if ((this.gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1) || this.labObj.labRongQi.isQingDao)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
			this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			Rigidbody rigidbody = this.labObj.gmeObj.GetComponent<Rigidbody>();
			// Otherwise the stored physics flags are restored and horizontal velocity is cleared,
			// keeping only the vertical part so the object can fall but not slide.
			rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
		}
		// Checks every link instead of stopping at the first, and shows the rubber tube if any
		// link uses the tube link type.
		bool isTubeLinked = false;
		int j = 0;
		while (j < this.labObj.linkedBys.Count)
		{
			if (this.labObj.linkedBys[j].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18496))
			{
				isTubeLinked = true;
			}
			j++;
		}
		this.gmeXiangPiGuan.SetActive(isTubeLinked);
		// Shadows are cast only when Lab3D.isAlwaysShowShadow is set or while the object is on the
		// layer named by key 482.
		if (Lab3D.isAlwaysShowShadow || this.gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
		{
			this.gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			this.gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		// The order matters: link records are refreshed, links are applied, the object snaps to
		// them and is clamped, and then the records are refreshed again so that other objects read
		// this frame's final position.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
		// Indexes 0 and 1 are the two link-by entries added in Awake, in that order, so this must
		// not run before Awake.
		this.labObj.linkByPropertys[0].position = base.gameObject.transform.position;
		this.labObj.linkByPropertys[1].position = this.gmeLinkByCenterDaoGuan.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			// Every link-to entry follows the object's origin; the zero offsets set in Awake are
			// overwritten.
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Skips snapping while the object is held, using the same layer and mouse test as in
		// Update.
		if (this.gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// For any link type other than key 648, the body turns kinematic and the object is
			// placed at the linking point plus the stored relative offset; a later entry overrides
			// an earlier one.
			if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1)
			{
				// For key 648 links, only z is copied from the linked object, and only while the
				// object is on the layer named by key 482 or has exactly one link; x and y keep
				// their own values.
				GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
			}
		}
	}
}
