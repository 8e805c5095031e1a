using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a chemistry lab object in Awake and Start, then runs a per-frame state machine in Update:
/// it animates the ignition, shrinks the body as its stored amount is used up, finds the container
/// the flame sits in, and puts out the flame when there is too little O2 or the amount runs out.
/// </summary>
public class MuTiaoHuoxin : MonoBehaviour
{
	/// <summary>
	/// Material put onto gmeHuoXin when ignition completes, replacing whatever it had.
	/// </summary>
	public Material Huox;

	public GameObject gmeHuoXin;
	public GameObject gmeBodyCube;
	public GameObject gmeFire;
	/// <summary>
	/// Located by name prefix in Start rather than assigned in the inspector, so it is null during
	/// Awake.
	/// </summary>
	private GameObject gmeSmoke;
	public GameObject gmeHuoChai;

	public int iDianRanState; // 0不燃饶 1点燃过程中 2燃烧中

	/// <summary>
	/// Shared record registered in Lab3D.labObjs; Update reads and writes its container, its
	/// parentName and its isDianRaning flag every frame.
	/// </summary>
	private LabObjectChem labObj;

	void Awake()
	{
		// The post-increment means the name and showName get the same number: with ObjNameNO at 5,
		// both end in 5 and the counter becomes 6.
		this.gameObject.name = "木条火星" + Lab3D.ObjNameNO++;

		labObj = new LabObjectChem();
		labObj.gmeObj = this.gameObject;

		labObj.name = this.gameObject.name;
		labObj.showName = "木条火星" + (Lab3D.ObjNameNO - 1);
		labObj.isMenuEnable = true;

		labObj.labMenu = new LabMenu();
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "删除";
		labObj.labMenu.iCount = 2;

		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;

		Lab3D.labObjs.Add(labObj);

		//--------------------------
		Lab3D.AddTCBoxA(labObj, "木条火星");

		//---------------------
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;

		// Raises the lower position limit 0.2 above the desktop's lowest point, while the upper
		// limit is the desktop's highest point.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

		//--------------------
		labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;

		//--------------------
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		//--------------------
		labObj.isCastShadows = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.isRigidbody = false;

		labObj.parentName = string.Empty;

		labObj.labMenu.menuPosition = new Vector3(35, 0, 0);

		// Stays hidden until Update plays the ignition animation.
		gmeHuoChai.SetActive(false);
	}

	// Use this for initialization
	void Start()
	{
		//容器类型
		labObj.chemContainer.isMiFeng = true;
		// The object's own O2 entry serves as its burnable amount; 0.1 is the full amount that
		// Update divides by to size the body.
		labObj.chemContainer.AddYP(Chemicals.ChemicalNameO2, 0.1f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(Chemicals.ChemicalNameO2)] = 1;
		labObj.chemContainer.iHeatingType = 3;

		//--------------
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "SmokeTipFire");

		//----------------------
		gmeSmoke.GetComponent<ParticleSystem>().Stop();

		gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 0.0863f));
	}

	// Update is called once per frame
	void Update()
	{
		if (labObj.isDianRaning)
		{
			// Ignition is cancelled outright while exactly one other object links to this one.
			if (labObj.linkedBys.Count == 1)
			{
				labObj.isDianRaning = false;
				iDianRanState = 0;
			}
			else
			{
				if (iDianRanState == 0)
				{
					//---------------------动画
					gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0.0f);
					gmeHuoChai.SetActive(true);
					// Moves over one second; the state-1 check below waits for arrival within
					// 0.001 rather than for a completion event.
					iTween.MoveTo(gmeHuoChai, this.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0.0f), 1.0f);
					iDianRanState = 1;
				}

				if (iDianRanState == 1)
				{
					if (UnityEngine.Vector3.Distance(gmeHuoChai.transform.position,
						this.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0.0f)) < 0.001f)
					{
						labObj.isDianRaning = false;
						gmeHuoChai.SetActive(false);
						gmeFire.SetActive(true);

						gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
						gmeFire.GetComponent<ParticleSystem>().startSize = 0.04f;
						gmeFire.GetComponent<ParticleSystem>().Play();
						labObj.chemContainer.iHeatingType = 3;

						iDianRanState = 2;
						iTween.Stop(gmeHuoChai);
						// Returns the hidden piece to its start point so a later ignition can
						// replay the same move.
						gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0.0f);
					}
				}
			}
		}

		if (iDianRanState == 2)
		{
			float fuelMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Chemicals.ChemicalNameO2)];
			// Body height and flame point follow the remaining amount: at 0.05 the scale is 0.5
			// and HuoXin's local y is -0.2*0.5+0.0025 = -0.0975.
			gmeBodyCube.transform.localScale = new Vector3(1.0f, fuelMol / 0.1f, 1.0f);
			gmeHuoXin.transform.localPosition = new Vector3(0.0f, -0.2f * (fuelMol / 0.1f) + 0.0025f, 0.0f);

			gmeFire.transform.position = gmeHuoXin.transform.position;
			Vector3 firePosition = gmeFire.transform.position;

			//--------------------查找所在容器
			LabObjectChem nearContainer = null;
			foreach (LabObject obj in Lab3D.labObjs)
			{
				if (obj.name == labObj.name)
				{
					continue;
				}

				// Every path that continues without breaking resets nearContainer to null, so
				// after the loop it is non-null only if the flame was found inside a container.
				nearContainer = obj as LabObjectChem;
				if (nearContainer == null)
				{
					continue;
				}

				Vector3 localPosition = nearContainer.gmeObj.transform.InverseTransformPoint(firePosition);
				float axisR2 = nearContainer.labRongQi.daoGuanAxisR * nearContainer.labRongQi.daoGuanAxisR;

				// Rejects points outside the container's axis span, with 0.02 trimmed off the top.
				if (localPosition.y < nearContainer.labRongQi.daoGuanAxisMin.y || localPosition.y > nearContainer.labRongQi.daoGuanAxisMax.y - 0.02f)
				{
					labObj.parentName = string.Empty;
					nearContainer = null;
					continue;
				}

				// isDaoZhi flips which side of the cut plane counts as inside.
				bool isInside = nearContainer.labRongQi.isDaoZhi
					? localPosition.y < nearContainer.labRongQi.cutPlanePosition.y
					: localPosition.y > nearContainer.labRongQi.cutPlanePosition.y;

				float distance2 = localPosition.x * localPosition.x + localPosition.z * localPosition.z;

				if (isInside)
				{
					if (distance2 <= axisR2)
					{
						labObj.parentName = nearContainer.name;
						break;
					}

					labObj.parentName = string.Empty;
					nearContainer = null;
					continue;
				}

				// Within the radius but past the cut plane, the flame is put out and the search
				// stops.
				if (distance2 <= axisR2)
				{
					labObj.chemContainer.iHeatingType = 0;
					gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
					gmeFire.GetComponent<ParticleSystem>().Stop();

					labObj.parentName = string.Empty;
					nearContainer = null;
					break;
				}

				labObj.parentName = string.Empty;
				nearContainer = null;
			}

			//--------------------
			bool hasGas = false;
			// Only in this one scene does CO2 above 1e-7 in the container keep the flame burning
			// at double rate with a changed tint, and it also skips the low-O2 check below.
			if (Lab3D.currentSceneName == "chm_chu_049" && nearContainer != null)
			{
				for (int r = 0; r < nearContainer.chemContainer.yp.Count; r++)
				{
					if (nearContainer.chemContainer.yp[r].symbol == Chemicals.ChemicalNameCO2 && nearContainer.chemContainer.yp_mol[r] > 1e-7f)
					{
						hasGas = true;
					}
				}

				if (hasGas)
				{
					gmeFire.GetComponent<ParticleSystem>().startSize = 0.04f;
					labObj.chemContainer.fanYingSpeed = 1.0f;

					int fuelIndex = labObj.chemContainer.GetYPIndex(Chemicals.ChemicalNameO2);
					if (labObj.chemContainer.yp_mol[fuelIndex] > 0.0002f)
					{
						labObj.chemContainer.yp_mol[fuelIndex] -= 0.002f * Time.deltaTime;
					}

					gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.212f, 0.766f, 0.867f, 0.0863f));
				}
			}

			//=======================
			float gasRatio = 0.0f;
			if (nearContainer != null)
			{
				float gasMol = 0.0f;
				int gasIndex = nearContainer.chemContainer.GetYPIndex(Chemicals.ChemicalNameO2);
				if (gasIndex != -1)
				{
					gasMol = nearContainer.chemContainer.yp_mol[gasIndex];
				}

				// A container holding almost no gas gives a ratio of 0, which puts the flame out.
				if (nearContainer.chemContainer.all_qiti_mol < 1e-10)
				{
					gasRatio = 0.0f;
				}
				else
				{
					gasRatio = gasMol / nearContainer.chemContainer.all_qiti_mol;
				}
			}
			else
			{
				// Outside any container the air share is taken as 0.21, and burning uses 0.001 per
				// second until 0.0002 remains.
				gasRatio = 0.21f;

				if (labObj.chemContainer.iHeatingType == 3)
				{
					int fuelIndex = labObj.chemContainer.GetYPIndex(Chemicals.ChemicalNameO2);
					if (labObj.chemContainer.yp_mol[fuelIndex] > 0.0002f)
					{
						gmeFire.GetComponent<ParticleSystem>().startSize = 0.02f;
						labObj.chemContainer.yp_mol[fuelIndex] -= 1e-3f * Time.deltaTime;
					}
				}
			}

			// Example: 0.02 O2 in 0.5 total gas gives 0.04, below 0.1, so the flame goes out;
			// smoke plays only on the frame heating type is still 3, because it is set to 0 right
			// after.
			if (gasRatio < 0.1f && !hasGas)
			{
				if (labObj.chemContainer.iHeatingType == 3)
				{
					gmeSmoke.GetComponent<ParticleSystem>().Play();
				}

				labObj.chemContainer.iHeatingType = 0;
				gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
				gmeFire.GetComponent<ParticleSystem>().Stop();
			}

			//--------------------燃尽
			if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Chemicals.ChemicalNameO2)] > 0.001f))
			{
				labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Chemicals.ChemicalNameO2)] = 0.001f;
				gmeFire.SetActive(false);
				gmeHuoXin.SetActive(false);
			}

			if (nearContainer == null)
			{
				gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 0.0863f));
			}
		}
	}

	public void UpdateTransFormForLink()
	{
		// Skips updating while the object is on the LabObjFlow layer and mouseState is 1.
		if(this.gameObject.layer == LayerMask.NameToLayer("LabObjFlow") && Lab3D.mouseState == 1)
		{
			return;
		}

		foreach(Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			if(lt.linkType == "fixed")
			{
				// Fixed links copy only the linked object's z, and only when the object is on the
				// LabObjFlow layer or has exactly one link.
				if((labObj.gmeObj.layer == LayerMask.NameToLayer("LabObjFlow") || labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(lt.guid) != null)
				{
					GameObject linkByGObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkByGObj.transform.position.z);
				}
			}
			else
			{
				// Other link types make the rigidbody kinematic and place the object at the link's
				// stored offset from the linked property's position.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = lt.linkByProperty.position+lt.relativePosition;
			}
		}
	}
}
