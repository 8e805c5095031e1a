/*
 * Loads a scene in the background, using the build index stored in PlayerPrefs under
 * LvLChooseE.cc, and keeps it from activating until a slider has eased up to full. The coroutine
 * copies the load progress into target and sets it to 1 once progress reaches 0.9. Update then
 * moves the slider toward target and activates the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingPage : MonoBehaviour
{
    public Slider slider;

    private float target;
    private float progress;
    private AsyncOperation op;
    private float dtimer;

    void Start()
    {
        op = SceneManager.LoadSceneAsync(PlayerPrefs.GetInt(LvLChooseE.cc));
        op.allowSceneActivation = false;
        slider.value = 0;
        StartCoroutine(progressLoading());
    }

    IEnumerator progressLoading()
    {
        while (true)
        {
            target = op.progress;
            if (target >= 0.9f)
            {
                target = 1;
                yield break;
            }
            yield return 0;
        }
    }
    void Update()
    {  
        // The blend factor grows with elapsed time: after 5 seconds it is 0.1 per frame.
        slider.value = Mathf.Lerp(slider.value, target, dtimer * 0.02f);
        dtimer += Time.deltaTime;

        if(slider.value > 0.99f)
        {
            slider.value = 1;
            op.allowSceneActivation = true;
        }
    }
}
