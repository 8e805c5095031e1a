/*
 * Drives the droplet particle system under ShaoBei and four child systems under a PsShaoBei child.
 * Awake must find the children before Start and Update use them. The trigger handlers set
 * _InShaoBei only for the collider named like ShaoBei, and only while its labRongQi.isDaoZhi is
 * true; entry and the first stay also need gmeFire active. While the flag is set, Update pulls
 * particles toward depth Z and, 7 seconds in, starts and paces the four child systems. Otherwise
 * Update stops emission and, once more than 10 seconds of frames have been logged, moves a thinned
 * subset instead.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class chm_zenvano_QinQi : MonoBehaviour
{
	public GameObject ShaoBei;

	private LabObjectChem labShaoBei;

	private GameObject ShuiDi;

	private ParticleSystem PsShuiDi;

	private GameObject gmePs;

	/// <summary>
	/// Chooses which of the two Update branches runs each frame.
	/// </summary>
	private bool _InShaoBei;

	private ParticleSystem.Particle[] arrPar;

	/// <summary>
	/// Holds one timestamp per frame spent outside; exit clears it, so its first entry marks when
	/// the wait began.
	/// </summary>
	private List<float> _time = new List<float>();

	private int arrCount;

	public float speed;

	public float Z;

	public GameObject gmeFire;

	private GameObject PsShaoBeiBi;

	private GameObject[] _PsShuiWu = new GameObject[4];

	private float _CurrentTime;

	private int _stayState;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		PsShaoBeiBi = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "PsShaoBei");
		PsShaoBeiBi.SetActive(false);
		PsShuiDi = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "PsShuiDi").GetComponent<ParticleSystem>();
		// The buffer is sized to the system's capacity, so GetParticles can copy every live
		// particle in one call.
		arrPar = new ParticleSystem.Particle[PsShuiDi.maxParticles];
		gmePs = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "PsShuiDi");
		_PsShuiWu[1] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "PsShuiWu1");
		_PsShuiWu[2] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "PsShuiWu2");
		_PsShuiWu[3] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "PsShuiWu3");
		_PsShuiWu[0] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "PsShuiWu");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// If no LabObjectChem wraps ShaoBei, labShaoBei stays null and every trigger condition
		// below stays false.
		foreach (LabObject current in Lab3D.labObjs)
		{
			if (current.gmeObj == ShaoBei)
			{
				labShaoBei = current as LabObjectChem;
			}
		}
		ShuiDi = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "ShuiDi");
		PsShuiDi.playbackSpeed = 0.007f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		if (_InShaoBei)
		{
			// _CurrentTime is set on entry or first stay, so the child systems start 7 seconds
			// after that.
			if (Time.time - _CurrentTime > 7f)
			{
				PsShaoBeiBi.SetActive(true);
				// Below 980 particles the four systems run at 0.3 speed; at 980 or more they slow
				// to 0.05.
				if (_PsShuiWu[0].GetComponent<ParticleSystem>().particleCount < 980)
				{
					_PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
					_PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
					_PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
					_PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
				}
				else
				{
					_PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
					_PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
					_PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
					_PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
				}
			}
			PsShuiDi.playbackSpeed = 0.007f;
			speed = 3E-05f;
			arrCount = PsShuiDi.GetParticles(arrPar);
			for (int i = 0; i < arrCount; i++)
			{
				// A particle past z 0.05 is sent to z -10000, out of sight.
				if (arrPar[i].position.z > 0.05f)
				{
					arrPar[i].position = new Vector3(0f, 0f, -10000f);
				}
				Vector3 target = new Vector3(arrPar[i].position.x, arrPar[i].position.y, Z);
				// Lerp with t = 3e-5 closes that share of the gap each frame: from z 0 toward Z =
				// 1, a particle moves 0.00003.
				arrPar[i].position = Vector3.Lerp(arrPar[i].position, target, speed);
			}
			PsShuiDi.SetParticles(arrPar, arrCount);
			// After 100 particles, emission slows to a trickle.
			if (PsShuiDi.particleCount >= 100)
			{
				PsShuiDi.playbackSpeed = 0.001f;
			}
			return;
		}
		_time.Add(Time.time);
		PsShuiDi.playbackSpeed = 0f;
		speed = 7E-05f;
		// Compares the newest timestamp with the oldest, so this runs once more than 10 seconds
		// have passed outside.
		if (_time[_time.Count - 1] - _time[0] > 10f)
		{
			arrCount = PsShuiDi.GetParticles(arrPar);
			for (int i = 0; i < arrCount; i++)
			{
				// Only even indices move. Above z 0.025 only multiples of 6 go on, and above 0.035
				// only multiples of 12: index 6 at z 0.03 drifts, at z 0.04 it stays.
				if (i % 2 != 0)
				{
					continue;
				}
				Vector3 position = arrPar[i].position;
				if (position.z > 0.025f)
				{
					if (i % 3 != 0)
					{
						continue;
					}
					if (position.z > 0.035f)
					{
						if (i % 4 != 0)
						{
							continue;
						}
						if (position.z > 0.05f)
						{
							arrPar[i].position = new Vector3(0f, 0f, 10000f);
						}
					}
				}
				Vector3 target = new Vector3(arrPar[i].position.x, arrPar[i].position.y, Z);
				arrPar[i].position = Vector3.Lerp(arrPar[i].position, target, speed);
			}
			PsShuiDi.SetParticles(arrPar, arrCount);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerEnter(Collider other)
	{
		if (other.name == ShaoBei.name && labShaoBei != null && labShaoBei.labRongQi.isDaoZhi && gmeFire.activeSelf)
		{
			_InShaoBei = true;
			_CurrentTime = Time.time;
			ShuiDi.SetActive(true);
			PsShuiDi.Play();
		}
		// This count runs for any collider that enters, not just ShaoBei.
		int particles = PsShuiDi.GetParticles(arrPar);
		int count = 0;
		for (int i = 0; i < particles; i++)
		{
			if (arrPar[i].position.z > 0.06f)
			{
				count++;
			}
		}
		// Turning gmePs off and on again restarts its droplets once 100 of them are past z 0.06.
		if (count >= 100)
		{
			gmePs.SetActive(false);
			gmePs.SetActive(true);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerExit(Collider other)
	{
		if (other.name == ShaoBei.name && labShaoBei != null && labShaoBei.labRongQi.isDaoZhi && gmeFire.activeSelf)
		{
			_InShaoBei = false;
			// Clearing the log restarts the 10-second wait for the outside branch.
			_time.Clear();
			PsShuiDi.playbackSpeed = 0.001f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerStay(Collider other)
	{
		if (other.name == ShaoBei.name && labShaoBei != null && labShaoBei.labRongQi.isDaoZhi)
		{
			// _stayState is set to 2 only once, so the start time here and the Play call happen on
			// the first qualifying stay only; OnTriggerEnter sets the start time on each re-entry.
			if (_stayState == 0)
			{
				_CurrentTime = Time.time;
			}
			if (gmeFire.activeSelf && _stayState == 0)
			{
				_stayState = 2;
				_InShaoBei = true;
				ShuiDi.SetActive(true);
				PsShuiDi.Play();
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnJishu()
	{
		int particles = PsShuiDi.GetParticles(arrPar);
		int count = 0;
		for (int i = 0; i < particles; i++)
		{
			if (arrPar[i].position.z > 0.06f)
			{
				count++;
			}
		}
	}
}
