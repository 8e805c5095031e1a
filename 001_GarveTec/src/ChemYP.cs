/*
 * Holds the properties of one chemistry sample and moves them between instances and binary
 * streams. Save writes every field to a BinaryWriter in a fixed order, and Load reads them back in
 * that same order. Copy takes over every field from another sample.
 */
using System.IO;

/// <summary>
///  项目用化学样品
/// </summary>
public class ChemYP
{
    public int type;//种类，1是气体，2是液体，3是固体，4是等离子,5是单质金属
    public string strFenLei;//分类
    public int iDengJi;//等级
    public string name;//全称
    public string symbol;//缩写
    public float fenziliang;//分子量（克）
    public float huahejia;//化合价
    public string wutai;//物态 g气 ,l液,s固
    public string subWuTai;//子物态
    public string material;//材质
    public string prefab;//对应的物体显示名字prefab
    public float keLiSize;//颗粒大小mm
    public float UVSize;//超细粉末 μm
    public int i_wutai;//物态 0没选  1碎块  2颗粒  3粉末  4超细粉末 5纳米
    public string yangshi;// 样式 ,保存自定义部分，如超细粉末的μ，m,纳米的nm
    public float color_R;
    public float color_G;
    public float color_B;
    public float color_A;
    public float midu;//密度
    public float rongdian;
    public float feidian;
    public string a_rongjiedu;//溶解度g 仅显示,g/100g
    public float d_rongjiedu;//溶解度数据备用


    /// <summary>
    /// Fields are written in declaration order: ints and floats as 4 bytes each, and strings with a
    /// length prefix. Every string field must be non-null first, because BinaryWriter.Write throws
    /// on a null string. A field added here must be read at the same position in Load.
    /// </summary>
    public void Save(BinaryWriter bw)
    {
        bw.Write(type);
        bw.Write(strFenLei);
        bw.Write(iDengJi);
        bw.Write(name);
        bw.Write(symbol);
        bw.Write(fenziliang);
        bw.Write(huahejia);
        bw.Write(wutai);
        bw.Write(subWuTai);
        bw.Write(material);
        bw.Write(prefab);
        bw.Write(keLiSize);
        bw.Write(UVSize);

        bw.Write(i_wutai);
        bw.Write(yangshi);

        bw.Write(color_R);
        bw.Write(color_G);
        bw.Write(color_B);
        bw.Write(color_A);

        bw.Write(midu);
        bw.Write(rongdian);
        bw.Write(feidian);
        bw.Write(a_rongjiedu);

        bw.Write(d_rongjiedu);
    }

    /// <summary>
    /// Reads the fields in exactly the order Save wrote them. If one read is out of place, every
    /// later value is read from the wrong bytes. A stream that ends early throws
    /// EndOfStreamException and leaves the fields read so far already changed.
    /// </summary>
    public void Load(BinaryReader br)
    {
        type = br.ReadInt32();
        strFenLei = br.ReadString();
        iDengJi = br.ReadInt32();
        name = br.ReadString();
        symbol = br.ReadString();
        fenziliang = br.ReadSingle();
        huahejia = br.ReadSingle();
        wutai = br.ReadString();
        subWuTai = br.ReadString();
        material = br.ReadString();
        prefab = br.ReadString();
        keLiSize = br.ReadSingle();
        UVSize = br.ReadSingle();

        i_wutai = br.ReadInt32();
        yangshi = br.ReadString();

        color_R = br.ReadSingle();
        color_G = br.ReadSingle();
        color_B = br.ReadSingle();
        color_A = br.ReadSingle();

        midu = br.ReadSingle();
        rongdian = br.ReadSingle();
        feidian = br.ReadSingle();
        a_rongjiedu = br.ReadString();

        d_rongjiedu = br.ReadSingle();
    }

    /// <summary>
    /// Assigns all 24 fields, in no particular order, since none depends on another. String fields
    /// end up sharing references with the source, which is harmless because strings are immutable.
    /// </summary>
    public void Copy(ChemYP from)
    {
        this.wutai = from.wutai;
        this.type = from.type;
        this.subWuTai = from.subWuTai;
        this.name = from.name;
        this.feidian = from.feidian;
        this.a_rongjiedu = from.a_rongjiedu;
        this.i_wutai = from.i_wutai;
        this.strFenLei = from.strFenLei;
        this.huahejia = from.huahejia;
        this.color_R = from.color_R;
        this.midu = from.midu;
        this.d_rongjiedu = from.d_rongjiedu;
        this.color_A = from.color_A;
        this.rongdian = from.rongdian;
        this.symbol = from.symbol;
        this.prefab = from.prefab;
        this.color_G = from.color_G;
        this.material = from.material;
        this.keLiSize = from.keLiSize;
        this.UVSize = from.UVSize;
        this.fenziliang = from.fenziliang;
        this.yangshi = from.yangshi;
        this.iDengJi = from.iDengJi;
        this.color_B = from.color_B;
    }
}
