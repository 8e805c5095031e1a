/*
 * Moves this object into YaoPing, shows the _gmeYan load, lifts it back out, then carries it to
 * _ShaoBei and meters ypName into that container. Start binds the two LabObjectChem entries by
 * matching their game objects and puts yp_g grams of ypName into YaoPing's container. Trigger
 * callbacks lower the object to _LinkByCenter2, show _gmeYan and set _shangSheng, which makes
 * Update raise it again. Update then steps YaoShaoState: a downward raycast over _ShaoBei on mouse
 * release starts an iTween move to Dot, the object tilts, and YaoShaoLiang grams are added over
 * about one second while _gmeYan shrinks.
 */
using System.Collections.Generic;
using UnityEngine;

public class _YaoShaoToShaoBei_S : MonoBehaviour
{
    public string ypName;
    public float yp_g;
    /// <summary>
    /// Grams per load, added at YaoShaoLiang per second, so a load takes about one second whatever
    /// its size; also sets the _gmeYan scale and the moles ZenvanoMengSuanJia takes from YaoPing.
    /// </summary>
    public float YaoShaoLiang;
    public GameObject YaoPing;
    public GameObject _ShaoBei;
    public GameObject _XiKouPingGai;
    public LabObjectChem labShaoBei;
    public LabObjectChem labZenvanoMengSuanJia;
    GameObject _Link;
    GameObject GmePs;
    GameObject _LinkByCenter1;
    GameObject _LinkByCenter2;
    GameObject _gmeYan;
    GameObject Dot;
    GameObject JianCeHit;
    List<float> _time = new List<float>();
    /// <summary>
    /// While true, Update raises the object each frame until it reaches the height of
    /// _LinkByCenter1.
    /// </summary>
    bool _shangSheng = false;
    public int stepnum;
    bool _isAdding = false;
    float fAdded = 0;
    RaycastHit Uphit;
    /// <summary>
    /// 0 idle, 1 moving to Dot, 2 arrived for one frame, 3 tilted and adding; back to 0 once
    /// _gmeYan is hidden.
    /// </summary>
    int YaoShaoState = 0;
    void Start()
    {
        _Link = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "[饍ÄÛÊ¨\u0098\u0095\u0093«è");
        _LinkByCenter1 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "J饞ÊÄ¥\u009fºðý");
        _LinkByCenter2 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "KO:\u0010½ëé:\u0014¼ë±<-\u0097\u0014ý\u0019");
        _gmeYan = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "饘ÄÛʤ]Þä½r~{·ã?g+?");
        _gmeYan.SetActive(false);
        Dot = Lab3D.GetChildGameObjectStartsWith(_ShaoBei, "_7\u0019ð\u008fÖ\u0001");
        GmePs = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "S饗ÄÙÊ¥|Þä½\u009f");
        JianCeHit = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "X饚ÂÙʦ\u0004");
        base.transform.localEulerAngles = new Vector3(0, 0, 0);
        foreach (var i in Lab3D.labObjs)
        {
            if (i.gmeObj == _ShaoBei)
            {
                labShaoBei = i as LabObjectChem;
                labShaoBei.chemContainer.fanYingSpeed = 2;
                labShaoBei.chemContainer.isDissolving = true;
            }
            if (i.gmeObj == YaoPing)
            {
                // YaoPing gets its starting amount here, before any load is taken.
                labZenvanoMengSuanJia = i as LabObjectChem;
                labZenvanoMengSuanJia.chemContainer.AddYP_By_g(ypName, yp_g);
                labZenvanoMengSuanJia.isMenuEnable = false;
            }
        }
    }
    void Update()
    {
        // While dragged on layer "yunshu" and unloaded, the object is held at -80 degrees about z.
        if (base.gameObject.layer == LayerMask.NameToLayer("yunshu") && Lab3D.mouseState == 1 && _gmeYan.activeSelf == false)
        {
            base.transform.localEulerAngles = new Vector3(0, 0, -80);
            Lab3D.GetChildGameObjectStartsWith(base.gameObject, "[饗È").transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        if (base.gameObject.layer == LayerMask.NameToLayer("yunshu") && Lab3D.mouseState == 1 && _gmeYan.activeSelf == true)
        {
            // When loaded, the collider turns solid, so dragging no longer raises trigger events.
            base.GetComponent<BoxCollider>().isTrigger = false;
        }
        {
            Vector3 _Pos;
            _Pos = _Link.transform.position;
            // Aligned within 0.01 in x over _LinkByCenter1 and above it, the collider becomes a
            // trigger so OnTriggerEnter can see YaoPing.
            if (Mathf.Abs(_Pos.x - _LinkByCenter1.transform.position.x) < 0.01f && _Link.transform.position.y > _LinkByCenter1.transform.position.y && _gmeYan.activeSelf == false)
            {
                base.GetComponent<BoxCollider>().isTrigger = true;
            }
        }
        if (_gmeYan.activeSelf == true)
        {
            Ray ray = new Ray(JianCeHit.transform.position, Vector3.down);
            if (Physics.Raycast(ray, out Uphit))
            {
                // A move starts only on release (mouseState 0) with the ray hitting _ShaoBei and
                // no move already running.
                if (Uphit.transform.name == _ShaoBei.name && Lab3D.mouseState == 0 && YaoShaoState == 0 && _gmeYan.activeSelf == true)
                {
                    YaoShaoState = 1;
                    Lab3D.mouseState = 0;
                    iTween.MoveTo(base.gameObject, Dot.transform.position, 2);
                }
            }
            // The 0.001 tolerance is met only once the two-second iTween move has landed on Dot.
            if (Vector3.Distance(base.gameObject.transform.position, Dot.transform.position) < 0.001f && YaoShaoState == 1)
            {
                _isAdding = true;
                fAdded = 0;
                YaoShaoState = 2;
            }
            if (YaoShaoState == 2)
            {
                iTween.RotateTo(base.gameObject, new Vector3(300, 0, 0), 1);
                GmePs.SetActive(true);
                YaoShaoState = 3;
            }
        }
        if (YaoShaoState == 3 && _gmeYan.activeSelf == false)
        {
            YaoShaoState = 0;
        }
        if (_isAdding)
        {
            float A_h;
            A_h = YaoShaoLiang * Time.deltaTime;
            // Clamps the last step. With YaoShaoLiang 2 and 0.02 s frames each step is 0.04 g; at
            // fAdded 1.98 the step becomes 0.02 and adding stops.
            if (fAdded + A_h >= YaoShaoLiang)
            {
                A_h = YaoShaoLiang - fAdded;
                _isAdding = false;
            }
            labShaoBei.chemContainer.AddYP_By_g(ypName, A_h);
            fAdded += YaoShaoLiang * Time.deltaTime;
            if (_isAdding)
            {
                float A;
                // Scale falls from YaoShaoLiang/5 toward 0; with 2 g it starts near 0.4.
                A = (YaoShaoLiang - fAdded) / 5;
                _gmeYan.transform.localScale = new Vector3(A, A, A);
            }
            else
            {
                _gmeYan.transform.Find("S饗ÄÙÊ¥|Þä½\u009f").gameObject.SetActive(false);
                _gmeYan.SetActive(false);
                // The object is turned level only when its x angle reads exactly 45 or 315, as
                // Euler angles come back in 0 to 360.
                if (base.transform.localEulerAngles == new Vector3(45, 0, 0) || base.transform.localEulerAngles == new Vector3(315, 0, 0))
                {
                    iTween.RotateTo(base.gameObject, new Vector3(0, 0, 0), 1);
                }
            }
        }
        if (base.transform.position.y >= _LinkByCenter1.transform.position.y)
        {
            _shangSheng = false;
        }
        if (_shangSheng && base.transform.position.y < _LinkByCenter1.transform.position.y)
        {
            float z_h;
            z_h = base.transform.position.y;
            // When _LinkByCenter2 is below _LinkByCenter1 the subtracted term is negative, so y
            // rises at the gap divided by 0.2 per second; a 0.1 gap gives 0.5 per second.
            z_h = z_h - (_LinkByCenter2.transform.position.y - _LinkByCenter1.transform.position.y) / .2f * Time.deltaTime;
            base.transform.position = new Vector3(base.transform.position.x, z_h, base.transform.position.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
            // Entering YaoPing unloaded, with nothing linked to YaoPing, sends the object down to
            // _LinkByCenter2 in 1.5 s.
            if (stepnum == 0 && _gmeYan.activeSelf == false)
            {
                if (labZenvanoMengSuanJia.linkedBys.Count == 0)
                {
                    _gmeYan.transform.localScale = new Vector3(1, 1, 1);
                    iTween.MoveTo(base.gameObject, _LinkByCenter2.transform.position, 1.5f);
                    Lab3D.mouseState = 0;
                }
            }
        }
        // Touching "xikou" unloaded with YaoPing unlinked takes one load's worth out of YaoPing.
        if (other.transform.name == "xikou")
        {
            if (_gmeYan.activeSelf == false)
            {
                if (labZenvanoMengSuanJia.linkedBys.Count == 0)
                {
                    ZenvanoMengSuanJia();
                }
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
            Vector3 _Pos;
            _Pos = base.transform.position;
            // Exact equality holds once the iTween move has finished on _LinkByCenter2.
            if (_Pos.y == _LinkByCenter2.transform.position.y)
            {
                _shangSheng = true;
                _gmeYan.SetActive(true);
                stepnum = 1;
            }
        }
        // Runs in the same call that set stepnum to 1, so the object is turned level and stepnum
        // is back to 0 at once.
        if (other.transform.name == YaoPing.name && stepnum == 1)
        {
            iTween.RotateTo(base.gameObject, new Vector3(0, 0, 0), 1);
            stepnum = 0;
        }
        if (other.transform.name == _XiKouPingGai.name)
        {
            Vector3 _Pos;
            _Pos = base.transform.position;
            // Keeps the object at or above y 0.155 and forces z to 0 while inside _XiKouPingGai.
            if (_Pos.y < 0.155f)
            {
                base.transform.position = new Vector3(_Pos.x, 0.155f, 0);
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
        }
    }
    void OnCollisionEnter(Collision other)
    {
        // Any collision pins z to 0 so the object stays in the scene's working plane.
        base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, 0);
    }
    void fun(Vector3 value)
    {
        base.gameObject.transform.position = value;
    }
        
    /// <summary>
    /// Scans YaoPing's entries; each matching ypName loses YaoShaoLiang/fenziliang moles, for
    /// example 2 g at 158 gives about 0.0127 mol, and the container is refreshed after each change.
    /// </summary>
    void ZenvanoMengSuanJia()
    {
        int f = 0;
        while (true)
        {
            if (f >= labZenvanoMengSuanJia.chemContainer.yp.Count)
                break;
            if (labZenvanoMengSuanJia.chemContainer.yp[f].symbol == ypName)
            {
                ChemYP ypunit = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(ypName)];
                float ypliang_g = YaoShaoLiang;
                float ypliang_fenzi = ypliang_g / ypunit.fenziliang;
                labZenvanoMengSuanJia.chemContainer.yp_mol[f] = labZenvanoMengSuanJia.chemContainer.yp_mol[f] - ypliang_fenzi;
                LabRongQi.UpdateChemContainer(labZenvanoMengSuanJia.chemContainer, 0);
            }
            f++;
        }
    }
        
    /// <summary>
    /// Gives cutPlanePosition along the tilted vertical, y cos p plus x sin p, with p from forceDeg
    /// when isForceDeg is set and from oldQingDaoDeg otherwise; at p 0 it is just y.
    /// </summary>
    private float YeMian(LabObjectChem labObj)
    {
        float a = 0f;
        float p = 0f;
        switch (labObj.labRongQi.isForceDeg)
        {
            case false:
                    p = labObj.labRongQi.oldQingDaoDeg*Mathf.Deg2Rad;
                    break;
            default:
                    p = labObj.labRongQi.forceDeg*Mathf.Deg2Rad;
                    break;
        }
        a = labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(p)+labObj.labRongQi.cutPlanePosition.x*Mathf.Sin(p);
        return a;
    }
}
