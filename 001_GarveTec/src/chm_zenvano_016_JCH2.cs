/*
 * Burns off the mtd_GuoDu reagent in the parent's container when a flame or liquid effect touches
 * this object. Start links the container and caches the effects. OnTriggerEnter checks the
 * collider, removes the reagent, and plays a sound and a short flare.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_016_JCH2 : MonoBehaviour {

    private LabObjectChem labShiGuan;
    private AudioSource audio;
    private ParticleSystem fire;
    private ParticleSystem fireBC;

    /// <summary>
    /// Matching is by name against the parent object, so labShiGuan stays null if no entry has that
    /// name.
    /// </summary>
    void Start() {
        foreach (LabObject labObj in Lab3D.labObjs) {
            if (labObj.name == transform.parent.name) {
                labShiGuan = labObj as LabObjectChem;
                break;
            }
        }

        fire = Lab3D.GetChildGameObjectByName(gameObject, "fire").GetComponent<ParticleSystem>();
        fireBC = Lab3D.GetChildGameObjectByName(gameObject, "fireBC").GetComponent<ParticleSystem>();
        audio = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other) {
        if (other.name == "FireCol" || other.name == "LiquidCol") {
            if (other.gameObject.activeInHierarchy) {
                // A particle effect counts only if its startSize is above 0 and it is playing.
                if (other.gameObject.GetComponent<ParticleSystem>().startSize > 0) {
                    if (other.gameObject.GetComponent<ParticleSystem>().isPlaying) {
                        int yidingIndex = labShiGuan.chemContainer.GetYPIndex("mtd_GuoDu");
                        if (yidingIndex != -1) {
                            // Reacts only above 0.1 volume, and passing minus yp_mol to AddYP
                            // removes all of the reagent's moles.
                            if (labShiGuan.chemContainer.yp_tiji[yidingIndex] > 0.1f) {
                                audio.Play();
                                fireBC.Play();
                                labShiGuan.chemContainer.AddYP("mtd_GuoDu", -labShiGuan.chemContainer.yp_mol[yidingIndex]);
                                StartCoroutine(StopFire());
                            }
                            // Runs whenever the reagent is present, even when there was too little
                            // of it to react.
                            LabRongQi.ToStandardAPGasDX(labShiGuan.chemContainer);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops the flare 0.1 seconds after it starts, so it shows as a brief burst.
    /// </summary>
    IEnumerator StopFire() {
        yield return new WaitForSeconds(0.1f);
        fireBC.Stop();
    }

}
