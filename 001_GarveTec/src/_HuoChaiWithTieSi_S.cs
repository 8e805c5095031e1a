/*
 * A Unity component for a match with a wire that registers itself as a chemistry lab object and
 * simulates the match head burning down. Awake builds the LabObjectChem, sets its placement limits
 * and adds it to the shared Lab3D.labObjs list. Start loads a sealed container with 0.02 of
 * "HuoChaiTou" and stops both particle systems. Each frame, Update ignites the match above 300
 * degrees and places the flame by how much head is left. It then finds whether the flame sits
 * inside another chem object's tube, and the resulting gas ratio sizes or puts out the flame.
 */
using UnityEngine;

public class _HuoChaiWithTieSi_S : MonoBehaviour
{
	public GameObject gmeHuoXin;
	public GameObject gmeBodyCube;
	public GameObject gmeFire;
	private GameObject gmeSmoke;
	private GameObject gmeHuoChaiTou;
	public LabObjectChem labObj = null;

	void Awake()
	{
		labObj = new LabObjectChem();
		// The name takes the current global counter value before incrementing it, so showName
		// below rebuilds the same number with ObjNameNO - 1.
		gameObject.name = "wuli" + Lab3D.ObjNameNO;
		Lab3D.ObjNameNO++;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.name = gameObject.name;
		labObj.parentName = string.Empty;
		// The lowest allowed height is raised 0.04 above the desktop minimum.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.04f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitPXType = (int)eLimitPXType.rulerLength;
		labObj.limitPYType = (int)eLimitPYType.rulerLength;
		labObj.limitPZType = (int)eLimitPZType.rulerLength;
		labObj.limitEXType = (int)eLimitEXType.@fixed;
		labObj.limitEYType = (int)eLimitEYType.free;
		labObj.limitEZType = (int)eLimitEZType.@fixed;
		labObj.limitMinEulerAngles = new Vector3 (89.98019f, 0f, 0f);

		labObj.isKinematic = false;
		labObj.isUseGravity = false;
		labObj.isFreeObject = true;
		labObj.isCastShadows = true;

		labObj.prefabName = "_HuoChaiWithTieSi_S";
		labObj.isRigidbody = false;

		labObj.showName = "wuli" + (Lab3D.ObjNameNO - 1);
		labObj.gmeObj = this.gameObject;
		Lab3D.AddTCBoxA (labObj, "wuli");
		Lab3D.labObjs.Add (labObj);

	}

	public void UpdateTransFormForLink()
	{

	}

