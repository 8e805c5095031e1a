/*
 * A Unity component for a pH meter lab object: Awake registers it with Lab3D as a LabObjectChem
 * with desktop position limits and one link slot, and Start restores the saved transform before
 * running one Update. Each frame, Update asks LabRongQi which container the "Check_" child is in,
 * derives a reading from that container's H2O and H3O mole amounts, and shows it by toggling digit
 * objects. It then refreshes link positions, applies link-driven placement, clamps position and
 * velocity, and refreshes link positions again.
 */
using UnityEngine;

public class chm_zenvano_085_PHJi : MonoBehaviour
{
	LabObject labObj;

	public GameObject[] xiaoShu;
	public GameObject[] geWei;

	GameObject checkPoint;

	bool isInWater;

	float ph;

	int ge, xs;

	void Awake()
	{
		checkPoint = Lab3D.GetChildGameObjectByName(this.gameObject, "Check_"); 

		this.gameObject.name = "chm_zenvano_085_PHJi" + (Lab3D.ObjNameNO++);
		labObj = new LabObjectChem();
		labObj.gmeObj = this.gameObject;
		labObj.name = this.gameObject.name;
		labObj.showName = "PH计" + (Lab3D.ObjNameNO - 1);
		labObj.prefabName = "";
		labObj.parentName = "";
		labObj.isRigidbody = false;
		labObj.isFreeObject = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.isCastShadows = true;
		labObj.limitPXType = 2;
		// The starting minimum height is 0.003 above the desktop; Update replaces it once
		// limitEXType changes.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.position0 = this.transform.position;
		labObj.scale0 = this.transform.localScale;

		// One slot accepts a link inside the given box around this object, whose position
		// UpdateLinkByPropertys refreshes.
		Lab3D.LinkByProperty link = new Lab3D.LinkByProperty();
		link.maxLinkCount = 1;
		link.linkType = "chm_zenvano_085_PHJi";
		link.rangeMin.y = -0.04f;
		link.rangeMax.y = 0.01f;
		link.rangeMin.z = -0.1f;
		link.rangeMax.z = 0.1f;
		link.rangeMin.x = -0.03f;
		link.rangeMax.x = 0.03f;
		link.linkNameSW = "水";
		labObj.linkByPropertys.Add(link);

		Lab3D.AddTCBoxA(labObj, "chm_zenvano_085_PHJi");

		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

		labObj.gmeObj.transform.localScale = labObj.scale0;

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();

		UpdateLinkToPropertys();

		// Calling Update here sets the display and link state before the first frame.
		Update();
	}

	void Update()
	{
		// limitEXType acts as a one-way flag: it turns from 0 to 1 the first time the object is on
		// the Vr_Select layer, after which the minimum height drops 0.006 whenever nothing is
		// linked to it.
		if (labObj.limitEXType == 0)
		{
			if (this.gameObject.layer == LayerMask.NameToLayer("Vr_Select"))
			{
				labObj.limitEXType = 1;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
			}
		}

		if (labObj.limitEXType == 1)
		{
			if (labObj.linkedBys.Count > 0)
			{
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
			}
			else
			{
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y - 0.006f, Lab3D.labScene.desktopMin.z);
			}
		}

		float dis = 0.0f;
		LabObjectChem labP = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, checkPoint.transform.position, out dis);
		if (labP != null)
		{
			if (dis < 0.0f)
			{
				// While something is linked, the warning shows and isInWater keeps its previous
				// value.
				if (labObj.linkedBys.Count != 0)
				{
					WaringMessage._instance.ShowWarningMesssage("请先取下PH计上连接的物体", 0, 2f);
				}
				else if (!isInWater)
				{
					isInWater = true;
				}
			}
			else
			{
				isInWater = false;
				ph = 0.0f;
			}
		}
		else
		{
			isInWater = false;
			ph = 0.0f;
		}

		if (isInWater)
		{
			// labP is non-null here, because every branch above where it is null clears isInWater.
			int idxH2O = labP.chemContainer.GetYPIndex("H2O");
			int idxH3O = labP.chemContainer.GetYPIndex("H3O");

			if (idxH2O != -1 && idxH3O != -1)
			{
				float n = labP.chemContainer.yp_mol[idxH2O] + labP.chemContainer.yp_mol[idxH3O];
				// H3O is weighted 2.4 and H2O 0; with 3 mol H2O and 1 mol H3O, n is 4 and ph is
				// 2.4 * 1 / 4 = 0.6.
				ph = 0.0f * labP.chemContainer.yp_mol[idxH2O] / n + 2.4f * labP.chemContainer.yp_mol[idxH3O] / n;
			}
			else if (idxH2O != -1)
			{
				ph = 0.0f;
			}
			else if (idxH3O != -1)
			{
				ph = 2.4f;
			}
		}
		else
		{
			ph = 0.0f;
		}

		ShowPH(ph);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		// Positions are pushed again after FixPosition may have moved the object, so linked
		// objects read the clamped position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
		labObj.linkByPropertys[0].position = this.gameObject.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
		{
			link.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// 当标签或刚体做连接时更新
	/// </summary>
	public void UpdateTransFormForLink()
	{
		// Link placement is skipped while the object is on Vr_Select and mouseState is 1.
		if (this.gameObject.layer == LayerMask.NameToLayer("Vr_Select") && Lab3D.mouseState == 1)
		{
			return;
		}

		foreach (Lab3D.LinkedTo link in labObj.linkedTos)
		{
			// Links other than "铰链" snap this object to the linked position plus its stored
			// offset.
			if (link.linkType != "铰链")
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
				continue;
			}

			// "铰链" links only copy the parent's z, and only on Vr_Select or when this is the sole
			// link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Vr_Select") && labObj.linkedTos.Count != 1)
			{
				continue;
			}

			GameObject parent = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, parent.transform.position.z);
		}
	}

	private void ShowPH(float pH)
	{
		// For 0.6 the string is "0.600", so ge is 0 and xs is 6.
		string str = pH.ToString("f3");

		ge = str[0] - '0';
		xs = str[2] - '0';

		int a = 0;

		// Only the geWei entry whose index equals ge stays active; if ge is out of range, none is.
		for (; a < geWei.Length; a++)
		{
			if (a == ge)
			{
				geWei[a].SetActive(true);
			}
			else
			{
				geWei[a].SetActive(false);
			}
		}

		for (int i = 0; i < xiaoShu.Length; i++)
		{
			if (i == xs)
			{
				xiaoShu[i].SetActive(true);
			}
			else
			{
				xiaoShu[i].SetActive(false);
			}
		}
	}
}
