/*
 * Renders the float Value on a four-digit display. Start looks up child objects Number1–Number4
 * and Point1–Point3 by name, so it must run before any formatting routine touches them. Each
 * frame, Update formats Value as a string and finds the position of the '.', which lights at most
 * one point object. It then removes the dot and writes the first four characters to Number4
 * (leftmost) through Number1 (rightmost). Two other formatting variants, unsigned four-digit and
 * signed three-digit, are present, but Update calls only the signed four-digit one.
 */
using System.Globalization;
using DG.Tweening;
using UnityEngine;

public class Common_Digit_4_S : MonoBehaviour
{

    /// <summary>
    /// Number1 receives the rightmost character and Number4 the leftmost.
    /// </summary>
    private Common_Digit_Number_S Number1;
    private Common_Digit_Number_S Number2;
    private Common_Digit_Number_S Number3;
    private Common_Digit_Number_S Number4;

    /// <summary>
    /// Point1 lights when the dot follows the third character, Point2 the second, and Point3 the
    /// first.
    /// </summary>
    private GameObject Point1;
    private GameObject Point2;
    private GameObject Point3;

    /// <summary>
    /// Range only limits the Inspector slider; code can still assign values outside -999..9999, and
    /// the formatters clamp them.
    /// </summary>
    [SerializeField] [Range(-999, 9999)] public float Value;


    // Start is called before the first frame update

    void Start()
    {

        Number1 = GetChild("Number1").GetComponent<Common_Digit_Number_S>();
        Number2 = GetChild("Number2").GetComponent<Common_Digit_Number_S>();
        Number3 = GetChild("Number3").GetComponent<Common_Digit_Number_S>();
        Number4 = GetChild("Number4").GetComponent<Common_Digit_Number_S>();

        Point1 = GetChild("Point1");
        Point2 = GetChild("Point2");
        Point3 = GetChild("Point3");
    }

    // Update is called once per frame
    void Update()
    {
        UpdateShowSigned4();
    }

    /// <summary>
    /// Searches direct children only and returns the first whose name matches, or null if none
    /// does.
    /// </summary>
    private GameObject GetChild(string childName)
    {
        foreach (Transform VARIABLE in gameObject.transform)
        {
            if (VARIABLE.gameObject.name == childName)

            {
                return VARIABLE.gameObject;

            }
        }

        return null;
    }


    /// <summary>
    /// Example: 12.345 becomes "12.345", with the dot at index 2 lighting Point2, and shows as
    /// 1,2,3,4. Digits past the fourth are dropped.
    /// </summary>
    void UpdateShowUnsigned4()
    {
        float temp;
        string _showNumber;
        int _index; //小数点位置
        // Anything at or below 0.0001, negatives included, is treated as zero.
        if (Value >= 10000)
        {
            temp = 9999;
        } //限值到9999
        else if (Value <= 0.0001)
        {
            temp = 0;
        }
        else
        {
            temp = Value;
        }

        _showNumber = temp.ToString("F3");

        while (_showNumber[_showNumber.Length - 1] == '0')
        {
            _showNumber = _showNumber.Substring(0, _showNumber.Length - 1); //避免出现 4.30情况
        }

        // Left-padding to five characters keeps small values right-aligned: 4.3 becomes "004.3"
        // and lights Point1.
        while (_showNumber.Length < 5)
        {
            _showNumber = "0" + _showNumber; //避免出现 .324情况
        }

        _index = _showNumber.IndexOf('.');

        Point1.SetActive(_index == 3);
        Point2.SetActive(_index == 2);
        Point3.SetActive(_index == 1);

        _showNumber = _showNumber.Substring(0, _index) + _showNumber.Substring(_index + 1, _showNumber.Length - _index - 1);

        Number4.Value = _showNumber[0];
        Number3.Value = _showNumber[1];
        Number2.Value = _showNumber[2];
        Number1.Value = _showNumber[3];
    }

    /// <summary>
    /// The leftmost position holds the sign, leaving three digits. Example: -4.5 becomes "04.5" and
    /// then "-04.5", showing -,0,4,5 with Point1 lit.
    /// </summary>
    void UpdateShowSigned3()
    {
        //符号1、、、、0～999的正整数
        bool bMinus;
        float temp;
        string _showNumber;
        int _index;

        bMinus = Value < 0;

        temp = Mathf.Abs(Value);

        if (temp >= 1000)
        {
            temp = 999;
        } //限值到999
        else if (temp <= 0.001)
        {
            temp = 0;
        }

        _showNumber = temp.ToString("F2");

        while (_showNumber[_showNumber.Length - 1] == '0')
        {
            _showNumber = _showNumber.Substring(0, _showNumber.Length - 1); //避免出现 4.30情况
        }

        while (_showNumber.Length < 4)
        {
            _showNumber = "0" + _showNumber; //避免出现 .32情况
        }

        // After trimming and padding, zero formats as "000.", so this test keeps a minus sign off
        // a zero reading.
        if (bMinus && _showNumber != "000.")
        {
            _showNumber = "-" + _showNumber;
        }
        else
        {
            _showNumber = "0" + _showNumber;
        }

        _index = _showNumber.IndexOf('.');

        Point1.SetActive(_index == 3);
        Point2.SetActive(_index == 2);
        Point3.SetActive(_index == 1);

        _showNumber = _showNumber.Substring(0, _index) + _showNumber.Substring(_index + 1, _showNumber.Length - _index - 1);

        Number4.Value = _showNumber[0];
        Number3.Value = _showNumber[1];
        Number2.Value = _showNumber[2];
        Number1.Value = _showNumber[3];
    }
    
    /// <summary>
    /// Each band picks a decimal count so the sign and digits fill four places. Example: 3.14159
    /// formats with F3 as "3.142", lights Point3 and shows 3,1,4,2.
    /// </summary>
    void UpdateShowSigned4()
    {
        string _showNumber;
        int _index;

        if (Value <= -999)
        {
            _showNumber = "-999";
        }
        else if (Value <= -100)
        {
            _showNumber = Value.ToString("F0");
        }
        else if (Value <= -10)
        {
            _showNumber = Value.ToString("F1");
        }
        else if (Value <= -0.01)
        {
            _showNumber = Value.ToString("F2");
        }
        else if (Value < 0.001)
        {
            _showNumber = "00.000";
        }
        else if (Value < 10)
        {
            _showNumber = Value.ToString("F3");
        }
        else if (Value < 100)
        {
            _showNumber = Value.ToString("F2");
        }
        else if (Value < 1000)
        {
            _showNumber = Value.ToString("F1");
        }
        else if (Value < 9999)
        {
            _showNumber = Value.ToString("F0");
        }
        else
        {
            _showNumber = "9999";
        }
            
        // Cultures that use a comma decimal separator would otherwise produce no '.' and leave
        // every point dark.
        _showNumber = _showNumber.Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ".");

        _index = _showNumber.IndexOf('.');

        // Formats with F0, and the clamped strings, contain no dot, so all points are turned off.
        if (_index >= 0)
        {
            Point1.SetActive(_index == 3);
            Point2.SetActive(_index == 2);
            Point3.SetActive(_index == 1);

            _showNumber = _showNumber.Substring(0, _index) + _showNumber.Substring(_index + 1, _showNumber.Length - _index - 1);
        }
        else
        {
            Point1.SetActive(false);
            Point2.SetActive(false);
            Point3.SetActive(false);
        }

        Number4.Value = _showNumber[0];
        Number3.Value = _showNumber[1];
        Number2.Value = _showNumber[2];
        Number1.Value = _showNumber[3];
    }
}
