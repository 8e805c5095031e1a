/*
 * Builds a scrollable table of gas entries from ChemCommon.all_yp, lets the user filter it, and
 * writes the chosen entry into the selected lab object's chemContainer. Awake finds the lab object
 * and the UI children. Start, and each search or show-all call, rebuild the rows through
 * RefreshYP. Update passes mouse-wheel movement to the scrollbar and then hides rows outside the
 * visible band. RefreshYP makes the first row the current selection, and OnApply stores it in the
 * cleared container before destroying the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class _YaSuoQiPing_Setting_S : MonoBehaviour
{
	private GameObject gmeTableContent;
	public GameObject gmeScrollVertical;
	
	public GameObject currentLine;
	public GameObject gmeTextToAdd;
	public Text textTitle;
	public GameObject gmeTextForSearch;
	private string strSearch;
	/// <summary>
	/// Search mode: -1 after OnShowAll, 0 for substring matching from OnSearchMoHu, 1 for
	/// whole-text matching from OnSearch; it filters only while strSearch is non-empty.
	/// </summary>
	private int iSearchType;
	public GameObject gmeParent;
	
	private bool isSolidEnable;
	private bool isLiquidEnable;
	private bool isGasEnabled;
	
	private int iRowCount;
	
	/// <summary>
	/// Last content anchored y used for hiding rows; OnVScrollbarChanged skips its work while the
	/// content has moved no more than 0.001 from it.
	/// </summary>
	private float topTableContent;
	
	private LabObjectChem labObj;
	
	void Awake()
	{
		this.name = "示波器页面";
		
		// The lab object comes from the last selected scene object; if it is missing or not a
		// LabObjectChem, the title keeps its default text and OnApply stops with an error log.
		labObj = Lab3D.FindLabObjectByName (Lab3D.lastSelectedGmeObjName) as LabObjectChem;
		if (labObj != null) {
			this.textTitle.text = "添加" + labObj.chemContainer.yp [0].name;
		}
		gmeTextToAdd = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "tyxx");
		
		this.gmeTableContent = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "Table_Content");
	}
	
	void Start()
	{
		this.RefreshYP ();
	}
	void Update()
	{
		float axisScroll = Input.GetAxis("Mouse ScrollWheel") ;	
		if( axisScroll > 0f )
		{
			// One wheel step moves the scrollbar by one row's share of its range, e.g. 1/20 = 0.05
			// for 20 rows.
			this.gmeScrollVertical.GetComponent<Scrollbar> ().value += 1f / this.iRowCount;
			this.OnVScrollbarChanged ();
		}
		else if( axisScroll < 0f )
		{
			this.gmeScrollVertical.GetComponent<Scrollbar> ().value -= 1f / this.iRowCount;
			this.OnVScrollbarChanged ();
		}
		else
		{
			// Row hiding runs every frame, so rows also update when the scrollbar is dragged; the
			// 0.001 check keeps idle frames cheap.
			this.OnVScrollbarChanged ();
		}
	}
	
	
	public void OnShowAll()
	{
		this.strSearch = string.Empty;
		this.iSearchType = -1;
		
		this.RefreshYP ();
	}
	
	//搜索下标显示
	public void OnSearchMoHu()
	{
		this.strSearch = this.gmeTextForSearch.GetComponent<Text> ().text;
		//查询前去除空格
		this.strSearch = this.strSearch.Replace (" ", string.Empty);
		if (this.strSearch == string.Empty)
			return;
		this.iSearchType = 0;
		this.RefreshYP ();
	}
	
	public void OnSearchEndEdit()
	{
		// Runs the search only when Enter was pressed in this frame, not when editing ended
		// through a loss of focus.
		if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter))
		{
			this.OnSearch();
		}
	}
	
	public void OnSearch()
	{
		this.strSearch = this.gmeTextForSearch.GetComponent<Text> ().text;
		//查询前去除空格
		this.strSearch = this.strSearch.Replace (" ", string.Empty);
		if (this.strSearch == string.Empty)
			return;
		this.iSearchType = 1;
		this.RefreshYP ();
	}
	
	public void OnApply()
	{
		if (labObj == null)
		{
			Debug.LogError ("labObj = null");
			return;
		}

		// A row destroyed by a later RefreshYP compares equal to null under Unity's object
		// equality, so an empty result table ends here with a message.
		if (currentLine == null)
		{
			Lab3D.ShowMessageBox("请先添加元气", "标题", 1);
			return;
		}
		else
		{
			// currentLine's name is the entry symbol set in RefreshYP; it is added with amount 1f
			// after the container is cleared.
			labObj.chemContainer.ClearYP();
			labObj.chemContainer.AddYP (this.currentLine.name, 1f);
			GameObject.Destroy (this.gameObject);
		}
	}
	
	private void OnVScrollbarChanged()
	{		
		//table content 滚动
		Vector2 pos = gmeTableContent.GetComponent<RectTransform> ().anchoredPosition;
		float scrollValue = pos.y;
		
		if (Mathf.Abs (scrollValue - this.topTableContent) <= 0.001)
			return;
		
		this.topTableContent = scrollValue;
		
		for (int i = 0; i < this.gmeTableContent.transform.childCount; i++)
		{
			GameObject child = this.gmeTableContent.transform.GetChild (i).gameObject;
			Vector2 childPos = child.GetComponent<RectTransform>().anchoredPosition;
			// A row stays active only while its y lies in [-136.5 - scroll, 40 - scroll]; at
			// scroll 0, row 8 (y = -136.5) is shown and row 9 (y = -156) is hidden.
			if (childPos.y < -136.5f - scrollValue)
			{
				child.SetActive(false);
			}
			else if (childPos.y > (40 - scrollValue))
			{																
				child.SetActive(false);
			}
			else
			{
				child.SetActive(true);
			}			
		}
	}
	
	public void OnMoved()
	{
		
	}
	
	public void NoMove()
	{
		// Sets the shared Lab3D.isMouseCtrlButton flag; nothing here resets it.
		Lab3D.isMouseCtrlButton = true;
	}
	
	public void RefreshYP()
	{	
		this.gmeTextToAdd.GetComponent<Text> ().text = string.Empty;

		for (int i = 0; i < this.gmeTableContent.transform.childCount; i++)
		{
			GameObject child = this.gmeTableContent.transform.GetChild (i).gameObject;
			// DestroyImmediate detaches the child at once, so the next child moves into index i,
			// and the decrement keeps the loop there until childCount reaches 0.
			Object.DestroyImmediate (child);
			i--;
		}

		// -10 differs from the content's reset y of 0, so the next OnVScrollbarChanged recomputes
		// which rows are visible.
		this.topTableContent = -10f;
		this.iRowCount = 0;

		GameObject gmeTable;
		GameObject refchild;
		GameObject childName;
		string type = "下标";

		for (int i = 0; i < ChemCommon.all_yp.Count; i++)
		{
			// Only entries whose wutai is exactly g are listed.
			if (ChemCommon.all_yp[i].wutai != "g")
			{
				continue;
			}

			if (type == "下标" && !string.IsNullOrEmpty (this.strSearch))
			{
				if (this.iSearchType == 0) //模糊显示
				{
					// Case-insensitive substring test on the name or on the symbol text before its
					// last opening parenthesis; a match in either keeps the entry.
					if (ChemCommon.all_yp[i].name.ToUpper().IndexOf(this.strSearch.ToUpper()) == -1
						&& ChemCommon.all_yp[i].symbol.Substring(0, ChemCommon.all_yp[i].symbol.LastIndexOf("(")).ToUpper().IndexOf(this.strSearch.ToUpper()) == -1)
					{
						continue;
					}
				}
				else if (this.iSearchType == 1) //查询
				{
					//过滤查询
					if (ChemCommon.all_yp[i].name.ToUpper() != this.strSearch.ToUpper()
						&& ChemCommon.all_yp[i].symbol.Substring(0, ChemCommon.all_yp[i].symbol.LastIndexOf("(")).ToUpper() != this.strSearch.ToUpper()) //查询不符合直接continue
					{
						continue;
					}
				}
			}

			this.iRowCount++;

			//生成模板
			gmeTable = Object.Instantiate (Resources.Load ("Yaliqiping_Line")
				, new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;			
			gmeTable.transform.SetParent (this.gmeTableContent.transform);
			gmeTable.transform.localScale = new Vector3(1f,1f,1f);
			
			// Row n sits at 19.5 - n * 19.5, so row 1 is at 0 and row 3 at -39.
			gmeTable.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, 19.5f - iRowCount * 19.5f);
			
			// The row name holds the full symbol, which OnApply passes to AddYP.
			gmeTable.name = ChemCommon.all_yp[i].symbol;
			
			#region 生成数据
			
			refchild = Lab3D.GetChildGameObjectStartsWith (gmeTable, "1_");
			refchild.GetComponent<Text> ().text = ChemCommon.all_yp[i].name;
			
			refchild = Lab3D.GetChildGameObjectStartsWith (gmeTable, "2_");
			refchild.GetComponent<Text> ().text = ChemCommon.NormalSymbol_To_UpDownSymbol(
				ChemCommon.all_yp[i].symbol.Substring(0, ChemCommon.all_yp[i].symbol.LastIndexOf("(")));
			
			refchild = Lab3D.GetChildGameObjectStartsWith (gmeTable, "3_");
			refchild.GetComponent<Text> ().text = ChemCommon.all_yp[i].fenziliang.ToString();

			if(ChemCommon.all_yp[i].wutai.StartsWith("s"))
			{
				refchild = Lab3D.GetChildGameObjectStartsWith(gmeTable, "4_");
				refchild.GetComponent<Text>().text = "固态";
			}
			else if(ChemCommon.all_yp[i].wutai.StartsWith("l"))
			{
				refchild = Lab3D.GetChildGameObjectStartsWith(gmeTable, "4_");
				refchild.GetComponent<Text>().text = "液态";
			}
			else if(ChemCommon.all_yp[i].wutai.StartsWith("g"))
			{
				refchild = Lab3D.GetChildGameObjectStartsWith(gmeTable, "4_");
				refchild.GetComponent<Text>().text = "气态[G]";
			}
			else if(ChemCommon.all_yp[i].wutai.StartsWith("v"))
			{
				refchild = Lab3D.GetChildGameObjectStartsWith(gmeTable, "4_");
				refchild.GetComponent<Text>().text = "气态[V]";
			}

			#endregion

			// The first listed row becomes the selection: its four p backgrounds are highlighted,
			// and its name and state are shown in the tyxx text.
			if (this.iRowCount == 1)
			{
				this.currentLine = gmeTable;

				//设置Line图片
				Lab3D.GetChildGameObjectStartsWith (gmeTable, "p1").GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;
				Lab3D.GetChildGameObjectStartsWith (gmeTable, "p2").GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;
				Lab3D.GetChildGameObjectStartsWith (gmeTable, "p3").GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;
				Lab3D.GetChildGameObjectStartsWith (gmeTable, "p4").GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;

				childName = Lab3D.GetChildGameObjectStartsWith (gmeTable, "1_");
				refchild = Lab3D.GetChildGameObjectStartsWith (gmeTable, "4_");
				this.gmeTextToAdd.GetComponent<Text> ().text = childName.GetComponent<Text> ().text + " " + refchild.GetComponent<Text> ().text;
			}
		}

		// Content height follows the row count, e.g. 10 rows give 195.
		this.gmeTableContent.GetComponent<RectTransform> ().sizeDelta = new Vector2 (336f, 19.5f * iRowCount);

		this.gmeTableContent.GetComponent<RectTransform> ().localPosition = new Vector3 (0f, 0f, 0f);

		//滚动条到顶
		this.gmeScrollVertical.GetComponent<Scrollbar> ().value = 1f;
	}

	public void SendMessageToParent()
	{
		if (this.gmeParent != null)
		{
			// Sends SG_BoxIsChanged with this component's ToString text to the parent, if one is
			// assigned.
			this.gmeParent.SendMessage("SG_BoxIsChanged", this.ToString());
		}
	}
}
