/*
 * Describes one reaction: named reactants and products, each with an integer and four float
 * coefficients, plus reaction-wide heat, speed, balance and phenomenon values and spare data
 * slots. Save and Load stream a record in a fixed order. Each reactant and product list is written
 * entry by entry, only up to its count, so the counts come before the lists. Copy fills this
 * record's existing arrays from another record. isEnabled is stored but not copied, while
 * canBeShow and fLastMol are copied but not stored.
 */
using System.IO;

/// <summary>
/// A reaction record with per-reactant and per-product arrays, of which the first reactantCount
/// and productCount entries are used; the constructor gives each array ten slots.
/// </summary>
public class ChemFCS {
	public int type;

	public string name;

	/// <summary>
	/// Number of leading slots in each reactant array that hold data. Save, Load and Copy loop only
	/// this far, so it must stay within the ten slots or they throw IndexOutOfRangeException.
	/// </summary>
	public int reactantCount;

	/// <summary>
	/// Same role as reactantCount, for the product arrays.
	/// </summary>
	public int productCount;

	public string[] strReactant;

	public string[] strProduct;

	public int[] iReactant;

	public int[] iProduct;

	public float[] fReactantSpeed_ND_A;

	public float[] fReactantSpeed_ND_B;

	public float[] fReactantSpeed_ND_Min;

	public float[] fReactantSpeed_ND_Max;

	public float[] fProductSpeed_ND_A;

	public float[] fProductSpeed_ND_B;

	public float[] fProductSpeed_ND_Min;

	public float[] fProductSpeed_ND_Max;

	public float fHeat;

	public string strCondition;

	public float fSpeed;

	public float fSpeed_T_A;

	public float fSpeed_T_B;

	public float fSpeed_T_Min;

	public float fSpeed_T_Max;

	public float fBalance;

	public string strBalanceType;

	public string strReactionType;

	public string strPhenomenon;

	public float fPhenomenon_A;

	public float fPhenomenon_B;

	public float fPhenomenon_Min;

	public float fPhenomenon_Max;

	public bool isEnabled;

	/// <summary>
	/// Copy carries this over, but Save and Load skip it, so a record read from a stream keeps
	/// whatever value it already had.
	/// </summary>
	public bool canBeShow;

	/// <summary>
	/// Like canBeShow, this is copied but never saved or loaded.
	/// </summary>
	public float fLastMol;

	public float fData1;

	public float fData2;

	public float fData3;

	public string strData1;

	public string strData2;

	public string strData3;

	/// <summary>
	/// A reaction has at most ten reactants and ten products (the kernel's per-reaction buffers
	/// hold ten), so each per-reactant and per-product array gets ten slots. A new record starts
	/// enabled: run_fcs skips a disabled one, and Copy leaves isEnabled as it is.
	/// </summary>
	public ChemFCS() {
		isEnabled = true;
		strReactant = new string[10];
		strProduct = new string[10];
		iReactant = new int[10];
		iProduct = new int[10];
		fReactantSpeed_ND_A = new float[10];
		fReactantSpeed_ND_B = new float[10];
		fReactantSpeed_ND_Min = new float[10];
		fReactantSpeed_ND_Max = new float[10];
		fProductSpeed_ND_A = new float[10];
		fProductSpeed_ND_B = new float[10];
		fProductSpeed_ND_Min = new float[10];
		fProductSpeed_ND_Max = new float[10];
	}

	/// <summary>
	/// Every string field, and each reactant or product name within the counts, must be non-null,
	/// since BinaryWriter.Write(string) throws on null. The constructor assigns none of them, so a
	/// new record needs them set before saving.
	/// </summary>
	public void Save(BinaryWriter bw) {
		bw.Write(type);
		bw.Write(name);
		bw.Write(reactantCount);
		bw.Write(productCount);
		bw.Write(isEnabled);
		// For example, reactantCount 2 writes entries 0 and 1 only, each as a string followed by
		// one int and four floats; slots 2 to 9 are not stored.
		for (int i = 0; i < reactantCount; i++) {
			bw.Write(strReactant[i]);
			bw.Write(iReactant[i]);
			bw.Write(fReactantSpeed_ND_A[i]);
			bw.Write(fReactantSpeed_ND_B[i]);
			bw.Write(fReactantSpeed_ND_Min[i]);
			bw.Write(fReactantSpeed_ND_Max[i]);
		}
		for (int i = 0; i < productCount; i++) {
			bw.Write(strProduct[i]);
			bw.Write(iProduct[i]);
			bw.Write(fProductSpeed_ND_A[i]);
			bw.Write(fProductSpeed_ND_B[i]);
			bw.Write(fProductSpeed_ND_Min[i]);
			bw.Write(fProductSpeed_ND_Max[i]);
		}
		bw.Write(fHeat);
		bw.Write(strCondition);
		bw.Write(fSpeed);
		bw.Write(fSpeed_T_A);
		bw.Write(fSpeed_T_B);
		bw.Write(fSpeed_T_Min);
		bw.Write(fSpeed_T_Max);
		bw.Write(fBalance);
		bw.Write(strBalanceType);
		bw.Write(strReactionType);
		bw.Write(strPhenomenon);
		bw.Write(fPhenomenon_A);
		bw.Write(fPhenomenon_B);
		bw.Write(fPhenomenon_Min);
		bw.Write(fPhenomenon_Max);
		bw.Write(fData1);
		bw.Write(fData2);
		bw.Write(fData3);
		bw.Write(strData1);
		bw.Write(strData2);
		bw.Write(strData3);
	}

