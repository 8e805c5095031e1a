/*
 * Four button handlers set a tilt on the last selected LabObjectChem. Each handler turns isQingDao
 * off, turns isForceDeg on, and writes an angle into intDates[0]: 0, -45, -95 or 180. It then sets
 * isReDrawAll, hides Panel_Canvas, and clears the menu and mouse-selection flags. The handlers
 * differ only in that angle, and the 180 handler also sets isDaoZhi.
 */
using UnityEngine;
using DG.Tweening;

public class PMBShiGuanDeg : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointDown0()
    {
        LabObjectChem chem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        LabRongQi rongQi = chem.labRongQi;
        rongQi.isQingDao = false;
        // isQingDao was set false just above, so this always makes isForceDeg true.
        rongQi.isForceDeg = !rongQi.isQingDao;
        // The first slot of intDates is the only value that differs among the first three
        // handlers.
        chem.intDates[0] = 0;
        chem.labRongQi.isReDrawAll = true;
        Lab3D.isMouseCtrlButton = true;
        // Unlike the other menu buttons, these handlers always hide Panel_Canvas without checking
        // the button's parent.
        UnityEngine.GameObject.Find("Panel_Canvas").SetActive(false);
        chem.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
    }

    public void OnPointDown45()
    {
        LabObjectChem chem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        LabRongQi rongQi = chem.labRongQi;
        rongQi.isQingDao = false;
        rongQi.isForceDeg = !rongQi.isQingDao;
        // The two middle angles are stored as negative values, here -45.
        chem.intDates[0] = -45;
        chem.labRongQi.isReDrawAll = true;
        Lab3D.isMouseCtrlButton = true;
        UnityEngine.GameObject.Find("Panel_Canvas").SetActive(false);
        chem.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
    }

    public void OnPointDown95()
    {
        LabObjectChem chem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        LabRongQi rongQi = chem.labRongQi;
        rongQi.isQingDao = false;
        rongQi.isForceDeg = !rongQi.isQingDao;
        chem.intDates[0] = -95;
        chem.labRongQi.isReDrawAll = true;
        Lab3D.isMouseCtrlButton = true;
        UnityEngine.GameObject.Find("Panel_Canvas").SetActive(false);
        chem.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
    }

    public void OnPointDown180()
    {
        LabObjectChem chem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        LabRongQi rongQi = chem.labRongQi;
        rongQi.isQingDao = false;
        // Only this handler sets isDaoZhi, on top of the shared steps.
        chem.labRongQi.isDaoZhi = true;
        rongQi.isForceDeg = !rongQi.isQingDao;
        chem.intDates[0] = 180;
        chem.labRongQi.isReDrawAll = true;
        Lab3D.isMouseCtrlButton = true;
        UnityEngine.GameObject.Find("Panel_Canvas").SetActive(false);
        chem.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
    }
}
