using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class lordetia_RulesSetting : MonoBehaviour
{
    public static lordetia_RulesSetting instance = null;
    /// <summary>
    /// 根据教室的大小自动添加按钮
    /// </summary>
    public GameObject labRoom;
    public GameObject environmentBoxA;
    public GameObject reflectionProbe;
    public GameObject lightOut;
    public GameObject currentObj;
    /// <summary>
    /// 是否点击了规则 点击了所以行人都有按钮弹出
    /// </summary>
    public static bool isShow;
    /// <summary>
    /// 是否属于规则之内 若在则有按钮弹出
    /// </summary>
    public static bool isEnter;
    /// <summary>
    /// 当前大小
    /// </summary>
    public static int numButton;
    /// <summary>
    /// 人物模型
    /// </summary>
    public List<GameObject> mens;
    public GameObject table;
    public List<Text> texts;
    private Color color01;
    private Color color02;
    public void OnChangeColor(int num)
    {
        // Only recolours the chosen entry; call OnRefushColor first to clear the previous
        // highlight.
        texts[num].color = color02;
    }
    public void OnRefushColor()
    {
        foreach (Text te in texts)
        {
            te.color = color01;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Statics are reset on every Start, since they outlive the scene and would otherwise carry
        // the last values over.
        isShow = true;
        isEnter = false;
        // The alpha here is also 184/255, so the idle text colour is partly transparent, unlike
        // the highlight.
        color01 = new Color(184f / 255f, 184f / 255f, 184f / 255f, 184f / 255f);
        color02 = new Color(241f / 255f, 143f / 255f, 55f / 255f, 1);
        // Other scripts reach this through instance, which stays null until this Start has run.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