	/// <summary>
	/// Reads into the arrays the constructor made, so a count above ten in the stream throws
	/// IndexOutOfRangeException. Slots past the count keep their earlier values.
	/// </summary>
	public void Load(BinaryReader br) {
		int i = default(int);
		type = br.ReadInt32();
		name = br.ReadString();
		reactantCount = br.ReadInt32();
		productCount = br.ReadInt32();
		// isEnabled sits between the counts and the reactant list, matching its position in Save.
		isEnabled = br.ReadBoolean();
		for (i = 0 ; i < reactantCount ; i++) {
			strReactant[i] = br.ReadString();
			iReactant[i] = br.ReadInt32();
			fReactantSpeed_ND_A[i] = br.ReadSingle();
			fReactantSpeed_ND_B[i] = br.ReadSingle();
			fReactantSpeed_ND_Min[i] = br.ReadSingle();
			fReactantSpeed_ND_Max[i] = br.ReadSingle();
		}
		for (i = 0 ; i < productCount ; i++) {
			strProduct[i] = br.ReadString();
			iProduct[i] = br.ReadInt32();
			fProductSpeed_ND_A[i] = br.ReadSingle();
			fProductSpeed_ND_B[i] = br.ReadSingle();
			fProductSpeed_ND_Min[i] = br.ReadSingle();
			fProductSpeed_ND_Max[i] = br.ReadSingle();
		}
		fHeat = br.ReadSingle();
		strCondition = br.ReadString();
		fSpeed = br.ReadSingle();
		fSpeed_T_A = br.ReadSingle();
		fSpeed_T_B = br.ReadSingle();
		fSpeed_T_Min = br.ReadSingle();
		fSpeed_T_Max = br.ReadSingle();
		fBalance = br.ReadSingle();
		strBalanceType = br.ReadString();
		strReactionType = br.ReadString();
		strPhenomenon = br.ReadString();
		fPhenomenon_A = br.ReadSingle();
		fPhenomenon_B = br.ReadSingle();
		fPhenomenon_Min = br.ReadSingle();
		fPhenomenon_Max = br.ReadSingle();
		fData1 = br.ReadSingle();
		fData2 = br.ReadSingle();
		fData3 = br.ReadSingle();
		strData1 = br.ReadString();
		strData2 = br.ReadString();
		strData3 = br.ReadString();
	}

	/// <summary>
	/// Writes into this record's own arrays instead of taking the source's arrays, so the two
	/// records stay independent afterwards. Slots beyond the copied counts keep this record's
	/// previous contents, and isEnabled is left unchanged.
	/// </summary>
	public void Copy(ChemFCS from) {
		int i = default(int);
		type = from.type;
		name = from.name;
		// The counts are set first because the loops below use them. A count above ten throws
		// partway through and leaves the record partly copied.
		reactantCount = from.reactantCount;
		productCount = from.productCount;
		canBeShow = from.canBeShow;
		for (i = 0 ; i < reactantCount ; i++) {
			strReactant[i] = from.strReactant[i];
		}
		for (i = 0 ; i < productCount ; i++) {
			strProduct[i] = from.strProduct[i];
		}
		for (i = 0 ; i < reactantCount ; i++) {
			iReactant[i] = from.iReactant[i];
		}
		for (i = 0 ; i < productCount ; i++) {
			iProduct[i] = from.iProduct[i];
		}
		for (i = 0 ; i < reactantCount ; i++) {
			fReactantSpeed_ND_A[i] = from.fReactantSpeed_ND_A[i];
			fReactantSpeed_ND_B[i] = from.fReactantSpeed_ND_B[i];
			fReactantSpeed_ND_Min[i] = from.fReactantSpeed_ND_Min[i];
			fReactantSpeed_ND_Max[i] = from.fReactantSpeed_ND_Max[i];
		}
		for (i = 0 ; i < productCount ; i++) {
			fProductSpeed_ND_A[i] = from.fProductSpeed_ND_A[i];
			fProductSpeed_ND_B[i] = from.fProductSpeed_ND_B[i];
			fProductSpeed_ND_Min[i] = from.fProductSpeed_ND_Min[i];
			fProductSpeed_ND_Max[i] = from.fProductSpeed_ND_Max[i];
		}
		fHeat = from.fHeat;
		strCondition = from.strCondition;
		fSpeed = from.fSpeed;
		fSpeed_T_A = from.fSpeed_T_A;
		fSpeed_T_B = from.fSpeed_T_B;
		fSpeed_T_Min = from.fSpeed_T_Min;
		fSpeed_T_Max = from.fSpeed_T_Max;
		fBalance = from.fBalance;
		strBalanceType = from.strBalanceType;
		strReactionType = from.strReactionType;
		strPhenomenon = from.strPhenomenon;
		fPhenomenon_A = from.fPhenomenon_A;
		fPhenomenon_B = from.fPhenomenon_B;
		fPhenomenon_Min = from.fPhenomenon_Min;
		fPhenomenon_Max = from.fPhenomenon_Max;
		fLastMol = from.fLastMol;
		fData1 = from.fData1;
		fData2 = from.fData2;
		fData3 = from.fData3;
		strData1 = from.strData1;
		strData2 = from.strData2;
		strData3 = from.strData3;
	}
}
