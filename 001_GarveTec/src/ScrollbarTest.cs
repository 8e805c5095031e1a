/*
 * Each frame, sets the bounds Valeft and Varight from the node string in
 * LordeTia_Labs.currentNode, with one fixed pair for each of three nodes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ScrollbarTest : MonoBehaviour
{
    public Scrollbar tmpScrollbar;
    public GameObject gmePanelQJXButtons;
    float scrollCurrentValueQJX;

    float Valeft;
    float Varight;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Matches are exact string comparisons; any other node leaves the last pair in place, or
        // zero before any match.
        if (LordeTia_Labs.currentNode == "1-4")
        {
            Valeft = 7814;
            Varight = 15122.8f;
        }
        else if (LordeTia_Labs.currentNode == "1-6")
        {
            Valeft = 1542;
            Varight = 2578.8f;
        }
        else if (LordeTia_Labs.currentNode == "2-7(2-1)")
        {
            Valeft = 6274;
            Varight = 12042.8f;
        }
    }
}
