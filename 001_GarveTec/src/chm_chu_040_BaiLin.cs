/*
 * Simulates a burnable sample on the lab desk that links to other apparatus and to a beaker. Awake
 * builds and registers a LabObjectChem with desk-bounded movement and one link point. Start fills
 * its chemistry container and finds the fire effect and the beaker's lab object. Each frame,
 * Update decides whether the sample burns, from a gas share in the beaker and whether Ps1 or Ps2
 * particles reach it. It then sets Rigidbody behaviour for dragging, falling or resting, and runs
 * the link and position sync sequence.
 */
using UnityEngine;

public class chm_chu_040_BaiLin : MonoBehaviour {
	private LabObjectChem labObj;
	private GameObject gmeObjMain;
	private Transform gmeShapeBody;
	public GameObject gmeShaoBei;
	private LabObjectChem labShaoBei;

	public ParticleSystem Ps1;
	public ParticleSystem Ps2;
	private ParticleSystem P4Fire;//火焰

	/// <summary>
	/// Update's burn block runs only while this is above zero, and each burning frame subtracts
	/// Time.deltaTime from it.
	/// </summary>
	private float rs_time;//燃烧多少秒

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void Awake(){
		gmeObjMain =					  base.gameObject;
		labObj =						  new LabObjectChem();
		labObj.gmeObj =                 gmeObjMain;
		labObj.name =					 gmeObjMain.name;
		labObj.parentName =             string.Empty;
		labObj.prefabName =             string.Empty;
		labObj.type =					 JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16590);
		labObj.position0 =				 base.transform.position;
		labObj.eulerAngles0 =			 base.transform.eulerAngles;
		labObj.scale0 =					 base.transform.localScale;
		labObj.isCastShadows =			 true;
		labObj.isRigidbody =			 false;
		labObj.isUseGravity =			 false;
		labObj.isKinematic =			 false;
		labObj.mass =					 0f;

		// Limit type 2 on each axis is paired with the desk bounds below, which are copied into
		// new vectors once in Awake.
		labObj.limitPXType =			 2;
		labObj.limitPYType =			 2;
		labObj.limitPZType =			 2;
		labObj.limitMinPosition =		 new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition =		 new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

