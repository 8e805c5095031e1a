/*
 * Holds a title, six text entries each paired with a notes entry, and a flag for showing a line,
 * and moves them between instances and a binary stream. Init gives every string an empty, non-null
 * value, which Save needs because BinaryWriter.Write(string) throws on null. Load reads the fields
 * in exactly the order Save writes them, so the two must change together.
 */
using System.IO;

public class ChemDiscoveryNotes {
	public string strTitle;

	public string strText1;

	public string strText2;

	public string strText3;

	public string strText4;

	public string strText5;

	public string strText6;

	public string strText1_Notes;

	public string strText2_Notes;

	public string strText3_Notes;

	public string strText4_Notes;

	public string strText5_Notes;

	public string strText6_Notes;

	public bool isShowLine;

	/// <summary>
	/// Call this before Save on a new instance, since string fields start out null; it also resets
	/// a reused instance completely.
	/// </summary>
	public void Init() {
		strTitle = string.Empty;
		strText1 = string.Empty;
		strText2 = string.Empty;
		strText3 = string.Empty;
		strText4 = string.Empty;
		strText5 = string.Empty;
		strText6 = string.Empty;
		strText1_Notes = string.Empty;
		strText2_Notes = string.Empty;
		strText3_Notes = string.Empty;
		strText4_Notes = string.Empty;
		strText5_Notes = string.Empty;
		strText6_Notes = string.Empty;
		isShowLine = false;
	}

	/// <summary>
	/// Copies every field, isShowLine included; sharing the string references is enough because
	/// strings are immutable.
	/// </summary>
	public void Copy(ChemDiscoveryNotes from) {
		strTitle = from.strTitle;
		strText1 = from.strText1;
		strText2 = from.strText2;
		strText3 = from.strText3;
		strText4 = from.strText4;
		strText5 = from.strText5;
		strText6 = from.strText6;
		strText1_Notes = from.strText1_Notes;
		strText2_Notes = from.strText2_Notes;
		strText3_Notes = from.strText3_Notes;
		strText4_Notes = from.strText4_Notes;
		strText5_Notes = from.strText5_Notes;
		strText6_Notes = from.strText6_Notes;
		isShowLine = from.isShowLine;
	}

	public void Save(BinaryWriter bw) {
		bw.Write(strTitle);
		bw.Write(strText1);
		bw.Write(strText2);
		bw.Write(strText3);
		bw.Write(strText4);
		bw.Write(strText5);
		bw.Write(strText6);
		bw.Write(strText1_Notes);
		bw.Write(strText2_Notes);
		bw.Write(strText3_Notes);
		bw.Write(strText4_Notes);
		bw.Write(strText5_Notes);
		bw.Write(strText6_Notes);
		bw.Write(isShowLine);
	}

	/// <summary>
	/// Overwrites all fields in Save's order; a stream that ends early throws EndOfStreamException
	/// after the earlier fields have already been replaced.
	/// </summary>
	public void Load(BinaryReader br) {
		strTitle = br.ReadString();
		strText1 = br.ReadString();
		strText2 = br.ReadString();
		strText3 = br.ReadString();
		strText4 = br.ReadString();
		strText5 = br.ReadString();
		strText6 = br.ReadString();
		strText1_Notes = br.ReadString();
		strText2_Notes = br.ReadString();
		strText3_Notes = br.ReadString();
		strText4_Notes = br.ReadString();
		strText5_Notes = br.ReadString();
		strText6_Notes = br.ReadString();
		isShowLine = br.ReadBoolean();
	}
}
