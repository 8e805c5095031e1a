/*
 * On pointer down, shows the keypad and makes this object's InputField its target.
 */
using UnityEngine;

public class Test_JianPan : MonoBehaviour
{
    public JianPan jianpan_s;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnPointDown()
    {
        jianpan_s.gameObject.SetActive(true);

        jianpan_s.input = GetComponent<UnityEngine.UI.InputField>();
    }
}
