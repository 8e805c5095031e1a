/*
 * Shows the reactions held by the selected lab object as a scrolling table of equations, rebuilt
 * from that object's chemical container on every frame. Awake finds the panel's child objects by
 * name prefix, clears leftover rows and binds to the last selected lab object. Start calls Update
 * once so the table is filled before the first frame draws. Each Update copies the reactions into
 * a panel-owned container, sorts them by remaining moles, grows or shrinks the row objects to
 * match the shown count, formats each row's equation, condition and arrow, then resizes the panels
 * for at most twelve visible rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelChemContainerFCS_S : MonoBehaviour
{
    private RectTransform RTPanelForControlTable;
    private RectTransform RTPanelForControlScroll;
    private RectTransform RTTableContent;
    private RectTransform RTScrollViewTableBody;
    private RectTransform RTPanelTable;
    private GameObject gmeTableContent;
    private GameObject gmePanelTable;
    /// <summary>
    /// Stays null when the last selected object is not a LabObjectChem, and then Update skips all
    /// table work.
    /// </summary>
    private LabObjectChem labObj;
    private Text titleText;
    /// <summary>
    /// Panel-owned container, created in Awake only when labObj is found; Update refills it from
    /// labObj each frame and sorts it.
    /// </summary>
    private ChemContainer chemContainer;
    /// <summary>
    /// Row count after the last Update: the number of row objects under the table content, and the
    /// row count behind every panel height. Starts at 0, so the first Update instantiates every
    /// row.
    /// </summary>
    private int FCSCount;
    /// <summary>
    /// Most rows shown at once before the table scrolls; at 19.5 units per row this caps the
    /// visible height at 234.
    /// </summary>
    private int FCSCountLimit = 12;
    /// <summary>
    /// Arrow sprite loaded in Awake and put on a row's image only when ChemCommon.FcsStyle is 2.
    /// </summary>
    private Sprite JianTou;

    /// <summary>
    /// Must finish before the first Update, since Update relies on every reference found here.
    /// </summary>
    void Awake()
    {
        gmePanelTable = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25980));
        RTPanelTable = gmePanelTable.GetComponent<RectTransform>();

        RTPanelForControlTable = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26012)).GetComponent<RectTransform>();
        RTPanelForControlScroll = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26056)).GetComponent<RectTransform>();
        RTTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23462)).GetComponent<RectTransform>();
        RTScrollViewTableBody = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26102)).GetComponent<RectTransform>();

        titleText = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26144)).GetComponent<Text>();

        gmeTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23462));

        // Clears rows left in the template so FCSCount, which starts at 0, matches the real rows.
        // Destroy takes effect at frame end, so childCount stays fixed while this loop runs.
        for (int i = 0; i < gmeTableContent.transform.childCount; i++)
        {
            Destroy(gmeTableContent.transform.GetChild(i).gameObject);
        }

        // Binds to whichever object was last selected; the "as" cast leaves labObj null for any
        // other object type.
        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        if (labObj != null)
        {
            titleText.text = labObj.showName;
            chemContainer = new ChemContainer();
        }

        JianTou = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26166), typeof(Sprite)) as Sprite;

    }

    void Start()
    {
        // Resets the panel's local rotation so it faces the same way as its parent.
        transform.localEulerAngles = Vector3.zero;

        // Builds the table at once instead of waiting a frame, so the panel never shows empty rows
        // or zero sizes.
        Update();
    }



    /// <summary>
    /// Runs every frame and rebuilds all row text, colours and positions from the current reaction
    /// state.
    /// </summary>
    void Update()
    {
        if (labObj != null)
        {
            // Copy refills the panel's container, and the sort below reorders that container's fcs
            // list.
            chemContainer.Copy(labObj.chemContainer);

            //按剩余摩尔数从大到小排序
            for (int a = 0; a < chemContainer.fcs.Count - 1; a++)
            {
                // Bubble sort, largest fLastMol first. Each pass carries the smallest value to the
                // end; for 0.1, 0.5, 0.3 the first pass swaps twice and gives 0.5, 0.3, 0.1.
                // Because the compare is strict, equal values keep their order.
                for (int b = 0; b < chemContainer.fcs.Count - 1 - a; b++)
                {
                    if (chemContainer.fcs[b].fLastMol < chemContainer.fcs[b + 1].fLastMol)
                    {
                        ChemFCS fcsTemp = chemContainer.fcs[b + 1];
                        chemContainer.fcs[b + 1] = chemContainer.fcs[b];
                        chemContainer.fcs[b] = fcsTemp;
                    }
                }
            }

            titleText.text = labObj.showName + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26252);

            // Counts only reactions with canBeShow set, because hidden reactions get no row.
            int showCount = chemContainer.fcs.Count;
            for (int g = 0; g < chemContainer.fcs.Count; g++)
            {
                if (!chemContainer.fcs[g].canBeShow)
                {
                    showCount--;
                }
            }
            if (showCount == 0)
            {
                // Keeps at least one row so the empty-table message below has a row to show in.
                showCount = 1;
            }

            if (showCount < FCSCount)
            {
                // Shrinking from 5 rows to 3 removes 2, always taken from the front of the child
                // list.
                int removeCount = FCSCount - showCount;
                for (int i = 0; i < removeCount; i++)
                {
                    Destroy(gmeTableContent.transform.GetChild(i).gameObject);
                }
            }
            else if (showCount > FCSCount)
            {
                GameObject gmeNewOne;
                for (int i = 0; i < showCount - FCSCount; i++)
                {
                    // New rows come from a prefab loaded through Resources. SetParent keeps world
                    // placement, so scale, rotation and, for the two showModel values, local z are
                    // reset to lie flat in the table.
                    gmeNewOne = Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26262)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                    gmeNewOne.transform.SetParent(gmeTableContent.transform);
                    gmeNewOne.transform.localScale = new Vector3(1f, 1f, 1f);

                    if (Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(14072) || Lab3D.showModel == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7380))
                    {
                        gmeNewOne.transform.localPosition = new Vector3(gmeNewOne.transform.localPosition.x, gmeNewOne.transform.localPosition.y, 0f);
                    }
                    gmeNewOne.transform.localEulerAngles = Vector3.zero;
                }
            }
            // Stored only after the add or remove, so the next frame compares against the rows
            // that now exist.
            FCSCount = showCount;

            // Only true when the container holds no reactions at all. The first row then shows
            // fixed text and its image child is hidden.
            if (chemContainer.fcs.Count == 0)
            {
                GameObject gmeFirst = gmeTableContent.transform.GetChild(0).gameObject;
                Lab3D.GetChildGameObjectStartsWith(gmeFirst, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24044)).GetComponent<Text>().text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26410);
                Lab3D.GetChildGameObjectStartsWith(gmeFirst, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26416)).SetActive(false);
            }
            else
            {
                // Turns the first row's image back on, since an earlier empty frame may have
                // hidden it.
                Lab3D.GetChildGameObjectStartsWith(gmeTableContent.transform.GetChild(0).gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26416)).SetActive(true);
                int row = 0;
                for (int i = 0; i < chemContainer.fcs.Count; i++)
                {
                    if (!chemContainer.fcs[i].canBeShow)
                    {
                        continue;
                    }

                    ChemFCS fcs = chemContainer.fcs[i];

                    // row counts only shown reactions, so hidden ones leave no gaps and row never
                    // reaches showCount.
                    GameObject gmeTemp = gmeTableContent.transform.GetChild(row).gameObject;
                    gmeTemp.transform.localPosition = new Vector3(gmeTemp.transform.localPosition.x, gmeTemp.transform.localPosition.y, 0f);
                    // Names the row after its reaction, so the row can be found by name.
                    gmeTemp.name = fcs.name;
                    row++;

                    Text textEquation = Lab3D.GetChildGameObjectStartsWith(gmeTemp, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24044)).GetComponent<Text>();
                    Text textCondition = Lab3D.GetChildGameObjectStartsWith(gmeTemp, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24058)).GetComponent<Text>();
                    UnityEngine.UI.Image image = Lab3D.GetChildGameObjectStartsWith(gmeTemp, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26416)).GetComponent<UnityEngine.UI.Image>();

                    textCondition.text = null;

                    bool bDark = false;
                    // The colour state depends on whether the row's image child is active. An
                    // inactive image, or a spent reaction in the one named scene, leads to the
                    // all-black, no-shadow branch below.
                    if (Lab3D.GetChildGameObjectStartsWith(gmeTemp, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26416)).activeSelf)
                    {
                        if (ChemCommon.FcsStyle == 2) { image.sprite = JianTou; }

                        // A reaction counts as active while it has more than 1e-30 mol left. It is
                        // drawn white with shadows; a spent one is drawn grey outside that scene.
                        if (fcs.fLastMol > 1e-30)
                        {
                            textEquation.color = Color.white;
                            textEquation.GetComponent<Shadow>().enabled = true;
                            textCondition.color = Color.white;
                            textCondition.GetComponent<Shadow>().enabled = true;
                            image.color = Color.white;
                            image.GetComponent<Shadow>().enabled = true;
                        }
                        else if (Lab3D.currentSceneName != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7590))
                        {
                            textEquation.color = Color.gray;
                            textEquation.GetComponent<Shadow>().enabled = false;
                            textCondition.color = Color.gray;
                            textCondition.GetComponent<Shadow>().enabled = false;
                            image.color = Color.gray;
                            image.GetComponent<Shadow>().enabled = false;
                        }
                        else
                        {
                            textEquation.color = Color.black;
                            bDark = true;
                        }
                    }
                    else
                    {
                        bDark = true;
                    }

                    if (bDark)
                    {
                        textEquation.GetComponent<Shadow>().enabled = false;
                        textCondition.color = Color.black;
                        textCondition.GetComponent<Shadow>().enabled = false;
                        image.color = Color.black;
                        image.GetComponent<Shadow>().enabled = false;
                    }

                    string strEquation = string.Empty;
                    bool bReactantMark = false;
                    bool bReactantState = false;

                    // Builds the reactant side term by term. A coefficient is written only when it
                    // is not 1, so coefficient 2 gives "2" before the formula. The flags record
                    // whether any reactant ends with either of the checked suffixes.
                    for (int j = 0; j < fcs.reactantCount; j++)
                    {
                        string reactant = fcs.strReactant[j];
                        if (reactant.EndsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25702)))
                        {
                            bReactantMark = true;
                        }
                        if (reactant.EndsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25714)) || reactant.EndsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25726)))
                        {
                            bReactantState = true;
                        }

                        if (fcs.iReactant[j] != 1)
                        {
                            strEquation = strEquation + fcs.iReactant[j];
                        }
                        // The formula is the text before the last separator string, turned into
                        // the display form by NormalSymbol_To_UpDownSymbol. An entry without the
                        // separator makes LastIndexOf return -1, and Substring then throws.
                        strEquation = strEquation + ChemCommon.NormalSymbol_To_UpDownSymbol(
                            reactant.Substring(0, reactant.LastIndexOf(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23700))));

                        if (reactant == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26430))
                        {
                            strEquation = strEquation + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26448);
                        }
                        strEquation = strEquation + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6844);

                        // The joiner goes only between terms, never after the last one.
                        if (j < fcs.reactantCount - 1)
                        {
                            strEquation = strEquation + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25742);
                        }
                    }

                    strEquation = strEquation + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25750);

                    for (int j = 0; j < fcs.productCount; j++)
                    {
                        string product = fcs.strProduct[j];

                        if (fcs.iProduct[j] != 1)
                        {
                            strEquation = strEquation + fcs.iProduct[j];
                        }
                        strEquation = strEquation + ChemCommon.NormalSymbol_To_UpDownSymbol(
                            product.Substring(0, product.LastIndexOf(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23700))));

                        // Products get the suffix-based marks only when no reactant carried the
                        // same suffix, so a mark shows only on a side whose reactants lack it.
                        if (!bReactantMark && product.EndsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25702)))
                        {
                            strEquation = strEquation + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9052);
                        }
                        if (!bReactantState && (product.EndsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25714)) || product.EndsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25726))))
                        {
                            strEquation = strEquation + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8960);
                        }
                        strEquation = strEquation + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6844);

                        if (j < fcs.productCount - 1)
                        {
                            strEquation = strEquation + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25742);
                        }
                    }

                    textEquation.text = strEquation;

                    //文本框宽度一半
                    float equationWidth = textEquation.preferredWidth;
                    int arrowIndex = textEquation.text.IndexOf(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26458));
                    // Measures the text that comes before the arrow marker, at font size 12. The
                    // marker must be present, because IndexOf would return -1 and Substring would
                    // throw.
                    textCondition.text = textEquation.text.Substring(0, arrowIndex) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26466);
                    textCondition.fontSize = 12;
                    float offsetText = textCondition.preferredWidth;
                    // If the equation text is centred on its anchor, the marker starts at x −
                    // width/2 + prefix width. For a 200-wide equation with an 80-wide prefix,
                    // offsetText is 20 and the marker sits at x − 20.
                    offsetText = equationWidth / 2f - offsetText;

                    //左边
                    RectTransform rtCondition = textCondition.GetComponent<RectTransform>();
                    rtCondition.anchoredPosition = new Vector2(textEquation.GetComponent<RectTransform>().anchoredPosition.x - offsetText, rtCondition.anchoredPosition.y);
                    // Clears the text used only for measuring, so a reaction without a condition
                    // shows nothing.
                    textCondition.text = null;

                    if (fcs.strCondition.Length >= 1)
                    {
                        string strCondition = fcs.strCondition;
                        // Each Replace rewrites or removes fixed substrings of the stored
                        // condition, in the order listed, before its length is checked.
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26472), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26492));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25760), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25774));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25782), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25794));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25806), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25816));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25826), string.Empty);
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25846), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26492));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25862), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25870));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25878), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25886));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25894), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25902));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25910), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25918));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25926), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25934));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25942), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25950));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23874), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24144));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26498), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26522));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26534), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26560));
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26574), string.Empty);
                        strCondition = strCondition.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26592), string.Empty);

                        // Longer conditions get a smaller font, a wider marker in the equation and
                        // a stretched arrow image. Conditions over 8 characters use font 5 and a
                        // 2× image width; 6 to 8 characters use font 6 and a 1.5× width.
                        if (strCondition.Length > 8)
                        {
                            textCondition.fontSize = 5;
                            strEquation = strEquation.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26458), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26630));
                            textEquation.text = strEquation;
                            image.transform.localScale = new Vector3(2f, 1f, 1f);
                        }
                        else if (strCondition.Length >= 6)
                        {
                            textCondition.fontSize = 6;
                            strEquation = strEquation.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26458), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26602));
                            textEquation.text = strEquation;
                            image.transform.localScale = new Vector3(1.5f, 1f, 1f);
                        }
                        else
                        {
                            textCondition.fontSize = 6;
                        }

                        textCondition.text = strCondition;
                    }

                    // Swaps any marker still in the string for its final display string before the
                    // equation text is set.
                    strEquation = strEquation.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26458), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8866));
                    textEquation.text = strEquation;

                    RectTransform rtJiantou = image.GetComponent<RectTransform>();
                    // Puts the arrow image at the same marker offset as the condition, on the
                    // equation's baseline height.
                    rtJiantou.anchoredPosition = new Vector2(textEquation.GetComponent<RectTransform>().anchoredPosition.x - offsetText, textEquation.GetComponent<RectTransform>().anchoredPosition.y);
                }
            }
        }



        // Runs even when labObj is null, and then FCSCount stays 0 and every height is 0. Above
        // twelve rows the frames stop at 234 units and the content, sized below, scrolls inside
        // them.
        if (FCSCount > FCSCountLimit)
        {
            //标题框和滚动表格框高度
            RTPanelForControlTable.sizeDelta = new Vector2(14f + 300f, 19.5f * FCSCountLimit);

            //滚动表格框以内容高度为准
            RTScrollViewTableBody.sizeDelta = new Vector2(26f + 300f, 19.5f * FCSCountLimit);


            //滚动表格框的高度以内容高度为准
            RTPanelForControlScroll.sizeDelta = new Vector2(12f, 19.5f * FCSCountLimit);
        }
        else
        {
            // With twelve rows or fewer, the frames fit the rows exactly; for 5 rows the height is
            // 97.5.
            RTPanelForControlTable.sizeDelta = new Vector2(14f + 300f, 19.5f * FCSCount);
            RTScrollViewTableBody.sizeDelta = new Vector2(26f + 300f, 19.5f * FCSCount);

            RTPanelForControlScroll.sizeDelta = new Vector2(12f, 19.5f * FCSCount);
        }



        // The outer panel always takes the scroll view's size, so it shrinks and grows with it.
        RTPanelTable.sizeDelta = RTScrollViewTableBody.sizeDelta;


        // The content height counts every row, not only visible ones. For 15 rows it is 292.5
        // inside a 234-high view, which leaves 58.5 units to scroll.
        RTTableContent.sizeDelta = new Vector2(310f, 19.5f * FCSCount);

    }
}
