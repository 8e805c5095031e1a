/*
 * Drives a movie panel whose clip number comes from ButtonMovies.num. Start picks that clip's text
 * block out of a loaded text resource, fills a title and up to five text lines, and stacks those
 * lines vertically by their measured height. It then starts the clip by setting an Animator bool
 * named after the number. FullScreen switches the panel between its normal layout and a
 * screen-sized one, saving the original rects on the way in so the way back can restore them.
 * Close re-enables cameras and canvases found by name and destroys this object, while the
 * AddRound/DeRound pairs start iTween value tweens guarded by flags that fun3 and fun4 reset.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;
using JLSGUbWRWlHBPFk832;
using UnityEngine.UI;


public class PlayMv : MonoBehaviour
{
    public GameObject gamBaiDuStopImage_playMv;
    public Material[] mt;
    public GameObject tt1;
    public GameObject tt2;
    public GameObject tt3;
    public GameObject tt4;
    public GameObject tt5;
    public GameObject tb;
    public GameObject mp;
    public GameObject Ttitle;
    public GameObject BigBackg;
    public GameObject SmallBackg;
    public GameObject ButtonClose;
    public GameObject ButtonClose1;
    public Sprite sp1;
    public Sprite sp2;
    public GameObject ButtonReplay;
    public GameObject ButtonPause;
    private float factor;
    /// <summary>
    /// True while the panel is in its normal layout, so the next FullScreen call expands it; each
    /// FullScreen call flips this flag.
    /// </summary>
    private bool fullScreenNext = true;
    /// <summary>
    /// These four fields, together with mph, are saved by FullScreen when it expands: mp's rect
    /// size and BigBackg's rect position and size. The restore branch reads them back.
    /// </summary>
    private float mpw;
    private float mph;
    private float bbx;
    private float bby;
    private float bbw;
    private float bbh;
    /// <summary>
    /// Gate for AddRound and DeRound. Either call clears it, and only fun3 sets it back, so no
    /// second tween can start until fun3 runs.
    /// </summary>
    private bool Canround1 = true;
    /// <summary>
    /// Gate for AddRound1 and DeRound1. Either call clears it, and only fun4 sets it back.
    /// </summary>
    private bool Canround2 = true;
    private string oldText;
    private string NewText;
    public Texture2D sp;
    public GameObject ani;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        this.gamBaiDuStopImage_playMv.SetActive(false);
        // When islinkedfromqck is set, the clip number is taken from qcknum. The flag is then
        // cleared, so later loads use ButtonMovies.num as it already stands.
        if (_CanvasMain_S.islinkedfromqck)
        {
            ButtonMovies.num = _CanvasMain_S.qcknum;
            _CanvasMain_S.islinkedfromqck = false;
        }
        // Animator bool parameters are named by the 1-based clip number. For example, num 4 sets
        // the bool "5", and fun clears the same one.
        this.ani.GetComponent<Animator>().SetBool((ButtonMovies.num + 1).ToString(), true);
        // Schedules a method by name to run 0.5 seconds later; RePlay schedules the same one.
        base.Invoke(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9288), 0.5f);
        string text = UnityEngine.Resources.Load(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2122)).ToString();
        int index = ButtonMovies.num + 1;
        // The clip's block runs from the first marker that starts with its number up to the second
        // marker that ends with it. Both markers must be in the resource: a missing one gives -1,
        // and Substring then throws.
        int start = text.IndexOf(index.ToString() + sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2144));
        int end = text.IndexOf(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2150) + index.ToString());
        text = text.Substring(start, end - start);

        int lineCount;
        // Sets how many body lines follow the title line in each clip's block, fixed per index;
        // for example, index 5 has 5 lines and index 3 has 1. Any other index gives 0, which
        // leaves every text untouched but still runs the layout below.
        switch (index)
        {
            case 1:
            case 2:
            case 6:
            case 11:
            case 12:
            case 15:
                lineCount = 4;
                break;
            case 4:
            case 7:
            case 8:
                lineCount = 3;
                break;
            case 9:
            case 10:
            case 13:
            case 14:
                lineCount = 2;
                break;
            case 3:
                lineCount = 1;
                break;
            case 5:
                lineCount = 5;
                break;
            default:
                lineCount = 0;
                break;
        }

        GameObject[] items = new GameObject[] { this.tt1, this.tt2, this.tt3, this.tt4, this.tt5 };
        if (lineCount > 0)
        {
            string[] lines = text.Split(new char[]
            {
                '\n'
            });
            // Sets how many characters are cut from the front of the title line: 2 for one-digit
            // indices and 3 for two-digit ones, so the number's extra digit is dropped as well.
            // lines[0] becomes the title, and lines[1..lineCount] fill tt1 onward.
            int prefix = index >= 10 ? 3 : 2;
            this.Ttitle.GetComponent<Text>().text = lines[0].Substring(prefix, lines[0].Length - prefix);
            for (int j = 0; j < items.Length; j++)
            {
                if (j < lineCount)
                {
                    items[j].GetComponent<Text>().text = lines[j + 1];
                }
                else
                {
                    // Unused slots are hidden, not removed, so they are still measured and
                    // positioned below. Because they come last, they do not move the visible ones.
                    items[j].SetActive(false);
                }
            }
        }

        // All preferred heights are read in one pass before any sizeDelta changes; then each item
        // gets width 188 and its own height.
        float[] heights = new float[items.Length];
        for (int j = 0; j < items.Length; j++)
        {
            heights[j] = items[j].GetComponent<Text>().preferredHeight;
        }
        for (int j = 0; j < items.Length; j++)
        {
            items[j].GetComponent<RectTransform>().sizeDelta = new Vector2(188f, heights[j]);
        }
        float[] positions = new float[items.Length];
        // Stacks the items from the top down. tt1's centre starts at -160, lowered by half of how
        // far its height exceeds 66, and each later centre sits 14 below the previous item's
        // bottom edge. Example: heights 66 and 40 give -160 and -160-14-33-20 = -227.
        positions[0] = -160f - (this.tt1.GetComponent<Text>().preferredHeight - 66f) / 2f;
        for (int j = 1; j < items.Length; j++)
        {
            positions[j] = positions[j - 1] - 14f - heights[j - 1] / 2f - heights[j] / 2f;
        }
        for (int j = 0; j < items.Length; j++)
        {
            items[j].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, positions[j]);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // Checked every frame: whenever this Canvas is not in screen-space overlay mode,
        // ButtonClose1 is hidden. Nothing in this class shows it again.
        if (base.GetComponent<Canvas>().renderMode != RenderMode.ScreenSpaceOverlay)
        {
            this.ButtonClose1.SetActive(false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FullScreen()
    {
        // When expanding, the current rects are saved first, because the following lines overwrite
        // them and the restore branch reads them back.
        if (this.fullScreenNext)
        {
            base.transform.position = new Vector3(-0.908f, -0.1f, 1f);
            this.mpw = this.mp.GetComponent<RectTransform>().sizeDelta.x;
            this.mph = this.mp.GetComponent<RectTransform>().sizeDelta.y;
            this.bbx = this.BigBackg.GetComponent<RectTransform>().anchoredPosition.x;
            this.bby = this.BigBackg.GetComponent<RectTransform>().anchoredPosition.y;
            this.bbw = this.BigBackg.GetComponent<RectTransform>().sizeDelta.x;
            this.bbh = this.BigBackg.GetComponent<RectTransform>().sizeDelta.y;
            this.ButtonClose1.GetComponent<Image>().sprite = this.sp1;
            this.mp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            // mp fills the whole screen, and BigBackg becomes a 30-high strip anchored at half the
            // screen height, with a far lower alpha than in the normal layout.
            this.mp.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            this.BigBackg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, Screen.height / 2f);
            this.BigBackg.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 30f);
            this.BigBackg.GetComponent<RawImage>().color = new Color(0.07450981f, 0.07450981f, 0.07450981f, 0.11764706f);
            this.SmallBackg.SetActive(false);
            this.tb.SetActive(false);
            this.fullScreenNext = false;
        }
        else
        {
            // When restoring, mp's position goes back to a fixed -111.47, while its size and
            // BigBackg's rect come from the values saved when expanding.
            base.transform.position = new Vector3(-0.908f, -0.1f, 0.55f);
            this.mp.GetComponent<RectTransform>().anchoredPosition = new Vector2(-111.47f, 0f);
            this.mp.GetComponent<RectTransform>().sizeDelta = new Vector2(this.mpw, this.mph);
            this.SmallBackg.SetActive(true);
            this.BigBackg.GetComponent<RectTransform>().anchoredPosition = new Vector2(this.bbx, this.bby);
            this.BigBackg.GetComponent<RectTransform>().sizeDelta = new Vector2(this.bbw, this.bbh);
            this.BigBackg.GetComponent<RawImage>().color = new Color(0.07450981f, 0.07450981f, 0.07450981f, 0.6666667f);
            this.ButtonClose1.GetComponent<Image>().sprite = this.sp2;
            this.tb.SetActive(true);
            this.fullScreenNext = true;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Close()
    {
        // Each object is looked up by name and re-enabled only if it is found, so Close still
        // completes when some are absent; this object is destroyed last.
        if (UnityEngine.GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9298)))
        {
            UnityEngine.GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9298)).GetComponent<Camera>().enabled = true;
        }
        if (UnityEngine.GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9316)))
        {
            UnityEngine.GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9316)).GetComponent<Camera>().enabled = true;
        }
        if (UnityEngine.GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9152)))
        {
            UnityEngine.GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9152)).GetComponent<Canvas>().enabled = true;
        }
        if (UnityEngine.GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9106)))
        {
            UnityEngine.GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9106)).GetComponent<Canvas>().enabled = true;
        }
        UnityEngine.Object.Destroy(base.gameObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RePlay()
    {
        // Restarts the clip the same way Start does: the bool for the current number is set again
        // and the same delayed method is scheduled.
        this.ButtonReplay.SetActive(false);
        this.ani.GetComponent<Animator>().SetBool((ButtonMovies.num + 1).ToString(), true);
        base.Invoke(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9288), 0.5f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddRound()
    {
        // Builds an iTween hash of alternating keys and values, with numeric values 0, 90 and 0.1
        // and two string values. DeRound passes 90 and 0 in reverse order.
        if (this.Canround1)
        {
            iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
            {
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9336),
                0f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9348),
                90f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9356),
                0.1f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9368),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9388),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9400),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9424)
            }));
            this.Canround1 = false;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeRound()
    {
        // Checks and clears Canround1, just as AddRound does.
        if (this.Canround1)
        {
            iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
            {
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9336),
                90f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9348),
                0f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9356),
                0.1f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9368),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9388),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9400),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9424)
            }));
            this.Canround1 = false;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void fun1(float value)
    {
        // Sets ButtonClose's z rotation to the given angle in degrees, with its x and y rotation
        // set to 0.
        this.ButtonClose.GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddRound1()
    {
        // Follows the same pattern as AddRound but on Canround2, with values 45 and 135 and
        // different string entries; DeRound1 swaps 45 and 135.
        if (this.Canround2)
        {
            iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
            {
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9336),
                45f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9348),
                135f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9356),
                0.1f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9368),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9436),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9400),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9448)
            }));
            this.Canround2 = false;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeRound1()
    {
        if (this.Canround2)
        {
            iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
            {
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9336),
                135f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9348),
                45f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9356),
                0.1f,
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9368),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9436),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9400),
                sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9448)
            }));
            this.Canround2 = false;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void fun2(float value)
    {
        // Sets ButtonClose1's z rotation to the given angle in degrees, with its x and y rotation
        // set to 0.
        this.ButtonClose1.GetComponent<RectTransform>().eulerAngles = new Vector3(0f, 0f, value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void fun3()
    {
        // Re-arms AddRound and DeRound.
        this.Canround1 = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void fun4()
    {
        // Re-arms AddRound1 and DeRound1.
        this.Canround2 = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ToPlay()
    {
        // Hides the pause button and enables the Animator again, since it only updates while
        // enabled.
        this.ButtonPause.SetActive(false);
        this.ani.GetComponent<Animator>().enabled = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShowButton()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void fun()
    {
        // Clears the bool that Start and RePlay set for the current clip number.
        this.ani.GetComponent<Animator>().SetBool((ButtonMovies.num + 1).ToString(), false);
    }
}
