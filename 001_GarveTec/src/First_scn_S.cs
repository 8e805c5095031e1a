/*
 * Sets a 1600x900 windowed resolution on awake, then loads scene build index 1.
 */
using UnityEngine;

public class First_scn_S : MonoBehaviour
{
    void Awake()
    {
        Screen.SetResolution(1600, 900, false);//初始化分辨率

        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
