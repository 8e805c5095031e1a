/*
 * Holds one vessel's chemical contents: a list of substances (yp), parallel 300-slot arrays that
 * keep each substance's amounts, precipitate and gas values and labels, a list of reactions (fcs),
 * and scalar vessel settings. The Add methods find a substance by symbol and state (or by symbol
 * prefix), append it with zeroed slots or add moles to it, and raise isAutoFanYingNeedUpdate when
 * material first appears. The clear methods zero slots by state, and only ClearYP also empties the
 * list. GetPH derives pH from the moles of two ions and the total liquid volume. Save and Load
 * must keep the same field order, and Copy duplicates another container.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class ChemContainer
{
	public LabObjectChem labObj;//这个容器对应的物体
	public LabObjectChem parentLabObj = null;//这个容器的唯一父亲容器，如果为null，表示自己就是根容器
	public LabObjectChem sonLabObj = null;//这个容器的唯一儿子容器，如果为null，表示自己就是儿子容器
	
	public int type;//NORMAL是 0；PIPELINE是 1
	public string name;

	public float liquidV;
	public float wendu;
	public float wendu_old;
	public float wenduK;
	public float wenduChanged_Need_To_isAutoFanYingNeedUpdate_LastTime;
	public float fPa;
	public float fMaxV;
	public float fMaxSolidV;
	public bool isMiFeng;//是否密封，如果密封，吸热量计算时会影响
	public int iHeatingType;//0表示不加热，1表示恒温浴（包括其他< >型容器的冷却与加热），2表示加热棒，3表示恒温槽
	public bool isAutoFanYing;//自动反应开关，试管默认是false
	public bool isAutoFanYingNeedUpdate;//标记是化学反应需要每帧更新自动反应结果
	public float fanYingSpeed;//反应速度,[0,0.1]这个区间
	public float rongJieSpeed;//溶解速度,[0,0.1]这个区间
	public bool isHydrogenion;
	public bool isDissolving;
	

	/// <summary>
	/// Every array below is indexed in step with this list: slot i describes yp[i]. An entry added
	/// at the end of yp always uses slot yp.Count-1.
	/// </summary>
	public List<ChemYP> yp;//在溶液中的所有化学物
	public float[] yp_zhiliang;//化学物的质量克
	public float[] yp_tiji;//化学物的体积ml
	public float[] yp_mol;//化学物的物质的量mol
	/// <summary>
	/// Per-slot text labels. The add and clear methods reset them to string.Empty, and Save turns a
	/// null into empty before writing.
	/// </summary>
	public string[] yp_zhiliang_bl;
	public string[] yp_mol_bl;
	public int[] iType;//溶液中化学物的类型，0表示溶质，1表示沉淀物，2表示气体
	public bool[] bUpdated;//记录哪个物质被用户修改了，哪个物质没有被用户修改
	/// <summary>
	/// The plain, add and reduce values for precipitate (and for gas below) are always zeroed
	/// together by the clear and add methods.
	/// </summary>
	public float[] chendian_mol;//沉淀mol
	public float[] chendian_mol_add;
	public float[] chendian_mol_reduce;
	public float[] smoke_mol;//气体mol
	public float[] smoke_mol_add;
	public float[] smoke_mol_reduce;
	/// <summary>
	/// Per-slot string that Copy, Save and Load carry over, but that no clear or add method resets.
	/// </summary>
	public string[] strBL;
	public List<ChemFCS> fcs;//在溶液中的所有反应

	public float qi_pao_molA;//表示，第一个物质气泡气速mol/s
	public float qi_pao_molB;//表示，第二个物质气泡气速mol/s
	public float psLeftTime;//气泡剩余时间
	public Color YeTi_Color;//总溶液颜色，通过RGB不透明xx值实现
	/// <summary>
	/// GetPH treats this total as millilitres, multiplying it by 0.001 to get litres.
	/// </summary>
	public float all_yeti_tiji;
	public float all_qiti_mol;
	public float all_qiti_tiji;
	public float all_guti_tiji;
	public float all_zhi_liang;
	public float all_fuli;
	
	public bool isInParentLiquid;//是否在父容器中，容器位置是否被物体盖住
	public bool isInParentGas;
	public bool isInParentSolid;
	
	public bool isShowWDAndQY;

	public bool isCanBeSendYaoPin;

	/// <summary>
	/// A new container is empty: the per-substance arrays hold the 300 slots that ClearYP and the
	/// Add methods index, and the substance and reaction lists start empty.
	/// </summary>
	public ChemContainer()
	{
		yp = new List<ChemYP>();
		fcs = new List<ChemFCS>();
		yp_zhiliang = new float[300];
		yp_tiji = new float[300];
		yp_mol = new float[300];
		yp_zhiliang_bl = new string[300];
		yp_mol_bl = new string[300];
		iType = new int[300];
		bUpdated = new bool[300];
		chendian_mol = new float[300];
		chendian_mol_add = new float[300];
		chendian_mol_reduce = new float[300];
		smoke_mol = new float[300];
		smoke_mol_add = new float[300];
		smoke_mol_reduce = new float[300];
		strBL = new string[300];
	}
	
	/// <summary>
	/// Returns 7 when the liquid volume is 1e-10 ml or less. Otherwise it uses the first ion that
	/// has a positive amount, checking H+ before OH-, and clamps the result to at most 14.
	/// </summary>
	public float GetPH()
	{
		float pH=7f;
		if (all_yeti_tiji > 0.0000000001f)
		{
			float mola = 0f;
			float molb = 0f;
			// Only entries whose state matches one of the same four state strings that ClearLiquid
			// uses are counted. If a symbol appears twice, the later entry's moles win.
			for(int i=0;i<yp.Count;i++)
			{
				if (yp[i].wutai==JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23882) || yp[i].wutai==JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23890) || yp[i].wutai==JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23898) || yp[i].wutai==JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23858))
				{
					if (yp[i].symbol==JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62040)) mola=yp_mol[i];//c(H+) 
					if (yp[i].symbol==JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62056)) molb=yp_mol[i];//c(OH-)  
				}
			}
			//c(H+) or c(OH-)  的计算，
			if (mola > 0f)
			{
				// Example: 0.01 mol in 100 ml gives 0.01 / 0.1 = 0.1 mol/L, and -log10(0.1) is pH
				// 1.
				float molH_concentration = mola / (all_yeti_tiji * 0.001f);
				pH = -Mathf.Log10(molH_concentration);
			}
			else if (molb > 0f)
			{
				float molOH_concentration = molb / (all_yeti_tiji * 0.001f);
				// Example: 0.001 mol in 100 ml gives 0.01 mol/L, and 14 + log10(0.01) = 12. Very
				// dilute amounts would give 7 or less, so they are lifted to 7.5, and results at
				// or below 0 become 8, which keeps any OH- reading above neutral.
				pH = 14 + Mathf.Log10(molOH_concentration);
				if (pH <= 0f) pH = 8f;
				else if (pH <= 7f) pH = 7.5f;
			}
			else
			{
				pH = 7f;
			}
			// Only the upper bound is clamped, so a very concentrated H+ amount can still return a
			// negative pH.
			if (pH > 14f) pH = 14f;
		}
		return pH;
	}

	/// <summary>
	/// Resets all 300 slots and empties the substance list, so later adds start again from slot 0.
	/// It also sets the update flag so that reactions are re-evaluated.
	/// </summary>
	public void ClearYP()
	{
		for(int i=0;i<300;i++)
		{
			chendian_mol[i] = 0f;
			chendian_mol_add[i] = 0f;
			chendian_mol_reduce[i] = 0f;
			smoke_mol[i] = 0f;
			smoke_mol_add[i] = 0f;
			smoke_mol_reduce[i] = 0f;
			iType[i] = 0;
			yp_zhiliang[i] = 0f;
			yp_tiji[i] = 0f;
			yp_mol[i] = 0f;
			bUpdated[i] = false;
			yp_zhiliang_bl[i] = string.Empty;
			yp_mol_bl[i] = string.Empty;
		}
		yp.Clear();
		all_yeti_tiji = 0f;
		qi_pao_molA = 0f;
		qi_pao_molB = 0f;
		isAutoFanYingNeedUpdate = true;
		all_qiti_mol = 0f;
		all_qiti_tiji = 0f;
		all_guti_tiji = 0f;
	}
	
	/// <summary>
	/// Zeroes the amounts, labels, precipitate values and type of each liquid-state entry, but
	/// keeps the entries in yp. Gas values and bUpdated are left as they are.
	/// </summary>
	public void ClearLiquid()
	{
		for (int i = 0; i< yp.Count; i++)
		{
			if (yp[i].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23882) || yp[i].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23890) || yp[i].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23898) || yp[i].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23858))
			{
				yp_zhiliang[i] = 0f;
				yp_tiji[i] = 0f;
				yp_mol[i] = 0f;
				yp_zhiliang_bl[i] = string.Empty;
				yp_mol_bl[i] = string.Empty;
				
				chendian_mol[i] = 0f;
				chendian_mol_add[i] = 0f;
				chendian_mol_reduce[i] = 0f;
				iType[i] = 0;
			}
		}
	}
	
	/// <summary>
	/// Zeroes every per-slot value of entries in either of the two state strings tested below. As
	/// with ClearLiquid, the entries stay in the list.
	/// </summary>
	public void ClearSolid()
	{
		for (int i = 0; i< yp.Count; i++)
		{
			if (yp[i].wutai==JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120) || yp[i].wutai==JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24100))
			{
				chendian_mol[i] = 0f;
				chendian_mol_add[i] = 0f;
				chendian_mol_reduce[i] = 0f;
				smoke_mol[i] = 0f;
				smoke_mol_add[i] = 0f;
				smoke_mol_reduce[i] = 0f;
				iType[i] = 0;
				yp_zhiliang[i] = 0f;
				yp_tiji[i] = 0f;
				yp_mol[i] = 0f;
				bUpdated[i] = false;
				yp_zhiliang_bl[i] = string.Empty;
				yp_mol_bl[i] = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Matches by symbol only, so when the same symbol is held in two states, the earlier entry's
	/// index is returned. Returns -1 if there is no match.
	/// </summary>
	public int GetYPIndex(string symbol)
	{
		for(int i=0;i<yp.Count;i++)
		{
			if (yp[i].symbol == symbol) return i;
		}
		return -1;
	}
	/// <summary>
	/// Linear search by reaction name. Returns the first match or -1.
	/// </summary>
	public int GetFCSIndex(string name)
	{
		for(int i=0;i<fcs.Count;i++)
		{
			if (fcs[i].name==name) return i;
		}
		return -1;
	}

	/// <summary>
	/// Unlike AddYP, the state is ignored: an entry matches when its symbol starts with newYP's
	/// symbol minus its last character. Example: for "XY1", an existing "XY2" matches.
	/// </summary>
	public void AddYP_Ignore_SubWuTai(ChemYP newYP,float mol=0f)
	{
		int i=0;
		for(;i<yp.Count;i++)
		{
			// The symbol must be at least one character long, or Substring gets a negative length.
			if( yp[i].symbol.StartsWith( newYP.symbol.Substring(0,newYP.symbol.Length-1)))
			{
				break;
			}
		}
		// i only reaches 300 when the list is full and nothing matched, so the new substance is
		// dropped with an error log.
		if (i == 300)
		{
			Debug.LogError("化学物超过了容器最大存储量");
			return;
		}
		// A new entry gets zeroed slots and falls through, so the requested moles are still added
		// below.
		if (i == yp.Count)
		{
			isAutoFanYingNeedUpdate = true;
			yp.Add(newYP);
			yp_mol[yp.Count-1]=0f;
			yp_zhiliang[yp.Count-1]=0f;
			yp_tiji[yp.Count-1]=0f;
			yp_zhiliang_bl[yp.Count-1]=string.Empty;
			yp_mol_bl[yp.Count-1]=string.Empty;
			chendian_mol[yp.Count-1]=0f;
			chendian_mol_add[yp.Count-1]=0f;
			chendian_mol_reduce[yp.Count-1]=0f;
			smoke_mol[yp.Count-1]=0f;
			smoke_mol_add[yp.Count-1]=0f;
			smoke_mol_reduce[yp.Count-1]=0f;
		}
		else if (yp_mol[i]==0f && mol>0f)
		{
			isAutoFanYingNeedUpdate = true;
		}
		// On a match, the moles are added to that existing slot, even if its symbol differs in the
		// last character.
		yp_mol[i] += mol;
	}
	
	/// <summary>
	/// Looks up the catalogue entry for the symbol, converts millilitres to moles through its
	/// density and molar mass, and then adds them the same way as AddYP(string, float).
	/// </summary>
	public void AddYP_By_ml(string symbol,float ml)
	{
		ChemYP newYP=ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(symbol)];
		int i=0;
		for(;i<yp.Count;i++)
		{
			if( yp[i].symbol == newYP.symbol && yp[i].wutai == newYP.wutai )//这样可以区分两种水
			{
				break;
			}
		}
		if (i == 300)
		{
			Debug.LogError("化学物超过了容器最大存储量");
			return;
		}
		// Example: 10 ml at midu 1.0 gives 10 g, and with fenziliang 18 that is about 0.556 mol.
		float x=ml*newYP.midu;//向容器添加某种种溶质时候，通过y个ml来计得一个mol值，如果说是气体，则是折算成其所在液态的体积来计算
		float mol=x/newYP.fenziliang;//折算成mol，x/Mr
		if (i == yp.Count)
		{
			isAutoFanYingNeedUpdate = true;
			yp.Add(newYP);
			yp_mol[yp.Count-1] = mol;
			yp_zhiliang[yp.Count-1]=0f;
			yp_tiji[yp.Count-1]=0f;
			yp_zhiliang_bl[yp.Count-1]=string.Empty;
			yp_mol_bl[yp.Count-1]=string.Empty;
			chendian_mol[yp.Count-1]=0f;
			chendian_mol_add[yp.Count-1]=0f;
			chendian_mol_reduce[yp.Count-1]=0f;
			smoke_mol[yp.Count-1]=0f;
			smoke_mol_add[yp.Count-1]=0f;
			smoke_mol_reduce[yp.Count-1]=0f;
			return;
		}
		// The flag is raised only the first time an existing slot goes from zero to a positive
		// amount. After that, bUpdated stays true, and later refills from zero no longer trigger
		// it.
		if (yp_mol[i]==0f && mol>0f && !bUpdated[i])
		{
			isAutoFanYingNeedUpdate = true;
			bUpdated[i] = true;
		}
		yp_mol[i] += mol;
	}
	
	/// <summary>
	/// Same flow as AddYP_By_ml, but the input is grams divided by molar mass.
	/// </summary>
	public void AddYP_By_g(string symbol,float g)
	{
		//比如NaCl 58.5g
		ChemYP newYP=ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(symbol)];
		int i=0;
		for(;i<yp.Count;i++)
		{
			if( yp[i].symbol == newYP.symbol && yp[i].wutai == newYP.wutai )//这样可以区分两种水
			{
				break;
			}
		}
		if (i == 300)
		{
			Debug.LogError("化学物超过了容器最大存储量");
			return;
		}
		// Example: 58.5 g with fenziliang 58.5 gives exactly 1 mol.
		float mol=g/newYP.fenziliang;
		if (i == yp.Count)
		{
			isAutoFanYingNeedUpdate = true;
			yp.Add(newYP);
			yp_mol[yp.Count-1] = mol;
			yp_zhiliang[yp.Count-1]=0f;
			yp_tiji[yp.Count-1]=0f;
			yp_zhiliang_bl[yp.Count-1]=string.Empty;
			yp_mol_bl[yp.Count-1]=string.Empty;
			chendian_mol[yp.Count-1]=0f;
			chendian_mol_add[yp.Count-1]=0f;
			chendian_mol_reduce[yp.Count-1]=0f;
			smoke_mol[yp.Count-1]=0f;
			smoke_mol_add[yp.Count-1]=0f;
			smoke_mol_reduce[yp.Count-1]=0f;
			return;
		}
		if (yp_mol[i]==0f && mol>0f && !bUpdated[i])
		{
			isAutoFanYingNeedUpdate = true;
			bUpdated[i] = true;
		}
		yp_mol[i] += mol;
	}
	
	/// <summary>
	/// Takes an amount in moles. A matching symbol-and-state entry accumulates it, and otherwise a
	/// new entry is appended holding exactly this amount.
	/// </summary>
	public void AddYP(string symbol,float mol)
	{
		ChemYP newYP=ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(symbol)];
		int i=0;
		for(;i<yp.Count;i++)
		{
			if( yp[i].symbol == newYP.symbol && yp[i].wutai == newYP.wutai )//这样可以区分两种水
			{
				break;
			}
		}
		if (i == 300)
		{
			Debug.LogError("化学物超过了容器最大存储量");
			return;
		}
		if (i == yp.Count)
		{
			isAutoFanYingNeedUpdate = true;
			yp.Add(newYP);
			yp_mol[yp.Count-1]=mol;
			yp_zhiliang[yp.Count-1]=0f;
			yp_tiji[yp.Count-1]=0f;
			yp_zhiliang_bl[yp.Count-1]=string.Empty;
			yp_mol_bl[yp.Count-1]=string.Empty;
			chendian_mol[yp.Count-1]=0f;
			chendian_mol_add[yp.Count-1]=0f;
			chendian_mol_reduce[yp.Count-1]=0f;
			smoke_mol[yp.Count-1]=0f;
			smoke_mol_add[yp.Count-1]=0f;
			smoke_mol_reduce[yp.Count-1]=0f;
			return;
		}
		if (yp_mol[i]==0f && mol>0f && !bUpdated[i])
		{
			isAutoFanYingNeedUpdate = true;
			bUpdated[i] = true;
		}
		yp_mol[i] += mol;
	}
	
	/// <summary>
	/// Same rules as AddYP(string, float), but it takes the substance directly instead of looking
	/// it up in ChemCommon.
	/// </summary>
	public void AddYP(ChemYP newYP,float mol=0f)
	{
		int i=0;
		for(;i<yp.Count;i++)
		{
			if( yp[i].symbol == newYP.symbol && yp[i].wutai == newYP.wutai )//这样可以区分两种水
			{
				break;
			}
		}
		if (i == 300)
		{
			Debug.LogError("化学物超过了容器最大存储量");
			return;
		}
		if (i == yp.Count)
		{
			isAutoFanYingNeedUpdate = true;
			yp.Add(newYP);
			yp_mol[yp.Count-1]=mol;
			yp_zhiliang[yp.Count-1]=0f;
			yp_tiji[yp.Count-1]=0f;
			yp_zhiliang_bl[yp.Count-1]=string.Empty;
			yp_mol_bl[yp.Count-1]=string.Empty;
			chendian_mol[yp.Count-1]=0f;
			chendian_mol_add[yp.Count-1]=0f;
			chendian_mol_reduce[yp.Count-1]=0f;
			smoke_mol[yp.Count-1]=0f;
			smoke_mol_add[yp.Count-1]=0f;
			smoke_mol_reduce[yp.Count-1]=0f;
			return;
		}
		if (yp_mol[i]==0f && mol>0f && !bUpdated[i])
		{
			// In this path labObj must be set. A free object marks the slot as updated but does
			// not request reaction re-evaluation.
			if (!labObj.isFreeObject) isAutoFanYingNeedUpdate = true;
			bUpdated[i] = true;
		}
		yp_mol[i] += mol;
	}
	
	/// <summary>
	/// Reads fields in exactly the order Save writes them, so any change to one must be mirrored in
	/// the other.
	/// </summary>
	public void Load(BinaryReader br)
	{
		type =br.ReadInt32();
		name=br.ReadString();
		liquidV=br.ReadSingle();
		wendu =br.ReadSingle();
		wendu_old =br.ReadSingle();
		wenduK =br.ReadSingle();
		fPa =br.ReadSingle();
		fMaxV =br.ReadSingle();
		isMiFeng =br.ReadBoolean();
		iHeatingType =br.ReadInt32();
		isAutoFanYing =br.ReadBoolean();
		isAutoFanYingNeedUpdate =br.ReadBoolean();
		fanYingSpeed =br.ReadSingle();
		rongJieSpeed =br.ReadSingle();
		isHydrogenion=br.ReadBoolean();
		isDissolving=br.ReadBoolean();
		// Slot i is written at index i, which lines up with yp only when the list started empty,
		// as in a new container.
		int yp_count = br.ReadInt32();
		for(int i = 0; i < yp_count; i++)
		{
			ChemYP p=new ChemYP();
			p.Load(br);
			yp.Add(p);
			// The values for each slot follow its substance record, in the same order as in Save.
			yp_zhiliang[i]=br.ReadSingle();
			yp_tiji[i]=br.ReadSingle();
			yp_mol[i]=br.ReadSingle();
			yp_zhiliang_bl[i]=br.ReadString();
			yp_mol_bl[i]=br.ReadString();
			iType[i]=br.ReadInt32();
			chendian_mol[i]=br.ReadSingle();
			chendian_mol_add[i]=br.ReadSingle();
			chendian_mol_reduce[i]=br.ReadSingle();
			smoke_mol[i]=br.ReadSingle();
			smoke_mol_add[i]=br.ReadSingle();
			smoke_mol_reduce[i]=br.ReadSingle();
			strBL[i]=br.ReadString();
		}
		int fcs_count = br.ReadInt32();
		for(int i = 0; i < fcs_count; i++)
		{
			ChemFCS h=new ChemFCS();
			h.Load(br);
			fcs.Add(h);
		}
		isShowWDAndQY =br.ReadBoolean();
	}
	
	/// <summary>
	/// Writes the scalars, then each substance with its slot values, then the reactions, then the
	/// display flag. Load reads them back in this layout.
	/// </summary>
	public void Save(BinaryWriter bw)
	{
		bw.Write (type);
		bw.Write (name);
		bw.Write (liquidV);
		bw.Write (wendu );
		bw.Write (wendu_old );
		bw.Write (wenduK );
		bw.Write (fPa );
		bw.Write (fMaxV );
		bw.Write (isMiFeng );
		bw.Write (iHeatingType );
		bw.Write (isAutoFanYing );
		bw.Write (isAutoFanYingNeedUpdate);
		bw.Write (fanYingSpeed );
		bw.Write (rongJieSpeed );
		bw.Write (isHydrogenion);
		bw.Write (isDissolving );
		bw.Write (yp.Count);
		for(int i = 0; i < yp.Count; i++){
			yp[i].Save (bw);
			bw.Write (yp_zhiliang [i]);
			bw.Write (yp_tiji [i]);
			bw.Write (yp_mol [i]);
			// BinaryWriter.Write(string) rejects null, so the two labels are normalised to empty
			// first.
			if (yp_zhiliang_bl [i] == null) yp_zhiliang_bl [i] = string.Empty;
			bw.Write (yp_zhiliang_bl [i]);
			if (yp_mol_bl [i] == null) yp_mol_bl [i] = string.Empty;
			bw.Write (yp_mol_bl [i]);
			bw.Write (iType [i]);
			bw.Write (chendian_mol [i]);
			bw.Write (chendian_mol_add [i]);
			bw.Write (chendian_mol_reduce [i]);
			bw.Write (smoke_mol [i]);
			bw.Write (smoke_mol_add [i]);
			bw.Write (smoke_mol_reduce [i]);
			bw.Write (strBL [i]);
		}
		bw.Write (fcs.Count);
		for(int i = 0; i < fcs.Count; i++){
			fcs[i].Save (bw);
		}
		bw.Write (isShowWDAndQY );
	}
	
	/// <summary>
	/// Overwrites this container with the scalars, substances and reactions from another container.
	/// The targets are labObj, the parent and child links and the totals; these are not touched.
	/// </summary>
	public void Copy(ChemContainer from)
	{
		type=from.type;
		name=from.name;
		liquidV=from.liquidV;
		wendu=from.wendu;
		wenduK=from.wenduK;
		fPa=from.fPa;
		fMaxV=from.fMaxV;
		isMiFeng=from.isMiFeng;
		iHeatingType=from.iHeatingType;
		isAutoFanYing=from.isAutoFanYing;
		isAutoFanYingNeedUpdate=from.isAutoFanYingNeedUpdate;
		fanYingSpeed=from.fanYingSpeed;
		rongJieSpeed=from.rongJieSpeed;
		isHydrogenion=from.isHydrogenion;
		isDissolving=from.isDissolving;
		yp.Clear();
		int yp_count=from.yp.Count;
		// Amounts, labels, bUpdated, types, precipitate and gas values are copied for each
		// slot.
		for(int i=0;i<yp_count;i++)
		{
			// The substance entry is added as taken from the source list, without constructing a
			// new ChemYP.
			yp.Add(from.yp[i]);
			yp_zhiliang[i]=from.yp_zhiliang[i];
			yp_tiji[i]=from.yp_tiji[i];
			yp_mol[i]=from.yp_mol[i];
			yp_zhiliang_bl[i]=from.yp_zhiliang_bl[i];
			yp_mol_bl[i]=from.yp_mol_bl[i];
			bUpdated[i]=from.bUpdated[i];
			strBL[i]=from.strBL[i];
			iType[i]=from.iType[i];
			chendian_mol[i]=from.chendian_mol[i];
			chendian_mol_add[i]=from.chendian_mol_add[i];
			chendian_mol_reduce[i]=from.chendian_mol_reduce[i];
			smoke_mol[i]=from.smoke_mol[i];
			smoke_mol_add[i]=from.smoke_mol_add[i];
			smoke_mol_reduce[i]=from.smoke_mol_reduce[i];
		}
		fcs.Clear();
		int fcs_count=from.fcs.Count;
		for(int i=0;i<fcs_count;i++)
		{
			// Each reaction is rebuilt through a new ChemFCS and its Copy method.
			ChemFCS h=new ChemFCS();
			h.Copy(from.fcs[i]);
			fcs.Add(h);
		}
		isShowWDAndQY=from.isShowWDAndQY;
		// This runs after the flag value copied above, so a copied container always re-evaluates
		// its reactions.
		isAutoFanYingNeedUpdate=true;
	}

	public float biRe_C;	// heat capacity of the container itself (specific heat of the vessel times its mass)
}
