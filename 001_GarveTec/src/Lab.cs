/*
 * Five menu-button handlers act on the lab object whose name is stored in
 * Lab3D.lastSelectedGmeObjName, and they share state only through Lab3D's static fields. Each
 * OnPointDown does nothing while Lab3D.isShowingDialog is set. Otherwise it looks up the selected
 * object, sets flags or moves substances on it and its LabRongQi, and usually asks for a redraw
 * through isReDrawAll. It then hides whichever menu panel holds the button, clears the object's
 * labMenu.isShowing and sets Lab3D.isMouseCtrlButton.
 */
using UnityEngine;

public class PMBXiMie_S : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Marks the selected object with isXiMieing, then closes the menu and clears
    /// Lab3D.isMouseSelected.
    /// </summary>
    public void OnPointDown()
    {
        LabObject labObj;
        if (Lab3D.isShowingDialog) return;
        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        labObj.isXiMieing = true;
        Debug.Log($"灭表面");
        // The button's direct parent picks the panel to hide: "GmePanelPopMenu" if that is the
        // parent, otherwise "GmePanelMenu".
        if (gameObject.transform.parent.name == "GmePanelPopMenu") GameObject.Find("GmePanelPopMenu").SetActive(false);
        else
        {
            GameObject.Find("GmePanelMenu").SetActive(false);
        }
        labObj.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true;
    }
}

public class PMBZhenDang_S : MonoBehaviour
{
    private GameObject gmePanelPopMenu;
    // Start is called before the first frame update
    void Start()
    {
        gmePanelPopMenu = GameObject.Find("GmePanelPopMenu");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointDown()
    {
        LabObjectChem labObjChem;
        if (Lab3D.isShowingDialog) return;
        // The as-cast gives null for objects that are not LabObjectChem. In that case the
        // container changes are skipped, but the menu is still closed below.
        labObjChem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (labObjChem != null)
        {
            labObjChem.labRongQi.isZhenDang = true;
            // A set isQingDao is cleared first. Only when it was not set does an object whose name
            // starts with "Zhi" get intDates[0] and forceDeg reset, and only if intDates is
            // non-empty.
            if (labObjChem.labRongQi.isQingDao)
            {
                labObjChem.labRongQi.isQingDao = false;
                labObjChem.labRongQi.isReDrawAll = true;
            }
            else if (labObjChem.gmeObj.name.StartsWith("Zhi"))
            {
                if (labObjChem.intDates.Count > 0)
                {
                    labObjChem.intDates[0] = 0;
                    labObjChem.labRongQi.forceDeg = 0f;
                    labObjChem.labRongQi.isReDrawAll = true;
                }
            }
        }
        if (gameObject.transform.parent.name == "GmePanelPopMenu") GameObject.Find("GmePanelPopMenu").SetActive(false);
        else
        {
            GameObject.Find("GmePanelMenu").SetActive(false);
        }
        // The object is looked up again as a plain LabObject, so the menu flag is also cleared for
        // non-chemical objects. Nothing is touched if the name matches no object.
        LabObject labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        if (labObj != null) labObj.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true;
    }
}

public class PMBXiQu_S : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointDown()
    {
        LabObjectChem labObj, otherLabObj;
        Vector3 vectorObj;
        GameObject otherGameObj;
        Ray ray;
        RaycastHit hit;
        int layerMask;
        float realV;
        if (Lab3D.isShowingDialog) return;
        Lab3D.isMouseCtrlButton = true;
        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        vectorObj = labObj.gmeObj.transform.position;
        // For JiaoTouDiGuan objects the ray origin is raised 0.005 units above the object's
        // position.
        if (labObj.gmeObj.name.StartsWith("JiaoTouDiGuan"))
        {
            vectorObj += new Vector3(0f, 0.005f, 0f);
            labObj.gmeObj.GetComponent<_JiaoTouDiGuan_S>().isXiQu = true;
        }
        else if (labObj.gmeObj.name.StartsWith("MaoXiGuan"))
        {
            labObj.gmeObj.GetComponent<_MaoXiGuan_S>().isXiQu = true;
        }
        else
        {
            // Any name matching neither prefix is expected to carry a _ShiJiPingDiGuan_S
            // component.
            labObj.gmeObj.GetComponent<_ShiJiPingDiGuan_S>().isXiQu = true;
        }
        ray = new Ray(vectorObj, Vector3.down);
        // The mask has only the ContainerLayer bit set, so the ray below reports only containers
        // within 0.5 units straight down.
        layerMask = 1 << LayerMask.NameToLayer("ContainerLayer");
        if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
        {
            Debug.Log($"吸取");
            // The ray may hit a child collider, so the hit is mapped back to its root object
            // before the lab-object lookup.
            otherGameObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
            otherLabObj = Lab3D.FindLabObjectByGameObject(otherGameObj) as LabObjectChem;
            // Free volume is fMaxV × 1e6, less 0.0103, less the current all_yeti_tiji, clamped at
            // zero. For example, fMaxV 5e-6 and all_yeti_tiji 2 give 5 − 0.0103 − 2 = 2.9897.
            realV = labObj.chemContainer.fMaxV * 1e+6f - 0.0103f - labObj.chemContainer.all_yeti_tiji;
            if (realV < 0f) realV = 0f;
            // The transfer happens only when the origin is below the other container's
            // cutPlanePosition, compared as world-space y.
            if (vectorObj.y < otherLabObj.gmeObj.transform.TransformPoint(otherLabObj.labRongQi.cutPlanePosition).y)
            {
                // Up to realV of "gas_mH2" is sent from the container below into this one, and
                // both are redrawn.
                LabRongQi.SendYaoPin("gas_mH2", otherLabObj.chemContainer, labObj.chemContainer, realV);
                labObj.labRongQi.isReDrawAll = true;
                otherLabObj.labRongQi.isReDrawAll = true;
            }
        }
        if (gameObject.transform.parent.name == "GmePanelPopMenu") GameObject.Find("GmePanelPopMenu").SetActive(false);
        else
        {
            GameObject.Find("GmePanelMenu").SetActive(false);
        }
        labObj.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true;
    }
}

