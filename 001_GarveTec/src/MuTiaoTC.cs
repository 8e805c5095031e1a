using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public partial class MuTiaoTC : MonoBehaviour
{
	/// <summary>
	/// Offset from the Fire child to this object, taken in Start and reapplied in OnTriggerStay so
	/// the object keeps that spacing from Fire.
	/// </summary>
	Vector3 _offset;
	public GameObject BoLiPian;
	GameObject Fire;
	GameObject GmeHuoXin;
	private GameObject GmeCubeXin;
	public GameObject GmeJiQiPing;
	private LabObjectChem LabJiQiPing;
	GameObject JiQiPingKou;
	LabObjectChem labObjMutiao;
	GameObject gmeSmoke;
	GameObject gmeFire;
	/// <summary>
	/// Time.time when the flame goes out; the smoke is hidden once 4.5 seconds have passed since
	/// then.
	/// </summary>
	float EndTime;
	/// <summary>
	/// Starts at 0; the extinguish step in Update runs only while it is 1, then sets it to 2, which
	/// also enables the smoke timeout.
	/// </summary>
	int state;

	/// <summary>
	/// Moles of O2 in the jar; when O2 is absent from the container, the previous value is kept.
	/// </summary>
	float fO2mol;
	/// <summary>
	/// O2 share of the jar's total gas, e.g. 0.02 mol over 0.1 mol gives 0.2, at or above the 0.19
	/// threshold.
	/// </summary>
	float fpersent;
	RaycastHit hit;

    // Start is called before the first frame update
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Start()
    {
		Fire = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "baojiao");

		_offset = this.transform.position - Fire.transform.position;

		GmeHuoXin = Lab3D.GetChildGameObjectStartsWith(this.gameObject,"HXmt");

		GmeCubeXin = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "HXmtZ");

		JiQiPingKou = Lab3D.GetChildGameObjectStartsWith(GmeJiQiPing, "kouZh (5)");

		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ZhiMH (4)");

		gmeFire = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fire");

		Scene currentScene = SceneManager.GetActiveScene();

		// LabJiQiPing is resolved only in these scenes, and Update checks the same names before
		// using it.
		if (currentScene.name == "DianRiqiZhengQi" || currentScene.name == "OTHER_SCENE_NAME")
		{

			foreach (var labobj in Lab3D.labObjs)
			{
				// If several lab objects hold the jar, the last match wins.
				if (labobj.gmeObj == GmeJiQiPing)
				{
					LabJiQiPing = labobj as LabObjectChem;
				}
			}

		}
		if (GmeCubeXin != null)
		{
			GmeCubeXin.GetComponent<BoxCollider>().isTrigger = false;
		}

		// Describes this object as a free LabObjectChem whose showName joins StringConfig.MuTiao
		// with ObjNameNO minus one.
		labObjMutiao = new LabObjectChem();
		labObjMutiao.gmeObj = this.gameObject;
		labObjMutiao.name = this.gameObject.name;
		labObjMutiao.showName = StringConfig.MuTiao + (Lab3D.ObjNameNO - 1).ToString();
		labObjMutiao.parentName = string.Empty;
		labObjMutiao.isFreeObject = true;
	}

	// Update is called once per frame
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
	{
		Scene currentScene = SceneManager.GetActiveScene();
		if (currentScene.name == "DianRiqiZhengQi" || currentScene.name == "OTHER_SCENE_NAME")
		{
			int o2Index = LabJiQiPing.chemContainer.GetYPIndex("O2");
			if (o2Index != -1)
			{
				fO2mol = LabJiQiPing.chemContainer.yp_mol[o2Index];
			}

            // Below 1e-10 mol the jar counts as empty, so the division is skipped and the share is
            // zero.
            if (LabJiQiPing.chemContainer.all_qiti_mol < 1e-10)
            {
				fpersent = 0;
			}
            else
            {
				fpersent = fO2mol / LabJiQiPing.chemContainer.all_qiti_mol;
			}

			// With enough O2, or once the wick already has the burnt grey, the collider stays
			// solid and no extinguish check runs.
			if (fpersent >= 0.19f || GmeHuoXin.GetComponent<MeshRenderer>().material.color == new Color(0.1f, 0.1f, 0.1f))
			{
				if (GmeCubeXin != null)
				{
					GmeCubeXin.GetComponent<BoxCollider>().isTrigger = false;
				}
			}
			else if (!LabJiQiPing.chemContainer.isMiFeng)
			{
				// Casts straight down from Fire to see whether the jar or its mouth lies below.
				Ray ray = new Ray(Fire.transform.position, -Vector3.up);

				if (Physics.Raycast(ray, out hit))
				{
					if (hit.transform.name == GmeJiQiPing.name || hit.transform.name == "kouZh (5)")
					{
						Vector3 fireWorldPos = Fire.transform.position;

						// Only the x distance to the jar mouth is compared, within 0.016 units.
						if (Mathf.Abs(fireWorldPos.x - JiQiPingKou.transform.position.x) <= 0.016f)
						{
							if (state == 1)
							{
								// Fire must be no higher than 0.0793 units above the jar's origin.
								if (fireWorldPos.y <= GmeJiQiPing.transform.position.y + 0.0793f)
								{
									gmeFire.SetActive(false);
									// This grey is the colour the O2 check compares against to
									// treat the wick as burnt.
									GmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
									gmeSmoke.GetComponent<ParticleSystem>().Play();
									EndTime = Time.time;
									state = 2;
								}
							}
						}
					}
				}
			}

			if (gmeSmoke.GetComponent<ParticleSystem>().isPlaying && state == 2)
			{
				if (Time.time - EndTime > 4.5f)
				{
					gmeSmoke.SetActive( false );
				}
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void OnTriggerStay(Collider other)
	{
		// Matches by name, so any collider named like BoLiPian passes.
		if (other.transform.name == BoLiPian.transform.name)
		{
			Vector3 pos = BoLiPian.transform.localPosition;

			if (Mathf.Abs(pos.x) <= 0.031f)
			{
				Vector3 posCloud = Fire.transform.position;

				if (posCloud.y <= BoLiPian.transform.position.y)
				{
					// Only a BoLiPian tagged "KongZhong" lets the object be moved.
					if (BoLiPian.transform.tag != "KongZhong")
					{
						return;
					}

					// Restores the captured offset from Fire, 0.003 units higher.
					transform.position = _offset + Fire.transform.position + new Vector3(0, 0.003f, 0);
				}
			}
		}
	}
}
