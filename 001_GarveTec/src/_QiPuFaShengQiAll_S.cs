/*
 * On start, unparents its children, sets gmeTop's lab object parentName to gmeMain's name,
 * destroys its own object at once, then refreshes player and player control.
 */
using UnityEngine;


//<scripts_des>启停器物</scripts_des>
public class _QiPuFaShengQiAll_S : MonoBehaviour
{
    public GameObject gmeMain;  //启停主机
    public GameObject gmeTop;   //唯一编码
    void Awake()
    {
    }
    void Start()
    {
        // Detaching first keeps the children alive, since DestroyImmediate on this object would
        // otherwise destroy them with it.
        this.transform.DetachChildren();
        Lab3D.FindLabObjectByGameObject(gmeTop).parentName = gmeMain.name;
        DestroyImmediate(this.gameObject);
        Lab3D.UpdatePlayerAndPlayerControl();
    }
    void Update()
    {

    }
    //更新组关连件,资源打包必加,同时修改次函数内容后都要重新打包
    public void UpdateLinkByPropertys()
    {
    }
    //设置组件属性给其它组件后激活信息,资源打包必加,作用是设置反射代码语法
    public void UpdateLinkToPropertys()
    {
    }
}
