/*
 * Stores one record, a symbol string, an integer and five strings, and reads or writes them in
 * that fixed order, so Load and Save mirror each other.
 */
using System.IO;
using UnityEngine;


public class ChemYP_SC
{
    public string YP_symbol;
    public int iDengJi;
    public string[] YP_SC;

    void Load(BinaryReader br)
    {
        YP_symbol = br.ReadString();

        iDengJi = br.ReadInt32();

        for (int i = 0; i < 5; i++)
        {
            // YP_SC must already hold at least five slots, because Load fills the array but never
            // creates it.
            YP_SC[i] = br.ReadString();
        }
    }
    void Save(BinaryWriter bw)
    {
        bw.Write(YP_symbol);

        bw.Write(iDengJi);

        for (int i = 0; i < 5; i++)
        {
            bw.Write(YP_SC[i]);
        }
    }

    public void Copy(ChemYP_SC from)
    {
        YP_symbol = from.YP_symbol;
        iDengJi = from.iDengJi;
        // This copies the array reference, so both objects then share one string array.
        YP_SC = from.YP_SC;
    }
}
