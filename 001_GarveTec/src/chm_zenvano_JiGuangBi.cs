/*
 * Drives a laser pointer in a chemistry scene. Clicking its switch turns it on or off, and while
 * it is on its own beam is drawn 3 units toward -x. Each frame a ray cast the same way finds lab
 * containers that hold liquid reaching above the pointer, and a beam object cloned from a template
 * is added under each of them. A second pass then sizes every tracked beam from the container's
 * HRStep table. GuangLuList and labGuangLu are kept in step by index, and everything collapses
 * when script.isHaveJT is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


/// <summary>
/// Needs child 0 to hold a LineRenderer and the switch object, a "PointLight" child, and the scene
/// objects that Start finds by name.
/// </summary>
public class chm_zenvano_JiGuangBi : MonoBehaviour
{
    LineRenderer line;
    Transform gmeKaiGuan;
    chm_zenvano_007_S script;
    GameObject pointLight, gmeGuangLu;
    public _MessageBuZhou_S buZhou;
    public TextMesh tiShi;

    /// <summary>
    /// Changed only by the switch click handling below.
    /// </summary>
    bool isLineKai;
    /// <summary>
    /// Parallel to labGuangLu: entry o in each refers to the same container, so every add and
    /// remove is done on both lists.
    /// </summary>
    List<GameObject> GuangLuList = new List<GameObject>();
    List<LabObjectChem> labGuangLu = new List<LabObjectChem>();

    void Start()
    {
        // Kept as the template that is cloned for each container beam.
        gmeGuangLu = GameObject.Find("gmeGuangLu");

        line = transform.GetChild(0).GetComponentInChildren<LineRenderer>();

        pointLight = transform.Find("PointLight").gameObject;
        gmeKaiGuan = transform.GetChild(0).Find("开关");
        script = GameObject.Find("chm_zenvano_JiResBi").GetComponent<chm_zenvano_007_S>();
    }

    void Update()
    {
        // Once any container beam exists, the message shown for that step is cleared.
        if (GuangLuList.Count > 0)
        {
            if (_MessageTiShi_S._instance.buZhou.text == "B.实验步骤第6步")
            {
                _MessageTiShi_S._instance.ShowMessage("", "");
            }
        }
        if (!isLineKai)
        {
            // Both points sit on the pointer, so the beam has zero length and is invisible.
            line.SetPosition(0, transform.position);
            line.SetPosition(1, transform.position);
            pointLight.SetActive(false);
            tiShi.text = "";
        }
        else
        {
            line.SetPosition(0, transform.position);
            // The beam points toward -x, the same direction as the ray cast below.
            line.SetPosition(1, transform.position + new Vector3(-3, 0, 0));
            pointLight.SetActive(true);
            tiShi.text = "研究光的传播路径";
        }
        //激光笔控件-------------------------------------控件
        if (gmeKaiGuan.gameObject.layer == LayerMask.NameToLayer("DongTaiGuangXuan") && Lab3D.mouseState == 1)
        {
            if (ShowLine.UseObj == gmeKaiGuan.gameObject)
            {
                ShowLine.UseObj = null;
            }
            Vector3 d_hudu = gmeKaiGuan.transform.localPosition;
            // The switch toggles by its position: at -0.08 (off) it is below -0.062, so it moves
            // to -0.06 and turns on; at -0.06 it falls to the else branch and turns off.
            if (d_hudu.x < -0.062f)
            {
                gmeKaiGuan.transform.localPosition = new Vector3(-0.06f, 0, -1.2f);
                isLineKai = true;
            }
            else
            {
                gmeKaiGuan.transform.localPosition = new Vector3(-0.08f, 0, -1.2f);
                isLineKai = false;
            }
            Lab3D.mouseState = 0;
            gmeKaiGuan.gameObject.layer = LayerMask.NameToLayer("Default");
        }
        // Beams are collapsed to the origin but not destroyed, and the early return leaves both
        // lists unchanged.
        if (!script.isHaveJT || !isLineKai)
        {
            for (int j = 0; j < GuangLuList.Count; j++)
            {
                GuangLuList[j].GetComponent<LineRenderer>().SetPosition(0, Vector3.zero);
                GuangLuList[j].GetComponent<LineRenderer>().SetPosition(1, Vector3.zero);
            }
            return;
        }
        RaycastHit[] Hit;
        Ray ray;
        ray = new Ray(base.transform.position, Vector3.left);
        // Every hit within 10 units is handled on its own, so the order of the hits does not
        // matter.
        Hit = Physics.RaycastAll(ray, 10f);
        for (int i = 0; i < Hit.Length; ++i)
        {
            GameObject cura_obj = Lab3D.GetRootGameObjectFormChild(Hit[i].transform.gameObject, 1);
            if (cura_obj == null) continue;
            // Only root objects whose names start with "b" are treated as containers.
            if (!cura_obj.name.StartsWith("b"))
                continue;
            LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(cura_obj) as LabObjectChem;
            GameObject oldLine = null;
            if (labObjectChem == null)
                continue;
            // An existing beam is found by its child name, which is why clones are renamed when
            // they are created.
            if (labObjectChem.gmeObj.transform.Find("gmeGuangLu") != null)
            {
                oldLine = labObjectChem.gmeObj.transform.Find("gmeGuangLu").gameObject;
            }
            Vector3 end_pos = labObjectChem.gmeObj.transform.position;
            // A container qualifies when it holds liquid and its surface (object y plus
            // liquidHeight) is above the pointer.
            if (labObjectChem.chemContainer.liquidV > 0 && end_pos.y + labObjectChem.labRongQi.liquidHeight > base.transform.position.y)
            {
                if (labObjectChem.chemContainer.GetYPIndex("") != -1)
                {
                    GuangLuList.Remove(oldLine);
                    labGuangLu.Remove(labObjectChem);
                    DestroyImmediate(oldLine);
                }
                else if (labObjectChem.chemContainer.GetYPIndex("") != -1 && labObjectChem.chemContainer.GetYPIndex("") == -1 && oldLine == null)
                {
                    GameObject createline = UnityEngine.Object.Instantiate<GameObject>(gmeGuangLu);
                    createline.name = "gmeGuangLu";
                    createline.transform.SetParent(labObjectChem.gmeObj.transform);
                    createline.transform.localPosition = Vector3.zero;
                    GuangLuList.Add(createline);
                    labGuangLu.Add(labObjectChem);
                }
                else if (labObjectChem.chemContainer.GetYPIndex("") != -1 && labObjectChem.chemContainer.GetYPIndex("") == -1 && oldLine == null)
                {
                    GameObject createline = UnityEngine.Object.Instantiate<GameObject>(gmeGuangLu);
                    createline.name = "gmeGuangLu";
                    createline.transform.SetParent(labObjectChem.gmeObj.transform);
                    createline.transform.localPosition = Vector3.zero;
                    GuangLuList.Add(createline);
                    labGuangLu.Add(labObjectChem);
                    createline.GetComponent<LineRenderer>().material.SetColor("", new Color(0.5f, 0.3f, 0.3f));
                }
            }
            else if (labObjectChem.chemContainer.liquidV <= 0 && oldLine != null)
            {
                GuangLuList.Remove(oldLine);
                labGuangLu.Remove(labObjectChem);
                DestroyImmediate(oldLine);
            }
        }
        // Runs every frame, so each beam follows the pointer's current height.
        for (int o = 0; o < GuangLuList.Count; o++)
        {
            LineRenderer lineRenderer = GuangLuList[o].GetComponent<LineRenderer>();
            Vector3 linePos = GuangLuList[o].transform.position;
            // Collapses the beam unless the pointer lies inside the liquid with a 0.002 margin.
            // For example, with the object y at 1.0 and liquidHeight 0.1, the beam is only drawn
            // for pointer y from 1.002 to 1.098.
            if (labGuangLu[o].labRongQi.liquidHeight + linePos.y - 0.002f < base.transform.position.y || base.transform.position.y < linePos.y + 0.002f)
            {
                lineRenderer.SetPosition(0, new Vector3(0, base.transform.position.y, 0));
                lineRenderer.SetPosition(1, new Vector3(0, base.transform.position.y, 0));
            }
            else if (linePos.x < base.transform.position.x)
            {
                float anDu = 0;
                // HRStep rows are (height, offset) pairs, interpolated linearly between the rows
                // that bracket the pointer's height above the object. For rows (0, 0.02) and
                // (0.04, 0.03) at height 0.01, anDu = 0.02 + 0.25 × 0.01 − 0.001 = 0.0215. If no
                // rows bracket the height, anDu stays 0.
                for (int k = 0; k < labGuangLu[o].labRongQi.HRCount - 1; k++)
                {
                    float height = base.transform.position.y - labGuangLu[o].gmeObj.transform.position.y;
                    if (height >= labGuangLu[o].labRongQi.HRStep[k, 0] && height < labGuangLu[o].labRongQi.HRStep[k + 1, 0])
                    {
                        anDu = labGuangLu[o].labRongQi.HRStep[k, 1] + (height - labGuangLu[o].labRongQi.HRStep[k, 0]) / (labGuangLu[o].labRongQi.HRStep[k + 1, 0] - labGuangLu[o].labRongQi.HRStep[k, 0]) * (labGuangLu[o].labRongQi.HRStep[k + 1, 1] - labGuangLu[o].labRongQi.HRStep[k, 1]) - 0.001f;
                    }
                }
                // The beam spans from linePos.x − anDu to linePos.x + anDu at the pointer's
                // height.
                lineRenderer.SetPosition(0, new Vector3(linePos.x + anDu, base.transform.position.y, 0));
                lineRenderer.SetPosition(1, new Vector3(linePos.x - anDu, base.transform.position.y, 0));
            }
            else
            {
                lineRenderer.SetPosition(0, new Vector3(0, base.transform.position.y, 0));
                lineRenderer.SetPosition(1, new Vector3(0, base.transform.position.y, 0));
            }
        }
    }
}
