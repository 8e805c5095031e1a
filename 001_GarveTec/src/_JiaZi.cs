/*
 * Holds the GmeShiGuan object and tilts it over a flame, reporting state to its LabObjectChem
 * entry. When GmeShiGuan enters the trigger, the _Left and _Right jaws close, and GmeShiGuan is
 * parented to this object. While it is held, each Update keeps the holder at _hit and copies the
 * holder's layer onto GmeShiGuan. An upward ray releases GmeShiGuan, and a downward ray sets the
 * 45-degree tilt that is written into LabShiGuan.intDates[0].
 */
using UnityEngine;

public class _JiaZi : MonoBehaviour {
    public GameObject GmeShiGuan = null;
    public GameObject GmeShiGuanZhiJia = null;
    public GameObject GmeHuoYan = null;
    public GameObject GmeJiuJingDeng = null;
    public GameObject[] GmeYiQi = null;
    GameObject _Left = null;
    GameObject _Right = null;
    GameObject _hit = null;
    LabObjectChem LabShiGuan = null;
    GameObject CanBeFired = null;
    RaycastHit Rayhit;
    RaycastHit Uphit;

    GameObject Ray = null;
    float _old;
    bool _canBeMove = false;
    bool _CanBeJiaRe = false;
    bool _ShiGuanbool = false;
    // Use this for initialization
    void Start () {

        _Left = this.gameObject.transform.Find("ZuoLiangZui/Left").gameObject;
        _Right = transform.Find("YouLiangZui/Right").gameObject;
        // _hit, CanBeFired and Ray are looked up on GmeShiGuan with
        // Lab3D.GetChildGameObjectStartsWith and these prefixes.
        _hit = Lab3D.GetChildGameObjectStartsWith(GmeShiGuan, "_hit");
        CanBeFired = Lab3D.GetChildGameObjectStartsWith(GmeShiGuan, "CanBeFried");
        // If several entries share GmeShiGuan, the last one wins. Update reads LabShiGuan every
        // frame, so a LabObjectChem match is required.
        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj==GmeShiGuan)
            {
                LabShiGuan = item as LabObjectChem;
            }
        }
        Ray = Lab3D.GetChildGameObjectStartsWith(GmeShiGuan, "Ray");
    }
	
	// Update is called once per frame
	void Update () {

        // Only the two named layers are mirrored, and only while GmeShiGuan is a child of this
        // holder.
        if (GmeShiGuan.transform.parent == this.transform)
        {
            if (gameObject.layer == LayerMask.NameToLayer("miaozhun"))
            {
                GmeShiGuan.layer = LayerMask.NameToLayer("miaozhun");
            }
            else if (gameObject.layer == LayerMask.NameToLayer("not_miaozhun"))
            {
                GmeShiGuan.layer = LayerMask.NameToLayer("not_miaozhun");
            }
        }

        Ray Upray = new Ray(Ray.transform.position, Vector3.up);
        if (Physics.Raycast(Upray, out Uphit))
        {
            // Matching is by name and needs at least six GmeYiQi entries. Unparenting here also
            // skips the follow step later in the same frame.
            if (Uphit.transform.name == GmeYiQi[0].name
                || Uphit.transform.name == GmeYiQi[1].name
                || Uphit.transform.name == GmeYiQi[2].name
                || Uphit.transform.name == GmeYiQi[3].name
                || Uphit.transform.name == GmeYiQi[4].name
                || Uphit.transform.name == GmeYiQi[5].name
                )
            {
                GmeShiGuan.transform.parent = null;
                _ShiGuanbool = true;
            }
            else
            {
                _ShiGuanbool = false;
            }
        }
        else
        {
            _ShiGuanbool = false;
        }

        // mol takes the yp_mol of the last "S" entry, or 0 if there is none. _CanBeJiaRe follows
        // whether the "C" amount is positive.
        if (LabShiGuan.chemContainer.wendu > 20)
        {
            float mol = 0;
            float del = 0;
            for (int i = 0; i < LabShiGuan.chemContainer.yp.Count; i++)
            {
                if (LabShiGuan.chemContainer.yp[i].symbol == "S")
                {
                    mol = LabShiGuan.chemContainer.yp_mol[i];
                }
                if (LabShiGuan.chemContainer.yp[i].symbol == "C")
                {
                    if (LabShiGuan.chemContainer.yp_mol[i] > 0)
                    {
                        _CanBeJiaRe = true;
                    }
                    else
                    {
                        _CanBeJiaRe = false;
                    }
                }
            }
            // Example: _old 0.5 and mol 0.4 give del -0.1, so _canBeMove is true. While _old is 0,
            // del stays 0 and _canBeMove is false.
            if (_old != 0)
            {
                del = mol - _old;
            }
            _old = mol;

            if (del == 0)
            {
                _canBeMove = false;
            }
            else
            {
                _canBeMove = true;
            }
        }

        if (GmeShiGuan.transform.parent == this.transform)
        {
            // Moving the holder also carries its child GmeShiGuan. Resetting GmeShiGuan's local
            // position then pins it at a fixed spot in the jaws.
            transform.position = new Vector3(_hit.transform.position.x, _hit.transform.position.y, _hit.transform.position.z - 0.0275f);
            GmeShiGuan.transform.localPosition = new Vector3(-0.03928572f, -0.1128571f, -4.683223e-09f);
        }

        Ray ray = new Ray(transform.position, -Vector3.up);
        // The tilt only happens when the first hit below is named like GmeJiuJingDeng and
        // GmeHuoYan is active. If nothing is hit, the current rotation is kept.
        if (Physics.Raycast(ray, out Rayhit))
        {
            if (Rayhit.transform.name == GmeJiuJingDeng.name && GmeHuoYan.activeSelf)
            {
                transform.localEulerAngles = new Vector3(45, 90, 0);
            }
            else
            {
                transform.localEulerAngles = new Vector3(0, 90, 0);
            }
        }

        // The tilt is passed to the container as -45, and isReDrawAll requests a redraw every
        // frame.
        if (transform.localEulerAngles.x >= 45)
        {
            LabShiGuan.intDates[0] = -45;
        }
        else
        {
            LabShiGuan.intDates[0] = 0;
        }
        LabShiGuan.labRongQi.isReDrawAll = true;

    }
    /// <summary>
    /// The jaws turn a few degrees about y. The holder takes _hit's x and y but keeps its own z,
    /// and parenting starts Update's follow step.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.name == GmeShiGuan.name)
        {
            _Right.transform.localPosition = new Vector3(0, 0, 0);
            _Right.transform.localEulerAngles = new Vector3(0.0014f, 7.4412f, -0.0002f);

            _Left.transform.localPosition = new Vector3(0, 0, 0);
            _Left.transform.localEulerAngles = new Vector3(-0.0016f, -8.8291f, 0.0004f);

            transform.position = new Vector3(_hit.transform.position.x, _hit.transform.position.y, transform.position.z);
            GmeShiGuan.transform.parent = this.transform;
        }
       
    }
    /// <summary>
    /// Exit only reopens the jaws. GmeShiGuan stays parented until the upward ray releases it.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
       
        if (other.name == GmeShiGuan.name)
        {
            _Right.transform.localPosition = new Vector3(0, 0, 0);
            _Right.transform.localEulerAngles = new Vector3(0, 0, 0);

            _Left.transform.localPosition = new Vector3(0, 0, 0);
            _Left.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }
}
