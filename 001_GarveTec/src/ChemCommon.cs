/*
 * Holds the lab simulation's global chemistry tables: a list of substance entries (ChemYP) and a
 * list of reactions (ChemFCS), parsed from two text resources, plus tuning multipliers, phase
 * codes and helpers that read them. Init must run before any lookup, because LoadChemic fills
 * all_yp and then finds the water entry in it, and LoadChemFCS fills all_fcs. The index helpers
 * search all_yp, all_fcs or a ChemContainer's yp list and return -1 when nothing matches. The
 * reaction checks ask whether a container holds a positive amount of every reactant or product.
 * NormalSymbol_To_UpDownSymbol rewrites a plain formula string for display, using lookup tables
 * that are built lazily.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Globalization;

public static class ChemCommon
{
    /// <summary>
    /// Global multipliers that start at 1f; they are public, static and not readonly, so any code
    /// can change them at runtime.
    /// </summary>
    public static float fRunSpeed = 1f;
    public static float fRongJieSpeed = 1f;
    public static float fQingDaoSpeed = 1f;
    public static float fQiPaoRate = 1f;
    public static float fFennerelDianRate = 1f;
    public static ChemDiscoveryNotes chemDiscoveryNotes = new ChemDiscoveryNotes();
    public static int FcsStyle = 1;
    /// <summary>
    /// Integer phase codes that are compared against ChemYP.i_wutai, as GetNongDu_CO2 does with
    /// WUTAI_QITI. They are static fields, not const, so they can be reassigned.
    /// </summary>
    public static int WUTAI_NULL  = 0;
    public static int WUTAI_GUTI    = 1;
    public static int WUTAI_YETI    = 2;
    public static int WUTAI_QITI    = 3;
    public static int WUTAI_RONGJIE = 4;
    public static int WUTAI_LIZI    = 5;
    public static int WUTAI_ZHISHIJI = 6;
    /// <summary>
    /// Filled only by LoadChemic, which clears it first. The positions in this list are the indices
    /// that allyp_symbol_to_index returns.
    /// </summary>
    public static List<ChemYP> all_yp = new List<ChemYP>();

    /// <summary>
    /// LoadChemic replaces this with the matching entry from all_yp. The three colour fields below
    /// copy that entry's colour after it has been divided by 255.
    /// </summary>
    public static ChemYP yp_shui = new ChemYP();
    public static float water_color_r = 0f;
    public static float water_color_g = 0f;
    public static float water_color_b = 0f;

    /// <summary>
    /// Filled only by LoadChemFCS, which clears it first. NameToIndexALLFCS returns positions in
    /// this list.
    /// </summary>
    public static List<ChemFCS> all_fcs = new List<ChemFCS>();

    /// <summary>
    /// Describes a link between two lab objects. Each field comes in a pair, one for end 1 and one
    /// for end 2 of the link.
    /// </summary>
    public class LogicDaoGuan
    {
        public LabObject daoGuan1;
        public LabObject daoGuan2;

        public int daoGuan1LinkNO;
        public int daoGuan2LinkNO;

        public LabObject labObj1;
        public LabObject labObj2;

        public bool isUnderLiquid1;
        public bool isUnderLiquid2;

        public float send_mol1;
        public float send_mol2;
    }
    public static List<ChemCommon.LogicDaoGuan> logicDaoGuans = new List<ChemCommon.LogicDaoGuan>();

    /// <summary>
    /// Lookup tables for NormalSymbol_To_UpDownSymbol. They stay null until InitSymbolTables builds
    /// them on the first conversion.
    /// </summary>
    private static Dictionary<string, int> digitValues;
    private static string[] subscriptDigits;
    private static string[] superscriptDigits;
    private static string[] letterSymbols;

    /// <summary>
    /// Linear search of all_fcs by exact name. With duplicate names the first match wins, and -1
    /// means no match.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int NameToIndexALLFCS(string name)
    {
        int i_loop;
		for(
		i_loop = 0; 
				i_loop < all_fcs.Count; i_loop++) {
            if (name == all_fcs[i_loop].name) {
                return i_loop;
            }
        }
        return -1;
    }

    /// <summary>
    /// Splits the whole text on one separator and skips token 0. Each record is a marker token
    /// followed by 22 fields in a fixed order, so a record takes 23 tokens. The loop ends at the
    /// first token that does not start with the marker, or when the tokens run out. A record cut
    /// short throws IndexOutOfRangeException, and a malformed number throws FormatException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LoadChemic(string strChemic)
    {
        string[] array1;
        int i_array1;
        ChemYP chemYP;
        all_yp.Clear();
        // The same separator and record marker are used by LoadChemFCS, so both resources share
        // one token format.
        array1 = strChemic.Split(new string[1]{ JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27274) }, StringSplitOptions.None);
        i_array1 = 1;
        while (i_array1 < array1.Length) {
            if (array1[i_array1].StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61408))) {
                chemYP = new ChemYP();
                i_array1++;
                chemYP.name = array1[i_array1++];
                chemYP.symbol = array1[i_array1++];
                chemYP.iDengJi = int.Parse(array1[i_array1++]);
                chemYP.strFenLei = array1[i_array1++];
                // InvariantCulture makes a value such as "1.5" parse the same way on every system
                // locale.
                chemYP.fenziliang = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
                chemYP.huahejia = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
                chemYP.wutai = array1[i_array1++];
                chemYP.subWuTai = array1[i_array1++];
                chemYP.material = array1[i_array1++];
                chemYP.prefab = array1[i_array1++];
                chemYP.keLiSize = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
                chemYP.UVSize = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
                chemYP.i_wutai = int.Parse(array1[i_array1++]);
                // Colour channels are stored as 0..255 in the text and kept as fractions, so 51
                // becomes 0.2f.
                chemYP.color_R = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture) / 255f;
                chemYP.color_G = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture) / 255f;
                chemYP.color_B = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture) / 255f;
                chemYP.color_A = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture) / 255f;
                chemYP.midu = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
                chemYP.rongdian = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
                chemYP.feidian = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
                chemYP.a_rongjiedu = array1[i_array1++];
                chemYP.d_rongjiedu = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
                all_yp.Add(chemYP);
            } else {
                break;
            }
        }
        // allyp_symbol_to_index returns -1 when the water symbol is missing from the table, and
        // indexing all_yp with -1 throws ArgumentOutOfRangeException, so the text must contain
        // that entry.
        yp_shui = all_yp[allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556))];
        water_color_r = yp_shui.color_R;
        water_color_g = yp_shui.color_G;
        water_color_b = yp_shui.color_B;
        Debug.Log(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61444));
    }

    /// <summary>
    /// Writes all_yp to a binary file, overwriting any existing file because of FileMode.Create.
    /// The layout differs from the text that LoadChemic reads: it starts with type, writes
    /// strFenLei and iDengJi before name, adds yangshi after i_wutai, and writes colours as the
    /// stored fractions rather than 0..255.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SaveChemic(string strChemic)
    {
        FileStream fileStream;
        BinaryWriter binaryWriter;
        int i_all_yp;
        fileStream = new FileStream(strChemic, FileMode.Create);
        binaryWriter = new BinaryWriter(fileStream);
        for(
        i_all_yp = 0;
        i_all_yp < all_yp.Count; i_all_yp++) {
            binaryWriter.Write(all_yp[i_all_yp].type);
            binaryWriter.Write(all_yp[i_all_yp].strFenLei);
            binaryWriter.Write(all_yp[i_all_yp].iDengJi);
            binaryWriter.Write(all_yp[i_all_yp].name);
            binaryWriter.Write(all_yp[i_all_yp].symbol);
            binaryWriter.Write(all_yp[i_all_yp].fenziliang);
            binaryWriter.Write(all_yp[i_all_yp].huahejia);
            binaryWriter.Write(all_yp[i_all_yp].wutai);
            binaryWriter.Write(all_yp[i_all_yp].subWuTai);
            binaryWriter.Write(all_yp[i_all_yp].material);
            binaryWriter.Write(all_yp[i_all_yp].prefab);
            binaryWriter.Write(all_yp[i_all_yp].keLiSize);
            binaryWriter.Write(all_yp[i_all_yp].UVSize);
            binaryWriter.Write(all_yp[i_all_yp].i_wutai);
            binaryWriter.Write(all_yp[i_all_yp].yangshi);
            binaryWriter.Write(all_yp[i_all_yp].color_R);
            binaryWriter.Write(all_yp[i_all_yp].color_G);
            binaryWriter.Write(all_yp[i_all_yp].color_B);
            binaryWriter.Write(all_yp[i_all_yp].color_A);
            binaryWriter.Write(all_yp[i_all_yp].midu);
            binaryWriter.Write(all_yp[i_all_yp].rongdian);
            binaryWriter.Write(all_yp[i_all_yp].feidian);
            binaryWriter.Write(all_yp[i_all_yp].a_rongjiedu);
            binaryWriter.Write(all_yp[i_all_yp].d_rongjiedu);
        }
        // The writer is flushed and closed before the underlying stream.
        binaryWriter.Flush();
        binaryWriter.Close();
        fileStream.Close();
    }

    /// <summary>
    /// Uses the same split and record marker as LoadChemic, but a token that is neither marker is
    /// skipped one at a time, and a token that starts with a second marker ends parsing. A record
    /// has 25 fixed fields after the marker, then 6 tokens per reactant and 6 per product. For
    /// example, 2 reactants and 1 product take 1 + 25 + 12 + 6 = 44 tokens.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LoadChemFCS(string strChemFCS)
    {
        string[] array1;
        int i_array1;
        ChemFCS chemFCS;
        int i_reactantCount;
        int i_productCount;
        string strLog;
        all_fcs.Clear();
        array1 = strChemFCS.Split(new string[1]{JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27274)}, StringSplitOptions.None);
        i_array1 = 1;
        while (i_array1 < array1.Length) { 
			if (array1[i_array1].StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61408)))
			{
				chemFCS = new ChemFCS();
				i_array1++;
				chemFCS.type = int.Parse(array1[i_array1++]);
				chemFCS.name = array1[i_array1++];
				// These two counts decide how many tokens the loops below consume. They also set
				// the array indices written, so a count larger than the length of the arrays
				// ChemFCS provides throws IndexOutOfRangeException.
				chemFCS.reactantCount = int.Parse(array1[i_array1++]);
				chemFCS.productCount = int.Parse(array1[i_array1++]);
				chemFCS.fHeat = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.strCondition = array1[i_array1++];
				chemFCS.fSpeed = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fSpeed_T_A = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fSpeed_T_B = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fSpeed_T_Min = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fSpeed_T_Max = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fBalance = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.strBalanceType = array1[i_array1++];
				chemFCS.strReactionType = array1[i_array1++];
				chemFCS.strPhenomenon = array1[i_array1++];
				chemFCS.fPhenomenon_A = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fPhenomenon_B = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fPhenomenon_Min = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fPhenomenon_Max = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fData1 = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fData2 = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.fData3 = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				chemFCS.strData1 = array1[i_array1++];
				chemFCS.strData2 = array1[i_array1++];
				chemFCS.strData3 = array1[i_array1++];
				// Each reactant is stored as its symbol, an integer value and four speed
				// parameters, read in that order.
				for(
				i_reactantCount = 0;
				i_reactantCount < chemFCS.reactantCount; i_reactantCount++)
				{
					chemFCS.strReactant[i_reactantCount] = array1[i_array1++];
					chemFCS.iReactant[i_reactantCount] = int.Parse(array1[i_array1++]);
					chemFCS.fReactantSpeed_ND_A[i_reactantCount] = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
					chemFCS.fReactantSpeed_ND_B[i_reactantCount] = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
					chemFCS.fReactantSpeed_ND_Min[i_reactantCount] = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
					chemFCS.fReactantSpeed_ND_Max[i_reactantCount] = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				}
				// Products use the same six-token layout as reactants.
				for(
				i_productCount = 0;
				i_productCount < chemFCS.productCount; i_productCount++)
				{
					chemFCS.strProduct[i_productCount] = array1[i_array1++];
					chemFCS.iProduct[i_productCount] = int.Parse(array1[i_array1++]);
					chemFCS.fProductSpeed_ND_A[i_productCount] = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
					chemFCS.fProductSpeed_ND_B[i_productCount] = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
					chemFCS.fProductSpeed_ND_Min[i_productCount] = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
					chemFCS.fProductSpeed_ND_Max[i_productCount] = float.Parse(array1[i_array1++], CultureInfo.InvariantCulture);
				}
				all_fcs.Add(chemFCS);
			} else if (array1[i_array1].StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61428)))
			{
				break;
			} else
			{
				i_array1++;
			}
        }
        strLog = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61462);
        Debug.Log(strLog);
    }

    /// <summary>
    /// Loads both text resources and parses them. If Resources.Load finds no asset it returns null,
    /// and reading .text then throws NullReferenceException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Init()
    {
        string strChemic;
        string strChemFCS;
        strChemic = Resources.Load<TextAsset>(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61482)).text;
        LoadChemic(strChemic);
        strChemFCS = Resources.Load<TextAsset>(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61566)).text;
        LoadChemFCS(strChemFCS);
    }

    /// <summary>
    /// Removes the last character of ypname and returns the first container entry whose symbol
    /// starts with what remains. For example, "XYs" matches "XYl", and also any longer symbol such
    /// as "XYZ". A one-character name matches the first entry. An empty name throws, because
    /// Substring gets a length of -1.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int ypname_to_index_in_ChemContainer_Ignore_SubWutai(ChemContainer chemContainer, string ypname)
    {
        int result;
        int i;
        result = -1;
        for(
        i = 0;
        i < chemContainer.yp.Count; i++) {
            if (chemContainer.yp[i].symbol.StartsWith(ypname.Substring(0, ypname.Length - 1)))
            {
                result = i;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first container entry whose symbol equals ypname exactly, or -1 if none does.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int ypname_to_index_in_ChemContainer(ChemContainer chemContainer, string ypname)
    {
        int result;
        int i;
        result = -1;
        for (
        i = 0;
        i < chemContainer.yp.Count; i++) {
            if (chemContainer.yp[i].symbol == ypname)
            {
                result = i;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// An empty strWuTai falls back to the symbol-only search. A null strWuTai is not equal to
    /// string.Empty, so it takes the path that needs both symbol and wutai to match.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int ypname_to_index_in_ChemContainer(ChemContainer chemContainer, string ypname, string strWuTai)
    {
        int result;
        int i;
        result = -1;
        if (strWuTai == string.Empty)
        {
            return ypname_to_index_in_ChemContainer(chemContainer, ypname);
        }
        for (
        i = 0;
        i < chemContainer.yp.Count; i++) {
            if (chemContainer.yp[i].symbol == ypname && chemContainer.yp[i].wutai == strWuTai)
            {
                result = i;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first all_yp index whose symbol equals yp_symbol exactly, or -1 if none does.
    /// LoadChemic relies on this to find water.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int allyp_symbol_to_index(string yp_symbol)
    {
        int i_result;
        int i_all_yp;
        i_result = -1;
        for (
        i_all_yp = 0;
        i_all_yp < all_yp.Count; i_all_yp++) {
            if (all_yp[i_all_yp].symbol == yp_symbol)
            {
                i_result = i_all_yp;
                break;
            }
        }
        return i_result;
    }

    /// <summary>
    /// Works like the container overload: an empty strWuTai means a symbol-only search, otherwise
    /// both symbol and wutai must match.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int allyp_symbol_to_index(string yp_symbol, string strWuTai)
    {
        int result;
        int i;
        if (!(strWuTai == string.Empty))
        {
            result = -1;
            for (
            i = 0;
            i < all_yp.Count; i++) {
                if (all_yp[i].symbol == yp_symbol && all_yp[i].wutai == strWuTai)
                {
                    result = i;
                    return result;
                }
            }
            return result;
        }
        return allyp_symbol_to_index(yp_symbol);
    }

    /// <summary>
    /// Has a side effect: it overwrites yp_tiji for every gas entry with mol * Lab3D.standardV *
    /// 1000 and leaves other entries unchanged. It returns entry s's moles times 1000 divided by
    /// the total gas volume. For gases of 1 and 3 mol and a standardV of v, the total is 4000v, so
    /// s = the 1 mol entry gives 0.25/v. With no gas, float division gives Infinity or NaN instead
    /// of throwing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float GetNongDu_CO2(ChemContainer chemContainer, int s)
    {
        float f_result;
        int i_yp;
        f_result = 0f;
		for(
		i_yp = 0; 
		i_yp < chemContainer.yp.Count; i_yp++) { 
			if (chemContainer.yp[i_yp].i_wutai == WUTAI_QITI)
			{
				chemContainer.yp_tiji[i_yp] = chemContainer.yp_mol[i_yp] * Lab3D.standardV * 1000f;
				f_result += chemContainer.yp_tiji[i_yp];
			}
        }
        return chemContainer.yp_mol[s] / f_result * 1000f;
    }

    /// <summary>
    /// Counts the reactants that have at least one matching container entry with a positive mol. A
    /// match uses the same prefix rule as the Ignore_SubWutai lookup, so the last character of each
    /// reactant is ignored. The break counts each reactant at most once, and one entry may satisfy
    /// several reactants. A reaction with zero reactants returns true.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool isAllFYW_In_FCS(ChemContainer chemContainer, ChemFCS chemFCS)
    {
        int i;
        int j;
        int k;
        i = 0;
        for (
        j = 0;
        j < chemFCS.reactantCount; j++) {
            for (
            k = 0;
            k < chemContainer.yp.Count; k++) {
                if (chemContainer.yp[k].symbol.StartsWith(chemFCS.strReactant[j].Substring(0, chemFCS.strReactant[j].Length - 1)) && chemContainer.yp_mol[k] > 0f)
                {
                    i++;
                    break;
                }
            }
        }
        if (i == chemFCS.reactantCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same counting as isAllFYW_In_FCS, but products must match a symbol exactly. A reaction with
    /// zero products returns true.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool isAllSCW_In_FCS(ChemContainer chemContainer, ChemFCS chemFCS)
    {
        int i;
        int j;
        int k;
        i = 0;
        for (
        j = 0;
        j < chemFCS.productCount; j++) {
            for (
            k = 0;
            k < chemContainer.yp.Count; k++) {
                if (chemContainer.yp[k].symbol == chemFCS.strProduct[j] && chemContainer.yp_mol[k] > 0f)
                {
                    i++;
                    break;
                }
            }
        }
        if (i == chemFCS.productCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each table is built only while its field is null, so repeated calls cost nothing.
    /// digitValues maps ten one-character strings to 0..9, and that value indexes subscriptDigits
    /// and superscriptDigits. letterSymbols (54 entries) is used only as a membership set through
    /// Array.IndexOf.
    /// </summary>
    private static void InitSymbolTables()
    {
        Dictionary<string, int> dictionary;
        if (digitValues == null)
        {
            dictionary = new Dictionary<string, int>(10);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9462), 0);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(15006), 1);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27160), 2);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27166), 3);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27172), 4);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27178), 5);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27184), 6);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27190), 7);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27196), 8);
            dictionary.Add(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27202), 9);
            // The dictionary goes into the field only after all ten entries are added.
            digitValues = dictionary;
        }
        if (subscriptDigits == null)
        {
            subscriptDigits = new string[10] {
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61980),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61986),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61992),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61998),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62004),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62010),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62016),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62022),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62028),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62034)
            };
        }
        if (superscriptDigits == null)
        {
            superscriptDigits = new string[10] {
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61920),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61926),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61932),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61938),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61944),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61950),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61956),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61962),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61968),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61974)
            };
        }
        if (letterSymbols == null)
        {
            letterSymbols = new string[54] {
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61662),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61668),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61674),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61680),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61686),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61692),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61698),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61704),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61710),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61716),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61722),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61728),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61734),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27004),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31350),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61740),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61746),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61752),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23790),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61758),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61764),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61770),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31514),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61776),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61782),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61788),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61794),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61800),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61806),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61812),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61818),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61824),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61830),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61836),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48972),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61842),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23778),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61848),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61854),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61860),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61866),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9510),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31702),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61872),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61878),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61884),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61890),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61896),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23802),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61902),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61908),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61914),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23700),
                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27304)
            };
        }
    }

    /// <summary>
    /// Walks the string one character at a time and splices replacements into strSymbol itself, so
    /// later steps see characters already converted. Signs and digits at position 0, or right after
    /// strMark, are never converted. A null input throws on Length, and an empty input comes back
    /// empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string NormalSymbol_To_UpDownSymbol(string strSymbol)
    {
        string result;
        int i;
        int k;
        string strUpDown;
        string strPrev;
        string strNext;
        string strPlus;
        string strMinus;
        string strMark;
        int digit;
        bool isLast;
        bool isNextCharge;
        bool isAfterSubscript;
        result = string.Empty;
        InitSymbolTables();
        strPlus = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27244);
        strMinus = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(27250);
        strMark = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6844);
        for (
        i = 0;
        i < strSymbol.Length; i++) {
            strUpDown = strSymbol.Substring(i, 1);
            isLast = i == strSymbol.Length - 1;
            // A strPlus or strMinus sign is converted when it is the last character, or when the
            // next character is strMark or another sign. Any other sign is left as it is.
            if (strUpDown == strPlus || strUpDown == strMinus)
            {
                if (i == 0)
                    continue;
                strPrev = strSymbol.Substring(i - 1, 1);
                if (strPrev == strMark)
                    continue;
                if (!isLast)
                {
                    strNext = strSymbol.Substring(i + 1, 1);
                    if (strNext != strMark && strNext != strPlus && strNext != strMinus)
                        continue;
                }
                if (strUpDown == strPlus)
                {
                    strSymbol = strSymbol.Substring(0, i) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61650) + strSymbol.Substring(i + 1, strSymbol.Length - i - 1);
                } else
                {
                    strSymbol = strSymbol.Substring(0, i) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61656) + strSymbol.Substring(i + 1, strSymbol.Length - i - 1);
                }
                continue;
            }
            // Characters that are not one of the ten digit keys are left unchanged.
            if (!digitValues.TryGetValue(strUpDown, out digit)) {
                continue;
            }
            if (i == 0)
                continue;
            strPrev = strSymbol.Substring(i - 1, 1);
            if (strPrev == strMark)
                continue;
            isNextCharge = false;
            if (!isLast)
            {
                strNext = strSymbol.Substring(i + 1, 1);
                isNextCharge = strNext == strPlus || strNext == strMinus;
            }
            // After a letterSymbols entry, a digit becomes a superscript when a sign follows. The
            // exception is when the previous character is one of four letterSymbols entries,
            // fetched with the same AiVF0Wc6T arguments as in the table; every other digit in this
            // branch becomes a subscript.
            if (Array.IndexOf(letterSymbols, strPrev) >= 0)
            {
                if (isNextCharge
                    && strPrev != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31350)
                    && strPrev != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61740)
                    && strPrev != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61806)
                    && strPrev != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(61812))
                {
                    strSymbol = strSymbol.Substring(0, i) + superscriptDigits[digit] + strSymbol.Substring(i + 1, strSymbol.Length - i - 1);
                } else
                {
                    strSymbol = strSymbol.Substring(0, i) + subscriptDigits[digit] + strSymbol.Substring(i + 1, strSymbol.Length - i - 1);
                }
            } else if (isLast)
            {
                strSymbol = strSymbol.Substring(0, i) + subscriptDigits[digit] + strSymbol.Substring(i + 1, strSymbol.Length - i - 1);
            } else if (isNextCharge)
            {
                strSymbol = strSymbol.Substring(0, i) + superscriptDigits[digit] + strSymbol.Substring(i + 1, strSymbol.Length - i - 1);
            } else
            {
                // Otherwise a digit becomes a subscript only when the previous character has
                // already been converted to subscript 1 to 6. This continues a multi-digit count,
                // but subscripts 0, 7, 8 and 9 do not continue it. Any other digit stays plain.
                isAfterSubscript = false;
                for (
                k = 1;
                k <= 6; k++) {
                    if (strPrev == subscriptDigits[k])
                    {
                        isAfterSubscript = true;
                    }
                }
                if (isAfterSubscript)
                {
                    strSymbol = strSymbol.Substring(0, i) + subscriptDigits[digit] + strSymbol.Substring(i + 1, strSymbol.Length - i - 1);
                }
            }
        }
        result = strSymbol;
        return result;
    }

    // Surrounding gases that scenes set as Lab3D.environmentQiTi; no file names a hidden-strings key
    // for them, so each is its own name.
    public const string QiTi_chm_zenvano_056_S = nameof(QiTi_chm_zenvano_056_S);
    /// <summary>
    /// nameof makes each value equal to its identifier, so renaming one of these constants also
    /// changes the string that other code compares against.
    /// </summary>
    public const string QT_Vacuum = nameof(QT_Vacuum);

    // Chemicals the concentration dialog (_PanelNongDu_Setting_S) gives its own limits; no file
    // names a hidden-strings key for them, so each is its own name.
    public const string Glu = nameof(Glu);
    public const string Non = nameof(Non);
    public const string Nacl = nameof(Nacl);
    public const string H2O = nameof(H2O);

    // Names chm_zenvano_049_S and YaoShao_021_S use; no file names a hidden-strings key for them, so
    // each is its own name, but sSO4, which its twin _YaoShao_S gives as "SO4" at the same place.
    public const string keLiuYan = nameof(keLiuYan);
    public const string kayinan4ShuiCao4_0 = nameof(kayinan4ShuiCao4_0);
    public const string kp4ShuiCao3 = nameof(kp4ShuiCao3);
    public const string kp4ShuiCao5 = nameof(kp4ShuiCao5);
    public const string kp4ShuiCao6 = nameof(kp4ShuiCao6);
    public const string hjin = nameof(hjin);
    public const string pingshi = nameof(pingshi);
    public const string dans = nameof(dans);
    public const string NH3 = nameof(NH3);
    public const string sSO4 = "SO4";
}