public class PMBZhuShui_S : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointDown()
    {
        LabObjectChem labObjChem;
        ChemYP chemYP;
        float nShouldHold;
        if (Lab3D.isShowingDialog) return;
        labObjChem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        // The container is emptied first, so the water added next replaces any previous contents.
        labObjChem.chemContainer.ClearYP();
        chemYP = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("water_symbol")];
        // The amount comes from the last HVStep row's second column minus 0.1, divided by
        // fenziliang. For example, 10.1 and 18 give 10 / 18 ≈ 0.556.
        nShouldHold = labObjChem.labRongQi.HVStep[labObjChem.labRongQi.HVCount - 1, 1] - 0.1f;
        labObjChem.chemContainer.AddYP("water_symbol", nShouldHold / chemYP.fenziliang);
        LabRongQi.ToStandardAPGasDX(labObjChem.chemContainer);
        labObjChem.labRongQi.isReDrawAll = true;
        if (gameObject.transform.parent.name == "GmePanelPopMenu") GameObject.Find("GmePanelPopMenu").SetActive(false);
        else
        {
            GameObject.Find("GmePanelMenu").SetActive(false);
        }
        // Unlike the first three handlers, this clears the stored selection name and moves the
        // object to the "ExpCanPut" layer.
        Lab3D.lastSelectedGmeObjName = string.Empty;
        labObjChem.labMenu.isShowing = false;
        labObjChem.gmeObj.layer = LayerMask.NameToLayer("ExpCanPut");
        Lab3D.isMouseCtrlButton = true;
    }
}

public class PMBZhengZhi_S : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointDown()
    {
        LabObjectChem labObjChem;
        GameObject zhibiaoqian;
        if (Lab3D.isShowingDialog) return;
        labObjChem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        // A missing or non-chemical object returns here before the menu is hidden.
        if (labObjChem == null) return;
        // Angle and rotation are reset only when isDaoZhi was set. The three tilt flags below are
        // cleared in every case.
        if (labObjChem.labRongQi.isDaoZhi)
        {
            labObjChem.labRongQi.forceDeg = 0f;
            labObjChem.labRongQi.oldQingDaoDeg = 0;
            labObjChem.gmeObj.transform.rotation = Quaternion.identity;
        }
        labObjChem.labRongQi.isQingDao = false;
        labObjChem.labRongQi.isForceDeg = false;
        labObjChem.labRongQi.isDaoZhi = false;
        labObjChem.labRongQi.isReDrawAll = true;
        zhibiaoqian = Lab3D.GetChildGameObjectStartsWith(labObjChem.gmeObj, "BiaoQian");
        if (zhibiaoqian != null)
        {
            // The test uses labObjChem.name, not gmeObj.name. A match sets the label child's X
            // tilt to −4 degrees; anything else gets zero.
            if (labObjChem.name.StartsWith("ZhiBiaoQian"))
            {
                zhibiaoqian.transform.localEulerAngles = new Vector3(-4, 0, 0);
            }
            else
            {
                zhibiaoqian.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }
        if (gameObject.transform.parent.name == "GmePanelPopMenu") GameObject.Find("GmePanelPopMenu").SetActive(false);
        else
        {
            GameObject.Find("GmePanelMenu").SetActive(false);
        }
        Lab3D.lastSelectedGmeObjName = string.Empty;
        labObjChem.labMenu.isShowing = false;
        labObjChem.gmeObj.layer = LayerMask.NameToLayer("ExpCanPut");
        Lab3D.isMouseCtrlButton = true;
    }
}
