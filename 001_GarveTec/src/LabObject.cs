/*
 * Holds the editable state of one lab scene object (names, transform, physics and movement limits,
 * link lists, switch and text settings, and free-form data lists) and moves it between instances
 * or through a binary stream. Copy duplicates these fields from another instance and rebuilds each
 * link-list element through a save-then-load round trip in memory. Save and Load write and read
 * the same fields in one fixed order. Each of the three ends by calling a virtual Sub hook, so a
 * derived class can add its own data after the base fields. Save needs gmeObj set, because it
 * first captures that object's live transform. A stream from Save reads back with Load when the
 * receiving object's SubLoad matches the writer's SubSave.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using static Lab3D;
using System.Runtime.CompilerServices;

public partial class LabObject
{
    /// <summary>
    /// Copy sets strClassName, but Save never writes it, so it does not survive a save and load.
    /// </summary>
    public string strClassName = "";					//物体类名
    /// <summary>
    /// Copy and Load leave gmeObj as it is. Save reads its transform, so it must be assigned before
    /// Save is called.
    /// </summary>
    public GameObject gmeObj = null;					//对应的物体

    public string name = "";							//物体名称
    public string showName = "";							//物体显示名称
    public string parentName = "";						//物体的父节点名称

    public string prefabName = "";						//物体预设的名称
    public string settingDialogName = "";				//物体参数设置的界面名
    public string type = "";							//物体类型
    /// <summary>
    /// Each new instance gets a fresh GUID string of 36 characters (32 hex digits with four
    /// hyphens). Copy and Load overwrite it, so a copy carries the same guid as its source.
    /// </summary>
    public string guid = System.Guid.NewGuid().ToString();
    //物体属性
    public bool isFreeObject = false;					//是否为自由物体
    //变换（Save写入当前位置）
    public Vector3 position0;							//位置
    /// <summary>
    /// Save overwrites position0, eulerAngles0 and scale0 from gmeObj before writing them (world
    /// position, world euler angles, local scale). Load only restores these fields and does not
    /// move gmeObj.
    /// </summary>
    public Vector3 eulerAngles0;						//转角
    public Vector3 scale0 = Vector3.one;				//缩放
    //渲染属性
    public bool isCastShadows = true;					//是否投射阴影
    //碰撞
    public bool isCollider = false;						//是否为碰撞体
    public bool isTrigger = false;						//是否为触发器
    public bool isSeparateXZ = true;					//是否分离X根Z轴移动
    //刚体
    public bool isRigidbody = false;					//是否为刚体
    public bool isUseGravity = false;					//是否受重力影响
    public bool isKinematic = false;					//是否为运动学控制的物体
    public float mass = 0.02f;							//质量
    public Vector3 centerOfMass;						//质心
    //高级属性
    public bool isDetectCollisions = true;				//是否检测碰撞
    /// <summary>
    /// These modes are stored as plain ints and written as four-byte Int32 values. Load applies no
    /// range check, so whatever int it reads is kept.
    /// </summary>
    public int collisionDetectionMode = 0;				//碰撞检测模式，0=Discrete，1=Continuous，2=ContinuousDynamic，3=ContinuousSpeculative
    public int interpolationMode = 0;					//差值模式，0=None，1=Interpolate，2=EXtrapolate

    /// <summary>
    /// Save writes the six position and rotation limit types as one block of ints before their
    /// min/max vectors. The six velocity and angular velocity types follow in a second block after
    /// those vectors.
    /// </summary>
    public int limitPXType = 0;							//X轴移动限制，0=无，1=最大=最小值，2=计算获得，3=给定值
    public int limitPYType = 0;							//Y轴移动限制，0=无，1=最大=最小值，2=计算获得，3=给定值
    public int limitPZType = 0;							//Z轴移动限制，0=无，1=最大=最小值，2=计算获得，3=给定值
    public int limitEXType = 0;							//X轴转动限制，0=无，1=最大=最小值，2=计算获得，3=给定值
    public int limitEYType = 0;							//Y轴转动限制，0=无，1=最大=最小值，2=计算获得，3=给定值
    public int limitEZType = 0;							//Z轴转动限制，0=无，1=最大=最小值，2=计算获得，3=给定值
    public int limitVXType = 0;							//X轴速度的输出范围类型，0=0-1,1=-1-1,2=手动输入
    public int limitVYType = 0;							//y轴速度的输出范围类型，0=0-1,1=-1-1,2=手动输入
    public int limitVZType = 0;							//Z轴速度的输出范围类型，0=0-1,1=-1-1,2=手动输入
    public int limitAVXType = 0;						//X轴角速度的输出范围类型，0=0-1,1=-1-1,2=手动输入
    public int limitAVYType = 0;						//Y轴角速度的输出范围类型，0=0-1,1=-1-1,2=手动输入
    public int limitAVZType = 0;						//Z轴角速度的输出范围类型，0=0-1,1=-1-1,2=手动输入
    public Vector3 limitMinPosition;					//移动限制的最小值
    public Vector3 limitMaxPosition;					//移动限制的最大值
    public Vector3 limitMinEulerAngles;					//转动限制的最小值
    public Vector3 limitMaxEulerAngles;					//转动限制的最大值
    public Vector3 limitMinVelocity;					//速度输出范围的最小值
    public Vector3 limitMaxVelocity;					//速度输出范围的最大值
    public Vector3 limitMinAngleVelocity;				//角速度输出范围的最小值
    public Vector3 limitMaxAngleVelocity;				//角速度输出范围的最大值

    /// <summary>
    /// Each list from here through linkedBys is saved as an Int32 count followed by each element's
    /// own Save output. The order is translateControls, linkByPropertys, linkToPropertys,
    /// linkedBys, linkedTos, so linkedBys goes before linkedTos, and Load reads them in that same
    /// order.
    /// </summary>
    public List<TranslateControl> translateControls = new List<TranslateControl>();		//驱动器

    public List<LinkByProperty> linkByPropertys = new List<LinkByProperty>();		//被连接的组件
    public List<LinkToProperty> linkToPropertys = new List<LinkToProperty>();		//被驱动的组件
    public List<LinkedTo> linkedTos = new List<LinkedTo>();							//被哪些物体驱动
    public List<LinkedBy> linkedBys = new List<LinkedBy>();							//被哪些物体连接
    /// <summary>
    /// gmeLinkByColliders is neither copied nor saved, so it holds only runtime state.
    /// </summary>
    public List<GameObject> gmeLinkByColliders = new List<GameObject>();			//被哪些碰撞器碰撞过

    public bool isSwitchOn1 = false;
    public bool isSwitchOn2 = false;
    public bool isSwitchOn3 = false;
    public float fSwitch1 = 1;
    public float fSwitch2 = 1;
    public float fSwitch3 = 1;
    public string textString = "";
    public Vector3 textPosition;
    /// <summary>
    /// textColor is written as four floats in r, g, b, a order and rebuilt with new Color on Load.
    /// </summary>
    public Color textColor = Color.white;
    public float textSize = 0.1f;
    public bool isTextActive = true;
    public bool isTextShadow = false;
    public List<int> intDates = new List<int>();
    public List<float> floatDates = new List<float>();
    public List<string> strDates = new List<string>();
    public List<Vector3> vector3Dates = new List<Vector3>();
    /// <summary>
    /// Copy, Save and Load do not touch isMenuEnable, isMenuAutoControl or labMenu.
    /// </summary>
    public bool isMenuEnable = false;
    public bool isMenuAutoControl = false;
    public LabMenu labMenu = null;

    public bool isUpdatedLinkTosPosition = false;				//当能动的物体被人为移动后，将这个参数设为true，可以在结束拖拽后，自动连接相应的后续物体
    /// <summary>
    /// Copy, Save and Load do not touch these runtime flags.
    /// </summary>
    public bool isPlayerControlSelected = false;
    public bool isDianRaning = false;
    public bool isXiMieing = false;
    public bool isChuiFeng = false;
    public bool isSongKaiIng = false;

    /// <summary>
    /// Copy sets isChanged, but Save does not write it, so Load leaves whatever value the receiving
    /// object already had.
    /// </summary>
    public bool isChanged = false;		//当物体被改变时设为真
    public bool isMouseOperateEnable = true;	//是否允许鼠标操作

    /// <summary>
    /// Copy calls this empty hook last, so an override sees the base fields already taken from the
    /// source.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SubCopy(LabObject from)
    {
    }

    /// <summary>
    /// Writes one item into a memory buffer with save, rewinds, and builds a new item from those
    /// bytes with load, giving a separate object for the caller. The result is only faithful if the
    /// item's Save and Load handle the same fields in the same order. The buffer is disposed when
    /// the using block ends, after load has returned.
    /// </summary>
    private static T CloneItem<T>(Action<BinaryWriter> save, Func<BinaryReader, T> load)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryWriter w = new BinaryWriter(ms);
            save(w);
            // Flush pushes any bytes the writer still buffers into the stream before reading
            // begins.
            w.Flush();
            // Without rewinding to 0 the reader would start at the end of the written data and
            // throw EndOfStreamException on its first read.
            ms.Position = 0;
            return load(new BinaryReader(ms));
        }
    }

    /// <summary>
    /// Overwrites this object's persistent fields with those of from, which must not be null. Each
    /// list is cleared before it is refilled, so its contents come only from the source.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Copy(LabObject from)
    {
        isChanged = from.isChanged;
        strClassName = from.strClassName;

        name = from.name;
        showName = from.showName;
        parentName = from.parentName;

        prefabName = from.prefabName;
        settingDialogName = from.settingDialogName;
        guid = from.guid;
        type = from.type;
        isFreeObject = from.isFreeObject;

        position0 = from.position0;
        eulerAngles0 = from.eulerAngles0;
        scale0 = from.scale0;

        isCastShadows = from.isCastShadows;

        isCollider = from.isCollider;
        isTrigger = from.isTrigger;
        isSeparateXZ = from.isSeparateXZ;

        isRigidbody = from.isRigidbody;
        isUseGravity = from.isUseGravity;
        isKinematic = from.isKinematic;
        mass = from.mass;
        centerOfMass = from.centerOfMass;

        isDetectCollisions = from.isDetectCollisions;
        collisionDetectionMode = from.collisionDetectionMode;
        interpolationMode = from.interpolationMode;

        limitPXType = from.limitPXType;
        limitPYType = from.limitPYType;
        limitPZType = from.limitPZType;
        limitEXType = from.limitEXType;
        limitEYType = from.limitEYType;
        limitEZType = from.limitEZType;
        limitVXType = from.limitVXType;
        limitVYType = from.limitVYType;
        limitVZType = from.limitVZType;
        limitAVXType = from.limitAVXType;
        limitAVYType = from.limitAVYType;
        limitAVZType = from.limitAVZType;

        limitMinPosition = from.limitMinPosition;
        limitMaxPosition = from.limitMaxPosition;
        limitMinEulerAngles = from.limitMinEulerAngles;
        limitMaxEulerAngles = from.limitMaxEulerAngles;
        limitMinVelocity = from.limitMinVelocity;
        limitMaxVelocity = from.limitMaxVelocity;
        limitMinAngleVelocity = from.limitMinAngleVelocity;
        limitMaxAngleVelocity = from.limitMaxAngleVelocity;

        // Clearing first means that copying twice onto the same target still leaves exactly the
        // source's items. For example, a source with 2 controls yields 2, not 4.
        translateControls.Clear();
        foreach (TranslateControl ctrl in from.translateControls)
        {
            // A newly built item is added here, filled from the source item's saved data, so each
            // object holds its own element.
            translateControls.Add(CloneItem(w => ctrl.Save(w), r => { TranslateControl n = new TranslateControl(); n.Load(r); return n; }));
        }

        // The four link lists are rebuilt the same way as translateControls, each element through
        // CloneItem with its own type's Save and Load.
        linkByPropertys.Clear();
        foreach (LinkByProperty item in from.linkByPropertys)
        {
            linkByPropertys.Add(CloneItem(w => item.Save(w), r => { LinkByProperty n = new LinkByProperty(); n.Load(r); return n; }));
        }
        linkToPropertys.Clear();
        foreach (LinkToProperty item in from.linkToPropertys)
        {
            linkToPropertys.Add(CloneItem(w => item.Save(w), r => { LinkToProperty n = new LinkToProperty(); n.Load(r); return n; }));
        }
        linkedBys.Clear();
        foreach (LinkedBy item in from.linkedBys)
        {
            linkedBys.Add(CloneItem(w => item.Save(w), r => { LinkedBy n = new LinkedBy(); n.Load(r); return n; }));
        }
        linkedTos.Clear();
        foreach (LinkedTo item in from.linkedTos)
        {
            linkedTos.Add(CloneItem(w => item.Save(w), r => { LinkedTo n = new LinkedTo(); n.Load(r); return n; }));
        }

        isSwitchOn1 = from.isSwitchOn1;
        isSwitchOn2 = from.isSwitchOn2;
        isSwitchOn3 = from.isSwitchOn3;
        fSwitch1 = from.fSwitch1;
        fSwitch2 = from.fSwitch2;
        fSwitch3 = from.fSwitch3;
        textString = from.textString;
        textPosition = from.textPosition;
        textColor = from.textColor;
        textSize = from.textSize;
        isTextActive = from.isTextActive;
        isTextShadow = from.isTextShadow;
        // ints and floats are value types and strings are immutable, so adding element by element
        // gives lists that do not share list objects with the source.
        intDates.Clear();
        foreach (int item in from.intDates)
        {
            intDates.Add(item);
        }
        floatDates.Clear();
        foreach (float item in from.floatDates)
        {
            floatDates.Add(item);
        }
        strDates.Clear();
        foreach (string item in from.strDates)
        {
            strDates.Add(item);
        }
        vector3Dates.Clear();
        foreach(Vector3 item in from.vector3Dates)
        {
            // Vector3 is a struct, so item is already a copy. Building a new one from its
            // components gives the same value.
            vector3Dates.Add(new Vector3(item.x, item.y, item.z));
        }

        // Derived-class data is copied after every base field.
        SubCopy(from);
    }

    /// <summary>
    /// Save calls this hook at its very end. Whatever an override writes must be read back, in the
    /// same order, by the matching SubLoad.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SubSave(BinaryWriter bw)
    {
    }

    /// <summary>
    /// Writes the fields in a fixed order that Load mirrors read for read. Adding, removing or
    /// reordering a field on one side shifts every later read. BinaryWriter writes strings with a
    /// length prefix, bools as one byte, and ints and floats as four bytes each.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(BinaryWriter bw)
    {
        bw.Write(name);
        bw.Write(showName);
        bw.Write(parentName);
        bw.Write(prefabName);
        bw.Write(settingDialogName);
        bw.Write(type);
        bw.Write(guid);
        bw.Write(isFreeObject);

        // The transform block is 9 floats, that is 36 bytes, taken from the live object at the
        // moment of saving.
        position0 = gmeObj.transform.position;
        bw.Write(position0.x);
        bw.Write(position0.y);
        bw.Write(position0.z);
        eulerAngles0 = gmeObj.transform.eulerAngles;
        bw.Write(eulerAngles0.x);
        bw.Write(eulerAngles0.y);
        bw.Write(eulerAngles0.z);
        scale0 = gmeObj.transform.localScale;
        bw.Write(scale0.x);
        bw.Write(scale0.y);
        bw.Write(scale0.z);

        bw.Write(isCastShadows);

        bw.Write(isCollider);
        bw.Write(isTrigger);
        bw.Write(isSeparateXZ);

        bw.Write(isRigidbody);
        bw.Write(isUseGravity);
        bw.Write(isKinematic);
        bw.Write(mass);
        bw.Write(centerOfMass.x);
        bw.Write(centerOfMass.y);
        bw.Write(centerOfMass.z);

        bw.Write(isDetectCollisions);
        bw.Write(collisionDetectionMode);
        bw.Write(interpolationMode);

        // The position and rotation limits take six ints (24 bytes) followed by four vectors as
        // twelve floats (48 bytes).
        bw.Write(limitPXType);
        bw.Write(limitPYType);
        bw.Write(limitPZType);
        bw.Write(limitEXType);
        bw.Write(limitEYType);
        bw.Write(limitEZType);

        bw.Write(limitMinPosition.x);
        bw.Write(limitMinPosition.y);
        bw.Write(limitMinPosition.z);
        bw.Write(limitMaxPosition.x);
        bw.Write(limitMaxPosition.y);
        bw.Write(limitMaxPosition.z);
        bw.Write(limitMinEulerAngles.x);
        bw.Write(limitMinEulerAngles.y);
        bw.Write(limitMinEulerAngles.z);
        bw.Write(limitMaxEulerAngles.x);
        bw.Write(limitMaxEulerAngles.y);
        bw.Write(limitMaxEulerAngles.z);

        // The velocity and angular velocity types come after the position and rotation limit
        // vectors, matching Load's order.
        bw.Write(limitVXType);
        bw.Write(limitVYType);
        bw.Write(limitVZType);
        bw.Write(limitAVXType);
        bw.Write(limitAVYType);
        bw.Write(limitAVZType);

        bw.Write(limitMinVelocity.x);
        bw.Write(limitMinVelocity.y);
        bw.Write(limitMinVelocity.z);
        bw.Write(limitMaxVelocity.x);
        bw.Write(limitMaxVelocity.y);
        bw.Write(limitMaxVelocity.z);
        bw.Write(limitMinAngleVelocity.x);
        bw.Write(limitMinAngleVelocity.y);
        bw.Write(limitMinAngleVelocity.z);
        bw.Write(limitMaxAngleVelocity.x);
        bw.Write(limitMaxAngleVelocity.y);
        bw.Write(limitMaxAngleVelocity.z);

        // The count goes first so Load knows how many elements to read. An empty list writes only
        // the value 0.
        bw.Write(translateControls.Count);
        for (int i = 0; i < translateControls.Count; i++)
            translateControls[i].Save(bw);
        bw.Write(linkByPropertys.Count);
        foreach (LinkByProperty item in linkByPropertys)
            item.Save(bw);
        bw.Write(linkToPropertys.Count);
        foreach (LinkToProperty item in linkToPropertys)
            item.Save(bw);
        bw.Write(linkedBys.Count);
        foreach (LinkedBy item in linkedBys)
            item.Save(bw);
        bw.Write(linkedTos.Count);
        foreach (LinkedTo item in linkedTos)
            item.Save(bw);

        bw.Write(isSwitchOn1);
        bw.Write(isSwitchOn2);
        bw.Write(isSwitchOn3);
        bw.Write(fSwitch1);
        bw.Write(fSwitch2);
        bw.Write(fSwitch3);
        bw.Write(textString);
        bw.Write(textPosition.x);
        bw.Write(textPosition.y);
        bw.Write(textPosition.z);
        bw.Write(textColor.r);
        bw.Write(textColor.g);
        bw.Write(textColor.b);
        bw.Write(textColor.a);
        bw.Write(textSize);
        bw.Write(isTextActive);
        bw.Write(isTextShadow);
        // Each data list is also count-prefixed. For example, vector3Dates holding two vectors
        // writes 2 and then six floats.
        bw.Write(intDates.Count);
        foreach (int i in intDates)
            bw.Write(i);
        bw.Write(floatDates.Count);
        foreach (float i in floatDates)
            bw.Write(i);
        bw.Write(strDates.Count);
        foreach(string s in strDates)
            bw.Write(s);
        bw.Write(vector3Dates.Count);
        foreach(Vector3 v in vector3Dates)
        {
            bw.Write(v.x);
            bw.Write(v.y);
            bw.Write(v.z);
        }

        // Derived data is appended after every base field, so it always starts at the same offset
        // relative to the base block.
        SubSave(bw);
    }

    /// <summary>
    /// Load calls this hook last. It must read exactly what the matching SubSave wrote.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SubLoad(BinaryReader br)
    {
    }

    /// <summary>
    /// Reads fields in exactly Save's order. If the stream ends early, BinaryReader throws partway
    /// through, and the fields already read keep their new values. Load does not move or create
    /// gmeObj.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Load(BinaryReader br)
    {
        name = br.ReadString();
        showName = br.ReadString();
        parentName = br.ReadString();
        prefabName = br.ReadString();
        settingDialogName = br.ReadString();
        type = br.ReadString();
        guid = br.ReadString();
        isFreeObject = br.ReadBoolean();

        // C# evaluates arguments left to right, so the three reads fill x, y, z in the order Save
        // wrote them.
        position0 = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
        eulerAngles0 = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
        scale0 = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());

        isCastShadows = br.ReadBoolean();

        isCollider = br.ReadBoolean();
        isTrigger = br.ReadBoolean();
        isSeparateXZ = br.ReadBoolean();

        isRigidbody = br.ReadBoolean();
        isUseGravity = br.ReadBoolean();
        isKinematic = br.ReadBoolean();
        mass = br.ReadSingle();
        // centerOfMass is a field, so setting its components one by one changes the stored vector
        // directly.
        centerOfMass.x = br.ReadSingle();
        centerOfMass.y = br.ReadSingle();
        centerOfMass.z = br.ReadSingle();

        isDetectCollisions = br.ReadBoolean();
        collisionDetectionMode = br.ReadInt32();
        interpolationMode = br.ReadInt32();

        limitPXType = br.ReadInt32();
        limitPYType = br.ReadInt32();
        limitPZType = br.ReadInt32();
        limitEXType = br.ReadInt32();
        limitEYType = br.ReadInt32();
        limitEZType = br.ReadInt32();

        limitMinPosition.x = br.ReadSingle();
        limitMinPosition.y = br.ReadSingle();
        limitMinPosition.z = br.ReadSingle();
        limitMaxPosition.x = br.ReadSingle();
        limitMaxPosition.y = br.ReadSingle();
        limitMaxPosition.z = br.ReadSingle();
        limitMinEulerAngles.x = br.ReadSingle();
        limitMinEulerAngles.y = br.ReadSingle();
        limitMinEulerAngles.z = br.ReadSingle();
        limitMaxEulerAngles.x = br.ReadSingle();
        limitMaxEulerAngles.y = br.ReadSingle();
        limitMaxEulerAngles.z = br.ReadSingle();

        limitVXType = br.ReadInt32();
        limitVYType = br.ReadInt32();
        limitVZType = br.ReadInt32();
        limitAVXType = br.ReadInt32();
        limitAVYType = br.ReadInt32();
        limitAVZType = br.ReadInt32();

        limitMinVelocity.x = br.ReadSingle();
        limitMinVelocity.y = br.ReadSingle();
        limitMinVelocity.z = br.ReadSingle();
        limitMaxVelocity.x = br.ReadSingle();
        limitMaxVelocity.y = br.ReadSingle();
        limitMaxVelocity.z = br.ReadSingle();
        limitMinAngleVelocity.x = br.ReadSingle();
        limitMinAngleVelocity.y = br.ReadSingle();
        limitMinAngleVelocity.z = br.ReadSingle();
        limitMaxAngleVelocity.x = br.ReadSingle();
        limitMaxAngleVelocity.y = br.ReadSingle();
        limitMaxAngleVelocity.z = br.ReadSingle();

        // c is reused for every count. A count of 0 skips that loop.
        int i, c;
        c = br.ReadInt32();
        for (i = 0; i < c; i++)
        {
            TranslateControl ctrl = new TranslateControl();
            ctrl.Load(br);
            translateControls.Add(ctrl);
        }
        c = br.ReadInt32();
        for (i = 0; i < c; i++)
        {
            LinkByProperty item = new LinkByProperty();
            item.Load(br);
            linkByPropertys.Add(item);
        }
        c = br.ReadInt32();
        for (i = 0; i < c; i++)
        {
            LinkToProperty item = new LinkToProperty();
            item.Load(br);
            linkToPropertys.Add(item);
        }
        c = br.ReadInt32();
        for (i = 0; i < c; i++)
        {
            LinkedBy item = new LinkedBy();
            item.Load(br);
            linkedBys.Add(item);
        }
        c = br.ReadInt32();
        for (i = 0; i < c; i++)
        {
            LinkedTo item = new LinkedTo();
            item.Load(br);
            linkedTos.Add(item);
        }

        isSwitchOn1 = br.ReadBoolean();
        isSwitchOn2 = br.ReadBoolean();
        isSwitchOn3 = br.ReadBoolean();
        fSwitch1 = br.ReadSingle();
        fSwitch2 = br.ReadSingle();
        fSwitch3 = br.ReadSingle();
        textString = br.ReadString();
        textPosition.x = br.ReadSingle();
        textPosition.y = br.ReadSingle();
        textPosition.z = br.ReadSingle();
        // The four channels go into locals in r, g, b, a order before the Color is built.
        float r, g, b, a;
        r = br.ReadSingle();
        g = br.ReadSingle();
        b = br.ReadSingle();
        a = br.ReadSingle();
        textColor = new Color(r, g, b, a);
        textSize = br.ReadSingle();
        isTextActive = br.ReadBoolean();
        isTextShadow= br.ReadBoolean();
        // These four data lists are cleared before filling, so Load replaces their contents.
        intDates.Clear();
        c = br.ReadInt32();
        for (i = 0; i < c; i++)
            intDates.Add(br.ReadInt32());
        floatDates.Clear();
        c = br.ReadInt32();
        for (i = 0; i < c; i++)
            floatDates.Add(br.ReadSingle());
        strDates.Clear();
        c = br.ReadInt32();
        for (i = 0; i < c; i++)
            strDates.Add(br.ReadString());
        vector3Dates.Clear();
        c = br.ReadInt32();
        // Each vector's three floats are read into locals in x, y, z order before the Vector3 is
        // built.
        float v1, v2, v3;
        for (i = 0; i < c; i++)
        {
            v1 = br.ReadSingle();
            v2 = br.ReadSingle();
            v3 = br.ReadSingle();
            vector3Dates.Add(new Vector3(v1, v2,v3));
        }

        // Derived data is read only after every base field, mirroring SubSave's position in Save.
        SubLoad(br);
    }
    // The kind written into type (chm_chu_BiaoQian, _LiangTong_S), the label's colour and shape; held for the label view.
    public enum Type { Chemical, LabRongQi }
    /// <summary>
    /// Shape has the single member Box, so shape's default zero value is Box.
    /// </summary>
    public enum Shape { Box }
    public Color color = Color.white;
    /// <summary>
    /// Copy, Save and Load do not handle color or shape.
    /// </summary>
    public Shape shape;
    // Kind, prefab and link names ShaBu_072_S gives its lab object (no table names them: each
    // answers with its own name), and the desk stand's saved name, mesh, layer and visibility
    // that ZhiShuiJia_014 records.
    public const string TYPE_SHISIJI = nameof(TYPE_SHISIJI);
    /// <summary>
    /// nameof yields the identifier's own text, so PREFAB_NAME_SHISIJI_T01 equals
    /// "PREFAB_NAME_SHISIJI_T01".
    /// </summary>
    public const string PREFAB_NAME_SHISIJI_T01 = nameof(PREFAB_NAME_SHISIJI_T01);
    public const string LINK_TYPE_CHILD = nameof(LINK_TYPE_CHILD);
    /// <summary>
    /// Copy, Save and Load do not handle nameOld, mesh, layer, isVisible or extension, so these
    /// keep their current values across those calls.
    /// </summary>
    public string nameOld = "";
    public string mesh = "";
    public string layer = "";
    public bool isVisible = true;
    public string extension = "";    // extra data the tweezers of scene 012 clear
}
