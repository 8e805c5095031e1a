/*
 * Drives a lab spoon through a scoop-and-pour sequence: it is lowered into a source bottle, picks
 * up a powder model, is carried to a tube, and is tipped so powder is added gradually to the
 * tube's chemical container. Start finds the bottle and tube in Lab3D.labObjs, sets up the tube
 * for dissolving and seeds the bottle with 80 g of ChemCommon.sSO4. The trigger callbacks advance
 * the sequence using stepnum, distance checks against child marker objects and the powder model's
 * active flag. Update runs the timed transfer, the rise out of the bottle and the collider mode.
 * The powder model's visibility serves as the shared "spoon is loaded" flag in every method.
 */
using System.Collections.Generic;
using UnityEngine;


public class YaoShao_021_S : MonoBehaviour
{

    public GameObject YaoPing;
    public GameObject _ShiGuang;
    public GameObject _XiKouPingGai;
    /// <summary>
    /// Filled in Start by matching each LabObject's gmeObj against _ShiGuang and YaoPing.
    /// </summary>
    public LabObjectChem labShiGuan, labZenvanoMengSuanJia;

    //当前位置0
    GameObject _Link;
    GameObject _LinkByCenter1;
    GameObject _LinkByCenter2;
    GameObject _gmeYan;
    GameObject YsPos;
    GameObject YsMovepos;
    /// <summary>
    /// Time stamps recorded on each frame the loaded spoon sits at the tube position; cleared when
    /// the spoon arrives there empty.
    /// </summary>
    List<float> _time = new List<float>();
    /// <summary>
    /// While set and the spoon is below 中心点1, Update moves it by (中心点2.y - 中心点1.y) / 0.2 per
    /// second, subtracted from y.
    /// </summary>
    bool _shangSheng;
    public int stepnum = 0;

    /// <summary>
    /// _isAdding stays true while a pour runs; fAdded counts up toward the 5 g limit.
    /// </summary>
    bool _isAdding;
    float fAdded;


