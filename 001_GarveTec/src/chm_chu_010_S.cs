/*
 * Sets up a chemistry lab scene in Unity and recolours the liquid in each container every frame
 * from a pH computed from its contents. Start fills in the scene names, the camera and the initial
 * reagents, and binds six LabObjectChem fields by matching the inspector GameObjects against
 * Lab3D.labObjs. Update uses YiQiColor, which calls GetPH, to pick a colour path for each
 * container, and falls back to RonQi_PH for three of them. Update assumes Start has already found
 * all six objects, because it reads those fields without checking them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

using System.Runtime.CompilerServices;
using JLSGUbWRWlHBPFk832;

public class chm_chu_010_S : MonoBehaviour
{

    /// <summary>
    /// Assigned in the inspector; Start compares each one by reference with the gmeObj of every
    /// Lab3D.labObjs entry.
    /// </summary>
    public GameObject gmeShiJiPing;
    public GameObject gmeShiGuanNa2CO3;
    public GameObject gmeLiangTong;
    public GameObject gmeFenTai;
    public GameObject gmeShiGuan;
    public GameObject gmeXiKouPing;

    /// <summary>
    /// Children whose names start with "BiaoQian". Only these four containers have a label, and
    /// BiaoQian_Rotate turns each label every frame.
    /// </summary>
    private GameObject BiaoQian_ShiJiPing;
    private GameObject BiaoQian_ShiGuanNa2CO3;
    private GameObject BiaoQian_FenTai;
    private GameObject BiaoQian_XiKouPing;

    /// <summary>
    /// Set by the loop in Start. A field stays null if no labObjs entry has the matching gmeObj.
    /// </summary>
    private LabObjectChem labObjShiJiPing;
    private LabObjectChem labObjShiGuanNa2CO3;
    private LabObjectChem labObjLiangTong;
    private LabObjectChem labObjFenTai;
    private LabObjectChem labObjShiGuan;
    private LabObjectChem labObjXiKouPing;

    private GameObject _YS;
    private bool _FindFenTai = false;
    private int i;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // CSXY reloads the scene using this same key.
        Lab3D.currentSceneName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(83584);
        BiaoQian_ShiJiPing = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPing, "BiaoQian");
        BiaoQian_ShiGuanNa2CO3 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanNa2CO3, "BiaoQian");
        BiaoQian_FenTai = Lab3D.GetChildGameObjectStartsWith(gmeFenTai, "BiaoQian");
        BiaoQian_XiKouPing = Lab3D.GetChildGameObjectStartsWith(gmeXiKouPing, "BiaoQian");

        //Sample Name for displaying beneath graph.
        Lab3D.currentSceneTitleName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(83610);
        //Sample Notes for displaying beneath graph.
        Lab3D.currentSceneNotesName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(83630);
        Lab3D.titleNamePY = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(83716);

        // Puts the camera 0.65 units in front of the z = 0 plane and slightly above its look-at
        // point.
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.08f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.08f, 0.1f, 0f);

        Lab3D.labScene.initfieldOfView1 = 60f;

        //实景背景颜色
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);

        Lab3D.labScene.initCamrea(GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);

        // Because the checks are if/else-if, each entry fills at most one field. If two entries
        // share a GameObject, the later one wins and gets the reagents added again.
        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiJiPing)
            {
                labObjShiJiPing = item as LabObjectChem;
                // Only this container uses AddYP_By_g; the others use AddYP. The species at key
                // 29556 is also added to FenTai and XiKouPing.
                labObjShiJiPing.chemContainer.AddYP_By_g(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 31.0739f);
                labObjShiJiPing.chemContainer.AddYP_By_g(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 54.06f);
                labObjShiJiPing.labRongQi.speedXiShuQD = 0.7f;
            }
            else if (item.gmeObj == gmeShiGuanNa2CO3)
            {
                labObjShiGuanNa2CO3 = item as LabObjectChem;
                labObjShiGuanNa2CO3.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(83446), 0.02f);
                
            }
            else if (item.gmeObj == gmeLiangTong)
            {
                labObjLiangTong = item as LabObjectChem;
            }
            else if (item.gmeObj == gmeFenTai)
            {
                labObjFenTai = item as LabObjectChem;
                labObjFenTai.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71142), 4f);
                labObjFenTai.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 3f);
            }
            else if (item.gmeObj == gmeShiGuan)
            {
                labObjShiGuan = item as LabObjectChem;
                // Update overwrites this every frame with 0.1389983, so the value only lasts until
                // the first frame.
                labObjShiGuan.labRongQi.maxHeightQD = 0.0973f;
                labObjShiGuan.chemContainer.isHydrogenion = true;
            }
            else if (item.gmeObj == gmeXiKouPing)
            {
                labObjXiKouPing = item as LabObjectChem;
                labObjXiKouPing.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82396), 0.2f);
                labObjXiKouPing.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2f);
                labObjXiKouPing.labRongQi.speedXiShuQD = 0.7f;
                // Only ShiGuan and XiKouPing get isHydrogenion set.
                labObjXiKouPing.chemContainer.isHydrogenion = true;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // These heights are forced every frame, so any change made to them elsewhere does not
        // last.
        labObjLiangTong.labRongQi.maxHeightQD = 0.1138188f;
        labObjShiGuan.labRongQi.maxHeightQD = 0.1389983f;
        labObjShiGuanNa2CO3.labRongQi.maxHeightQD = 0.1389983f;

        // YiQiColor returning true means pH > 7.5, so YanSe always takes its pink branch here. The
        // colour is therefore pink right away, whatever the BianSe tween is doing.
        if (YiQiColor(labObjShiGuan.chemContainer))
        {
            BianSe(Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)));
            YanSe(labObjShiGuan.chemContainer,gmeShiGuan);
        }
        else
        {
            // The container is not basic by YiQiColor's test, so RonQi_PH decides between the pink
            // and grey-blue colours.
            RonQi_PH(labObjShiGuan.chemContainer, gmeShiGuan);
        }
        if (YiQiColor(labObjShiGuanNa2CO3.chemContainer))
        {
            BianSe(Lab3D.GetChildGameObjectStartsWith(gmeShiGuanNa2CO3, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)));
            YanSe(labObjShiGuanNa2CO3.chemContainer,gmeShiGuanNa2CO3);
        }
        else
        {
            RonQi_PH(labObjShiGuanNa2CO3.chemContainer, gmeShiGuanNa2CO3);
        }
        if (YiQiColor(labObjLiangTong.chemContainer))
        {
            BianSe(Lab3D.GetChildGameObjectStartsWith(gmeLiangTong, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)));
            YanSe(labObjLiangTong.chemContainer,gmeLiangTong);
        }
        else
        {
            RonQi_PH(labObjLiangTong.chemContainer, gmeLiangTong);
        }
        // These last three checks have no else branch, so when YiQiColor is false their colour is
        // left as it is.
        if (YiQiColor(labObjFenTai.chemContainer))
        {
            BianSe(Lab3D.GetChildGameObjectStartsWith(gmeFenTai, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)));
            YanSe(labObjFenTai.chemContainer,gmeFenTai);            
        }
        if (YiQiColor(labObjXiKouPing.chemContainer))
        {
            BianSe(Lab3D.GetChildGameObjectStartsWith(gmeXiKouPing, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)));
            YanSe(labObjXiKouPing.chemContainer,gmeXiKouPing);
        }
        if (YiQiColor(labObjShiJiPing.chemContainer))
        {
            BianSe(Lab3D.GetChildGameObjectStartsWith(gmeShiJiPing, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)));
            YanSe(labObjShiJiPing.chemContainer,gmeShiJiPing);
        }

        BiaoQian_Rotate(labObjXiKouPing, BiaoQian_XiKouPing);
        BiaoQian_Rotate(labObjShiJiPing,BiaoQian_ShiJiPing);
        BiaoQian_Rotate(labObjShiGuanNa2CO3, BiaoQian_ShiGuanNa2CO3);
        BiaoQian_Rotate(labObjFenTai,BiaoQian_FenTai);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CSXY()
    {
        // Init1 resets Lab3D's shared state before the scene is loaded again under the name key
        // used in Start.
        Lab3D.Init1();
        SceneManager.LoadScene(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(83584));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void RonQi_PH(ChemContainer chem, GameObject Gme)
    {

        // Only looks for a positive mole count of the species at key 71142. Without it the colour
        // is not touched at all.
        bool Liquids = false;
        for (int i = 0; i < chem.yp.Count; i++)
        {
            if (chem.yp[i].symbol == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71142) && chem.yp_mol[i] > 0)
            {
                Liquids = true;
            }
        }

        if (Liquids == true)
        {
            float ph = GetPH(chem);
            // Logs once per call, which means once per frame for each container on this path.
            Debug.Log(ph);
            // Thresholds: above 8.2 the liquid fades to pink unless it is already pink, and at 7
            // or below it is set straight to grey-blue. For example, at pH 7.6 neither branch runs
            // and the colour stays the same.
            if (ph > 8.2)
            {
                if (Lab3D.GetChildGameObjectStartsWith(Gme, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)).GetComponent<MeshRenderer>().material.GetColor(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6670)) != new Color32(208, 89, 141, 95))
                {
                    BianSe(Lab3D.GetChildGameObjectStartsWith(Gme, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)));
                }
            }
            if (ph <= 7)
            {
                GameObject _LiquidMesh = Lab3D.GetChildGameObjectStartsWith(Gme, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
                _LiquidMesh.GetComponent<MeshRenderer>().material.SetColor(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6670), new Color32(180, 198, 204, 50));
            }
        }

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool YiQiColor(ChemContainer chemContainer)
    {
        // Returns true only when some entry with key 71142 has moles > 0 and the whole container's
        // pH is above 7.5. GetPH is recomputed for each matching entry.
        bool YiQi = false;
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i].symbol == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71142))
            {
                float mol = chemContainer.yp_mol[i];
                if (mol > 0)
                    if (GetPH(chemContainer) > 7.5f)
                        YiQi = true;
            }
        }
        return YiQi;
    }


    /// <summary>
    /// 根据物质的量计算溶液的pH值！！！！！！！！！
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private float GetPH(ChemContainer chemContainer)
    {
        // Only entries whose wutai matches one of four keys count. If several entries have the
        // same symbol, the last one's moles win. The result is 7 when all_yeti_tiji is 1E-10 or
        // less.
        int index = 0;
        float fHmol = 0f;
        float fOHmol = 0f;
        float fPH = 7f;
        index = 0;
        while (index < chemContainer.yp.Count)
        {
            if (chemContainer.yp[index].wutai == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23882) || chemContainer.yp[index].wutai == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23890) || chemContainer.yp[index].wutai == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23898) || chemContainer.yp[index].wutai == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23858))
            {
                if (chemContainer.yp[index].symbol == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62040))
                {
                    fHmol = chemContainer.yp_mol[index];
                }
                if (chemContainer.yp[index].symbol == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62056))
                {
                    fOHmol = chemContainer.yp_mol[index];
                }
            }
            index++;
        }
        if (chemContainer.all_yeti_tiji > 1E-10)
        {
            if (fHmol > 0f)
            {
                // The pH is -log10 of the H+ moles divided by the product of all_yeti_tiji and 0.001;
                // for example 0.001 mol in a volume of 1000 gives -log10(0.001) = 3.
                fPH = -Mathf.Log10(fHmol / (chemContainer.all_yeti_tiji * 0.001f));
            }
            else if (fOHmol > 0f)
            {
                // With no fHmol but some fOHmol, the result is the maximum, 14.
                fPH = 14f;
            }
            // Caps the log result. For example, 1E-20 mol in a volume of 1000 gives 17, which
            // becomes 14.
            fPH = ((fPH > 14f) ? 14f : fPH);
            // Equal positive amounts count as neutral, whatever the volume.
            if (fHmol > 0f && fOHmol > 0f && fHmol == fOHmol)
            {
                fPH = 7f;
            }
            // Any excess of fOHmol gives 14, even with fHmol present. The two amounts are never
            // subtracted: with fHmol 0.003 and fOHmol 0.002, the pH comes from the full 0.003.
            if (fOHmol > fHmol)
            {
                fPH = 14f;
            }
        }
        return fPH;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BianSe(GameObject _LiquidMesh)
    {
        // Starts the one-second iTween.ColorTo toward pink only when the material's current colour
        // differs from pink, so while it stays pink the repeated per-frame calls do nothing.
        bool isPink = true;
        if (_LiquidMesh.GetComponent<MeshRenderer>().material.GetColor(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6670)) != new Color32(208, 89, 141, 95))
        {
            isPink = false;
        }
        if (!isPink)
        {
            iTween.ColorTo(_LiquidMesh, new Color32(208, 89, 141, 95), 1f);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void BiaoQian_Rotate(LabObjectChem Labobj,GameObject gameBiaoQian)
    {
        // A tilted container (isQingDao) gets its label at zero rotation; otherwise the label is
        // turned 270 degrees about Y.
        if (Labobj.labRongQi.isQingDao)
        {
            gameBiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            gameBiaoQian.transform.localEulerAngles = new Vector3(0, 270, 0);
        }

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void YanSe(ChemContainer che,GameObject gme)
    {
        // Sets the colour instantly with no tween: pink above pH 7, otherwise grey-blue. It finds
        // the child with GetChildGameObjectByName, while the rest of the class uses
        // GetChildGameObjectStartsWith with the same key.
        if(GetPH(che) > 7)
        Lab3D.GetChildGameObjectByName(gme, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)).GetComponent<MeshRenderer>().material.SetColor(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6670), new Color32(208, 89, 141, 95));
        else
            Lab3D.GetChildGameObjectByName(gme, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)).GetComponent<MeshRenderer>().material.SetColor(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6670), new Color32(180, 198, 204, 50));
    }

}
