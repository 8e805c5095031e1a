/*
 * Shows a flame, a light and smoke on this object while a sealed flask containing C2H2 above a set
 * pressure is piped to a sealed tube. Start finds the child effects and the lab objects behind the
 * two assigned GameObjects. Update recomputes the link state each frame and stops the effects when
 * any condition fails. OnTriggerStay starts the fire. From then on, Update switches the light and
 * smoke to follow the fire.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class HuoMiaoTest : MonoBehaviour
{
    public GameObject gmeShaoPing;

    public GameObject gmeShiGuan1;

    private LabObjectChem labShaoPing;

    private LabObjectChem labShiGuan1;

    private GameObject gmeFireC2H2;

    private ParticleSystem psFire;

    private ParticleSystem psSmoke;

    private LabObjectChem parentLab;

    private GameObject gmeLight;

    private int index;

    private bool isLinked;
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        gmeFireC2H2=Lab3D.GetChildGameObjectByName(gameObject,"fireC2H2");
        gmeLight=Lab3D.GetChildGameObjectByName(gameObject,"Light");
        gmeLight.SetActive(false);
        psFire=gmeFireC2H2.GetComponent<ParticleSystem>();
        psSmoke=Lab3D.GetChildGameObjectByName(gameObject,"smoke1").GetComponent<ParticleSystem>();

        // Lab objects are matched by reference to gmeObj. The as cast leaves a field null when the
        // match is not a LabObjectChem.
        List<LabObject>.Enumerator enumerator=Lab3D.labObjs.GetEnumerator();
        try{
            while(enumerator.MoveNext()){
                LabObject currentItem=enumerator.Current;
                if(currentItem.gmeObj==gmeShaoPing){
                    labShaoPing=currentItem as LabObjectChem;
                }else if(currentItem.gmeObj==gmeShiGuan1){
                    labShiGuan1=currentItem as LabObjectChem;
                }
            }
        }finally{
            enumerator.Dispose();
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        if(labShaoPing.chemContainer.isMiFeng&&labShiGuan1.chemContainer.isMiFeng){
            isLinked=true;
            // The objects count as linked only with exactly two logicDaoGuans. At every end whose
            // name lacks the "DaoGuan" prefix, a lab object must be attached.
            if(ChemCommon.logicDaoGuans.Count==2){
                for(int i=0;i<ChemCommon.logicDaoGuans.Count;i++){
                    if((!ChemCommon.logicDaoGuans[i].daoGuan1.name.StartsWith("DaoGuan")&&ChemCommon.logicDaoGuans[i].labObj1==null)||(!ChemCommon.logicDaoGuans[i].daoGuan2.name.StartsWith("DaoGuan")&&ChemCommon.logicDaoGuans[i].labObj2==null)){
                        isLinked=false;
                    }
                }
            }else{
                isLinked=false;
            }
        }else{
            isLinked=false;
        }

        // The pressure must exceed standardAP by more than 10. For example, with standardAP 100,
        // an fPa of 110.5 passes and 110 fails.
        if(!(isLinked&&labShaoPing.chemContainer.GetYPIndex("C2H2")!=-1&&labShaoPing.chemContainer.fPa>Lab3D.standardAP+10f)){
            if(psSmoke.isPlaying)psSmoke.Stop();
            if(psFire.isPlaying)psFire.Stop();
        }

        if(psFire.isPlaying){
            gmeLight.SetActive(true);
            psSmoke.Play();
        }else{
            gmeLight.SetActive(false);
            psSmoke.Stop();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerStay(Collider other)
    {
        if(other.name.StartsWith("hbd")){
            GameObject gmeLight=Lab3D.GetChildGameObjectByName(other.gameObject,"Light");
            // This repeats the check in Update, so a fire started here is not stopped on the next
            // frame. It reads isLinked as last set by Update.
            if(gmeLight.activeSelf&&gmeLight.GetComponent<ParticleSystem>().isPlaying&&isLinked&&labShaoPing.chemContainer.GetYPIndex("C2H2")!=-1&&labShaoPing.chemContainer.fPa>Lab3D.standardAP+10f){
                psFire.Play();
            }
        }
    }
}
