/*
 * Hands ziCai over to a receiving object while this container is being poured. Start caches this
 * object's LabObjectChem. Each Update, only while pouring and while a small volume remains, it
 * casts a ray down from the pour point. On hitting a suitable object, it moves ziCai under that
 * object once.
 */
using System.Runtime.CompilerServices;
using JLSGUbWRWlHBPFk832;
using UnityEngine;

public class chm_chu_064_YanBo : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public chm_chu_064_YanBo()
    {
        mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
    }

    public GameObject ziCai;
    private LabObjectChem labObj;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Update reads labObj without a null check, so this GameObject has to be registered with
        // Lab3D as a LabObjectChem.
        labObj = Lab3D.FindLabObjectByGameObject(gameObject) as LabObjectChem;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        if (!labObj.labRongQi.isQingDao)
        {
            return;
        }

        // The volume must be strictly between 0 and 2: 1.5 qualifies, while 0 and 2 do not.
        if (labObj.chemContainer.liquidV < 2 && labObj.chemContainer.liquidV > 0 && ziCai != null)
        {
            // qingDaoPoint is local to the container, so it is turned into world space before the
            // ray is cast.
            Vector3 vGuanKouPosition = labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint);

            Ray ray = new Ray(vGuanKouPosition, Vector3.down);

            float fDistance = 0.5f;

            // The ray reaches at most 0.5 units and only hits the one named layer.
            int iLayerMask = 1 << LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2272));

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, fDistance, iLayerMask))
            {
                GameObject childBa = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);

                // Names are compared, so a hit on this container's own parts is ignored.
                if (childBa.name != labObj.name)
                {
                    LabObjectChem jiShui = Lab3D.FindLabObjectByGameObject(childBa) as LabObjectChem;

                    // This is the same name prefix as the objects whose menus chm_chu_064_S cuts
                    // down.
                    if (jiShui.gmeObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)))
                    {
                        ziCai.transform.SetParent(childBa.transform);
                        ziCai.transform.localPosition = new Vector3(0.0058f, 0.0787f, 0.02f);
                        ziCai.transform.localScale = new Vector3(0.5f, 0.7f, 0.7f);
                        ziCai.transform.localEulerAngles = new Vector3(61, 0, 0);
                        // Clearing ziCai makes the hand-over happen only once; the fixed local
                        // pose places it relative to its new parent.
                        ziCai = null;
                    }
                }
            }
        }
    }
}
