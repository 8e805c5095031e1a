/*
 * Sets up a salt-hydrolysis lab scene and watches seven pH test papers to fill in a results table.
 * Start configures the camera and scene text, then finds the scene's lab objects and fills seven
 * reagent bottles and seven matching droppers with water, one salt each and, for most, a small
 * amount of ReagentA or ReagentB. Start also locks the test papers. Every frame, Update polls each
 * paper for the salts it contains and writes the matching result labels. When all seven result
 * labels are filled, it writes three follow-up prompts once. A coroutine slides the table panel
 * down or up, and CXSY resets and reloads the scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class chm_zenvano_087_S : MonoBehaviour
{
	/// <summary>
	/// Each bottle here is paired with the dropper of the same suffix. Start finds them in
	/// Lab3D.labObjs by reference equality on gmeObj.
	/// </summary>
	public GameObject gmeShiJiPing;
	public GameObject gmeShiJiPingDiGuan;
	public GameObject gmeShiJiPing1;
	public GameObject gmeShiJiPingDiGuan1;
	public GameObject gmeShiJiPing2;
	public GameObject gmeShiJiPingDiGuan2;
	public GameObject gmeShiJiPing3;
	public GameObject gmeShiJiPingDiGuan3;
	public GameObject gmeShiJiPing4;
	public GameObject gmeShiJiPingDiGuan4;
	public GameObject gmeShiJiPing5;
	public GameObject gmeShiJiPingDiGuan5;
	public GameObject gmeShiJiPing6;
	public GameObject gmeShiJiPingDiGuan6;
	/// <summary>
	/// These are the seven test papers that Update passes to CheckPH every frame.
	/// </summary>
	public GameObject gmePHTestPaper;
	public GameObject gmePHTestPaper1;
	public GameObject gmePHTestPaper2;
	public GameObject gmePHTestPaper3;
	public GameObject gmePHTestPaper4;
	public GameObject gmePHTestPaper5;
	public GameObject gmePHTestPaper6;



	/// <summary>
	/// These are set in Start only when a matching entry exists in Lab3D.labObjs, and otherwise
	/// stay null.
	/// </summary>
	private LabObjectChem labShiJiPing;
	private LabObjectChem labShiJiPingDiGuan;
	private LabObjectChem labShiJiPing1;
	private LabObjectChem labShiJiPingDiGuan1;
	private LabObjectChem labShiJiPing2;
	private LabObjectChem labShiJiPingDiGuan2;
	private LabObjectChem labShiJiPing3;
	private LabObjectChem labShiJiPingDiGuan3;
	private LabObjectChem labShiJiPing4;
	private LabObjectChem labShiJiPingDiGuan4;
	private LabObjectChem labShiJiPing5;
	private LabObjectChem labShiJiPingDiGuan5;
	private LabObjectChem labShiJiPing6;
	private LabObjectChem labShiJiPingDiGuan6;
	private LabObjectChem labPHTestPaper;
	private LabObjectChem labPHTestPaper1;
	private LabObjectChem labPHTestPaper2;
	private LabObjectChem labPHTestPaper3;
	private LabObjectChem labPHTestPaper4;
	private LabObjectChem labPHTestPaper5;
	private LabObjectChem labPHTestPaper6;

	/// <summary>
	/// Each of these labels stays empty until some paper is found holding that salt. Update treats
	/// all seven being non-empty as the completion condition.
	/// </summary>
	public Text textSJNaCl;
	public Text textSJNa2CO3;
	public Text textSJNaHCO3;
	public Text textSJNH4Cl;
	public Text textSJNa2SO4;
	public Text textSJCH3COONa;
	public Text textSJNH42SO4;

	/// <summary>
	/// Each of these is written in the same branch as its textSJ label, so the pair is always
	/// filled together.
	/// </summary>
	public Text textLXNaCl;
	public Text textLXNa2CO3;
	public Text textLXNaHCO3;
	public Text textLXNH4Cl;
	public Text textLXNa2SO4;
	public Text textLXCH3COONa;
	public Text textLXNH42SO4;

	/// <summary>
	/// These three prompts are written once on completion, and the emptiness of textQSQJ guards the
	/// table move at that moment.
	/// </summary>
	public Text textQSQJ;
	public Text textQSRJ;
	public Text textQJRS;

	/// <summary>
	/// The state starts at 0 and is set to 1 after the completion block, so that block runs only
	/// once per scene load.
	/// </summary>
	private int state;

	public GameObject buttonCXSY;
	//实验桌的实验桌
	public RectTransform plane_Table;
	/// <summary>
	/// This defaults to up because the field starts at the enum's zero value.
	/// </summary>
	private TableState tableState;
	/// <summary>
	/// This holds the running TableMove, so a new request can stop it before starting another.
	/// </summary>
	private Coroutine coro_Table;

	private enum TableState
	{
		up = 0,
		down
	}
	void Start()
	{
		// The camera values are written before initCamrea is called with slot 1, the same suffix
		// as these fields.
		Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.21f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.19f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.environmentQiTi = "空气@0.7850";
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "SceneName";
		Lab3D.currentSceneTitleName = "反应室的操作";
		Lab3D.currentSceneNotesName = "碳酸钠与醋酸钠盐溶液混合时发生复分解反应，生成醋酸和碳酸氢钠，";
		Lab3D.titleNamePY = "TitleNamePY";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

		//设置界面中的关键对象变量
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			// This chain matches by reference, so each lab object fills at most one field. Bottles
			// get 50 g of water and 0.05 of salt, and droppers get 2 g and 0.002. Both ratios are
			// 25, so the dropper holds the bottle's mix scaled down.
			if (labObj.gmeObj == gmeShiJiPing)
			{
				labShiJiPing = labObj as LabObjectChem;
				labShiJiPing.chemContainer.AddYP_By_g("H2O_F" , 50f);
				labShiJiPing.chemContainer.AddYP("Na_CL," , 0.05f);
            }
			else if (labObj.gmeObj == gmeShiJiPingDiGuan)
			{
				labShiJiPingDiGuan = labObj as LabObjectChem;
				labShiJiPingDiGuan.chemContainer.AddYP_By_g("H2O_F" , 2f);
				labShiJiPingDiGuan.chemContainer.AddYP("Na_CL," , 0.002f);
            }
			else if (labObj.gmeObj == gmeShiJiPing1)
			{
				labShiJiPing1 = labObj as LabObjectChem;
				labShiJiPing1.chemContainer.AddYP_By_g("H2O_F" , 50f);
				labShiJiPing1.chemContainer.AddYP("Na2CO31" , 0.05f);
				// The ReagentB amount differs per bottle: 5e-05 here, 5e-07 for NaHCO3_98 and
				// 5e-08 for CH3COONa.
				labShiJiPing1.chemContainer.AddYP("ReagentB" , 5e-05f);
            }
			else if (labObj.gmeObj == gmeShiJiPingDiGuan1)
			{
				labShiJiPingDiGuan1 = labObj as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_g("H2O_F" , 2f);
                labShiJiPingDiGuan1.chemContainer.AddYP("Na2CO31" , 0.002f);
                labShiJiPingDiGuan1.chemContainer.AddYP("ReagentB" , 2e-06f);
			}
			else if (labObj.gmeObj == gmeShiJiPing2)
			{
				labShiJiPing2 = labObj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_g("H2O_F" , 50f);
                labShiJiPing2.chemContainer.AddYP("NaHCO3_98," , 0.05f);
                labShiJiPing2.chemContainer.AddYP("ReagentB" , 5e-07f);
            }
			else if (labObj.gmeObj == gmeShiJiPingDiGuan2)
			{
                labShiJiPingDiGuan2 = labObj as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_g("H2O_F" , 2f);
                labShiJiPingDiGuan2.chemContainer.AddYP("NaHCO3_98," , 0.002f);
                labShiJiPingDiGuan2.chemContainer.AddYP("ReagentB" , 2e-08f);
			}
			else if (labObj.gmeObj == gmeShiJiPing3)
			{
                labShiJiPing3 = labObj as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_g("H2O_F" , 50f);
                labShiJiPing3.chemContainer.AddYP("NH4_CL" , 0.05f);
                // The two ammonium salts get ReagentA instead of ReagentB, at 0.0006 here and
                // 0.001 for NH42_SO4.
                labShiJiPing3.chemContainer.AddYP("ReagentA" , 0.0006f);
            }
			else if (labObj.gmeObj == gmeShiJiPingDiGuan3)
			{
                labShiJiPingDiGuan3 = labObj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_g("H2O_F" , 2f);
                labShiJiPingDiGuan3.chemContainer.AddYP("NH4_CL" , 0.002f);
                labShiJiPingDiGuan3.chemContainer.AddYP("ReagentA" , 2.04e-05f);
			}
			else if (labObj.gmeObj == gmeShiJiPing4)
			{
                labShiJiPing4 = labObj as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP_By_g("H2O_F" , 50f);
                // The Na2SO41 and Na_CL bottles get no extra reagent.
                labShiJiPing4.chemContainer.AddYP("Na2SO41" , 0.05f);
            }
			else if (labObj.gmeObj == gmeShiJiPingDiGuan4)
			{
                labShiJiPingDiGuan4 = labObj as LabObjectChem;
                labShiJiPingDiGuan4.chemContainer.AddYP_By_g("H2O_F" , 2f);
                labShiJiPingDiGuan4.chemContainer.AddYP("Na2SO41" , 0.002f);
            }
			else if (labObj.gmeObj == gmeShiJiPing5)
			{
                labShiJiPing5 = labObj as LabObjectChem;
                labShiJiPing5.chemContainer.AddYP_By_g("H2O_F" , 50f);
                labShiJiPing5.chemContainer.AddYP("CH3COONa," , 0.05f);
                labShiJiPing5.chemContainer.AddYP("ReagentB" , 5e-08f);
			}
			else if (labObj.gmeObj == gmeShiJiPingDiGuan5)
			{
                labShiJiPingDiGuan5 = labObj as LabObjectChem;
                labShiJiPingDiGuan5.chemContainer.AddYP_By_g("H2O_F" , 2f);
                labShiJiPingDiGuan5.chemContainer.AddYP("CH3COONa," , 0.002f);
                labShiJiPingDiGuan5.chemContainer.AddYP("ReagentB" , 5e-08f);
			}
			else if (labObj.gmeObj == gmeShiJiPing6)
			{
                labShiJiPing6 = labObj as LabObjectChem;
                labShiJiPing6.chemContainer.AddYP_By_g("H2O_F" , 50f);
                labShiJiPing6.chemContainer.AddYP("NH42_SO4," , 0.05f);
                labShiJiPing6.chemContainer.AddYP("ReagentA" , 0.001f);
			}
			else if (labObj.gmeObj == gmeShiJiPingDiGuan6)
			{
                labShiJiPingDiGuan6 = labObj as LabObjectChem;
                labShiJiPingDiGuan6.chemContainer.AddYP_By_g("H2O_F" , 2f);
                labShiJiPingDiGuan6.chemContainer.AddYP("NH42_SO4," , 0.002f);
                labShiJiPingDiGuan6.chemContainer.AddYP("ReagentA" , 4e-05f);
            }
			else if (labObj.gmeObj == gmePHTestPaper)
			{
				labPHTestPaper = labObj as LabObjectChem;
                // The test papers have their menu disabled and isHydrogenion cleared. CheckPH
                // clears that flag again every frame.
                labPHTestPaper.isMenuEnable = false;
				labPHTestPaper.chemContainer.isHydrogenion = false;
			}
			else if (labObj.gmeObj == gmePHTestPaper1)
			{
				labPHTestPaper1 = labObj as LabObjectChem;
                labPHTestPaper1.isMenuEnable = false;
				labPHTestPaper1.chemContainer.isHydrogenion = false;
            }
			else if (labObj.gmeObj == gmePHTestPaper2)
			{
				labPHTestPaper2 = labObj as LabObjectChem;
                labPHTestPaper2.isMenuEnable = false;
				labPHTestPaper2.chemContainer.isHydrogenion = false;
            }
			else if (labObj.gmeObj == gmePHTestPaper3)
			{
				labPHTestPaper3 = labObj as LabObjectChem;
                labPHTestPaper3.isMenuEnable = false;
				labPHTestPaper3.chemContainer.isHydrogenion = false;
            }
			else if (labObj.gmeObj == gmePHTestPaper4)
			{
				labPHTestPaper4 = labObj as LabObjectChem;
                labPHTestPaper4.isMenuEnable = false;
				labPHTestPaper4.chemContainer.isHydrogenion = false;
            }
			else if (labObj.gmeObj == gmePHTestPaper5)
			{
				labPHTestPaper5 = labObj as LabObjectChem;
                labPHTestPaper5.isMenuEnable = false;
				labPHTestPaper5.chemContainer.isHydrogenion = false;
            }
			else if (labObj.gmeObj == gmePHTestPaper6)
			{
				labPHTestPaper6 = labObj as LabObjectChem;
                labPHTestPaper6.isMenuEnable = false;
				labPHTestPaper6.chemContainer.isHydrogenion = false;
            }
		}
		// The mouse state is reset only after every lab object has been configured.
		Lab3D.mouseState = 0;
    }

    void Update()
	{
		// All seven papers are checked each frame, so labels update on the first frame after a
		// paper picks up a salt.
		CheckPH(labPHTestPaper);
		CheckPH(labPHTestPaper1);
		CheckPH(labPHTestPaper2);
		CheckPH(labPHTestPaper3);
		CheckPH(labPHTestPaper4);
		CheckPH(labPHTestPaper5);
		CheckPH(labPHTestPaper6);

		// All seven labels must be non-empty and state must still be 0. Setting state to 1 below
		// keeps this from firing on later frames.
		if (textSJNaCl.text != string.Empty
			&& textSJNa2CO3.text != string.Empty
			&& textSJNaHCO3.text != string.Empty
			&& textSJNH4Cl.text != string.Empty
			&& textSJNa2SO4.text != string.Empty
			&& textSJCH3COONa.text != string.Empty
			&& textSJNH42SO4.text != string.Empty
			&& state == 0)
		{
			// The table moves only if it is up and the prompt has not yet been written, so only on
			// the first completion frame.
			if (tableState == TableState.up && textQSQJ.text == string.Empty)
			{
				Click_TableMove();
			}
			textQSQJ.text = "请选择氯化钠溶液";
			textQJRS.text = "请选择碳酸钠溶液";
			textQSRJ.text = "请选择氯化铵溶液";
			state = 1;
		}
	}
	private void CheckPH(LabObjectChem labTestPH)
	{
		// This flag is cleared on every call, overriding anything that set it since the previous
		// frame.
		labTestPH.chemContainer.isHydrogenion = false;

		// GetYPIndex returns -1 when the substance is absent. The first salt found in this order
		// wins, so a paper holding both Na_CL, and Na2CO31 fills only the NaCl labels.
		if (labTestPH.chemContainer.GetYPIndex("Na_CL,") != -1)
		{
			// The empty-label check makes the table drop only the first time this salt is seen.
			// Later frames rewrite the same text without moving it.
			if (tableState == TableState.up && textSJNaCl.text == string.Empty)
			{
				Click_TableMove();
			}
			textSJNaCl.text = "请选择氯化钠溶液";
			textLXNaCl.text = "可能呈现无色";
		}
		else if (labTestPH.chemContainer.GetYPIndex("Na2CO31") != -1)
		{
			if (tableState == TableState.up && textSJNa2CO3.text == string.Empty)
			{
				Click_TableMove();
			}
			textSJNa2CO3.text = "请选择碳酸钠溶液";
			textLXNa2CO3.text = "可能呈现红色";
		}
		else if (labTestPH.chemContainer.GetYPIndex("NaHCO3_98,") != -1)
		{
			if (tableState == TableState.up && textSJNaHCO3.text == string.Empty)
			{
				Click_TableMove();
			}
			textSJNaHCO3.text = "请选择碳酸钠溶液";
			textLXNaHCO3.text = "可能呈现红色";
		}
		else if (labTestPH.chemContainer.GetYPIndex("NH4_CL") != -1)
		{
			if (tableState == TableState.up && textSJNH4Cl.text == string.Empty)
			{
				Click_TableMove();
			}
			textSJNH4Cl.text = "请选择氯化铵溶液";
			textLXNH4Cl.text = "可能呈现红色";
		}
		else if (labTestPH.chemContainer.GetYPIndex("Na2SO41") != -1)
		{
			if (tableState == TableState.up && textSJNa2SO4.text == string.Empty)
			{
				Click_TableMove();
			}
			textSJNa2SO4.text = "请选择氯化钠溶液";
			textLXNa2SO4.text = "可能呈现无色";
		}
		else if (labTestPH.chemContainer.GetYPIndex("CH3COONa,") != -1)
		{
			if (tableState == TableState.up && textSJCH3COONa.text == string.Empty)
			{
				Click_TableMove();
			}
			textSJCH3COONa.text = "请选择碳酸钠溶液";
			textLXCH3COONa.text = "可能呈现红色";
		}
		else if (labTestPH.chemContainer.GetYPIndex("NH42_SO4,") != -1)
		{
			if (tableState == TableState.up && textSJNH42SO4.text == string.Empty)
			{
				Click_TableMove();
			}
			textSJNH42SO4.text = "请选择氯化铵溶液";
			textLXNH42SO4.text = "可能呈现红色";
		}
	}
	public void CXSY()
	{
		// This clears links and reinitialises Lab3D before reloading, then loads the scene named
		// by currentSceneName, which Start set.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}
	/// <summary>
	/// 点击按钮后的实验桌操作
	/// </summary>
	public void Click_TableMove()
	{
		// Stopping the previous run keeps two loops from moving the panel at once.
		if (coro_Table != null)
		{
			StopCoroutine(coro_Table);
		}
		coro_Table = StartCoroutine(TableMove());
	}
	IEnumerator TableMove()
	{
		// The direction is chosen from tableState when the coroutine starts, and the state flips
		// only when it finishes. If the coroutine is stopped mid-slide, the next run keeps moving
		// the same way.
		if (tableState == TableState.up)
		{
			while (plane_Table.anchoredPosition.y > -95f)
			{
				// The panel moves at 800 units per second. The full 162-unit trip from 67 to -95
				// takes about 0.2 s.
				plane_Table.anchoredPosition -= new Vector2(0f, Time.deltaTime * 800f);
				yield return new WaitForEndOfFrame();
			}
			// The loop overshoots by up to one frame's step, so the position is snapped back to
			// exactly -95.
			plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -95f);
			tableState = TableState.down;
		}
		else
		{
			while (plane_Table.anchoredPosition.y < 67f)
			{
				plane_Table.anchoredPosition += new Vector2(0f, Time.deltaTime * 800f);
				// Each loop pass waits one frame before moving again.
				yield return new WaitForEndOfFrame();
			}
			// This snaps to the exact upper bound of 67 after any overshoot.
			plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, 67f);
			tableState = TableState.up;
		}
		// Clearing the handle marks that no slide is running.
		coro_Table = null;
	}
}
