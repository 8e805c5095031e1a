/*
 * Reacts to trigger contacts on a part attached to a lab vessel, found in Lab3D.labObjs by the
 * parent's name. Touching "161" shifts that particle system's x velocity. Touching "163" while the
 * container holds "水" clears yp and shows or hides child "10" based on remaining gas volume. Any
 * other contact makes the collider solid. Update turns it back into a trigger once 0.2 s have
 * passed since collidertime, hiding "10" and zeroing the stored particle velocity.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_JCH2 : MonoBehaviour {
    public bool isChun;
    public AudioClip clip_JianRui;
    public AudioClip clip_Pu;
    private LabObjectChem labShiGuan;
    private AudioSource audio;
    private BoxCollider collider;
    private GameObject gmeShou;
    private ParticleSystem psFireJJD;
    private float collidertime;
    // Use this for initialization
    void Start () {
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.name == transform.parent.name)
            {
                labShiGuan = labObj as LabObjectChem;
                break;
            }
        }
        audio = GetComponent<AudioSource>();
        collider = gameObject.GetComponent<BoxCollider>();
        gmeShou = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "10");
    }
    /// <summary>
    /// Acts only while the collider is solid, which only the final else branch of OnTriggerEnter
    /// sets.
    /// </summary>
    void Update()
    {
        if (collider.isTrigger == false)
        {
            if (Time.time - collidertime > 0.2f)
            {
                collider.isTrigger = true;
                gmeShou.SetActive(false);
                if (psFireJJD != null)
                {
                    // The module struct writes through to the particle system, so setting x here
                    // changes the live effect.
                    var velocity = psFireJJD.velocityOverLifetime;
                    velocity.x = 0;
                    psFireJJD = null;
                }
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("碰撞到水管");
        if (other.name == "161")
        {
            ParticleSystem.VelocityOverLifetimeModule velocity;
            psFireJJD = other.GetComponent<ParticleSystem>();
            velocity = psFireJJD.velocityOverLifetime;
            velocity.x = -0.02f;
            collider.isTrigger = true;
            audio.clip = clip_JianRui;
            // localEulerAngles.z runs 0–360, so the timer restarts only for angles below 180, e.g.
            // 90 but not 270.
            if (this.transform.parent.localEulerAngles.z < 180)
            {
                collidertime = Time.time;
            }
            audio.Play();
        }
        else if (other.name == "163")
        {
            if (labShiGuan.chemContainer.GetYPIndex("水") != -1)
            {
                // yp is cleared here but yp_tiji is still indexed below, using the index taken
                // before the clear.
                int shuiIndex = labShiGuan.chemContainer.GetYPIndex("水");
                labShiGuan.chemContainer.yp.Clear();
                collider.isTrigger = true;
                audio.clip = clip_Pu;
                // A difference within 0.00001 counts as zero, e.g. 5.0 − 5.0 shows "10" with the
                // clip_Pu sound.
                if (labShiGuan.chemContainer.all_qiti_tiji- labShiGuan.chemContainer.yp_tiji[shuiIndex] <= 0.00001f )
                {
                    gmeShou.SetActive(true);
                    gmeShou.transform.localEulerAngles = new Vector3(302.2945f, 112.8128f, 291.9605f);
                }
                else
                {
                    audio.clip = clip_JianRui;

                }
                Vector3 parentAngles = this.transform.parent.localEulerAngles;
                LabRongQi.ToStandardAPGasDX(labShiGuan.chemContainer);
                LabRongQi.ToStandardAPSolution(labShiGuan.chemContainer);
                if (parentAngles.z < 180)
                {
                    collidertime = Time.time;
                }
                audio.Play();
            }

        }
        else
        {
            isChun = false;
            if (collider.isTrigger == true)
            {
                collider.isTrigger = false;
            }
        }
    }
}
