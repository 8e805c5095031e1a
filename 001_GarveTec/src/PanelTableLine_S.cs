/*
 * Acts as one clickable row in a chemical-selection panel. On pointer down it clears the orange
 * highlight on the previously selected row, which is stored as currentLine on the shared
 * _PanelAddChemical_S component, then highlights its own four buttons. It also copies its first
 * and third labels into the panel's to-add text and shows and positions the amount input
 * sub-panels that match the state in the third label. Start must run before OnPointDown because
 * Start resolves that shared component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

///<summary>
///元素周期表-元素点击部分-主要用于测试
///</summary>
public class PanelTableLine_S : MonoBehaviour
{
	/// <summary>
	/// Shared across every row; its currentLine field holds the single selected row.
	/// </summary>
	private _PanelAddChemical_S scriptPanelAddChemical_S;

	public GameObject gmeButton1, gmeButton2, gmeButton3, gmeButton4;
	public GameObject gmeText1, gmeText2, gmeText3, gmeText4;
	public GameObject gmePanelAddChemical;

	// Use this for initialization
	void Start()
	{
		// Falls back to a lookup by object name; if nothing is found, the GetComponent call below
		// throws a NullReferenceException.
		if (gmePanelAddChemical == null)
		{
			gmePanelAddChemical = GameObject.Find("PanelAddChemical");
		}

		if (1 == 1)
		{
			scriptPanelAddChemical_S = gmePanelAddChemical.GetComponent<_PanelAddChemical_S>();
		}

		// Keeps local x and y but forces local z to 0.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
	}

	//Update is called once per frame
	void Update()
	{

	}


	//鼠标按下，获得元素
	public void OnPointDown()
	{
		// The previous row is unhighlighted first; clicking the same row again unhighlights it and
		// then rehighlights it immediately.
		if (scriptPanelAddChemical_S.currentLine != null)
		{
			scriptPanelAddChemical_S.currentLine.GetComponent<PanelTableLine_S>().OnPointExit();
		}

		gmeButton1.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeButton2.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeButton3.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeButton4.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;

		// For example, labels "NaCl" and "固体" produce "NaCl 固体".
		scriptPanelAddChemical_S.gmeTextToAdd.GetComponent<Text>().text = gmeText1.GetComponent<Text>().text + " " + gmeText3.GetComponent<Text>().text;

		scriptPanelAddChemical_S.currentLine = gameObject;

		// Solid, metal and nonmetal labels show only the mass and mole inputs, stacked at y -218
		// and -256.
		if (gmeText3.GetComponent<Text>().text == "固体" || gmeText3.GetComponent<Text>().text == "金属" || gmeText3.GetComponent<Text>().text == "非金属")
		{
			scriptPanelAddChemical_S.gmePanelZhiLiangAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelMolAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelTiJiAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelZhiLiangFenShuAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelMolNongDuAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelZhiLiangAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -218);
			scriptPanelAddChemical_S.gmePanelMolAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -256);
		}
		else if (gmeText3.GetComponent<Text>().text == "气体")
		{
			// Gas adds the volume input below the other two, at -294.
			scriptPanelAddChemical_S.gmePanelZhiLiangAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelMolAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelTiJiAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelZhiLiangFenShuAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelMolNongDuAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelZhiLiangAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -218);
			scriptPanelAddChemical_S.gmePanelMolAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -256);
			scriptPanelAddChemical_S.gmePanelTiJiAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -294);
		}
		else if (gmeText3.GetComponent<Text>().text == "气态")
		{
			// This second gas label gets exactly the same layout as the branch above.
			scriptPanelAddChemical_S.gmePanelZhiLiangAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelMolAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelTiJiAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelZhiLiangFenShuAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelMolNongDuAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelZhiLiangAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -218);
			scriptPanelAddChemical_S.gmePanelMolAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -256);
			scriptPanelAddChemical_S.gmePanelTiJiAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -294);
		}
		else if (gmeText3.GetComponent<Text>().text == "液体" || gmeText3.GetComponent<Text>().text == "溶液")
		{
			// Liquid and solution labels show only the mass-fraction and molar-concentration
			// inputs, at -231 and -294. Any other label leaves the sub-panels as they were.
			scriptPanelAddChemical_S.gmePanelZhiLiangAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelMolAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelTiJiAdd.SetActive(false);
			scriptPanelAddChemical_S.gmePanelZhiLiangFenShuAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelMolNongDuAdd.SetActive(true);
			scriptPanelAddChemical_S.gmePanelZhiLiangFenShuAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -231);
			scriptPanelAddChemical_S.gmePanelMolNongDuAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -294);
		}
	}

	///<summary>
	///鼠标退出
	///</summary>
	public void OnPointExit()
	{
		if (1 == 1)
		{
			// Opaque white leaves each Image untinted.
			gmeButton1.GetComponent<Image>().color = new Color(1, 1, 1, 1);
			gmeButton2.GetComponent<Image>().color = new Color(1, 1, 1, 1);
			gmeButton3.GetComponent<Image>().color = new Color(1, 1, 1, 1);
			gmeButton4.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
	}



	public void NoMove()
	{
		// Only sets the global flag; nothing in this class clears it.
		Lab3D.isMouseCtrlButton = true;
	}
}
