/*
 * Holds the layout of a shortcut-button panel and its list of buttons, and writes them to or reads
 * them from a binary stream. Save and Load must keep exactly the same field order and types,
 * because the stream carries no field names, only values and count prefixes.
 */
using System.Collections.Generic;
using UnityEngine;
using static Lab3D;
using System.IO;

public class LabQJX//快捷键
{
    public float left = 160;
    public float width = 80;
    public Vector2 AnchoredPosition0 = new Vector2(0, 0);
    /// <summary>
    /// AnchoredPosition is not written by Save, so after a Load it keeps whatever value it already
    /// had.
    /// </summary>
    public Vector2 AnchoredPosition = Vector2.zero;
    public List<QJXButton> buttons = new List<QJXButton>();
    /// <summary>
    /// Not persisted; it is left unchanged by Load.
    /// </summary>
    public string currentSubPanelQJX = "";

    /// <summary>
    /// Writes four floats, then a button count, then each button's fields in order, with each list
    /// written as an Int32 length followed by its items.
    /// </summary>
    public void Save(BinaryWriter bw)
    {
        bw.Write(left);
        bw.Write(width);
        bw.Write(AnchoredPosition0.x);
        bw.Write(AnchoredPosition0.y);
        bw.Write(buttons.Count);
        foreach (QJXButton button in buttons)
        {
            // BinaryWriter.Write(string) throws on null, so all three names must be non-null
            // before saving.
            bw.Write(button.prefabBtnName);
            bw.Write(button.gmeObjBtnName);
            bw.Write(button.gmeObjPrefabName);
            bw.Write(button.type);
            bw.Write(button.anchoredPosition.x);
            bw.Write(button.anchoredPosition.y);
            bw.Write(button.Count0);
            bw.Write(button.Count);
            bw.Write(button.isCreating);
            // The length prefix is what lets Load know how many items to read back; an empty list
            // writes just 0.
            bw.Write(button.intDates.Count);
            for (int i = 0; i < button.intDates.Count; i++)
            {
                bw.Write(button.intDates[i]);
            }
            bw.Write(button.floatDates.Count);
            for (int i = 0; i < button.floatDates.Count; i++)
            {
                bw.Write(button.floatDates[i]);
            }
            bw.Write(button.strDates.Count);
            for (int i = 0; i < button.strDates.Count; i++)
            {
                bw.Write(button.strDates[i]);
            }
            bw.Write(button.vector3Dates.Count);
            for (int i = 0; i < button.vector3Dates.Count; i++)
            {
                // A Vector3 is stored as three floats in x, y, z order, which is 12 bytes per
                // item.
                Vector3 v = button.vector3Dates[i];
                bw.Write(v.x);
                bw.Write(v.y);
                bw.Write(v.z);
            }
        }
    }

    /// <summary>
    /// Load appends to buttons without clearing it, so loading into a populated instance keeps the
    /// old buttons ahead of the loaded ones.
    /// </summary>
    public void Load(BinaryReader br)
    {
        left = br.ReadSingle();
        width = br.ReadSingle();
        AnchoredPosition0.x = br.ReadSingle();
        AnchoredPosition0.y = br.ReadSingle();
        int buttonCount = br.ReadInt32();
        for (int b = 0; b < buttonCount; b++)
        {
            // subPanelQJX, gmeCenter, isAlphaing and translateControl are not in the stream, so a
            // loaded button keeps their defaults.
            QJXButton button = new QJXButton();
            button.prefabBtnName = br.ReadString();
            button.gmeObjBtnName = br.ReadString();
            button.gmeObjPrefabName = br.ReadString();
            button.type = br.ReadInt32();
            button.anchoredPosition.x = br.ReadSingle();
            button.anchoredPosition.y = br.ReadSingle();
            button.Count0 = br.ReadInt32();
            button.Count = br.ReadInt32();
            button.isCreating = br.ReadBoolean();

            // The same count variable is reused for each list, since every list is read fully
            // before the next prefix.
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                button.intDates.Add(br.ReadInt32());
            }
            count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                button.floatDates.Add(br.ReadSingle());
            }
            count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                button.strDates.Add(br.ReadString());
            }
            count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                float x = br.ReadSingle();
                float y = br.ReadSingle();
                float z = br.ReadSingle();
                button.vector3Dates.Add(new Vector3(x, y, z));
            }
            buttons.Add(button);
        }
    }

    /// <summary>
    /// One shortcut button's saved state, plus runtime references that are not persisted.
    /// </summary>
    public class QJXButton
    {
        public string prefabBtnName;//预制体按钮
        public string gmeObjBtnName;//动态产生模型按钮
        public string gmeObjPrefabName;//预制体模型
        public string subPanelQJX;
        public int type = 0;
        //0：无，1：动态产生物体，2：透明蒙半罩，3：动态产生物体并清场（代码）
        //4：place3D放置物体并清场（路线、浏览器），5：设置被绑定对象，
        //6：makeText产生文本，7：透明蒙半罩,8：筛选器，9：切换环境texture
        //10：QJXprefab预制体，11：聚焦物体
        public Vector2 anchoredPosition;
        public GameObject gmeCenter;//按钮对比物体
        public int Count0 = 0;
        public int Count = 0;
        public bool isCreating = false;
        public bool isAlphaing = false;//透明度是否有动画变化
        public TranslateControl translateControl;
        public List<int> intDates = new List<int>();
        public List<float> floatDates = new List<float>();
        public List<string> strDates = new List<string>();
        public List<Vector3> vector3Dates = new List<Vector3>();
    }
}
