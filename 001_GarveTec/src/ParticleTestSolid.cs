/*
 * Whenever particles collide with this object, a tiny sphere is spawned at each reported contact
 * point, tinted with the parent chemistry object's "SolutionLiquid" color when one is found, and
 * kept in a list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleTestSolid : MonoBehaviour
{
    public ParticleSystem psGuTiFM;
    public ParticleCollisionEvent[] collisionEvents;
    public List<GameObject> gZaZhis;

	void Start () {
        // Because this fixed-size array is the buffer, each collision reads at most ten contact
        // events.
        collisionEvents = new ParticleCollisionEvent[10];
        gZaZhis = new List<GameObject>();
	}
	
	void OnParticleCollision(GameObject other)
    {

        // The returned count limits the loop below to the slots that were actually filled.
        int numCollisionEvents = psGuTiFM.GetCollisionEvents(gameObject, collisionEvents);

        GameObject gmeObj = null;
        for (int i = 0; i < numCollisionEvents; i++)
        {
            gmeObj = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            gmeObj.transform.position = collisionEvents[i].intersection;
			gmeObj.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(transform.parent.gameObject) as LabObjectChem;
            if (labObjectChem!=null)
            {
                gmeObj.GetComponent<MeshRenderer>().material.color = Lab3D.GetChildGameObjectByName(labObjectChem.gmeObj, "SolutionLiquid").GetComponent<MeshRenderer>().material.color;
            }
            gZaZhis.Add(gmeObj);
        }
    }

	void Update () {
		
	}
}
