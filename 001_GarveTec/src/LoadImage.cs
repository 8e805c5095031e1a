/*
 * Loads the image file at the local `path` when the object starts and shows it as a sprite on the
 * first child's Image.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

//大图上的
public class LoadImage : MonoBehaviour
{
    private Image image;
    public string path;

    private void Start()
    {
        image = transform.GetChild(0).GetComponent<Image>();
        StartCoroutine(LoadByWWW(path, image));
    }


    IEnumerator LoadByWWW(string path, Image image)
    {
        path = "file://" + path;
        using (WWW www = new WWW(path))
        {
            // 等待下载
            yield return www;
            if (www.isDone && www.error == null)
            {
                // 显示图片
                Texture2D tex = www.texture;
                image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                Debug.Log(www.error);
            }
        }
    }
}
