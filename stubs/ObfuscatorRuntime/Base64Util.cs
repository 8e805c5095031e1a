// Stand-in for the obfuscator's holder of named string constants (Base64Util.x). It holds no
// table and decodes nothing: each member answers with its own name as text.
public static class Base64Util
{
    public static string Beep探测激光正常watch下1 => nameof(Beep探测激光正常watch下1);
    public static string Beep测试程序工作正常3 => nameof(Beep测试程序工作正常3);
    public static string Beep警告激光进入1区域请注意防护3 => nameof(Beep警告激光进入1区域请注意防护3);
    public static string GasBomb => nameof(GasBomb);
    public static string KKPGrouting管内墙 => nameof(KKPGrouting管内墙);
    public static string LWTipCover2 => nameof(LWTipCover2);
    public static string UI界面 => nameof(UI界面);
    public static string açazBeepBeepy2 => nameof(açazBeepBeepy2);
    public static string gmeObj为nullERROR => nameof(gmeObj为nullERROR);
    public static string 一代反射塔 => nameof(一代反射塔);
    public static string 变质容器DE模型 => nameof(变质容器DE模型);
    public static string 场景实验室一 => nameof(场景实验室一);
    public static string 场景实验室二 => nameof(场景实验室二);
    public static string 场景玻璃实验室 => nameof(场景玻璃实验室);
    public static string 场景虚拟实验室 => nameof(场景虚拟实验室);
    public static string 容器激光反射口挡板一 => nameof(容器激光反射口挡板一);
    public static string 当前被烤板收到改变氧化性信免火焊接lockpinOff => nameof(当前被烤板收到改变氧化性信免火焊接lockpinOff);
    public static string 指示灯_探_ => nameof(指示灯_探_);
    public static string 提示ZW提示容器提示两字 => nameof(提示ZW提示容器提示两字);
    public static string 提示预制体 => nameof(提示预制体);
    public static string 摄像机被烤到时警示的物品 => nameof(摄像机被烤到时警示的物品);
    public static string 收到安全指令开始自动废料处理 => nameof(收到安全指令开始自动废料处理);
    public static string 收到自动改变氧化性信号ID54125170 => nameof(收到自动改变氧化性信号ID54125170);
    public static string 散热完毕推流新冷却液 => nameof(散热完毕推流新冷却液);
    public static string 晶体 => nameof(晶体);
    public static string 晶体反射激光传回主轴束 => nameof(晶体反射激光传回主轴束);
    public static string 晶体在极高温度下开始融化1type3 => nameof(晶体在极高温度下开始融化1type3);
    public static string 晶体激光 => nameof(晶体激光);
    public static string 晶体激光反射塔脚下的金属托盘 => nameof(晶体激光反射塔脚下的金属托盘);
    public static string 槽板 => nameof(槽板);
    public static string 激光束 => nameof(激光束);
    public static string 画布 => nameof(画布);
    public static string 请选择回收反射激光口区域1 => nameof(请选择回收反射激光口区域1);
    public static string 透镜 => nameof(透镜);
    public static string 透镜正在聚焦Beep3 => nameof(透镜正在聚焦Beep3);
    public static string 镜头过热开启散热功能1系1Beep6 => nameof(镜头过热开启散热功能1系1Beep6);
    public static string 面网 => nameof(面网);
    public static string 面网激光一 => nameof(面网激光一);
    public static string 面网激光三 => nameof(面网激光三);
    public static string 面网激光二 => nameof(面网激光二);
}