    void Start()
    {
        transform.localEulerAngles = new Vector3(0,0, 0);

        // Marker objects are looked up by name prefix; Update reads _Link and both bottle centres
        // every frame.
        _Link = Lab3D.GetChildGameObjectStartsWith(gameObject, "当前位置0");
        _gmeYan = Lab3D.GetChildGameObjectStartsWith(gameObject, "药勺粉末变大"); ;
        // The spoon starts empty.
        _gmeYan.SetActive(false);
        _LinkByCenter1 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "中心点1");
        _LinkByCenter2 = Lab3D.GetChildGameObjectStartsWith(YaoPing, "中心点2");
        YsPos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "位置1");
        YsMovepos = Lab3D.GetChildGameObjectStartsWith(_ShiGuang, "位置0");

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if(labObj.gmeObj == _ShiGuang)
            {
                this.labShiGuan = labObj as LabObjectChem;
                this.labShiGuan.chemContainer.fanYingSpeed = 2;
                this.labShiGuan.chemContainer.isDissolving = true;
            }

            if (labObj.gmeObj == YaoPing)
            {
                this.labZenvanoMengSuanJia = labObj as LabObjectChem;
                this.labZenvanoMengSuanJia.isMenuEnable = false;
                this.labZenvanoMengSuanJia.chemContainer.AddYP_By_g(ChemCommon.sSO4, 80);
            }
        }

    }


    void Update()
    {
        // While the spoon is held and empty it is tilted to -80 on z with the inner model level;
        // once loaded its collider turns solid instead.
        if (this.gameObject.layer == LayerMask.NameToLayer("可取的") && Lab3D.mouseState == 1 && !_gmeYan.activeSelf)
        {
            this.transform.localEulerAngles = new Vector3(0f, 0f, -80f);
            Lab3D.GetChildGameObjectStartsWith(gameObject, "yaoshao (1)").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }

        if (this.gameObject.layer == LayerMask.NameToLayer("可取的") && Lab3D.mouseState == 1 && _gmeYan.activeSelf)
        {
            GetComponent<BoxCollider>().isTrigger = false;
        }

        Vector3 linkPos = _Link.transform.position;

        // Over the bottle centre (within 0.01 on x) and above it, the empty spoon's collider
        // becomes a trigger so it can pass into the bottle.
        if (Mathf.Abs(linkPos.x - _LinkByCenter1.transform.position.x) < 0.01f
            && linkPos.y > _LinkByCenter1.transform.position.y
            && !_gmeYan.activeSelf)
        {
            GetComponent<BoxCollider>().isTrigger = true;
        }

        if (_isAdding)
        {
            // Rate is 5 g per second, so a full 5 g pour lasts about one second; e.g. at fAdded
            // 4.95 a step of 0.1 is clamped to 0.05 and the pour ends.
            float fadd = Time.deltaTime * 5f;
            if (fAdded + fadd >= 5)
            {
                fadd = 5 - fAdded;
                _isAdding = false;
            }
            labShiGuan.chemContainer.AddYP_By_g(ChemCommon.sSO4, fadd);
            fAdded += Time.deltaTime * 5f;

            if (_isAdding)
            {
                // The powder shrinks linearly with the amount added: at fAdded 2.5 the scale is
                // 0.5.
                float scale = (5 - fAdded) / 5f;
                _gmeYan.transform.localScale = new Vector3(scale, scale, scale);
            }
            else
            {
                _gmeYan.transform.Find("PowderChild").gameObject.SetActive(false);
                _gmeYan.SetActive(false);
                // Only a spoon left at exactly 45 or 315 degrees on x is rotated back to level.
                if (transform.localEulerAngles == new Vector3(45f, 0f, 0f) || transform.localEulerAngles == new Vector3(315f, 0f, 0f))
                {
                    iTween.RotateTo(gameObject, new Vector3(0f, 0f, 0f), 1f);
                }
            }
        }

        // Rising stops once the spoon reaches 中心点1.
        if (transform.position.y >= _LinkByCenter1.transform.position.y)
        {
            _shangSheng = false;
        }

        if (_shangSheng && transform.position.y < _LinkByCenter1.transform.position.y)
        {
            float y = transform.position.y - (_LinkByCenter2.transform.position.y - _LinkByCenter1.transform.position.y) / 0.2f * Time.deltaTime;
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
            // A first touch with the bottle while empty and unlinked resets the powder to full
            // size and sends the spoon down to 中心点2 over 1.5 s.
            if (stepnum == 0 && !_gmeYan.activeSelf && labZenvanoMengSuanJia.linkedBys.Count == 0)
            {
                _gmeYan.transform.localScale = new Vector3(1f, 1f, 1f);
                iTween.MoveTo(gameObject, _LinkByCenter2.transform.position, 1.5f);
                Lab3D.mouseState = 0;
            }
        }

        // Touching the object named "PowderSource" while empty takes 5 g out of the bottle.
        if (other.transform.name == "PowderSource")
        {
            if (!_gmeYan.activeSelf && labZenvanoMengSuanJia.linkedBys.Count == 0)
            {
                ZenvanoMengSuanJia();
            }
        }

        if (other.transform.name == _ShiGuang.name && _gmeYan.activeSelf)
        {
            Vector3 perAngles = _ShiGuang.transform.localEulerAngles;

            // The spoon copies the tube's tilt minus 90 on z; which side the tube leans (45–90 or
            // 270–315) picks the inner model's flip before moving to 位置1.
            if (perAngles.z >= 45f && perAngles.z <= 90f)
            {
                transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0f, 0f, 90f);
                Lab3D.GetChildGameObjectStartsWith(gameObject, "yaoshao (1)").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                _ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
                iTween.MoveTo(gameObject, YsPos.transform.position, 1.5f);
            }
            else if (perAngles.z >= 270f && perAngles.z <= 315f)
            {
                transform.localEulerAngles = _ShiGuang.transform.localEulerAngles - new Vector3(0f, 0f, 90f);
                Lab3D.GetChildGameObjectStartsWith(gameObject, "yaoshao (1)").transform.localEulerAngles = new Vector3(0f, 180f, 180f);
                _ShiGuang.GetComponent<CapsuleCollider>().isTrigger = true;
                iTween.MoveTo(gameObject, YsPos.transform.position, 1.5f);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.transform.name == YaoPing.name)
        {
            // Exact equality holds only once the move to 中心点2 has finished; the spoon is then
            // loaded and starts rising.
            if (transform.position.y == _LinkByCenter2.transform.position.y)
            {
                _shangSheng = true;
                _gmeYan.SetActive(true);
                stepnum = 1;
            }
        }

        // Runs in the same call right after loading, because stepnum was just set to 1; resetting
        // it lets a later dip run again.
        if (other.transform.name == YaoPing.name && stepnum == 1)
        {
            iTween.RotateTo(gameObject, new Vector3(0f,0f,0f), 1f);
            stepnum = 0;
        }

        if (other.transform.name == _XiKouPingGai.name)
        {
            // Holds the spoon at or above y 0.155 against _XiKouPingGai and pins it to z 0.
            if (this.transform.position.y < 0.155f)
            {
                this.transform.position = new Vector3(this.transform.position.x, 0.155f, 0);
            }
        }

        if (other.name == _ShiGuang.name)
        {
            if (Vector3.Distance(_Link.transform.position, YsPos.transform.position) <= 0.001f)
            {
                if (_gmeYan.activeSelf)
                {
                    _time.Add(Time.time);
                    // The difference is zero only for stamps taken at the first recorded time, so
                    // a pour starts once per arrival until the list is cleared.
                    if (_time[_time.Count - 1] - _time[0] <= 0)
                    {
                        _isAdding = true;
                        fAdded = 0;
                    }

                    Vector3 h = _ShiGuang.transform.localEulerAngles;
                    if ((h.z >= 45f && h.z <= 90f) || (h.z >= 270f && h.z <= 315f))
                    {
                        GameObject gmeTemp = transform.Find("yaoshao (1)").gameObject;

                        Vector3 f = gmeTemp.transform.localEulerAngles;
                        // Moving x from 0 to -1 makes it read as about 359, above the 280
                        // threshold checked next.
                        if (f.x == 0f)
                        {
                            gmeTemp.transform.localEulerAngles = new Vector3(f.x - 1f, f.y, f.z);
                        }

                        Vector3 u = gmeTemp.transform.localEulerAngles;
                        // At 52.666668 degrees per second the 79-degree tilt from 359 to 280 takes
                        // about 1.5 s.
                        if (u.x > 280f)
                        {
                            gmeTemp.transform.localEulerAngles = new Vector3(
                                u.x - Time.deltaTime * 52.666668f, u.y, u.z);
                        }
                    }
                }
                else
                {
                    // An empty spoon at the tube is sent back to 位置0.
                    iTween.MoveTo(gameObject, YsMovepos.transform.position, 1.5f);
                    Lab3D.mouseState = 0;

                    _time.Clear();
                }
            }

            // Away from the tube (more than 0.044) and empty, the inner model turns back toward
            // 359 at the same rate.
            if (!_gmeYan.activeSelf && Vector3.Distance(_Link.transform.position, _ShiGuang.transform.position) > 0.044f)
            {
                GameObject gmeTemp = transform.Find("yaoshao (1)").gameObject;

                Vector3 f = gmeTemp.transform.localEulerAngles;
                if (f.x < 359f)
                {
                    gmeTemp.transform.localEulerAngles = new Vector3(
                        f.x + Time.deltaTime * 52.666668f, f.y, f.z);
                }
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
        // Any collision puts the spoon back on the z = 0 plane.
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
    }

    void fun(Vector3 value)
    {
        gameObject.transform.position = value;
    }


    /// <summary>
    /// Converts 5 g to moles with the stored fenziliang and subtracts it from the matching sSO4
    /// entry in yp_mol, then refreshes the container; with a fenziliang of 100, 0.05 mol is
    /// removed.
    /// </summary>
    void ZenvanoMengSuanJia()
    {

        float im = 5f;
        for (int i = 0; i < this.labZenvanoMengSuanJia.chemContainer.yp.Count; i++)
        {
            if (this.labZenvanoMengSuanJia.chemContainer.yp[i].symbol == ChemCommon.sSO4)
            {
                ChemYP cyp_Kmno4 = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(ChemCommon.sSO4)];

                float llMaxg = im;
                float llMaxMol = llMaxg / cyp_Kmno4.fenziliang;


                this.labZenvanoMengSuanJia.chemContainer.yp_mol[i] -= llMaxMol;

                LabRongQi.UpdateChemContainer(this.labZenvanoMengSuanJia.chemContainer, 0);


            }
        }
    }

    /// <summary>
    /// Projects cutPlanePosition onto the tilt angle, using forceDeg when isForceDeg is set and
    /// oldQingDaoDeg otherwise; at 0 degrees it returns y, and at 90 degrees it returns x.
    /// </summary>
    float YeMian(LabObjectChem labObj)
    {
        float k;
        if (labObj.labRongQi.isForceDeg)
        {
            k = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        }
        else
        {
            k = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        return labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(k) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(k);
    }
}
