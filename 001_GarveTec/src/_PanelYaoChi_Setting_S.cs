/*
 * Keeps a slider panel on screen beside a chemistry object, and lets the slider set how much of
 * chemName that object's container holds. Start looks up the object and reads the chemical's midu
 * and fenziliang from ChemCommon. Each slider change then shows mass and mol and replaces the
 * container's yp contents.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class _PanelYaoChi_Setting_S : MonoBehaviour
{
    public Vector2 relativePosition;

    private LabObjectChem labObject;

    public GameObject gmeRelative;

    public Slider gmeSlider;
    public Text gmeTextZhiLiang;
    public Text gmeTextMol;

    private float maxTiJi;
    public string chemName;
    private string ShowName;

    private float maxZhiLing;

    private float FenZiLiang;

    void Start()
    {
        this.labObject = (Lab3D.FindLabObjectByGameObject(this.gmeRelative) as LabObjectChem);
        // The volume added is the slider value times 3, so the largest mass is midu times 3.
        this.maxZhiLing = global::ChemCommon.all_yp[global::ChemCommon.allyp_symbol_to_index(this.chemName)].midu * 3f;
        this.FenZiLiang = global::ChemCommon.all_yp[global::ChemCommon.allyp_symbol_to_index(this.chemName)].fenziliang;
        this.gmeSlider.value = 1f;
    }

    void Update()
    {
        if (this.gmeRelative == null)
        {
            return;
        }
        // Each frame the panel follows gmeRelative's screen position, offset by relativePosition.
        Vector3 screenPos = global::UnityEngine.Camera.main.WorldToScreenPoint(this.gmeRelative.transform.position);
        base.transform.position = new Vector3(screenPos.x + this.relativePosition.x, screenPos.y + this.relativePosition.y, 0f);
    }

    public void OnValueChangeSlide()
    {
        float mass = this.gmeSlider.value * this.maxZhiLing;
        this.gmeTextZhiLiang.text = mass.ToString(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6380)) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27004);
        this.gmeTextMol.text = (mass / this.FenZiLiang).ToString(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6398)) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27010);
        // Clearing first makes the slider set the amount instead of adding to it. For example,
        // slider 0.5 puts in 1.5 ml and shows 1.5 times midu as mass.
        this.labObject.chemContainer.ClearYP();
        this.labObject.chemContainer.AddYP_By_ml(this.chemName, this.gmeSlider.value * 3f);
    }

    public void OnPointDown()
    {
        global::Lab3D.isMouseCtrlButton = true;
    }
}
