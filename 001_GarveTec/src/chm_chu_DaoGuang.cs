/*
 * One component serves two objects, the groove (GmeShapesV) and the glass plate (GmeBoLiPian).
 * Each instance picks its role by comparing its own name with theirs. On the groove, the trigger
 * callbacks keep a floor height _H. While the plate overlaps the groove, _H sits just above the
 * plate, and at other times it is a fixed 0.005. Update then lifts a link object that is on the
 * DropGlass layer and has fallen below _H. On the plate, Update keeps the local x within ±0.039.
 * The plate's trigger callbacks snap its world x to a fixed offset from the groove while
 * linkToCenter2 sits far enough below it.
 */
using UnityEngine;

public class chm_chu_DaoGuang : MonoBehaviour
{
    public GameObject linkToCenter1; //链接对象1
    public GameObject linkToCenter2;//链接对象2
    public GameObject GmeBoLiPian; //玻璃片对象
    public GameObject GmeShapesV; //凹槽对象
    private GameObject gmeObjMain; //当前对象
    /// <summary>
    /// This holds the default 0 until the first trigger event on the groove.
    /// </summary>
    private float _H; //管口坐标
    private GameObject GameHit; //碰撞对象
    private RaycastHit hit;
    private bool _JianCe;
    void Start()
    {
        gmeObjMain = this.gameObject;
    }

    void Update()
    {
        if(gameObject.name == GmeShapesV.name)
        {
            // Because of the else, when link 1 is lifted, link 2 is not checked that frame. For
            // example, with _H at 0.005, a link at y 0.003 is raised to 0.005 and its x and z are
            // kept.
            if(linkToCenter1.layer == LayerMask.NameToLayer("DropGlass") && linkToCenter1.transform.position.y < _H)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, _H, linkToCenter1.transform.position.z);
            }
            else if(linkToCenter2.layer == LayerMask.NameToLayer("DropGlass") && linkToCenter2.transform.position.y < _H)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, _H, linkToCenter2.transform.position.z);
            }
        }

        if(base.name == GmeBoLiPian.name)
        {
            // A local x of -0.05 becomes -0.039, and 0.02 is left unchanged.
            if(transform.localPosition.x < -0.039f)
            {
                transform.localPosition = new Vector3(-0.039f, transform.localPosition.y, transform.localPosition.z);
            }

            if(transform.localPosition.x > 0.039f)
            {
                transform.localPosition = new Vector3(0.039f, transform.localPosition.y, transform.localPosition.z);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(gameObject.name == GmeShapesV.name)
        {
            if(other.name == GmeBoLiPian.name)
            {
                // A plate at y 0.1 gives a floor of 0.1017.
                _H = other.transform.position.y + 0.0017f;
                _JianCe = false;
            }
            else
            {
                // Any other collider that enters resets the floor, even if the plate is still
                // inside. OnTriggerStay restores the plate-based value on the next physics step
                // while the plate still overlaps.
                _H = 0.005f;
                _JianCe = true;
            }
        }

        if(base.name == GmeBoLiPian.name && other.name == GmeShapesV.name)
        {
            // With the plate at y 0.02, linkToCenter2 must be below 0.0119.
            if(linkToCenter2.transform.position.y < (transform.position.y - 0.0081f))
            {
                Vector3 localPos = transform.localPosition;
                if(localPos.x >= -0.039 && localPos.x <= 0.039f)
                {
                    // The range check reads local x, but the snap sets world x. A groove at x 0.5
                    // puts the plate at 0.5354.
                    transform.position = new Vector3((GmeShapesV.transform.position.x + 0.0102f) + 0.0252f, transform.position.y, transform.position.z);
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(gameObject.name == GmeShapesV.name && other.name == GmeBoLiPian.name)
        {
            _JianCe = false;
            // This runs on every physics step of the overlap, so the floor follows the plate's
            // height.
            _H = other.transform.position.y + 0.0017f;
        }

        if(base.name == GmeBoLiPian.name && other.name == GmeShapesV.name)
        {
            // The entry snap is repeated while the overlap lasts.
            if(linkToCenter2.transform.position.y < (transform.position.y - 0.0081f))
            {
                Vector3 localPos = transform.localPosition;
                if(localPos.x >= -0.039 && localPos.x <= 0.039f)
                {
                    transform.position = new Vector3((GmeShapesV.transform.position.x + 0.0102f) + 0.0252f, transform.position.y, transform.position.z);
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(gameObject.name == GmeShapesV.name && other.name == GmeBoLiPian.name)
        {
            // When the plate leaves, the floor falls back to the fixed 0.005.
            _JianCe = true;
            _H = 0.005f;
        }
    }

}
