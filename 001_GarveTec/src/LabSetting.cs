/*
 * Holds lab display settings: the surrounding choice, light levels, shadow and reflection
 * switches, anti-aliasing, and the glass colour, metallic and smoothness values.
 */
using UnityEngine;
public class LabSetting
{
    public const string SURROUNDING_LABROOM = "LabRoom";        //环境：实验室
    public const string SURROUNDING_HALFSPHERE = "HalfSphere";  //环境：半球
    public const string SURROUNDING_PURECOLOR = "PureColor";    //环境：纯色
    public string strSurrounding;//环境文件
    public Color colGB;//环境高度
    public float fHJLight;//环境亮度
    public float fSYLight;//自由亮度
    public bool isShadow;//是否阴影
    public bool isRefect;//是否反射
    public int iAntiAliasing;//抗锯齿
    public Color colGlass;
    public float fMetallicGlass;//金属度
    public float fSmoothnessGlass;

    /// <summary>
    /// Assigns each of the ten instance fields from from. The Color fields are structs and are
    /// copied by value, while the string reference is shared. A null from throws
    /// NullReferenceException.
    /// </summary>
    public void Copy(LabSetting from)
    {
        strSurrounding = from.strSurrounding;
        colGB = from.colGB;
        fHJLight = from.fHJLight;
        fSYLight = from.fSYLight;
        isShadow = from.isShadow;
        isRefect = from.isRefect;
        iAntiAliasing = from.iAntiAliasing;
        colGlass = from.colGlass;
        fMetallicGlass = from.fMetallicGlass;
        fSmoothnessGlass = from.fSmoothnessGlass;
    }
    /// <summary>
    /// 加载配置文件
    /// </summary>
    public void LoadSetting()
    {
    }
    /// <summary>
    /// 保存配置文件
    /// </summary>
    public void SaveSetting()
    {
    }
}
