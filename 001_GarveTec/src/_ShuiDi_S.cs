using System;
using UnityEngine;
public partial class _ShuiDi_S : MonoBehaviour
{
    public LabObjectChem from;
    public LabObjectChem to;
    // Where the drop starts and the level below which it lands (set by the dropper that made it).
    public Vector3 startPosition;
    public Vector3 endPosition;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = this.gameObject.transform.position;
        // endPosition is compared on y only; the drop passes 0.05 of the reagent once, then
        // destroys itself in the same frame.
        if (pos.y < endPosition.y)
        {
            LabRongQi.SendYaoPin("BingHuaYangYe", from.chemContainer, to.chemContainer, .05f);
            if (to.name.IndexOf("Xiao7Guan") != -1)
            {
                to.intDates[0] = 1;
            }
            DestroyImmediate(this.gameObject);
        }
    }
    void OnDestroy()
    {
        // The material instance is destroyed by hand so it does not stay behind after the drop is
        // gone.
        DestroyImmediate(gameObject.GetComponent<MeshRenderer>().material);
    }
}
