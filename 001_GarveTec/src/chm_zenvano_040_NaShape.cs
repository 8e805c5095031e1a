/*
 * Runs a burning-sphere effect inside a lab container whose name starts with "pingkou". Each
 * frame, Update finds the container at the object's position and runs the effect only when
 * changeBall is set and the container's labRongQi.isDaoZhi is true. While the object's z scale
 * stays positive, smoke, fire, light and psNaCl ramp along a timeline kept in fireTime, the
 * container's "NaCl" amount drops and the object shrinks; once the scale is gone, the effect
 * fades. OnTriggerStay sets changeBall, and LateUpdate trims psNaCl particles to a narrow column.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chm_zenvano_040_NaShape : MonoBehaviour
{
    public GameObject fireLight;
    public ParticleSystem fire;
    public ParticleSystem psSmoke;
    public ParticleSystem psNaCl;
    /// <summary>
    /// Cap for the light intensity, which rises by 8 per second only while at or below this value,
    /// so it can end up one frame's step above it.
    /// </summary>
    public float intensityMax;

    Animator animator;
    float timer;
    /// <summary>
    /// Advanced only inside OnTriggerStay and never reset here, unlike fireTime, which Update
    /// advances while burning.
    /// </summary>
    float fireTimer;
    float fireTime;
    /// <summary>
    /// Gates all of Update; set after about 7 seconds of trigger contact in OnTriggerStay, or at
    /// the end of GetWay.
    /// </summary>
    bool changeBall;
    GameObject gmeNaClInPingKou;
    Material matNaCl;
    private LabObjectChem parentLabObjChem;

    private void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }

    private void Update()
    {
        float waterDistance = 0;
        // Refreshed every frame; OnTriggerStay reads this cached result rather than doing its own
        // lookup.
        parentLabObjChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, transform.position, out waterDistance);

        // Any failed condition stops all three systems and hides the light at once, so leaving the
        // container mid-burn cuts the effect instead of fading it.
        if (parentLabObjChem == null || !parentLabObjChem.name.StartsWith("pingkou") || !changeBall || !parentLabObjChem.labRongQi.isDaoZhi)
        {
            if (psSmoke.isPlaying)
            {
                psSmoke.Stop();
            }
            if (psNaCl.isPlaying)
            {
                psNaCl.Stop();
            }
            if (fire.isPlaying)
            {
                fire.Stop();
            }
            fireLight.SetActive(false);
            return;
        }

        // When isMiFeng is set, the warning is shown again every frame and nothing further runs.
        if (parentLabObjChem.chemContainer.isMiFeng)
        {
            WaringMessage._instance.ShowMessageTiShi("已脱离到空白区域，点击删除工具栏，松开左键删除。");
            return;
        }

        // Replaces the inspector-assigned psNaCl with a system found by name under the container,
        // so LateUpdate trims that one from here on.
        psNaCl = Lab3D.GetChildGameObjectByName(parentLabObjChem.gmeObj, "").GetComponent<ParticleSystem>();
        gmeNaClInPingKou = Lab3D.GetChildGameObjectByName(parentLabObjChem.gmeObj, "");
        matNaCl = gmeNaClInPingKou.GetComponent<MeshRenderer>().material;

        Vector3 scale = transform.localScale;

        // A positive z scale means the sphere still burns; its container is then moved off the
        // "Bottom" layer.
        if (scale.z > 0)
        {
            if (parentLabObjChem.gmeObj.layer == LayerMask.NameToLayer("Bottom"))
            {
                parentLabObjChem.gmeObj.layer = LayerMask.NameToLayer("");
            }
            if (ShowLine.UseObj == parentLabObjChem.gmeObj)
            {
                ShowLine.IsResUse = true;
            }
        }

        // The container follows the sphere, kept 0.0748 units above it.
        parentLabObjChem.gmeObj.transform.position = new Vector3(transform.position.x, transform.position.y + 0.0748f, transform.position.z);

        int value = parentLabObjChem.chemContainer.GetYPIndex("NaCl");
        // With no NaCl entry, the method returns before both the burn and the fade-out branches.
        if (value < 0)
        {
            return;
        }

        if (transform.localScale.z > 0)
        {
            psSmoke.Play();
            matNaCl.color += new Color(0, 0, 0, 0.3f) * Time.deltaTime;
            fireLight.SetActive(true);
            fire.Play();
            if (fireLight.GetComponent<Light>().intensity <= intensityMax)
            {
                fireLight.GetComponent<Light>().intensity += 8 * Time.deltaTime;
            }
            fireTime += Time.deltaTime;

            // Timeline: for the first 0.2 s the light range is held at 0.02; up to 2.2 s the range
            // grows by 1.5 per second toward 1.5 and the fire lifetime grows toward 0.8; after
            // that the range shrinks by 0.1 per second until it reaches 0.05, and then the smoke
            // stops.
            if (fireTime < 0.2f)
            {
                fireLight.GetComponent<Light>().range = 0.02f;
            }
            else if (fireTime <= 2.2f)
            {
                psNaCl.Play();
                if (fireLight.GetComponent<Light>().range < 1.5f)
                {
                    fireLight.GetComponent<Light>().range += 1.5f * Time.deltaTime;
                }
                if (fire.startLifetime < 0.8f)
                {
                    fire.startLifetime += 0.8f * Time.deltaTime;
                    fire.startSize += 0.1f * Time.deltaTime;
                }
            }
            else if (fireLight.GetComponent<Light>().range > 0.05)
            {
                fireLight.GetComponent<Light>().range -= 0.1f * Time.deltaTime;
                fire.startLifetime -= 0.02f * Time.deltaTime;
                fire.startSize -= 0.05f * Time.deltaTime;
            }
            else
            {
                psSmoke.Stop();
            }

            parentLabObjChem.chemContainer.AddYP("NaCl", -0.001f * Time.deltaTime);
            // At 0.001 per second, a sphere set to 0.007 by OnTriggerStay burns for about 7
            // seconds, and one set to 0.0035 burns for about 3.5 seconds.
            base.transform.localScale -= Vector3.one * 0.001f * Time.deltaTime;
            parentLabObjChem.chemContainer.iHeatingType = 3;
            parentLabObjChem.chemContainer.AddYP("", 0.1f * Time.deltaTime);
            return;
        }

        // After the burn, the scale is clamped to zero and the fire lifetime falls by 0.2 per
        // second until the fire stops below 0.01.
        base.transform.localScale = Vector3.zero;
        psSmoke.Stop();
        psNaCl.Stop();
        fire.startLifetime -= 0.2f * Time.deltaTime;
        if (fire.startLifetime < 0.01f)
        {
            fire.Stop();
        }
        fireLight.GetComponent<Light>().range -= 0.2f * Time.deltaTime;
        fireLight.GetComponent<Light>().intensity -= 16 * Time.deltaTime;
    }

    private void LateUpdate()
    {
        PSXiuZheng(psNaCl);
    }
    //碎片到达即消失判断
    private void OnTriggerStay(Collider other)
    {
        if (!other.name.StartsWith("NaShapeMark"))
        {
            return;
        }

        if (parentLabObjChem != null && parentLabObjChem.name.StartsWith("pingkou"))
        {
            if (changeBall)
            {
                WaringMessage._instance.ShowMessageJinZenvano("");
            }
            else
            {
                WaringMessage._instance.ShowMessageJinZenvano("");
            }
            return;
        }

        // Phases by fireTimer: from 1.5 to 5 s the scale is chosen by subdivisions; from 5 to 7 s
        // two material floats ramp, for example at 6 s the first is 0.5 and TownScale is 0.65;
        // after 7 s changeBall is set. At exactly 5 or 7 s no branch runs.
        if (base.transform.parent.name.StartsWith("pingkou"))
        {
            fireTimer += Time.deltaTime;
            if (fireTimer >= 1.5f && fireTimer < 5f)
            {
                base.gameObject.GetComponent<DrawOctahedronSphere>().startChange = true;
                Vector3 xyz;
                xyz = gameObject.transform.localScale;
                if (xyz.x > 0)
                {
                    if (base.gameObject.GetComponent<DrawOctahedronSphere>().subdivisions >= 3)
                    {
                        base.gameObject.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                    }
                    else
                    {
                        base.gameObject.transform.localScale = new Vector3(0.007f, 0.007f, 0.007f);
                    }
                }
            }
            else if (fireTimer > 5f && fireTimer < 7f)
            {
                GetComponent<MeshRenderer>().material.SetFloat("", (fireTimer - 5) / 2);
                GetComponent<MeshRenderer>().material.SetFloat("TownScale", 0.5f + 0.3f * (fireTimer - 5) / 2);
            }
            else if (fireTimer > 7f)
            {
                changeBall = true;
                _MessageTiShi_S._instance.ShowMessage("", "");
            }
        }
        else
        {
            // Outside a "pingkou" parent, a warning is shown at most once every 2 seconds of
            // contact.
            timer += Time.deltaTime;
            if (timer > 2.0f)
            {
                WaringMessage._instance.ShowMessageJinZenvano("");
                timer = 0;
            }
        }
    }

    /// <summary>
    /// Waits 3.5 s, then ramps the same two material floats over 60 frames (TownScale reaches 0.3 ×
    /// 59/60) before setting changeBall.
    /// </summary>
    IEnumerator GetWay()
    {
        yield return new WaitForSeconds(3.5f);
        for (int i = 0; i < 60; i++)
        {
            yield return 0;
            base.gameObject.GetComponent<MeshRenderer>().material.SetFloat("", i / 60f);
            base.gameObject.GetComponent<MeshRenderer>().material.SetFloat("TownScale", 0.3f * i / 60f);
        }
        changeBall = true;
        _MessageTiShi_S._instance.ShowMessage("", "");
        yield break;
    }

    /// <summary>
    /// Uses the parameter, which hides the field of the same name; LateUpdate passes psNaCl.
    /// </summary>
    void PSXiuZheng(ParticleSystem psSmoke)
    {
        //下面进行粒子的消除
        if (psSmoke.isPlaying == true)
        {
            //1、提供一个粒子数组，并获取有多少个粒子
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[psSmoke.particleCount];
            int particlesNum = psSmoke.GetParticles(particles);
            //2、将提供的粒子数组填充到粒子系统中
            for (int i = 0; i < particlesNum; i++)  //开始遍历
            {
                Vector3 basePos = particles[i].position;
                // 0.0004 is 0.02 squared, so particles more than 0.02 from the axis in x and y are
                // moved to y = 100 with zero lifetime, which removes them.
                if (basePos.x * basePos.x + basePos.y * basePos.y > 0.0004f)
                {
                    particles[i].position = new Vector3(0, 100, 0);
                    particles[i].velocity = Vector3.zero;
                    particles[i].remainingLifetime = 0;
                }
            }
            //3、将新的粒子数组设置到粒子系统中，这样就只剩下应该要飞溅起来的粒子了
            psSmoke.SetParticles(particles, particlesNum);
        }
    }
}
