using System.Collections.Generic;
using UnityEngine;

public partial class mutiaoJCH2 : MonoBehaviour
{
    /// <summary>
    /// Fire position from the previous ZhengDangXiMie call; Vector3.zero counts as "no sample yet",
    /// so the first call measures a distance of 0.
    /// </summary>
    Vector3 OldPos;
    public Material Huox;
    public GameObject gmeHuoXin;
    public GameObject gmeBodyCube;
    public GameObject gmeFire;
    GameObject gmeSmoke;
    public GameObject gmeHuoChai;
    public LabObjectChem labObj;
    RaycastHit Rayhit;
    GameObject LastTmpGme = null;
    /// <summary>
    /// Ignition state: 0 is idle, 1 means gmeHuoChai is moving, 2 means burning, and -1 is set when
    /// the oxygen fraction is too low. Update runs its burning block only in state 2, so -1 ends
    /// burning for later frames.
    /// </summary>
    public int iDianRanState = 0;
    /// <summary>
    /// Timestamps added each frame while the downward raycast hits an object other than LastTmpGme;
    /// cleared once that object is latched.
    /// </summary>
    List<float> _time = new List<float>();
    /// <summary>
    /// Set on ignition and cleared by ZhengDangXiMie after fast movement; gates H2 use in air and
    /// the raycast colour change.
    /// </summary>
    bool _canberanshao;
    bool _zhenDang;
    /// <summary>
    /// Registers the object with Lab3D. ObjNameNO is post-incremented, so showName reuses the same
    /// number: with ObjNameNO 5, the name is "mutiaoJCH25", the counter becomes 6, and showName
    /// uses 6 - 1 = 5.
    /// </summary>
    void Awake()
    {
        _time.Clear();
        gameObject.name = "mutiaoJCH2" + Lab3D.ObjNameNO++;
        gmeHuoChai.SetActive(false);
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "mutiaoJCH2" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lower Y limit is raised 0.2 above the desktop minimum; X and Z use the desktop
        // bounds as they are.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        Lab3D.AddTCBoxA(labObj, "mutiaoJCH2");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "点燃";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        Lab3D.labObjs.Add(labObj);

    }
    /// <summary>
    /// Seals the container and loads 0.1 mol of H2 as the fuel amount. Update scales the body
    /// against this 0.1, so changing it here means changing the divisors there.
    /// </summary>
    void Start()
    {
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.AddYP("H2", 0.1f);
        // Forces the H2 entry's iType to 1 whatever AddYP assigned.
        if (labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("H2")] != 1)
            labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("H2")] = 1;
        labObj.chemContainer.iHeatingType = 0;
        // The smoke child is found by name prefix and starts stopped; Update plays it only when a
        // burning flame goes out.
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "Smoke");
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
        gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 0.0863f));
    }
    void Update()
    {
        // Flame colour used when the raycast finds a target holding H2; the white low-alpha tint
        // is the default restored elsewhere.
        Color _h2FireColor = new Color(0.212f, 0.766f, 0.867f, 0.0863f);
        if (labObj.isDianRaning)
        {
            // With exactly one linkedBy entry, the ignition request is dropped and the state
            // reset.
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;
                iDianRanState = 0;
            }
            else
            {
                // State 0: reset gmeHuoChai to its local start and tween it over 1 s to a point
                // offset from this object.
                if (iDianRanState == 0)
                {
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
                    gmeHuoChai.SetActive(true);
                    iTween.MoveTo(gmeHuoChai, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0), 1f);
                    iDianRanState = 1;
                }
                // Arrival within 1 mm of the tween target counts as ignition: the flame starts at
                // base size 0.03 and the object enters state 2.
                if (iDianRanState == 1 && Vector3.Distance(gmeHuoChai.transform.position, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0)) < 0.001f)
                {
                    labObj.isDianRaning = false;
                    gmeHuoChai.SetActive(false);
                    gmeFire.SetActive(true);
                    gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
                    if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
                        gmeFire.GetComponent<ParticleSystem>().Play();
                    // 0.03 is the base flame size; ZhengDangXiMie acts only while startSize is
                    // exactly this value.
                    _KongQiStartSize = 0.03f;
                    gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                    iDianRanState = 2;
                    iTween.Stop(gmeHuoChai);
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
                    _canberanshao = true;
                }
            }
        }

        if (iDianRanState == 2)
        {
            labObj.chemContainer.iHeatingType = 3;
            // The body shrinks with the remaining fuel. At 0.05 mol, the body's Y scale is 0.5 and
            // gmeHuoXin sits at -0.2 * 0.5 + 0.0025 = -0.0975.
            float _mutiaoMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2")];
            gmeBodyCube.transform.localScale = new Vector3(1, _mutiaoMol / 0.1f, 1);
            gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (_mutiaoMol / 0.1f) + 0.0025f, 0);
            gmeFire.transform.position = gmeHuoXin.transform.position;
            Vector3 _firePos = gmeFire.transform.position;
            LabObjectChem _inChem = null;
            // Looks for another chem object whose guide-tube axis, in that object's local space,
            // contains the flame point.
            foreach (LabObject _labObject in Lab3D.labObjs)
            {
                if (_labObject.name == labObj.name)
                    continue;
                LabObjectChem _oth_labObject = _labObject as LabObjectChem;
                if (_oth_labObject == null)
                    continue;
                Vector3 pos = _oth_labObject.gmeObj.transform.InverseTransformPoint(_firePos);
                // The point lies outside the axis range, with a 0.02 margin below the top.
                if (pos.y < _oth_labObject.labRongQi.daoGuanAxisMin.y || pos.y > _oth_labObject.labRongQi.daoGuanAxisMax.y - 0.02f)
                {
                    labObj.parentName = "";
                    continue;
                }
                // isDaoZhi flips which side of the cut plane counts as inside.
                bool _pastCutPlane = _oth_labObject.labRongQi.isDaoZhi
                    ? pos.y < _oth_labObject.labRongQi.cutPlanePosition.y
                    : pos.y > _oth_labObject.labRongQi.cutPlanePosition.y;
                // Inside the radius: past the cut plane, the container is recorded and the search
                // stops; otherwise the flame is put out and the search also stops.
                if (pos.x * pos.x + pos.z * pos.z <= _oth_labObject.labRongQi.daoGuanAxisR * _oth_labObject.labRongQi.daoGuanAxisR)
                {
                    if (_pastCutPlane)
                    {
                        labObj.parentName = _oth_labObject.name;
                        _inChem = _oth_labObject;
                        break;
                    }
                    labObj.chemContainer.iHeatingType = 0;
                    gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                    gmeFire.GetComponent<ParticleSystem>().Stop();
                    labObj.parentName = "";
                    break;
                }
                // Outside the radius: clear the parent and keep scanning.
                labObj.parentName = "";
            }

            // Scene-specific: casts a ray straight down from gmeHuoXin.
            if (Lab3D.currentSceneName == "chm_chu_049")
            {
                Ray ray = new Ray(gmeHuoXin.transform.position, Vector3.down);
                if (Physics.Raycast(ray, out Rayhit))
                {
                    GameObject _gmeRayCast = Lab3D.GetRootGameObjectFormChild(Rayhit.transform.gameObject, 1);
                    LabObjectChem _chem = Lab3D.FindLabObjectByGameObject(_gmeRayCast) as LabObjectChem;
                    var _name = _gmeRayCast.name;
                    bool _isFound = false;
                    // The length check keeps Substring from throwing on short names.
                    if (_name.Length >= 9 && _name.Substring(0, 9) == "meizigang")
                    {
                        for (int _index = 0; _index < _chem.chemContainer.yp.Count; _index++)
                        {
                            // A match needs positive H2 in the hit object and a distance of at
                            // most 0.1623 from gmeHuoXin.
                            if (_chem.chemContainer.yp[_index].symbol == "H2" && _chem.chemContainer.yp_mol[_index] > 0
                                && Vector3.Distance(_gmeRayCast.transform.position, gmeHuoXin.transform.position) <= 0.1623f)
                            {
                                _isFound = true;
                            }
                        }
                    }
                    if (_canberanshao)
                    {
                        // Until the hit is latched, a match switches to the H2 colour and size
                        // 0.04 and empties the target's H2. The hit is latched once the time from
                        // the first stored stamp to the newest passes 0.2 s. For example, stamps
                        // at 1.0, 1.1 and 1.25 latch on the third frame. A latched hit restores
                        // the defaults and clears the stamps.
                        if (LastTmpGme != _gmeRayCast)
                        {
                            if (_isFound)
                            {
                                gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", _h2FireColor);
                                _KongQiStartSize = 0.04f;
                                gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                                ClearYp_H2(_chem, "H2");
                            }
                            _time.Add(Time.time);
                            if (_time[_time.Count - 1] - _time[0] > 0.2f)
                                LastTmpGme = _gmeRayCast;
                        }
                        else
                        {
                            gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 0.0863f));
                            _KongQiStartSize = 0.03f;
                            gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                            _time.Clear();
                        }
                    }
                }
            }

            // Oxygen fraction: 0.21 when no container encloses the flame, otherwise O2 moles over
            // total gas moles.
            float _size = 0;
            if (_inChem == null)
            {
                _size = 0.21f;
                // Burning in air uses 0.001 mol of H2 per second while more than 0.0002 remains.
                if (labObj.chemContainer.iHeatingType == 3 && _canberanshao)
                {
                    int _mutiaoIndex = labObj.chemContainer.GetYPIndex("H2");
                    if (labObj.chemContainer.yp_mol[_mutiaoIndex] > 0.0002f)
                        labObj.chemContainer.yp_mol[_mutiaoIndex] -= 0.001f * Time.deltaTime;
                }
            }
            else
            {
                float _O2_mol = 0;
                int _O2_index = _inChem.chemContainer.GetYPIndex("O2");
                if (_O2_index != -1)
                    _O2_mol = _inChem.chemContainer.yp_mol[_O2_index];
                // A near-zero gas total gives a fraction of 0 instead of dividing by it.
                if (_inChem.chemContainer.all_qiti_mol < 1e-10)
                    _size = 0;
                else
                    _size = _O2_mol / _inChem.chemContainer.all_qiti_mol;
            }

            // Smoke plays only if the flame was burning; the flame then stops. The branches below
            // still run on the same fraction.
            if (_size < 0.1f)
            {
                if (labObj.chemContainer.iHeatingType == 3)
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                labObj.chemContainer.iHeatingType = 0;
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }
            // Above 0.22 the flame grows linearly: pure oxygen (1.0) gives 0.05 * 0.79 + 0.03 =
            // 0.0695. Air at 0.21 falls to the middle branch and uses _KongQiStartSize.
            if (_size > 0.22)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (_size - 0.21f) + 0.03f;
                labObj.chemContainer.iHeatingType = 3;
            }
            else if (_size > 0.03)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                ZhengDangXiMie();
            }
            else
            {
                // A fraction at or below 0.03 moves to state -1, which stops later burning
                // updates.
                iDianRanState = -1;
                labObj.chemContainer.iHeatingType = 0;
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }

            // Fuel floor: H2 is held at 0.001, and the flame and gmeHuoXin are hidden.
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2")] <= 0.001f)
            {
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2")] = 0.001f;
                gmeFire.SetActive(false);
                gmeHuoXin.SetActive(false);
            }
        }

        // Runs in every state. A visible flame of size up to 0.03 keeps being checked for
        // movement; once the size drops to 0, the object's rotation is reset.
        if (gmeFire.activeSelf
            && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f
            && gmeFire.GetComponent<ParticleSystem>().startSize > 0)
        {
            ZhengDangXiMie();
        }
        else if (gmeFire.GetComponent<ParticleSystem>().startSize == 0)
        {
            gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }
    /// <summary>
    /// Skipped while the object is on the CUTObj layer with mouseState 1. Other link types make the
    /// rigidbody kinematic and snap to the linked position plus its offset. The tested type only
    /// copies the linked object's Z, and only on CUTObj or with a single link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("CUTObj") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo _linkedTo in labObj.linkedTos)
        {
            if (_linkedTo.linkType != "同轴连接")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                Vector3 _pos = _linkedTo.linkByProperty.position + _linkedTo.relativePosition;
                labObj.gmeObj.transform.position = _pos;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("CUTObj") || labObj.linkedTos.Count == 1)
            {
                GameObject _linkedObj = Lab3D.FindLabObjectByGuid(_linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, _linkedObj.transform.position.z);
            }
        }
    }
    /// <summary>
    /// Zeroes the moles of every entry whose symbol equals Yp, so any symbol can be passed.
    /// </summary>
    void ClearYp_H2(LabObjectChem chem, string Yp)
    {
        for (int i = 0; i < chem.chemContainer.yp.Count; i++)
        {
            if (chem.chemContainer.yp[i].symbol == Yp)
            {
                chem.chemContainer.yp_mol[i] = 0;
            }
        }
    }
    /// <summary>
    /// Flame size for burning in air: 0.03 by default, 0.04 after an H2 match, and 0 after fast
    /// movement.
    /// </summary>
    float _KongQiStartSize = 0;
    /// <summary>
    /// Estimates the flame's speed from its movement since the last call. Above 5 units per second,
    /// the air size becomes 0 and burning is blocked. For example, 0.1 moved in a 0.016 s frame
    /// gives 6.25.
    /// </summary>
    void ZhengDangXiMie()
    {
        // Exact comparison: any other size, such as 0.04, skips the check and leaves OldPos
        // unchanged.
        if (gmeFire.GetComponent<ParticleSystem>().startSize != 0.03f)
        {
            return;
        }
        Vector3 _pos = gmeFire.transform.position;
        float _Dis = 0;
        if (OldPos != Vector3.zero)
        {
            _Dis = Vector3.Distance(_pos, OldPos);
        }
        OldPos = _pos;
        if (_Dis / Time.deltaTime > 5)
        {
            _KongQiStartSize = 0;
            _canberanshao = false;
        }
    }
}