		// This is the single link point other objects attach to; UpdateLinkToPropertys moves it to
		// the object's world position every frame.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType =		 JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(90502);
		linkToProperty.linkNameSW =		 JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966);
		linkToProperty.position =		 new Vector3(0, 0, 0);
		linkToProperty.xRevType =		 1;
		linkToProperty.rangeMin.x =		 0f;
		linkToProperty.yRevType =		 1;
		linkToProperty.rangeMin.y =		 0f;
		linkToProperty.zRevType =		 1;
		linkToProperty.rangeMin.z =		 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(labObj,	    JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16590));
		// Registration happens in Awake, which Unity runs before any Start.
		Lab3D.labObjs.Add(labObj);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void Start(){
		gmeShapeBody =					base.transform.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48978));
		// Capacities are set in Start, after Awake has created the container.
		labObj.chemContainer.fMaxV =                    5;
		labObj.chemContainer.fMaxSolidV =				3f;
		labObj.mass =					 0.1f;
		labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97944), 0.0100000000f);
		P4Fire =						Lab3D.GetChildGameObjectByName(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97964)).GetComponent<ParticleSystem>();
		// The as-cast yields null when the found lab object is not a LabObjectChem.
		labShaoBei =					 Lab3D.FindLabObjectByGameObject(gmeShaoBei) as LabObjectChem;
		// Calling Update once here applies physics and link positions before the first rendered
		// frame.
		Update();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void Update(){
		ParticleSystem psNow = null;

		// Burning is considered only while the sample is linked to exactly two objects.
		if (labObj.linkedTos.Count == 2){
			if (rs_time > 0){
				// The gas amount is compared with 21% of the beaker's total gas; for example, with
				// all_qiti_mol at 1.0, burning needs more than 0.21 mol.
				if (labShaoBei.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002))] <= 0.21f * labShaoBei.chemContainer.all_qiti_mol){
					labObj.chemContainer.fanYingSpeed =				0;
					if (P4Fire.isPlaying)
						P4Fire.Stop();
				} else {
					// Ps1 wins when both emitters play, so only one emitter's particles are
					// scanned per frame.
					if (Ps1.isPlaying)
						psNow = Ps1;
					else if (Ps2.isPlaying)
						psNow = Ps2;

					if (psNow != null){
						bool isOk = false;
						ParticleSystem.Particle[] psPaticles =		new ParticleSystem.Particle[psNow.particleCount];
						int count = psNow.GetParticles(psPaticles);
						for (int i = 0; i < count; ++i){
							// A particle counts when it is within 0.025 of the sample and also
							// within 0.005 on x.
							if (Vector3.Distance(base.gameObject.transform.position, psPaticles[i].position) < 0.025f){
								Vector3 vObjPos = base.gameObject.transform.position;
								if (Mathf.Abs(vObjPos.x - psPaticles[i].position.x) < 0.005f)
									isOk = true;
							}
						}

						if (isOk){
							labObj.chemContainer.fanYingSpeed = 0.1f;
							// The shrink compounds per frame, so after 100 burning frames the
							// scale is about 0.67 of its start, at any frame rate.
							gmeShapeBody.localScale *= 0.996f;
							rs_time -= Time.deltaTime;
							if (!P4Fire.isPlaying)
								P4Fire.Play();
							// The product is added at 0.001 per second, scaled by deltaTime; at 60
							// fps that is about 0.0000167 per frame.
							labShaoBei.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22484), 0.0010000000f * Time.deltaTime);
						} else {
							labObj.chemContainer.fanYingSpeed =				0;
							if (P4Fire.isPlaying)
								P4Fire.Stop();
						}
					}
				}
			} else if (P4Fire.isPlaying){
				// Once the time is used up, the flame is stopped if still playing.
				P4Fire.Stop();
			}
		}

		// The object is held still while dragged on that layer with mouse state 1, or while
		// isQingDao is set.
		if ((gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao){
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null){
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = (false);
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = (false);
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody>() != null && labObj.linkedTos.Count < 2){
			// An object that is loose or linked to fewer than two objects falls under gravity;
			// horizontal velocity is cleared so it drops straight down.
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = true;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = (false);
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		} else {
			// With two or more links, gravity is off and the link code, not physics, places the
			// object.
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = (false);
			labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
		}

		// Link points are updated first, then the links and the transform, then position and
		// velocity are clamped.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		// Link points are refreshed again so they carry this frame's final, clamped position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	/// <summary>更新属性到链接</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void UpdateLinkByPropertys(){
	}
	/// <summary>更新链接到属性</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void UpdateLinkToPropertys(){
		// Each link point is set to the object's world position.
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys){
			linkToProperty.position =								labObj.gmeObj.transform.position;
		}
	}

	/// <summary>更新链接器的运动，跟随连接器</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public void UpdateTransFormForLink(){
		//手动拖动附加物理拾取时，不需要更新。
		if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
			return;

		foreach (Lab3D.LinkedTo labObjLinkByGameObject in labObj.linkedTos){//遍历所有连接体
			// For links of other types, the object snaps to the linked point plus its stored
			// offset.
			if (labObjLinkByGameObject.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)){
				labObj.gmeObj.transform.position =								labObjLinkByGameObject.linkByProperty.position + labObjLinkByGameObject.relativePosition;
				continue;
			}
			// For this link type, only z follows the linked object, found by guid; this happens
			// when on the drag layer or when it is the only link.
			if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1){
				GameObject tmpGme =															Lab3D.FindLabObjectByGuid(labObjLinkByGameObject.guid).gmeObj;
				//在运动的时候，把移动后的位置赋给运动体
				labObj.gmeObj.transform.position = new Vector3(
					labObj.gmeObj.transform.position.x,
					labObj.gmeObj.transform.position.y,
					tmpGme.transform.position.z);
			}
		}
	}
}
