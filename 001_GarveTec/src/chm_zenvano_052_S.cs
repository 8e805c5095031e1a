/*
 * Runs one interactive lab scene. Start sets the shared Lab3D scene and camera values, matches
 * entries of Lab3D.labObjs to the five assigned GameObjects, and fills their containers.
 * LateUpdate shrinks the Na object while it sits in a container holding "LW:aoh2", adding "chm:qp"
 * there and playing bubbles that QiPaoXiuZhengDG trims to the container. Update moves "chm:qp"
 * into gmeShiGuan2's container, uses it up in gmeShiGuan1's, and steps istate to pick the prompt.
 * Awake and Start must have run before the first Update reads the cached objects.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_052_S : MonoBehaviour {
	public GameObject gmeShiGuan1;
	public GameObject gmeShiGuan2;
	public GameObject gmeShaoBei;
	public GameObject gmeXiKouPing;
	public GameObject gmeTieJiaTai;
	LabObjectChem labShiGuan1;
	LabObjectChem labShiGuan2;
	LabObjectChem labShaoBei;
	LabObjectChem labXiKouPing;
	LabObject labTieJiaTai;
	public GameObject Na;
	ParticleSystem psQiPao;
	/// <summary>
	/// Prompt stage: 0 at start, 1 once gmeShiGuan1 holds "chm:qp" and is linked, 2 once jc reports
	/// isChun; it never goes back.
	/// </summary>
	int istate;
	GameObject gmeFireH2S;
	GameObject gmeFireH2D;
	chm_zenvano_JCH2 jc;
	GameObject gmeShou;
	GameObject PsShaoBeiBi;
	ParticleSystem PsShuiDi;
	public GameObject buttonCXSY;


	void Awake()
	{

		jc = gmeShiGuan2.GetComponentInChildren<chm_zenvano_JCH2>();
		psQiPao = Na.GetComponentInChildren<ParticleSystem>();
		gmeShou = Lab3D.GetChildGameObjectByName (gmeShiGuan2, "氢气球");
		PsShaoBeiBi = Lab3D.GetChildGameObjectStartsWith (gmeShaoBei, "小烧杯液面");
		PsShuiDi = Lab3D.GetChildGameObjectStartsWith (gmeShaoBei, "县底出水").GetComponent<ParticleSystem> ();
	}

	void Start () {

		Lab3D.currentSceneName = "";
		Lab3D.currentSceneNotesName = "hcl-aoxidemie";
		Lab3D.titleNamePY = "hcl-aoxidemie";
		Lab3D.currentSceneTitleName = "hcl-aoxidemie";
		Lab3D.environmentQiTi = "";
		Lab3D.labScene.backGroundColor1 = new Color (80f / 255f, 80f / 255f, 80f / 255f, 1);
		Lab3D.labScene.initCameraPosition1 = new Vector3 (-0.06f, 0.23f, -0.52f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (-0.06f, 0.18f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.initCamrea(GameObject.Find("CameraMoving").GetComponent<Camera>(),1);
		Lab3D.mouseState = 0;
		foreach (LabObject labObj in Lab3D.labObjs) {
			if (labObj.gmeObj == gmeTieJiaTai) {
				labTieJiaTai = labObj;
				labTieJiaTai.intDates [2] = 0;
				labTieJiaTai.isMenuEnable = false;
				continue;
			}
			if (labObj.gmeObj == gmeXiKouPing) {
				labXiKouPing = labObj as LabObjectChem;
				labXiKouPing.chemContainer.AddYP_By_ml ("chm:xi", 50);
				labXiKouPing.chemContainer.AddYP ("zenvano:02", 0.001f);
				continue;
			}
			if (labObj.gmeObj == gmeShiGuan1) {
				labShiGuan1 = labObj as LabObjectChem;
				labShiGuan1.chemContainer.AddYP_By_ml ("LW:aoh2", 20);
				gmeFireH2S =  Lab3D.GetChildGameObjectByName(gmeShiGuan1,"滴液管水");
				gmeFireH2D =  Lab3D.GetChildGameObjectByName(gmeShiGuan1,"滴液管滴液口");
				gmeFireH2S.SetActive (false);
				gmeFireH2D.SetActive (false);
				labShiGuan1.isMenuEnable = false;
				continue;
			}
			if (labObj.gmeObj == gmeShaoBei) {
				labShaoBei = labObj as LabObjectChem;
				continue;
			}
			if (labObj.gmeObj == gmeShiGuan2) {
				labShiGuan2 = labObj as LabObjectChem;
				labShiGuan2.labMenu.iMenuState[0] = -1;
				continue;
			}
		}
		_MessageTiShi_S._instance.ShowMessage ("汽泡盛放的是怎么样的液体？", "Notes:qpsf-what");
		buttonCXSY.GetComponent <RectTransform> ().anchoredPosition = new Vector2 (-46.6f, 0);
	}


	void LateUpdate()
	{
		// The Na position decides which container, if any, gets the bubbles; yy is its out value
		// and is tested against zero below.
		LabObjectChem otherLabobj = LabRongQi.WorldPositionInWitchRongQi (Na.transform.position, out float yy);
		if (otherLabobj == null) {
			if (psQiPao.isPlaying) {
				psQiPao.Stop ();
			}
		} else if (otherLabobj.chemContainer.GetYPIndex ("LW:aoh2") == -1 || !(yy < 0)) {
			psQiPao.Stop ();
		} else {
			// The scale drops by 0.005 per second on each axis, so an object at scale 0.01 reaches
			// zero after 2 seconds, while "chm:qp" grows by 0.002 per second.
			if (Na.transform.localScale.x > 0f) {
				timer += Time.deltaTime;
				otherLabobj.chemContainer.AddYP ("chm:qp", 0.002f * Time.deltaTime);
				Na.transform.localScale -= Vector3.one * 0.005f * Time.deltaTime;
				psQiPao.Play ();
				QiPaoXiuZhengDG (psQiPao, otherLabobj, psQiPao.transform.localPosition);
			} else {
				Na.transform.localScale = Vector3.zero;
				psQiPao.Stop ();
			}
			int index = otherLabobj.chemContainer.GetYPIndex ("chm:qp");
			// Motion starts only when "chm:qp" is, within 0.00001, the only gas counted in the
			// container.
			if (index != -1 && otherLabobj.chemContainer.all_qiti_tiji - otherLabobj.chemContainer.yp_tiji [index] <= 0.00001f) {
				if (yy < -0.002f) {
					// timer adds up shrinking time across frames and is never reset here, so
					// rising starts after more than 5 seconds in total.
					if (timer > 5) {
						Na.transform.localPosition += new Vector3 (0, 0.01f, 0) * Time.deltaTime;
						Na.transform.Rotate (Vector3.up, UnityEngine.Random.Range (1, 30) * Time.deltaTime);
					}
				} else {
					Na.transform.Rotate (Vector3.up, UnityEngine.Random.Range (1, 30) * Time.deltaTime);
				}
			}
		}
	}	
		
	/// <summary>
	/// Written only by LateUpdate; Update does not use it.
	/// </summary>
	float timer;
	void Update()
	{
		LabObjectChem otherLabobj = LabRongQi.WorldPositionInWitchRongQi (gmeFireH2D.transform.position, out float yy);
		if (otherLabobj != null) {
			// Gas passes only while gmeFireH2D lies inside gmeShiGuan2's container, gmeShiGuan1
			// has at least one link, and the target has isDaoZhi set.
			if (otherLabobj.gmeObj == labShiGuan2.gmeObj && labShiGuan1.linkedBys.Count > 0 && otherLabobj.labRongQi.isDaoZhi) {
				int indexQiPao1 = labShiGuan1.chemContainer.GetYPIndex("chm:qp");
				if (indexQiPao1 != -1) {
					// The rate is 0.0015 per second when "chm:qp" is the only gas in gmeShiGuan1,
					// otherwise 0.0004. Nothing is taken from gmeShiGuan1 at this step.
					if (labShiGuan1.chemContainer.all_qiti_tiji - labShiGuan1.chemContainer.yp_tiji [indexQiPao1] <= 0.00001f) {
						otherLabobj.chemContainer.AddYP ("chm:qp", 0.0015f * Time.deltaTime);
					} else {
						otherLabobj.chemContainer.AddYP ("chm:qp", 0.0004f * Time.deltaTime);
					}
				}
			}
		}

		int indexQiPao2 = labShiGuan2.chemContainer.GetYPIndex("chm:qp");
		if (!gmeShou.activeSelf && indexQiPao2 != -1) {
			// This fires once, since gmeShou stays active afterwards. The pivot comes from this
			// script's transform, not gmeShiGuan2's, and the tilt is -45 degrees about Z.
			if (labShiGuan2.chemContainer.yp_tiji [indexQiPao2] > labShiGuan2.chemContainer.all_qiti_tiji - 0.000001) {	
				gmeShou.SetActive (true);
				Vector3 center = new Vector3(0,labShiGuan2.labRongQi.qingDaoPoint.y / 2 - 0.0006f,0);
				Vector3 pivot = base.gameObject.transform.TransformPoint (center);
				labShiGuan2.gmeObj.transform.RotateAround(pivot, Vector3.forward, -45f);
			}
		}

		int iQiPao = labShiGuan1.chemContainer.GetYPIndex ("chm:qp");
		if (iQiPao != -1) {
			// gmeFireH2S takes priority over gmeFireH2D, so with both shown the faster rate of
			// 0.0015 per second applies.
			if (labShiGuan1.chemContainer.yp_mol [iQiPao] <= 0) {
				gmeFireH2D.SetActive (false);
				gmeFireH2S.SetActive (false);
			} else if (gmeFireH2S.activeSelf) {
				labShiGuan1.chemContainer.AddYP ("chm:qp", -0.0015f * Time.deltaTime);
			} else if (gmeFireH2D.activeSelf) {
				labShiGuan1.chemContainer.AddYP ("chm:qp", -0.0008f * Time.deltaTime);
			}
		}

		// Once "chm:xi" is in the beaker, the drip particles stop and the level object is hidden
		// every frame.
		if (labShaoBei.chemContainer.GetYPIndex ("chm:xi") != -1) {
			if (PsShuiDi.isPlaying) {
				PsShuiDi.Stop ();
			}
			if (PsShaoBeiBi.activeSelf) {
				PsShaoBeiBi.SetActive (false);
			}
		}

		// A link hides gmeFireH2S and no link hides gmeFireH2D, so only the object that fits the
		// current link state can stay visible.
		if (labShiGuan1.linkedBys.Count > 0) {
			if (gmeFireH2S.activeSelf) {
				gmeFireH2S.SetActive (false);
			}
		} else if (gmeFireH2D.activeSelf) {
			gmeFireH2D.SetActive (false);
		}

		if (labShiGuan1.chemContainer.GetYPIndex ("chm:qp") != -1 && labShiGuan1.linkedBys.Count > 0 && istate == 0) {
			istate = 1;
		}
		if (jc != null && jc.isChun && istate == 1) {
			istate = 2;
		}

		// The prompt is sent again every frame while the stage holds.
		if (istate == 1) {
			_MessageTiShi_S._instance.ShowMessage ("拔下带导管的橡胶塞，再铺上吸水纸", "Notes:bxdddgjxsx-then");
		} else if (istate == 2) {
			_MessageTiShi_S._instance.ShowMessage ("烧杯1里生成的气体更轻", "Notes:sb1lsdqtgq-3");
		}

	}
	/// <summary>
	/// Clears links and shared state before loading the scene named in Lab3D.currentSceneName.
	/// </summary>
	public void CXSY()
	{
		Lab3D.RemoveAllLinkeds ();//清楚连接（以防回头处理）
		Lab3D.Init1();
		SceneManager.LoadScene (Lab3D.currentSceneName);
	}


	/// <summary>
	/// Reads the live particles, and when the container has isDaoZhi cleared, removes those past
	/// its cut plane under the stored tilt before writing them back.
	/// </summary>
	void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj, Vector3 localPosition)
	{
		Vector3 ppPos = otherLabobj.gmeObj.transform.InverseTransformPoint (ps.transform.position);
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		int count = ps.GetParticles(particles);
		if (!otherLabobj.labRongQi.isDaoZhi) {
			float jiao = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad ;
			for (int i = 0; i < count; i++)
			{
				// Particle offsets scale by the emitter's local z scale and the Na x scale. The z
				// term takes ppPos.y because height is measured along the container's y axis.
				float z = particles[i].position.z * ps.transform.localScale.z * Na.transform.localScale.x + ppPos.y;
				float x = particles[i].position.x * ps.transform.localScale.z * Na.transform.localScale.x + ppPos.x;

				// Projects onto the tilted upright. At 0 degrees height is z against
				// cutPlanePosition.y; at 90 degrees it is x against cutPlanePosition.x.
				float height = x * Mathf.Sin (jiao) + z * Mathf.Cos (jiao);
				float size = particles [i].GetCurrentSize (ps);
				// This runs on every call, so a particle that stays too large shrinks by 0.8 each
				// frame, to 0.64 after two frames.
				if(size > otherLabobj.labRongQi.liquidHeight)
				{
					particles [i].startSize *= 0.8f;
				}
				// Moving the particle away and setting its lifetime to zero removes it on the next
				// particle update.
				if (height > otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos (jiao) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin (jiao)) {
					particles [i].position = new Vector3 (0, 1000f, 0);
					particles[i].remainingLifetime = 0;
				}
			}
		}
		ps.SetParticles(particles, count);
	
	}
}
