/*
 * Spins a three-hand clock from zero up to _ShiJian hours, then fades out its parent UI and
 * deactivates it. Awake records the starting alpha of each Image under the parent, inactive ones
 * included, so OnEnable can restore them and zero the hands whenever the object is re-enabled.
 * Update runs Turn while _Show is true. Once the hour hand reaches its target, _Show becomes false
 * and later frames run the fade in GetChild. OnDown sets the shared Lab3D.isMouseCtrlButton flag
 * and OnDisable clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class _Time : MonoBehaviour
{
    public GameObject GmeH;
    public GameObject GmeM;
    public GameObject GmeS;

    float _H;
    float _M;
    float _S;
    public float _Speed;
    public float _ShiJian;
    public bool _Show;
    /// <summary>
    /// Starting alpha for each Image, keyed by the Image, so that re-enabling undoes the fade.
    /// </summary>
    Dictionary<UnityEngine.UI.Image, float> _Alphas = new Dictionary<UnityEngine.UI.Image, float>();

    void Awake() {
        foreach (UnityEngine.UI.Image img in transform.parent.GetComponentsInChildren<UnityEngine.UI.Image>(true)) {
            _Alphas[img] = img.color.a;
        }
    }

    void Start() {
        _H = 0;
        _M = 0;
        _S = 0;
        GmeM.transform.localEulerAngles = new Vector3(0, 0, 0);
        GmeS.transform.localEulerAngles = new Vector3(0, 0, 0);
        GmeH.transform.localEulerAngles = new Vector3(0, 0, 0);
        _Show = true;
    }

    void OnEnable()
    {
        _H = 0;
        _M = 0;
        _S = 0;
        GmeM.transform.localEulerAngles = new Vector3(0, 0, 0);
        GmeS.transform.localEulerAngles = new Vector3(0, 0, 0);
        GmeH.transform.localEulerAngles = new Vector3(0, 0, 0);
        _Show = true;
        foreach (KeyValuePair<UnityEngine.UI.Image, float> pair in _Alphas) {
            Color c = pair.Key.color;
            c.a = pair.Value;
            pair.Key.color = c;
        }
    }

    void OnDisable()
    {
        // 尤其是唤醒时，要判断事件鼠标是否弹起。
        Lab3D.isMouseCtrlButton = false;
    }

    void Update() {
        if (_Show) {
            Turn(_ShiJian, GmeH, GmeM, GmeS);
        } else {
            _H = 0;
            _M = 0;
            _S = 0;
            // The fade starts at the parent, so the whole clock panel fades and not only this
            // object.
            GetChild(transform.parent.gameObject, true);
        }
    }

    void Turn(float _time, GameObject GMEH, GameObject GMEM, GameObject GMES) {
        // The target is 30 degrees per hour. For _ShiJian 2.5 the hour hand stops at -75, the
        // minute hand at -900 and the second hand at -54000 degrees.
        float angle = _time * 30;// 小时/s
        float angleM = angle * 12;// 分钟/s
        float angleS = angleM * 60;// 秒/s
        if (Mathf.Abs(_H) < angle) {
            // The hour hand moves clockwise (negative z) by 50*_Speed degrees per second until its
            // size reaches the target. It is then clamped exactly to the target.
            _H -= Time.deltaTime * 50 * _Speed;
        } else {
            _H = -angle;
            _Show = false;
        }
        GMEH.transform.localEulerAngles = new Vector3(0, 0, _H);
        // The minute and second hands are derived from the hour angle at 12x and 720x, so they
        // always stay in step with it.
        _M = _H * 12;
        _S = _M * 60;
        GMEM.transform.localEulerAngles = new Vector3(0, 0, _M);
        GMES.transform.localEulerAngles = new Vector3(0, 0, _S);
    }

    /// <summary>
    /// Each call lowers the alpha of every child Image by 2 per second, recurses into that child,
    /// and copies the same alpha onto the father's Image. This needs fatherGmeObj to carry an
    /// Image. Children without an Image are skipped. Once an alpha reaches zero the father is
    /// deactivated. With _T false the call does nothing.
    /// </summary>
    void GetChild(GameObject fatherGmeObj, bool _T) {
        if (_T == true) {
            Color _color;
            float _fAlpha = 0;
            foreach (Transform child in fatherGmeObj.transform) {
                if (child == null) {
                    return;
                }
                if (child.gameObject.GetComponent<UnityEngine.UI.Image>() != null) {
                    _color = child.gameObject.GetComponent<UnityEngine.UI.Image>().color;
                    _fAlpha = _color.a;
                    _fAlpha -= Time.deltaTime * 2;
                    child.gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(child.gameObject.GetComponent<UnityEngine.UI.Image>().color.r, child.gameObject.GetComponent<UnityEngine.UI.Image>().color.g, child.gameObject.GetComponent<UnityEngine.UI.Image>().color.b, _fAlpha);
                    fatherGmeObj.GetComponent<UnityEngine.UI.Image>().color = new Color(fatherGmeObj.GetComponent<UnityEngine.UI.Image>().color.r, fatherGmeObj.GetComponent<UnityEngine.UI.Image>().color.g, fatherGmeObj.GetComponent<UnityEngine.UI.Image>().color.b, _fAlpha);
                    GetChild(child.gameObject, _T);
                    if (_fAlpha <= 0)
                    {
                        fatherGmeObj.SetActive(false);
                    }
                }
            }
        }
    }

    public void OnDown()
    {
        Lab3D.isMouseCtrlButton = true;
    }
}
