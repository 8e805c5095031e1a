/*
 * Drives one selectable table row for a yp entry, with a mass field and a mol field that are kept
 * consistent with each other. A click resets the row recorded in currentLineYP, highlights this
 * row's four buttons and two fields, and records this row there. Editing either field parses the
 * input, writes both mass and mol for the first yp entry whose symbol equals this GameObject's
 * name, and rewrites both fields using Lab3D.strNumberRule. Start must run before the first click,
 * since it sets the _RongQiSetting_S reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelTableLineInRongQiSetting_S : MonoBehaviour
{
    private _RongQiSetting_S scriptRongQiSetting_S;
    public GameObject gmeButton1;
    public GameObject gmeButton2;
    public GameObject gmeButton3;
    public GameObject gmeButton4;
    public GameObject gmeRongQiSetting;
    public GameObject gmeInputFieldZhiLiang;
    public GameObject gmeInputFieldMol;
    public ChemContainer chemContainer;

    void Start()
    {
        this.gmeRongQiSetting = global::UnityEngine.GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27020));
        this.scriptRongQiSetting_S = this.gmeRongQiSetting.GetComponent<_RongQiSetting_S>();
        // Same depth reset as the speed rows: for two showModel values the local z is set to 0.
        if (global::Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(14072)
            || global::Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7380))
        {
            base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, base.gameObject.transform.localPosition.y, 0f);
        }
    }

    public void OnPointDown()
    {
        if (this.scriptRongQiSetting_S.currentLineYP != null)
        {
            // The previous row's component is fetched by type, so it is assumed to be this row
            // type as well.
            this.scriptRongQiSetting_S.currentLineYP.GetComponent<_PanelTableLineInRongQiSetting_S>().OnPointExit();
        }
        this.gmeButton1.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.gmeButton2.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.gmeButton3.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.gmeButton4.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.gmeInputFieldZhiLiang.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.gmeInputFieldMol.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.scriptRongQiSetting_S.currentLineYP = base.gameObject;
    }

    public void OnPointExit()
    {
        this.gmeButton1.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        this.gmeButton2.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        this.gmeButton3.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        this.gmeButton4.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        this.gmeInputFieldZhiLiang.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        this.gmeInputFieldMol.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
    }

    public void EndEditMol()
    {
        float fMol;
        // Only non-numeric or empty input is rejected here, so negative amounts pass through. A
        // rejected entry leaves the stored values untouched.
        if (!float.TryParse(this.gmeInputFieldMol.GetComponent<InputField>().text, out fMol))
        {
            InputField inputField = this.gmeInputFieldMol.GetComponent<InputField>();
            Lab3D.ShowMessageBox(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(14960), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27084), 0, inputField);
            return;
        }
        // A row without its own container accepts the input silently, and both fields keep the
        // text as typed.
        if (chemContainer == null)
        {
            return;
        }
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            if (name == chemContainer.yp[i].symbol)
            {
                // Mass is mol times fenziliang: 2 mol with fenziliang 18 gives 36. yp_zhiliang and
                // yp_mol are indexed by the same i as yp, so they are read as lists parallel to
                // it.
                chemContainer.yp_zhiliang[i] = fMol * chemContainer.yp[i].fenziliang;
                chemContainer.yp_mol[i] = fMol;
                this.gmeInputFieldZhiLiang.GetComponent<InputField>().text = chemContainer.yp_zhiliang[i].ToString(Lab3D.strNumberRule);
                this.gmeInputFieldMol.GetComponent<InputField>().text = chemContainer.yp_mol[i].ToString(Lab3D.strNumberRule);
                // Stops at the first matching symbol, so later duplicates are never changed. With
                // no match, the fields keep the raw typed text.
                return;
            }
        }
    }

    public void EndEditZhiLiang()
    {
        float fZhiLiang;
        if (!float.TryParse(this.gmeInputFieldZhiLiang.GetComponent<InputField>().text, out fZhiLiang))
        {
            InputField inputField = this.gmeInputFieldZhiLiang.GetComponent<InputField>();
            Lab3D.ShowMessageBox(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(14960), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27112), 0, inputField);
            return;
        }
        if (chemContainer == null)
        {
            return;
        }
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            if (name == chemContainer.yp[i].symbol)
            {
                chemContainer.yp_zhiliang[i] = fZhiLiang;
                // This is the inverse of EndEditMol: a mass of 36 with fenziliang 18 gives 2 mol,
                // and both fields are then reformatted.
                chemContainer.yp_mol[i] = fZhiLiang / chemContainer.yp[i].fenziliang;
                this.gmeInputFieldZhiLiang.GetComponent<InputField>().text = chemContainer.yp_zhiliang[i].ToString(Lab3D.strNumberRule);
                this.gmeInputFieldMol.GetComponent<InputField>().text = chemContainer.yp_mol[i].ToString(Lab3D.strNumberRule);
                return;
            }
        }
    }
}
