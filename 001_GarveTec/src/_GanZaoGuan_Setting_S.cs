/*
 * Lets the user choose one of eleven preset substances for the chemistry lab object held in
 * Lab3D.menuLabObject, then refills that object's container with it. Awake keeps the object only
 * if it is a LabObjectChem and switches every toggle off. Each OnToggleNChanged handler turns the
 * other ten off when its own toggle switches on, so at most one stays selected. OnOk empties the
 * container, adds 100 g of the first selected preset, passes the container to
 * LabRongQi.UpdateChemContainer and sets isChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class _GanZaoGuan_Setting_S : MonoBehaviour
{
    /// <summary>
    /// Stays null when the menu object is not a LabObjectChem. OnOk uses it without a check, so
    /// OnOk assumes Awake found a valid object.
    /// </summary>
    LabObjectChem labObj;

    public Toggle toggle1;
    public Toggle toggle2;
    public Toggle toggle3;
    public Toggle toggle4;
    public Toggle toggle5;
    public Toggle toggle6;
    public Toggle toggle7;
    public Toggle toggle8;
    public Toggle toggle9;
    public Toggle toggle10;
    public Toggle toggle11;

    void Awake()
    {
        if (Lab3D.menuLabObject is LabObjectChem)
        {
            labObj = Lab3D.menuLabObject as LabObjectChem;
            if (labObj != null)
            {
                SetAllToggleFalse(0);
            }
        }
    }

    /// <summary>
    /// iExcept is the 1-based number of the toggle to leave as it is. A value of 0 matches no
    /// toggle, so Awake's call turns all eleven off. For example, iExcept 3 turns off toggles 1, 2
    /// and 4 through 11.
    /// </summary>
    void SetAllToggleFalse(int iExcept)
    {
        if (iExcept!=1) toggle1.isOn = false;
        if (iExcept!=2) toggle2.isOn = false;
        if (iExcept!=3) toggle3.isOn = false;
        if (iExcept!=4) toggle4.isOn = false;
        if (iExcept!=5) toggle5.isOn = false;
        if (iExcept!=6) toggle6.isOn = false;
        if (iExcept!=7) toggle7.isOn = false;
        if (iExcept!=8) toggle8.isOn = false;
        if (iExcept!=9) toggle9.isOn = false;
        if (iExcept!=10) toggle10.isOn = false;
        if (iExcept!=11) toggle11.isOn = false;
    }

    /// <summary>
    /// Only switching on has an effect, so switching a toggle off can leave none selected. If
    /// changing isOn on the other toggles fires their handlers, those handlers see isOn as false
    /// and do nothing.
    /// </summary>
    public void OnToggle1Changed()
    {
        if (toggle1.isOn) SetAllToggleFalse(1);
    }
    public void OnToggle2Changed()
    {
        if (toggle2.isOn) SetAllToggleFalse(2);
    }
    public void OnToggle3Changed()
    {
        if (toggle3.isOn) SetAllToggleFalse(3);
    }
    public void OnToggle4Changed()
    {
        if (toggle4.isOn) SetAllToggleFalse(4);
    }
    public void OnToggle5Changed()
    {
        if (toggle5.isOn) SetAllToggleFalse(5);
    }
    public void OnToggle6Changed()
    {
        if (toggle6.isOn) SetAllToggleFalse(6);
    }
    public void OnToggle7Changed()
    {
        if (toggle7.isOn) SetAllToggleFalse(7);
    }
    public void OnToggle8Changed()
    {
        if (toggle8.isOn) SetAllToggleFalse(8);
    }
    public void OnToggle9Changed()
    {
        if (toggle9.isOn) SetAllToggleFalse(9);
    }
    public void OnToggle10Changed()
    {
        if (toggle10.isOn) SetAllToggleFalse(10);
    }
    public void OnToggle11Changed()
    {
        if (toggle11.isOn) SetAllToggleFalse(11);
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnOk()
    {
        // Both phases are cleared first, so afterwards the container holds only the chosen preset.
        // If no toggle is on, the container is left empty.
        labObj.chemContainer.ClearSolid();
        labObj.chemContainer.ClearLiquid();

        // The toggles are checked in order from 1 to 11, and only the first one that is on adds
        // its named substance.
        if (toggle1.isOn)
        {
            labObj.chemContainer.AddYP_By_g("鳖氨肽16", 100.0f);
        }
        else if (toggle2.isOn)
        {
            labObj.chemContainer.AddYP_By_g("Y草药素", 100.0f);
        }
        else if (toggle3.isOn)
        {
            labObj.chemContainer.AddYP_By_g("CYP450拮抗草药素", 100.0f);
        }
        else if (toggle4.isOn)
        {
            labObj.chemContainer.AddYP_By_g("CYP1A2诱导草药素", 100.0f);
        }
        else if (toggle5.isOn)
        {
            labObj.chemContainer.AddYP_By_g("气虚甘草汤", 100.0f);
        }
        else if (toggle6.isOn)
        {
            labObj.chemContainer.AddYP_By_g("阳虚甘草汤", 100.0f);
        }
        else if (toggle7.isOn)
        {
            labObj.chemContainer.AddYP_By_g("照着甘草-基础", 100.0f);
        }
        else if (toggle8.isOn)
        {
            labObj.chemContainer.AddYP_By_g("照着甘草-气虚", 100.0f);
        }
        else if (toggle9.isOn)
        {
            labObj.chemContainer.AddYP_By_g("照着甘草-阳虚", 100.0f);
        }
        else if (toggle10.isOn)
        {
            labObj.chemContainer.AddYP_By_g("CYP2C9诱导草药素", 100.0f);
        }
        else if (toggle11.isOn)
        {
            labObj.chemContainer.AddYP_By_g("CYP3A4诱导草药素", 100.0f);
        }

        // After the contents change, the container is passed to LabRongQi.UpdateChemContainer with
        // 0f as the second argument, and the object is then marked as changed.
        LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);
        labObj.isChanged = true;
    }
}
