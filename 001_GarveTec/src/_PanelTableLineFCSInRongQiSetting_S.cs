/*
 * Drives one selectable table row under the object holding _RongQiSetting_S. Clicking the row
 * turns its button and four input fields orange, and finishing an edit of its speed field copies
 * the parsed value into the matching fcs entries. Start must run before any click or edit, because
 * it sets the _RongQiSetting_S reference that the other methods use. Only one row stays
 * highlighted: each click resets the row stored in currentLineFCS and then stores itself there.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelTableLineFCSInRongQiSetting_S : MonoBehaviour
{
    private _RongQiSetting_S scriptRongQiSetting_S;
    public GameObject gmeButtonFCS;
    public GameObject gmeInputFieldTiaoJian;
    public GameObject gmeInputFieldSpeed;
    public GameObject textInPutFieldSpeed;
    public GameObject gmeInputFieldK;
    public GameObject gmeInputFieldJ;
    public GameObject gmeRongQiSetting;
    public ChemContainer chemContainer;

    void Start()
    {
        this.gmeRongQiSetting = global::UnityEngine.GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27020));
        this.scriptRongQiSetting_S = this.gmeRongQiSetting.GetComponent<_RongQiSetting_S>();
        // For either of two showModel values, the row is moved to local z 0 and keeps its x and y.
        if (global::Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(14072)
            || global::Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7380))
        {
            base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, base.gameObject.transform.localPosition.y, 0f);
        }
    }

    void Update()
    {
    }

    public void OnPointDown()
    {
        // The stored row is assumed to carry this component too, and it is reset to white before
        // this row is highlighted.
        if (this.scriptRongQiSetting_S.currentLineFCS != null)
        {
            this.scriptRongQiSetting_S.currentLineFCS.GetComponent<_PanelTableLineFCSInRongQiSetting_S>().OnPointExit();
        }
        this.gmeButtonFCS.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.gmeInputFieldTiaoJian.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.gmeInputFieldSpeed.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.gmeInputFieldK.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.gmeInputFieldJ.GetComponent<Image>().color = global::Lab3D.colorOrangeHighLight;
        this.scriptRongQiSetting_S.currentLineFCS = base.gameObject;
    }

    public void OnPointExit()
    {
        this.gmeButtonFCS.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        this.gmeInputFieldTiaoJian.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        this.gmeInputFieldSpeed.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        this.gmeInputFieldK.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        this.gmeInputFieldJ.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
    }

    public void EndEditSpeed()
    {
        float fSpeed;
        // The value is read from the displayed Text rather than the InputField. Empty, non-numeric
        // or negative input opens a message box tied to the speed field and changes nothing, while
        // 0 is accepted.
        if (!float.TryParse(this.textInPutFieldSpeed.GetComponent<Text>().text, out fSpeed) || fSpeed < 0f)
        {
            InputField inputField = this.gmeInputFieldSpeed.GetComponent<InputField>();
            Lab3D.ShowMessageBox(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(14960), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27052), 0, inputField);
            return;
        }
        // This uses the container held by _RongQiSetting_S, not this row's own chemContainer
        // field. It updates every fcs entry named like this GameObject, not only the first one.
        for (int i = 0; i < scriptRongQiSetting_S.chemContainer.fcs.Count; i++)
        {
            if (scriptRongQiSetting_S.chemContainer.fcs[i].name == base.name)
            {
                scriptRongQiSetting_S.chemContainer.fcs[i].fSpeed = fSpeed;
            }
        }
    }
}