	void Start()
	{
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.AddYP("HuoChaiTou", 0.02f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("HuoChaiTou")] = 1;
		labObj.chemContainer.iHeatingType = 0;

		// The ember stays hidden until the match ignites.
		gmeHuoXin.SetActive (false);

		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "MiaoYanYanHuaWei");
		// The "qitouYao" child is optional, so gmeHuoChaiTou can stay null and is null-checked
		// before use.
		if (Lab3D.GetChildGameObjectStartsWith(gameObject, "qitouYao") != null)
		{
			gmeHuoChaiTou = Lab3D.GetChildGameObjectStartsWith(gameObject, "qitouYao");
			gmeHuoChaiTou.SetActive(true);
		}

		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		gmeFire.GetComponent<ParticleSystem>().Stop();
	}

	// Update is called once per frame
	void Update()
	{
		if (labObj.chemContainer.iHeatingType == (int)eHeatingType.None)
		{
			// Ignition happens only from the None state, once the container temperature passes
			// 300.
			if (labObj.chemContainer.wendu > 300)
			{
				labObj.chemContainer.iHeatingType = (int)eHeatingType.HuoDing;
				gmeHuoXin.SetActive(true);
				gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(1f, 0.15294118f, 0.09411765f, 1f);
				gmeFire.GetComponent<ParticleSystem>().Play();
				if (gmeHuoChaiTou != null)
				{
					gmeHuoChaiTou.SetActive(false);
				}
			}
		}

		float hh = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("HuoChaiTou")];
		// Ember height is linear in the remaining amount: 0.02 gives -0.0375, and the 0.0002 floor
		// gives 0.0021.
		gmeHuoXin.transform.localPosition = new Vector3(0, -0.04f * (hh / 0.02f) + 0.0025f, 0);
		gmeFire.transform.position = gmeHuoXin.transform.position;
		Vector3 firePos = gmeFire.transform.position;

		LabObjectChem cc = null;
		float rr = 0;
		// Each non-matching chem object resets cc to null, so cc is non-null after the loop only
		// when the break was reached.
		foreach (LabObject item in Lab3D.labObjs)
		{
			if (item.name == labObj.name)
			{
				continue;
			}
			cc = item as LabObjectChem;
			if (cc == null)
			{
				continue;
			}

			// The flame position is moved into the candidate's local space so its tube axis bounds
			// can be tested directly.
			Vector3 pp=cc.gmeObj.transform.InverseTransformPoint (firePos);
			if (pp.y >= cc.labRongQi.daoGuanAxisMin.y
			    && pp.y <= cc.labRongQi.daoGuanAxisMax.y - 0.02f)
			{
				rr = pp.x * pp.x + pp.z * pp.z;
				// Squared distance from the axis is compared with the squared radius, so no square
				// root is needed.
				if (rr <= cc.labRongQi.daoGuanAxisR * cc.labRongQi.daoGuanAxisR)
				{
					labObj.parentName = cc.name;
					break;
				}
				else
				{
					labObj.parentName = string.Empty;
					cc = null;
				}
			}
			else
			{
				labObj.parentName = string.Empty;
				cc = null;
			}
		}

		rr = 0;
		if (cc != null)
		{
			float mp = 0;
			int index1 = cc.chemContainer.GetYPIndex ("Qishui");
			if (index1 != -1)
			{
				mp = cc.chemContainer.yp_mol[index1];
			}
			// A near-zero gas total gives a ratio of 0 rather than a division by almost nothing.
			if (cc.chemContainer.all_qiti_mol < 1e-10)
			{
				rr = 0;
			}
			else
			{
				rr = mp / cc.chemContainer.all_qiti_mol;
			}
		}
		else
		{
			// Outside any tube, the ratio is fixed at 0.21, and only there does burning use up
			// 0.002 of the head per second.
			rr = 0.21f;
			if (labObj.chemContainer.iHeatingType == (int)eHeatingType.HuoDing)
			{
				int index2 = labObj.chemContainer.GetYPIndex ("HuoChaiTou");
				if (labObj.chemContainer.yp_mol[index2] > 0.0002f)
				{
					labObj.chemContainer.yp_mol[index2] -= 0.002f * Time.deltaTime;
				}
			}
		}

		// Above 0.22 the flame grows, so a ratio of 0.41 gives 0.05*0.2+0.03 = 0.04. From just
		// above 0.15 to 0.22 the size stays at 0.03, and at 0.15 or below the flame goes out.
		if (rr > 0.22)
		{
			gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (rr - 0.21f) + 0.03f;
		}
		else if (rr > 0.15)
		{
			gmeFire.GetComponent<ParticleSystem>().startSize = 0.03f;
		}
		else
		{
			if (labObj.chemContainer.iHeatingType == (int)eHeatingType.HuoDing)
			{
				// Smoke plays only when an actual flame is put out.
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			labObj.chemContainer.iHeatingType = (int)eHeatingType.None;
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			gmeFire.GetComponent<ParticleSystem>().Stop();
		}

		int index = labObj.chemContainer.GetYPIndex ("HuoChaiTou");
		if (!(labObj.chemContainer.yp_mol[index] > 0.0002f)) {//火柴头烧没了
			// The amount is clamped at the 0.0002 floor, and the fire object deactivated here is
			// never reactivated anywhere in this class.
			labObj.chemContainer.yp_mol [index] = 0.0002f;
			if (labObj.chemContainer.iHeatingType == (int)eHeatingType.HuoDing) {
				labObj.chemContainer.iHeatingType = (int)eHeatingType.None;
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			gmeFire.SetActive(false);
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
		}
	}
}
