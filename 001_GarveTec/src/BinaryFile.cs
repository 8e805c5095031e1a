/*
 * Writes a fixed record to a binary file and reads it back to the log: a length-prefixed string,
 * an int, a float and a bool, in that order.
 */
using System.IO;
using UnityEngine;


public static class BinaryFile 
{

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void write(string fileName)
    {
        var fs = new FileStream(fileName, FileMode.Create);
        BinaryWriter w = new BinaryWriter(fs);
        string info = "fda/测试信息";
        int number = 102;
        float fNumber = 1.2e13f;
        bool b = true;
        w.Write(info);
        w.Write(number);
        w.Write(fNumber);
        w.Write(b);
        w.Flush();
        w.Close();
        fs.Close();
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void read(string fileName)
    {
        // read must take the fields in the same order and types that write produced them.
        // FileMode.Open throws if the file is absent, while write's FileMode.Create makes or
        // truncates it.
        var fs = new FileStream(fileName, FileMode.Open);
        BinaryReader r = new BinaryReader(fs);
        string info = r.ReadString();
        int number = r.ReadInt32();
        float fnumber = r.ReadSingle() + 1.03e12f;
        bool b = r.ReadBoolean();
        Debug.Log(info);
        Debug.Log(number);
        Debug.Log(fnumber);
        Debug.Log(b);
        r.Close();
        fs.Close();
    }

}
