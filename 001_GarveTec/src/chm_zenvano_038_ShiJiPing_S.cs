/*
 * Sets up and runs one physical chemistry bottle in the 3D lab scene. Awake reads the child
 * objects, picks a size variant from the object's name, renames the object with the shared
 * Lab3D.ObjNameNO counter and builds a LabObjectChem with placement limits, link points and a
 * six-item menu, then registers it in Lab3D.labObjs. Start finds the companion layered-liquid
 * shape, fills the container's profile, volume, pouring and solid tables scaled by the body's
 * size, wires up the particle systems and calls Update once. Every frame, Update forwards volume
 * changes of one reagent to the layered shape, redraws the contents, recomputes mass, switches
 * physics and links on or off, and then resolves link positions. LateUpdate runs after that and
 * corrects the particle positions.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 实际瓶类化学界面
/// </summary>
public class chm_zenvano_038_ShiJiPing_S : MonoBehaviour
{
    //临时变量
    GameObject gmeObjMain;//当前对象主对象
    /// <summary>
    /// Its x scale sets initMeshScale and initOtherScale, and it takes shadow-mode changes in
    /// Update.
    /// </summary>
    GameObject gmeBody;//当前对象的body
    /// <summary>
    /// Its world position is copied each frame into the single link-by property, so other objects
    /// attach at this point rather than at the object origin.
    /// </summary>
    GameObject linkByCenter;//联动中心
    GameObject gmeTextNoraml;//提示
    GameObject gmePointText;//文本目标
    /// <summary>
    /// Passed by ref to DrawAll, and its MeshFilter is re-cut in Update whenever the layered volume
    /// differs from the total liquid volume.
    /// </summary>
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Body x scale divided by 1.3. A body scale of 1.3 gives 1 and 2.6 gives 2. Every HRStep
    /// entry, the lowest HVStep height, the menu offset and the lower pour-axis bound are
    /// multiplied by it.
    /// </summary>
    float initMeshScale;//初始化网格缩放
    /// <summary>
    /// Computed the same way as initMeshScale. It scales the upper HVStep heights, the pour point,
    /// the maximum pour height and the pour-axis radius.
    /// </summary>
    float initOtherScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule meshes found as Solid_keLi0 through Solid_keLi9 in Awake. The whole array is
    /// handed to DrawAll by ref.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    /// <summary>
    /// The four particle objects below are looked up in Awake, wired into labRongQi in Start, and
    /// kept for LateUpdate corrections and per-frame drawing.
    /// </summary>
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    /// <summary>
    /// The single record holding this bottle's state. Lab3D helpers and LabRongQi read and write
    /// it, and it is added to Lab3D.labObjs at the end of Awake.
    /// </summary>
    LabObjectChem labObj;//实验对象
    /// <summary>
    /// Set from the first matching name prefix in Awake. Start parses every character but the last
    /// as a float, so it must be a number followed by exactly one character.
    /// </summary>
    string mlType;//试剂类型
    /// <summary>
    /// Inset kept from each desktop edge on x and z when building the position limits. It is 0.02,
    /// 0.03 or 0.04 depending on the size variant.
    /// </summary>
    float halfR;//玻璃的厚度
    public float changeColorTime = 1f;//颜色改变时间
    public GameObject gmeFenCengShape;/*分层图形*/
    /// <summary>
    /// The LabObjectChem registered for gmeFenCengShape, found in Start. Update adds reagent volume
    /// to it and cuts the liquid mesh at its cut plane, so gmeFenCengShape must already be in
    /// Lab3D.labObjs before Start.
    /// </summary>
    private LabObjectChem labFenCengShape;
    /// <summary>
    /// The last volume of the layered reagent seen in this container. Only the difference from this
    /// value is forwarded to the layered shape, so the amounts are never counted twice.
    /// </summary>
    float vFenCeng;
    MeshFilter mesh;//玻璃瓶网格
    Material liquidMaterial;//液体颜色变化的材质
    Material fenCengMaterial;//分层材质
    float startTime;//开始时间

    //内置函数
    /// <summary>
    /// 初始化函数
    /// </summary>
    void Awake()
    {
        // While a scene is being loaded, the first child whose name contains Particle or Solid is
        // dropped from the registry and destroyed. Only that first child is removed, because of
        // the break. When not loading, Start instead moves that same child out to this object's
        // parent.
        if (Lab3D.isLoading)
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.name.IndexOf("Particle") != -1
                    || child.gameObject.name.IndexOf("Solid") != -1)
                {
                    // The registry entry is removed before the object is destroyed, so
                    // Lab3D.labObjs keeps no entry pointing at the destroyed child.
                    Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(child.gameObject));
                    DestroyImmediate(child.gameObject);
                    break;
                }
            }
        }
        //生成游戏对象
        gmeObjMain = gameObject;
        //主网格体
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        //气泡
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "Particle_qiPao_0");
        // All four particle children are found by name prefix, and each must exist, because Start
        // reads a ParticleSystem from each one.
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "Particle_qiPao_1");
        //沉淀
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "Particle_fennerelDian_0");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        //联动中心
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");
        //游戏物体名字
        if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49282)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49316);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49326) + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49360)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49394);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49404) + (Lab3D.ObjNameNO++);
        }
        if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49438)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49472);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49482) + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49516)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49550);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49560) + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49594)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49630);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49642) + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49678)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49714);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49726) + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49762)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49798);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49810) + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49846)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49882);
            gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49894) + (Lab3D.ObjNameNO++);
        }
        //液体面
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_liquid");
        // The MeshFilter whose mesh Update replaces with cut copies of labRongQi.initMesh.
        mesh = gmeLiquidMesh.GetComponent<MeshFilter>();
        liquidMaterial = gmeLiquidMesh.GetComponent<MeshRenderer>().material;
        //气体
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_gas");
        if (gmeBody == null)
        {
            Debug.Log(gameObject.name);
        }
        //计算并设置初始缩放比值
        initMeshScale = gmeBody.transform.localScale.x / 1.3f;
        initOtherScale = gmeBody.transform.localScale.x / 1.3f;
        //固体面
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_solid");
        //分子
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_fenMo");
        //溶质
        for (int i = 0; i < 10; i++)
        {
            // Names are built as "Solid_keLi" plus the index, so slot i holds the child starting
            // with Solid_keLi0 through Solid_keLi9.
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_keLi" + i);
        }
        //生成实验对象
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO was already incremented in the rename above, so subtracting 1 gives the same
        // number used in the object's name.
        labObj.showName = "瓶类化学实际" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;
        // Each size variant sets its prefab name, its type and its glass margin halfR. An
        // unmatched mlType only logs an error, leaving these fields unset.
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49316))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49940);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28796);
            halfR = 0.02f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49394))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50024);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28828);
            halfR = 0.02f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49472))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50108);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50192);
            halfR = 0.02f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49550))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50224);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50308);
            halfR = 0.02f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49630))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50340);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50426);
            halfR = 0.03f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49714))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50460);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50546);
            halfR = 0.03f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49798))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50580);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50666);
            halfR = 0.04f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49882))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50700);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50786);
            halfR = 0.04f;
        }
        else
        {
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50820));
        }
        //设置实验对象初始位置信息
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        // These initial values are written back to the transform in Start, which resets the object
        // to where Awake found it.
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the Rigidbody directly, so the bottle must carry a Rigidbody when Awake runs.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        //界面大小约束
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The x and z limits are the desktop range shrunk by halfR on each side, while y is left
        // as is. For example, with halfR 0.03 and a desktop x range of -0.5 to 0.5, the limit
        // becomes -0.47 to 0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        //连接属性
        {
            // One link-by point, allowing at most one object linked at a time. Its box is the
            // range around LinkByCenter that a linking object must fall into.
            Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
            lbp.linkNameSW = "LinkByCenter";
            lbp.maxLinkCount = 1;
            if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49316))
            {
                lbp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50844);
                // The box is symmetric on x and z, but it reaches further down than up on y. For
                // this variant it runs from -0.08 to 0.02.
                lbp.rangeMax.x = 0.02f;
                lbp.rangeMax.y = 0.02f;
                lbp.rangeMax.z = 0.02f;
                lbp.rangeMin.x = -0.02f;
                lbp.rangeMin.y = -0.08f;
                lbp.rangeMin.z = -0.02f;
            }
            else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49394))
            {
                lbp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50844);
                lbp.rangeMax.x = 0.02f;
                lbp.rangeMax.y = 0.02f;
                lbp.rangeMax.z = 0.02f;
                lbp.rangeMin.x = -0.02f;
                lbp.rangeMin.y = -0.08f;
                lbp.rangeMin.z = -0.02f;
            }
            else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49472))
            {
                lbp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50870);
                lbp.rangeMax.x = 0.02f;
                lbp.rangeMax.y = 0.02f;
                lbp.rangeMax.z = 0.02f;
                lbp.rangeMin.x = -0.02f;
                lbp.rangeMin.y = -0.08f;
                lbp.rangeMin.z = -0.02f;
            }
            else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49550))
            {
                lbp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50870);
                lbp.rangeMax.x = 0.02f;
                lbp.rangeMax.y = 0.02f;
                lbp.rangeMax.z = 0.02f;
                lbp.rangeMin.x = -0.02f;
                lbp.rangeMin.y = -0.08f;
                lbp.rangeMin.z = -0.02f;
            }
            else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49630))
            {
                // The medium variants widen the box to ±0.03 on x and z and to -0.1 downward on y.
                lbp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50896);
                lbp.rangeMax.x = 0.03f;
                lbp.rangeMax.y = 0.03f;
                lbp.rangeMax.z = 0.03f;
                lbp.rangeMin.x = -0.03f;
                lbp.rangeMin.y = -0.1f;
                lbp.rangeMin.z = -0.03f;
            }
            else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49714))
            {
                lbp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50896);
                lbp.rangeMax.x = 0.03f;
                lbp.rangeMax.y = 0.03f;
                lbp.rangeMax.z = 0.03f;
                lbp.rangeMin.x = -0.03f;
                lbp.rangeMin.y = -0.1f;
                lbp.rangeMin.z = -0.03f;
            }
            else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49798))
            {
                // The largest variants use ±0.04 on x and z, but keep the upward y reach at 0.03
                // while extending the downward reach to -0.12.
                lbp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50924);
                lbp.rangeMax.x = 0.04f;
                lbp.rangeMax.y = 0.03f;
                lbp.rangeMax.z = 0.04f;
                lbp.rangeMin.x = -0.04f;
                lbp.rangeMin.y = -0.12f;
                lbp.rangeMin.z = -0.04f;
            }
            else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49882))
            {
                lbp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(50924);
                lbp.rangeMax.x = 0.04f;
                lbp.rangeMax.y = 0.03f;
                lbp.rangeMax.z = 0.04f;
                lbp.rangeMin.x = -0.04f;
                lbp.rangeMin.y = -0.12f;
                lbp.rangeMin.z = -0.04f;
            }
            // UpdateLinkByPropertys writes to index 0 of this list, so this must stay the first
            // and only link-by entry.
            labObj.linkByPropertys.Add(lbp);
        }

        {//连出1
            // Four outgoing link points, each using the Common_s child prefix and a zero starting
            // position. UpdateLinkToPropertys moves all four to the object's position every frame.
            Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
            ltp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620);
            ltp.linkNameSW = "Common_s";
            ltp.position = new Vector3(0, 0, 0);
            ltp.xRevType = 1;
            ltp.rangeMin.x = 0f;
            ltp.yRevType = 1;
            ltp.rangeMin.y = 0f;
            ltp.zRevType = 1;
            ltp.rangeMin.z = 0f;
            labObj.linkToPropertys.Add(ltp);
        }

        {//连出2
            Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
            ltp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16974);
            ltp.linkNameSW = "Common_s";
            ltp.position = new Vector3(0, 0, 0);
            ltp.yRevType = 1;
            ltp.ryRevType = 1;
            ltp.rangeMin.y = 0f;
            // Only this second point sets a ry value and a ryRevType, alongside its y setting.
            ltp.ry = 0.02f;
            labObj.linkToPropertys.Add(ltp);
        }

        {//连出3
            Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
            ltp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
            ltp.linkNameSW = "Common_s";
            ltp.position = new Vector3(0, 0, 0);
            ltp.yRevType = 1;
            ltp.rangeMin.y = 0f;
            labObj.linkToPropertys.Add(ltp);
        }

        {//连出4
            Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
            ltp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17604);
            ltp.linkNameSW = "Common_s";
            ltp.position = new Vector3(0, 0, 0);
            ltp.yRevType = 1;
            ltp.rangeMin.y = 0f;
            labObj.linkToPropertys.Add(ltp);
        }
        // Called after all four link-to entries are added, with the same Common_s prefix.
        Lab3D.AddTCBoxA(labObj, "Common_s");
        //菜单
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body, so a larger bottle places its menu further out.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "经典实验";
        // Entries 0 and 1 start at 1, while entries 2 to 5 start at 2. Update only ever rewrites
        // entries 0 and 1, and only when their state is not -1.
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "PH值";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "倾倒";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "刻度";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "温度计";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "架子";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.settingDialogName = "chm_zenvano_038_ShiJiPing";//设置文件
        //自动增加到场景子对象的类别列表
        Lab3D.labObjs.Add(labObj);
    }
    /// <summary>
    /// 首次调用
    /// </summary>
    void Start()
    {
        // If several registered objects share gmeFenCengShape, the last match wins. Its
        // Solid_liquid child must exist and carry a MeshRenderer.
        foreach (LabObject child in Lab3D.labObjs)
        {
            if (child.gmeObj == gmeFenCengShape)
            {
                labFenCengShape = child as LabObjectChem;
                fenCengMaterial = Lab3D.GetChildGameObjectStartsWith(gmeFenCengShape, "Solid_liquid").GetComponent<MeshRenderer>().material;
            }
        }
        // When not loading, the first Particle or Solid child is moved up to this object's parent
        // and its lab object records this bottle as its parent by name. The break stops after one
        // child.
        if (!Lab3D.isLoading)
        {
            //初始化联动组件(非读取状态)
            foreach (Transform child in transform)
            {
                if (child.gameObject.name.IndexOf("Particle") != -1
                    || child.gameObject.name.IndexOf("Solid") != -1)
                {
                    child.SetParent(gameObject.transform.parent);
                    Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
                    break;
                }
            }
        }
        //液体面
        labObj.labRongQi.HRCount = 18;
        var index = 0;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[index, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0145f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0153f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0156f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.01715f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.031f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0178f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.0484f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0189f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.0544f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0189f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0186f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.0575f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0179f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.058f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0172f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.0585f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0161f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.059f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0154f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.06f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0123f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.061f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0093f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.062f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0077f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.063f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0068f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.0717f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0069f * initMeshScale;
        index++;
        labObj.labRongQi.HRStep[index, 0] = 0.0773f * initMeshScale;
        labObj.labRongQi.HRStep[index, 1] = 0.0089f * initMeshScale;
        // Called only once the whole profile table is filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);
        //其它初始化
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        index = 0;
        labObj.labRongQi.HVStep[index, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[index, 1] = 0f;
        index++;
        labObj.labRongQi.HVStep[index, 0] = 0.0582f * initOtherScale;
        // Substring drops the last character before float.Parse, so the variant string must end in
        // exactly one non-numeric character after a parsable number.
        labObj.labRongQi.HVStep[index, 1] = 60f * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60f;
        index++;
        labObj.labRongQi.HVStep[index, 0] = 0.07719f * initOtherScale;
        labObj.labRongQi.HVStep[index, 1] = 62f * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60f;
        //倾倒
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        index = 0;
        labObj.labRongQi.QDStep[index, 0] = 105f;
        labObj.labRongQi.QDStep[index, 1] = 0f;
        labObj.labRongQi.QDStep[index, 2] = 0f;
        index = 1;
        labObj.labRongQi.QDStep[index, 0] = 30f;
        labObj.labRongQi.QDStep[index, 1] = 62f * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60f;
        labObj.labRongQi.QDStep[index, 2] = 0f;
        //固体面
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        index = 0;
        labObj.labRongQi.QDSolidStep[index, 0] = -105f;
        labObj.labRongQi.QDSolidStep[index, 1] = 0.013f;
        index++;
        labObj.labRongQi.QDSolidStep[index, 0] = 0;
        labObj.labRongQi.QDSolidStep[index, 1] = 0;
        index++;
        labObj.labRongQi.QDSolidStep[index, 0] = 105f;
        labObj.labRongQi.QDSolidStep[index, 1] = -0.013f;
        //倾倒位置
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.01f * initOtherScale, 0.07719f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        //最大高度
        labObj.labRongQi.maxHeightQD = 0.07719f * initOtherScale + 0.05f;
        // 倾倒轴查找的起始位置
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        //倾倒轴查找的截止位置
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.07719f * initOtherScale, 0);
        //轴半径
        labObj.labRongQi.daoGuanAxisR = 0.005f * initOtherScale;
        // Maximum volume is the top HVStep volume times 0.000001. For N = 60 this gives 62 × 1e-6
        // = 6.2e-5. It is set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);
        //气泡类型Shape
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        //沉淀类型Shape
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        //重新设置粒子特效
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();
        //重新设置位置信息
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity before Rotate, so the saved Euler angles are applied from
        // scratch rather than added to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // The position and velocity fixes run before the first link updates, and then Update is
        // called once so the contents are drawn before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    /// <summary>
    /// Runs after every Update in the frame, so the particle corrections use this frame's final
    /// bottle transform. The correction is applied to three of the four particle systems, with the
    /// third call passing mode 1.
    /// </summary>
    void LateUpdate()
    {
        //气泡
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }
    /// <summary>
    /// 更新函数
    /// </summary>
    void Update()
    {
        //分层
        if (gmeFenCengShape.activeSelf)
        {
            // While it is shown, the layered shape is pinned to this object's local origin with no
            // rotation.
            gmeFenCengShape.transform.localPosition = Vector3.zero;
            gmeFenCengShape.transform.localEulerAngles = Vector3.zero;
        }
        // When the layered reagent is present and its volume has changed, only the change is added
        // to the layered shape. For example, a stored 0 and a current 5 adds 5; a later 3 then
        // adds -2.
        if (labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108540)) != -1
            && vFenCeng != labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108540))])
        {
            labFenCengShape.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108540), labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108540))] - vFenCeng);
            vFenCeng = labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108540))];
        }
        // Reset every frame, so the bottle counts as sealed only while at least one object is
        // linked by it.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.linkedBys.Count > 0)
        {
            labObj.chemContainer.isMiFeng = true;
        }
        //菜单状态
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // A state of -1 turns the entry off for good. Otherwise entry 0 is enabled and then
            // disabled if the bottle is sealed, pouring, inverted or has anything linked.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                // Entry 1 is the reverse case: it is enabled only while the bottle is inverted or
                // pouring.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }
        //图形绘制
        {
            labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
            // The first cut starts from the unmodified initMesh, so repeated frames do not pile
            // cuts on top of each other. The second cut uses the opposite sign at the layered
            // shape's cut plane and trims that result again.
            if (vFenCeng != labObj.chemContainer.all_yeti_tiji && !labObj.labRongQi.isQingDao)
            {
                mesh.mesh = LabMesh.CreatCutMesh(1, 0f, labObj.labRongQi.cutPlanePosition, labObj.labRongQi.initMesh, mesh.mesh);
                mesh.mesh = LabMesh.CreatCutMesh(-1, 0f, labFenCengShape.labRongQi.cutPlanePosition, mesh.mesh, mesh.mesh);
            }
            labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
            labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        }
        // Pouring and overflow handling run after drawing, so any volume they change shows up on
        // the next frame.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);
        //更新质量
        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        //加上联动者的质量
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            // Linked objects are skipped if their guid no longer resolves, or if they sit on the
            // looked-up layer while mouseState is 1. Otherwise their mass is added, so a stack's
            // total reaches the bottom object.
            if (Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) == null)
            {
                continue;
            }
            LabObject linkedByObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState == 1
                && linkedByObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            {
                continue;
            }
            labObj.mass += linkedByObj.mass;
        }
        //变换
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }
        // While the bottle is on the looked-up layer with mouseState 1, or while pouring, gravity
        // is turned off, it is put to sleep and its velocity is zeroed. Otherwise the settings
        // saved on labObj are restored and only the vertical velocity is kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
            || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {//销毁
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }
        //烧杯模型赋值阴影
        if (Lab3D.isAlwaysShowShadow
            || gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
            )
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        //连接对象
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    ltp.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                ltp.isEnable = true;
            }
        }
        // The link positions are refreshed before Lab3D.UpdateLinkTos reads them, and then
        // refreshed again after the transform has been moved and fixed. That way other objects
        // read where the bottle actually ended up.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    /// <summary>
    /// 更新联动者关联属性
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Writes only index 0, matching the single link-by entry created in Awake.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }
    /// <summary>
    /// 更新联动到关联属性
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// 根据联动者防止冲突
    /// </summary>
    public void UpdateTransFormForLink()
    {
        {
            // Skipped while the bottle is on the looked-up layer with mouseState 1, so link
            // snapping does not fight the drag.
            if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
                && Lab3D.mouseState == 1
                )
            {
                return;
            }
        }
        //联动名单
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            // For any other link type, the bottle becomes kinematic and is placed at the partner's
            // link-by position plus the stored offset. The continue skips the z alignment for that
            // link.
            if (lt.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = (lt.linkByProperty.position + lt.relativePosition);
                continue;
            }
            // For this link type, z is aligned only when the bottle is on the looked-up layer or
            // has exactly one outgoing link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
                && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
            {
                continue;
            }
            var linkedObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
            // Only z is copied from the partner, and x and y are left to physics or to other
            // links.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
        }
    }
}
