/*
 * Registers a lab object fenced to the desktop and runs a burning stick. Each frame it ignites
 * once the container's temperature passes 300, burns down its "ch4" amount, and sizes the body and
 * flame to what is left. The flame's position is tested against every other chem object's tube
 * region. Inside such a region, the "h2_593" gas fraction of that container sets flame strength.
 * Start reads labObj, which Unity fills in Awake first.
 */
using UnityEngine;
using DG.Tweening;

public class _MuTiaoDuan_S : MonoBehaviour {
public GameObject gmeHuoXin;
public GameObject gmeBodyCube;
public GameObject gmeFire;
private GameObject gmeSmoke;
private GameObject gmeHuoChaiTou;
	public LabObjectChem labObj;
	// Use this for initialization
	void Awake () {
		
		// The post-increment gives each instance its own suffix, and ObjNameNO - 1 on the showName
		// line recovers that same number.
		gameObject.name = "MuTiaoDuan" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem ();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "MuTiaoDuan" + (Lab3D.ObjNameNO - 1) ;
		labObj.parentName = string.Empty;
		labObj.isFreeObject = true;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody=false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The lowest allowed y is 0.04 above the desktop minimum, while the upper bound is the
		// desktop maximum unchanged.
		labObj.limitMinPosition=new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y+0.04f,Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x,Lab3D.labScene.desktopMax.y,Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3 (0,0,0);
		Lab3D.AddTCBoxA (labObj, "MuTiaoDuan");


		Lab3D.labObjs.Add (labObj);
	}
//初始化
	void Start () {
		
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith (gameObject, "Smoke");
		gmeHuoChaiTou = Lab3D.GetChildGameObjectStartsWith (gameObject, "HuoChaiTou");
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		gmeFire.GetComponent<ParticleSystem>().Stop();
		gmeHuoXin.SetActive (false);
		if (gmeHuoChaiTou != null) {
			gmeHuoChaiTou.SetActive (true);
		}
		// The starting 0.02 of "ch4" is also the full-size reference that Update divides by when
		// scaling body and flame.
		labObj.chemContainer.AddYP ("ch4", 0.02f);
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.iType [labObj.chemContainer.GetYPIndex ("ch4")] = 1;
	}

//每帧发生的事情
	void Update () {
		float temp3;
		LabObjectChem l = null;
		float dy;
		int t;
		// Ignition happens only from state 0. State 3 marks burning, and the checks below use it
		// to drain fuel and decide on smoke.
		if ((labObj.chemContainer.iHeatingType == 0) && (labObj.chemContainer.wendu > 300f)) {
			labObj.chemContainer.iHeatingType = 3;
			gmeHuoXin.SetActive (true);
			gmeHuoXin.GetComponent<MeshRenderer> ().material.color = new Color (1f, 0.15294118f, 0.09411765f);
			gmeFire.GetComponent<ParticleSystem> ().Play ();
			if (gmeHuoChaiTou != null) {
				gmeHuoChaiTou.SetActive (false);
			}
		}
		temp3 = labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("ch4")];

		// Example: 0.01 left gives a body y scale of 0.1 and a HuoXin y of -0.04*0.5+0.0025 =
		// -0.0175.
		gmeBodyCube.transform.localScale = new Vector3 (1f, 0.2f * temp3 / 0.02f, 1f);
		gmeHuoXin.transform.localPosition = new Vector3 (0, -0.04f * (temp3 / 0.02f) + 0.0025f, 0);
		gmeFire.transform.position = gmeHuoXin.transform.position;

		//////碰撞
		foreach (LabObject lab in Lab3D.labObjs) {
			if (lab.name != labObj.name) {
				l =  lab as LabObjectChem;
			} else {
				l = null;
				continue;
			}
			Vector3 world = gmeFire.transform.position;

			if (l == null)
				continue;
			Vector3 Local;
			// The test uses the fire's position in l's local space. It counts as inside when y
			// lies between daoGuanAxisMin.y and daoGuanAxisMax.y-0.02 and the squared horizontal
			// distance is within the squared radius. The first match breaks out of the loop, and a
			// miss resets l, so l is non-null afterwards only on a match.
			Local = l.gmeObj.transform.InverseTransformPoint (world);
			float delta;
			delta = Local.x * Local.x + Local.z * Local.z;

			if ((Local.y <= l.labRongQi.daoGuanAxisMax.y-0.02f) && (Local.y >= l.labRongQi.daoGuanAxisMin.y)&&(delta <= l.labRongQi.daoGuanAxisR*l.labRongQi.daoGuanAxisR)) {
					labObj.parentName = l.name;
					break;
			} else {
				labObj.parentName = string.Empty;
				l = null;
			}
		}

		// Outside any container, dy is fixed at 0.21, which keeps the flame at 0.03. While
		// burning, fuel drops by 0.002 per second.
		if (l == null) {
			dy = 0.21f;
			if (labObj.chemContainer.iHeatingType == 3) {
				t = labObj.chemContainer.GetYPIndex ("ch4");
				if (labObj.chemContainer.yp_mol [t] > 0.0002f) {
					labObj.chemContainer.yp_mol [t] -= 0.002f * Time.deltaTime;
				}
			}
		} else {
			float k = 0f;
			t = l.chemContainer.GetYPIndex ("h2_593");
			if (t != -1) {
				k = l.chemContainer.yp_mol [t];
			}

			// A total gas amount below 1e-10 gives dy 0 instead of dividing, which puts the flame
			// out.
			if (l.chemContainer.all_qiti_mol < 1e-10) {
				dy = 0;
			}
			else
			{
				dy = k / l.chemContainer.all_qiti_mol; 
			}
		}

		if (dy > 0.22) {
			// Example: dy 0.5 gives 0.05*0.29+0.03 = 0.0445.
			gmeFire.GetComponent<ParticleSystem> ().startSize = 0.05f * (dy - 0.21f) + 0.03f;
		} else if (dy > 0.15) {
			gmeFire.GetComponent<ParticleSystem> ().startSize = 0.03f;
		} else {
			// Smoke plays only if the stick was burning in this frame.
			if (labObj.chemContainer.iHeatingType == 3) {
				gmeSmoke.GetComponent<ParticleSystem> ().Play ();
			}
			labObj.chemContainer.iHeatingType = 0;
			gmeHuoXin.GetComponent<MeshRenderer> ().material.color = new Color (0.1f, 0.1f, 0.1f);
			gmeFire.GetComponent<ParticleSystem> ().Stop ();
		}

		// Fuel is clamped at 0.0002, and at that floor the fire object is switched off.
		if (labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("ch4")] <= 0.0002f) {
			labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("ch4")] = 0.0002f;
			if (labObj.chemContainer.iHeatingType == 3) {
				labObj.chemContainer.iHeatingType = 0;
				gmeSmoke.GetComponent<ParticleSystem> ().Play ();
			}
			gmeFire.SetActive (false);
			gmeHuoXin.GetComponent<MeshRenderer> ().material.color = new Color (0.1f, 0.1f, 0.1f);
		}

	}

	public void UpdateTransFormForLink(){
}
}
