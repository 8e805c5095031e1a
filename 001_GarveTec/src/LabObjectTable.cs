/*
 * Holds a table object's settings, its column definitions with their recorded cell values, and six
 * typed value lists, and supports cloning and binary persistence of all of it. SubCopy rebuilds
 * this instance from another table, while SubSave and SubLoad write and read one fixed field order
 * that must match exactly, since the stream carries no field tags. Columns and lists are stored
 * count-prefixed, and nested record counts sit inside each column's block. Nothing here ties
 * iRowCount, the column count and the lengths of the typed lists to one another.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.CompilerServices;
public class LabObjectTable : LabObject
{
    public string strType;
    public bool isAutoRecord;
    public float fTimeStep;
    /// <summary>
    /// Saved and loaded like the other fields, but SubCopy always resets it to false.
    /// </summary>
    public bool isRecording;

    public int iRowCount;
    public float fWidth;
    public float fHeight;
    public Color ColTitleBG;
    public Color ColTitleFont;
    public Color ColXuHaoBG;
    public Color ColXuHaoFont;
    public bool isDrawLine;
    public Vector2 anchoredPosition;
    /// <summary>
    /// Each Column owns its own recordDatas list, so the column count and each column's record
    /// count are independent values in the stream.
    /// </summary>
    public List<Column> columns = new List<Column>();
    /// <summary>
    /// These six lists are serialized after all columns, in the order int, float, string, bool,
    /// Vector3, Color, each preceded by its Int32 count.
    /// </summary>
    public List<int> intDates = new List<int>();
    public List<float> floatDates = new List<float>();
    public List<string> strDates = new List<string>();
    public List<bool> boolDates = new List<bool>();
    public List<Vector3> vector3Dates = new List<Vector3>();
    public List<Color> colorDates = new List<Color>();
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SubCopy(LabObject from)
    {
        // The source must be a LabObjectTable; any other LabObject makes the cast yield null and
        // the next line throws.
        LabObjectTable labObject = from as LabObjectTable;
        strType = labObject.strType;
        isAutoRecord = labObject.isAutoRecord;

        fTimeStep = labObject.fTimeStep;
        // A copy never inherits the source's recording state, unlike SubLoad, which restores
        // whatever was saved.
        isRecording = false;
        iRowCount = labObject.iRowCount;
        fWidth = labObject.fWidth;

        fHeight = labObject.fHeight;
        ColTitleBG = new Color(labObject.ColTitleBG.r, labObject.ColTitleBG.g,
        labObject.ColTitleBG.b, labObject.ColTitleBG.a);
        ColTitleFont = new Color(labObject.ColTitleFont.r, labObject.ColTitleFont.g,
        labObject.ColTitleFont.b, labObject.ColTitleFont.a);
        ColXuHaoBG = new Color(labObject.ColXuHaoBG.r, labObject.ColXuHaoBG.g,
        labObject.ColXuHaoBG.b, labObject.ColXuHaoBG.a);
        ColXuHaoFont = new Color(labObject.ColXuHaoFont.r, labObject.ColXuHaoFont.g,
        labObject.ColXuHaoFont.b, labObject.ColXuHaoFont.a);
        isDrawLine = labObject.isDrawLine;

        anchoredPosition = new Vector2(labObject.anchoredPosition.x, labObject.anchoredPosition.y);
        // Columns are cleared here but rebuilt only after the typed lists, at the loop below, so
        // any exception in between leaves this table with no columns.
        columns.Clear();
        intDates.Clear();
        foreach (int temp in labObject.intDates)
        {
            intDates.Add(temp);
        }
        floatDates.Clear();
        foreach (float temp in labObject.floatDates)
        {
            floatDates.Add(temp);
        }
        strDates.Clear();
        foreach (string temp in labObject.strDates)
        {
            strDates.Add(temp);
        }

        boolDates.Clear();
        foreach (bool temp in labObject.boolDates)
        {
            boolDates.Add(temp);
        }
        vector3Dates.Clear();
        foreach (Vector3 tempV in labObject.vector3Dates)
        {
            vector3Dates.Add(new Vector3(tempV.x, tempV.y, tempV.z));
        }

        colorDates.Clear();
        foreach (Color col in labObject.colorDates)
        {
            colorDates.Add(new Color(col.r, col.g, col.b, col.a));
        }

        // Every Column and RecordData is created new, so edits to this table's columns or records
        // never reach the source's objects; the strings themselves are shared, which is harmless
        // because strings are immutable.
        int ColumnCount = labObject.columns.Count;
        for (int i = 0; i < ColumnCount; i++)
        {
            Column column = new Column();
            column.strShowName = labObject.columns[i].strShowName;
            column.strShowDW = labObject.columns[i].strShowDW;
            column.strBLName = labObject.columns[i].strBLName;

            column.ColBG = new Color(labObject.columns[i].ColBG.r, labObject.columns[i].ColBG.g,
            labObject.columns[i].ColBG.b, labObject.columns[i].ColBG.a);
            column.ColFont = new Color(labObject.columns[i].ColFont.r, labObject.columns[i].ColFont.g,
             labObject.columns[i].ColFont.b, labObject.columns[i].ColFont.a);


            int RecordDataCount = labObject.columns[i].recordDatas.Count;
            for (int j = 0; j < RecordDataCount; j++)
            {

                Column.RecordData recordData = new Column.RecordData();
                recordData.fData = labObject.columns[i].recordDatas[j].fData;


                recordData.strFormat = labObject.columns[i].recordDatas[j].strFormat;


                recordData.isOn = labObject.columns[i].recordDatas[j].isOn;

                column.recordDatas.Add(recordData);
            }
            columns.Add(column);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SubSave(BinaryWriter bw)
    {
        // BinaryWriter writes strings with a length prefix and throws on null, so strType and
        // every column and record string must be non-null before saving.
        bw.Write(strType);
        bw.Write(isAutoRecord);

        bw.Write(fTimeStep);
        bw.Write(isRecording);
        bw.Write(iRowCount);
        bw.Write(fWidth);

        bw.Write(fHeight);
        // Each color is four floats in r, g, b, a order; SubLoad rebuilds them in that same order.
        bw.Write(ColTitleBG.r);
        bw.Write(ColTitleBG.g);
        bw.Write(ColTitleBG.b);
        bw.Write(ColTitleBG.a);
        bw.Write(ColTitleFont.r);
        bw.Write(ColTitleFont.g);
        bw.Write(ColTitleFont.b);
        bw.Write(ColTitleFont.a);
        bw.Write(ColXuHaoBG.r);
        bw.Write(ColXuHaoBG.g);
        bw.Write(ColXuHaoBG.b);
        bw.Write(ColXuHaoBG.a);
        bw.Write(ColXuHaoFont.r);
        bw.Write(ColXuHaoFont.g);
        bw.Write(ColXuHaoFont.b);
        bw.Write(ColXuHaoFont.a);
        bw.Write(isDrawLine);

        bw.Write(anchoredPosition.x);
        bw.Write(anchoredPosition.y);
        // The column count must come before the column blocks, because SubLoad reads it to know
        // how many blocks follow.
        bw.Write(columns.Count);

        int iColumnCount = columns.Count;
        for (int i = 0; i < iColumnCount; i++)
        {
            bw.Write(columns[i].strShowName);
            bw.Write(columns[i].strShowDW);
            bw.Write(columns[i].strBLName);

            bw.Write(columns[i].ColBG.r);
            bw.Write(columns[i].ColBG.g);
            bw.Write(columns[i].ColBG.b);
            bw.Write(columns[i].ColBG.a);
            bw.Write(columns[i].ColFont.r);
            bw.Write(columns[i].ColFont.g);
            bw.Write(columns[i].ColFont.b);
            bw.Write(columns[i].ColFont.a);
            // Each record count is written inside its own column block. For example, two columns
            // holding three records each give 2, then per column three strings, eight floats, 3,
            // and three triples of float, string and bool.
            bw.Write(columns[i].recordDatas.Count);
            int iRecordDatasCount = columns[i].recordDatas.Count;
            for (int j = 0; j < iRecordDatasCount; j++)
            {
                bw.Write(columns[i].recordDatas[j].fData);
                bw.Write(columns[i].recordDatas[j].strFormat);
                bw.Write(columns[i].recordDatas[j].isOn);
            }

        }

        // Each typed list writes its count, then its elements; an empty list writes only a zero
        // count.
        bw.Write(intDates.Count);
        foreach (int temp in intDates)
        {
            bw.Write(temp);
        }
        bw.Write(floatDates.Count);
        foreach (float temp in floatDates)
        {
            bw.Write(temp);
        }
        bw.Write(strDates.Count);
        foreach (string temp in strDates)
        {
            bw.Write(temp);
        }

        bw.Write(boolDates.Count);
        foreach (bool temp in boolDates)
        {
            bw.Write(temp);
        }
        bw.Write(vector3Dates.Count);
        foreach (Vector3 tempV in vector3Dates)
        {
            bw.Write(tempV.x);
            bw.Write(tempV.y);
            bw.Write(tempV.z);
        }

        bw.Write(colorDates.Count);
        foreach (Color col in colorDates)
        {
            bw.Write(col.r);
            bw.Write(col.g);
            bw.Write(col.b);
            bw.Write(col.a);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SubLoad(BinaryReader br)
    {
        // Reads must follow SubSave's write order exactly; one mismatched read shifts every later
        // value and corrupts the rest of the object.
        strType = br.ReadString();
        isAutoRecord = br.ReadBoolean();
        fTimeStep = br.ReadSingle();
        // Unlike SubCopy, the saved recording flag is restored as is.
        isRecording = br.ReadBoolean();
        iRowCount = br.ReadInt32();
        fWidth = br.ReadSingle();
        fHeight = br.ReadSingle();
        // The title colors are read through temporaries in r, g, b, a order, matching the four
        // floats per color written by SubSave.
        float tempr = br.ReadSingle();
        float tempg = br.ReadSingle();
        float tempb = br.ReadSingle();
        float tempa = br.ReadSingle();
        ColTitleBG = new Color(tempr, tempg, tempb, tempa);

        tempr = br.ReadSingle();
        tempg = br.ReadSingle();
        tempb = br.ReadSingle();
        tempa = br.ReadSingle();
        ColTitleFont = new Color(tempr, tempg, tempb, tempa);

        tempr = br.ReadSingle();
        tempg = br.ReadSingle();
        tempb = br.ReadSingle();
        tempa = br.ReadSingle();
        ColXuHaoBG = new Color(tempr, tempg, tempb, tempa);

        tempr = br.ReadSingle();
        tempg = br.ReadSingle();
        tempb = br.ReadSingle();
        tempa = br.ReadSingle();
        ColXuHaoFont = new Color(tempr, tempg, tempb, tempa);
        isDrawLine = br.ReadBoolean();

        float tempx = br.ReadSingle();
        float tempy = br.ReadSingle();
        anchoredPosition = new Vector2(tempx, tempy);

        // A stream that ends early throws EndOfStreamException partway through, leaving the fields
        // read so far updated and the rest cleared or stale.
        columns.Clear();
        // A zero or negative count makes the loop run no times, leaving the list empty.
        int icol = br.ReadInt32();

        for (int i = 0; i < icol; i++)
        {
            Column column = new Column();
            column.strShowName = br.ReadString();
            column.strShowDW = br.ReadString();
            column.strBLName = br.ReadString();

            // C# evaluates constructor arguments left to right, so these inline reads take r, g,
            // b, a in stream order, the same order as the explicit temporaries used for the title
            // colors above.
            column.ColBG = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
            column.ColFont = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
            int iRecordDatasCount = br.ReadInt32();
            for (int j = 0; j < iRecordDatasCount; j++)
            {

                Column.RecordData recordData = new Column.RecordData();
                recordData.fData = br.ReadSingle();
                recordData.strFormat = br.ReadString();
                recordData.isOn = br.ReadBoolean();

                column.recordDatas.Add(recordData);
            }
            columns.Add(column);
        }

        // Each list is cleared before reading so loaded values replace the old contents rather
        // than appending to them.
        intDates.Clear();
        int iIntDatasCount = br.ReadInt32();
        for (int i = 0; i < iIntDatasCount; i++)
        {
            intDates.Add(br.ReadInt32());
        }
        floatDates.Clear();
        int iFloatDatasCount = br.ReadInt32();
        for (int i = 0; i < iFloatDatasCount; i++)
        {
            floatDates.Add(br.ReadSingle());
        }
        strDates.Clear();
        int iStrDatasCount = br.ReadInt32();
        for (int i = 0; i < iStrDatasCount; i++)
        {
            strDates.Add(br.ReadString());
        }

        boolDates.Clear();
        int iBoolDatasCount = br.ReadInt32();
        for (int i = 0; i < iBoolDatasCount; i++)
        {
            boolDates.Add(br.ReadBoolean());
        }
        vector3Dates.Clear();
        int iVector3DatasCount = br.ReadInt32();
        for (int i = 0; i < iVector3DatasCount; i++)
        {
            // Components are read into locals first to make the x, y, z order explicit.
            float x = br.ReadSingle();
            float y = br.ReadSingle();
            float z = br.ReadSingle();
            vector3Dates.Add(new Vector3(x, y, z));
        }
        colorDates.Clear();
        int iColorDatasCount = br.ReadInt32();
        for (int i = 0; i < iColorDatasCount; i++)
        {
            float r = br.ReadSingle();
            float g = br.ReadSingle();
            float b = br.ReadSingle();
            float a = br.ReadSingle();
            colorDates.Add(new Color(r, g, b, a));
        }

    }


    /// <summary>
    /// Describes one column: three display strings, its background and font colors, and the cell
    /// values recorded under it.
    /// </summary>
    public class Column
    {
        public string strShowName;
        public string strShowDW;
        public string strBLName;
        public Color ColBG;
        public Color ColFont;
        public List<RecordData> recordDatas = new List<RecordData>();

        /// <summary>
        /// One recorded cell, saved as a float, a string, then a bool, in that order.
        /// </summary>
        public class RecordData
        {
            public float fData;
            public string strFormat;
            public bool isOn;
        }
    }

}
