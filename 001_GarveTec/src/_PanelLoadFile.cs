/*
 * Runs a load-file panel. Refresh rebuilds one row per entry of filesName, in order, under
 * gmeContentFileName. OK takes the first row whose toggle is on and loads the filesName entry at
 * that row's index through the "实验室场景" object, then destroys the panel. filesName must be filled
 * before Refresh, and it must not change between Refresh and OK, or row indexes stop matching
 * names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _PanelLoadFile : MonoBehaviour
{
    public GameObject gmeContentFileName;
    public List<string> filesName;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void Refresh()
    {
        // DestroyImmediate removes the child at once, and the i-- undoes the loop's step, so each
        // pass removes child 0 until none remain.
        for(int i=0; i<gmeContentFileName.transform.childCount; i++)
        {
            DestroyImmediate(gmeContentFileName.transform.GetChild(i).gameObject);
            i--;
        }

        for(int i=0; i<filesName.Count; i++)
        {
            GameObject lineFile = Instantiate(Resources.Load(@"_OneUIFun/Prefab/_TableLineFile")) as GameObject;
            lineFile.transform.SetParent(gmeContentFileName.transform);
            lineFile.transform.localScale = new Vector3(1, 1, 1);
            // Rows stack 20 units apart going down. For example, i=2 is placed at y=-40.
            lineFile.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -20 * i);
            // The label drops the text from the last dot on, so "test.expn" shows as "test". A
            // name with no dot makes Substring throw.
            lineFile.transform.Find("内容").Find("文件名").GetComponent<Text>().text = filesName[i].Substring(0, filesName[i].LastIndexOf('.'));
        }

        // The container only grows past seven rows. For example, 10 files give a height of 200.
        if(filesName.Count > 7)
        {
            gmeContentFileName.GetComponent<RectTransform>().sizeDelta = new Vector2(286, filesName.Count * 20);
        }
    }

    public void OK()
    {
        for(int i=0; i<gmeContentFileName.transform.childCount; i++)
        {
            if(gmeContentFileName.transform.GetChild(i).GetComponent<TableLineFile>().toggle.isOn)
            {
                // The row's child index is used as the filesName index, which holds because
                // Refresh creates the rows in list order.
                GameObject.Find("实验室场景").GetComponent<RunChemLab_S>().LoadFromFileKernel(filesName[i]);
                DestroyImmediate(gameObject);
                break;
            }
        }
    }

    public void Cancel()
    {
        DestroyImmediate(gameObject);
    }
}
