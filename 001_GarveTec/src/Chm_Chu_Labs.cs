/*
 * Keeps a fixed table of 105 labs in four parallel arrays, where slot i of each array describes
 * the same lab, plus a few public fields holding shared state. The static constructor allocates
 * 180-slot arrays and resets that state. init must then run to fill slots 0 to 104 and raise
 * labCount from 0 to 105. The three lookups compare a scene key against strUnityNO and return
 * either the slot index or the stored lab name minus its first three characters. Every string init
 * stores comes from AiVF0Wc6T called with an integer argument.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

using mVjiDBJbRPt2wl7USA;
	
/// <summary>
/// Static, so each field is a single copy shared by the whole process; anything that writes
/// currentNode, currentScene or isPassNetFailed changes the value every other reader sees.
/// </summary>
public static class Chm_Chu_Labs
{
    /// <summary>
    /// Search key for all three lookups, one per slot. Because the four arrays are parallel, an
    /// entry added at index i here needs matching writes at index i in strLabName, strLabNode and
    /// isDemo.
    /// </summary>
    public static string[] strUnityNO;
    /// <summary>
    /// Lookups return these only after dropping the first three characters. A stored name must
    /// therefore be at least three characters long, or Substring throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string[] strLabName;
    /// <summary>
    /// Several slots get the same node argument from init, so one value can be shared by many labs,
    /// and the slots sharing it are not always next to each other.
    /// </summary>
    public static string[] strLabNode;
    /// <summary>
    /// A new bool array starts all false. init sets 20 slots to true, the lowest being index 0 and
    /// the highest index 98, and leaves the other 160 false.
    /// </summary>
    public static bool[] isDemo;
    /// <summary>
    /// Number of filled slots. It is 0 from the static constructor until the last line of init,
    /// then 105. SceneNameToIndex and SceneNameToLabName stop at this bound, so they never look at
    /// slots 105 to 179.
    /// </summary>
    public static int labCount;
    /// <summary>
    /// Both private strings are assigned only by the static constructor, each from its own
    /// AiVF0Wc6T call.
    /// </summary>
    static string target;
    static string source;

    /// <summary>
    /// Starts as an empty string, not null. Within this class only the static constructor writes
    /// it.
    /// </summary>
    public static string currentNode;
    /// <summary>
    /// Also starts empty rather than null, so a caller can compare it with == or read .Length
    /// before any other code has set it.
    /// </summary>
    public static string currentScene;

    /// <summary>
    /// Starts at 1f, the top end of Unity's 0-to-1 scrollbar value range. Only the static
    /// constructor writes it here.
    /// </summary>
    public static float ScrollbarVerticalValue;

    /// <summary>
    /// Starts false. Only the static constructor writes it within this class.
    /// </summary>
    public static bool isPassNetFailed;

    /// <summary>
    /// NoInlining stops the JIT from folding this method into its callers. All five methods in the
    /// class carry the same attribute.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetLabNameFromUnityNO(string unityNO)
    {
        // Bounded by the array length (180), not by labCount, so this loop also searches before
        // init has run. Unfilled slots hold null, and null never equals a non-null key, so those
        // slots are passed over.
        for (int i = 0; i < Chm_Chu_Labs.strUnityNO.Length; i++)
        {
            // String == compares by value, ordinal and case-sensitive. With duplicate keys, the
            // lowest matching slot wins.
            if (Chm_Chu_Labs.strUnityNO[i] == unityNO)
            {
                // Drops the first three characters. A stored name of length 10 gives Substring(3,
                // 7), which is its last seven characters; a name of exactly three characters gives
                // an empty string.
                return Chm_Chu_Labs.strLabName[i].Substring(3, Chm_Chu_Labs.strLabName[i].Length - 3);
            }
        }
        // Reached only when no slot matches. It logs an error made of the string AiVF0Wc6T returns
        // for 62950 with the requested key appended, then falls through to return an empty string
        // instead of throwing.
        Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62950) + unityNO);

        // Callers must treat an empty result as "not found". It cannot be told apart from a stored
        // name that is exactly three characters long.
        return string.Empty;
    }
		
    /// <summary>
    /// The runtime runs this once, before the first access to any static member, including the
    /// first call to init. C# runs the static field initializers at the bottom of the class before
    /// this body starts.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Chm_Chu_Labs()
    {

        // 1f is the value this field has before any other code assigns it.
        ScrollbarVerticalValue = 1f;

        // A capacity of 180 caps the table. init uses 105 slots, so 75 are spare, and writing
        // index 180 or higher throws IndexOutOfRangeException.
        strLabName = new string[180];
        // While this stays 0, SceneNameToIndex returns -1 and SceneNameToLabName returns an empty
        // string for every key.
        labCount = 0;
        isPassNetFailed = false;
        currentScene = string.Empty;
        // All four arrays get the same length, so one index stays valid across them. Changing the
        // capacity means changing all four allocations.
        strUnityNO = new string[180];
        strLabNode = new string[180];
        // Every element of a new bool array is false, so only slots that init marks explicitly
        // count as demo.
        isDemo = new bool[180];

        // Runs after the four arrays exist and before source and target are assigned; moving it
        // changes that order.
        UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();

        // These two AiVF0Wc6T calls are the only writes to source and target.
        source = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70846);
        target = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70802);

        // The last state reset; the arrays stay empty until init runs.
        currentNode = string.Empty;
    }
		
    /// <summary>
    /// Fills slots 0 to 104 in order. Each block writes the key, name and node for slot j,
    /// sometimes marks isDemo, and then sets j to the next slot number. labCount changes only at
    /// the very end, so a lookup bounded by it sees no entry until every slot is written. Calling
    /// init again rewrites the same slots with the same arguments and sets labCount to 105 once
    /// more.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void init()
    {
        // j counts slots from 0. It is assigned literal values rather than incremented.
        int j = 0;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(11648);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62984);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63002);
        // Uses the literal index 0 rather than j. Every isDemo write in init uses a literal equal
        // to the current j, so inserting a block in the middle means renumbering each later j and
        // each of these literals.
        isDemo[0] = true;
        j = 1;

        // Slot 1 passes node argument 63100, which slots 2, 3, 4 and 104 pass too.
        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63054);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63080);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63100);
        j = 2;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63158);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63184);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63100);
        j = 3;

        // Slot 3 is both a demo slot and one of the slots sharing node argument 63100.
        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20510);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63210);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63100);
        isDemo[3] = true;
        j = 4;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63230);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63256);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63100);
        isDemo[4] = true;
        j = 5;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36086);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63276);
        // Slots 5 and 6 share node argument 63292.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63292);
        j = 6;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47098);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63378);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63292);
        j = 7;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63414);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63440);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63462);
        // Slot 7 is marked demo, so SceneNameToIndex on strUnityNO[7] returns 7 and isDemo[7]
        // reads true.
        isDemo[7] = true;
        j = 8;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63540);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63566);
        // Slots 8, 9 and 10 share node argument 63598.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63598);
        j = 9;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63646);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63672);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63598);
        j = 10;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63704);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63730);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63598);
        j = 11;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63756);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63782);
        // Slots 11, 12, 14, 17 and 18 pass node argument 63804, while slots 13 and 16 between them
        // pass 63970. Equal node arguments do not always sit in a contiguous run of slots.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63804);
        j = 12;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63882);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63908);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63804);
        j = 13;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63926);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63952);
        // Node argument 63970 goes to slots 13, 16, 20 and 21.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63970);
        j = 14;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64052);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64078);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63804);
        isDemo[14] = true;
        j = 15;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60878);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64100);
        // Node argument 64126 goes to slot 15 and to slots 22 through 25.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64126);
        isDemo[15] = true;
        j = 16;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64208);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64234);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63970);
        j = 17;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64270);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64296);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63804);
        isDemo[17] = true;
        j = 18;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64322);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64348);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63804);
        j = 19;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60904);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64380);
        // Slot 19 is the only slot passing node argument 64398.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64398);
        isDemo[19] = true;
        j = 20;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64452);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64478);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63970);
        j = 21;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64502);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64528);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63970);
        j = 22;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64552);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64578);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64126);
        isDemo[22] = true;
        j = 23;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64614);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64640);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64126);
        j = 24;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64662);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64688);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64126);
        j = 25;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64720);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64746);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64126);
        j = 26;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64776);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64802);
        // Slots 26 and 27 share node argument 64822.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64822);
        j = 27;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64906);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64932);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64822);
        j = 28;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(7642);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64958);
        // Slots 28 to 31 share node argument 64984.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64984);
        j = 29;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65064);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65090);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64984);
        j = 30;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65114);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65140);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64984);
        j = 31;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65172);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65198);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(64984);
        j = 32;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65220);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65246);
        // Node argument 65280 goes to slots 32 and 36, and 65412 goes to slots 33 and 35, so these
        // two pairs interleave.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65280);
        j = 33;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65360);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65386);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65412);
        j = 34;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65496);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65522);
        // Slot 34 is the only slot passing node argument 65546.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65546);
        j = 35;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65602);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65628);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65412);
        isDemo[35] = true;
        j = 36;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65658);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65684);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65280);
        j = 37;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65708);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65734);
        // Slots 37, 38 and 39 share node argument 65764.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65764);
        j = 38;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65826);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65852);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65764);
        j = 39;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65882);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65908);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65764);
        j = 40;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65946);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65972);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65994);
        isDemo[40] = true;
        j = 41;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66082);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66108);
        // Slots 41, 42 and 43 share node argument 66140.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66140);
        j = 42;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66224);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66250);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66140);
        j = 43;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66318);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66344);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66140);
        j = 44;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66386);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66412);
        // Slots 44 and 45 share node argument 66436; of the two, only slot 45 is marked demo.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66436);
        j = 45;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66500);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66526);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66436);
        isDemo[45] = true;
        j = 46;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66554);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66580);
        // Slots 46 and 47 share node argument 66614.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66614);
        j = 47;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66710);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66736);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66614);
        j = 48;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66772);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66798);
        // Slots 48 and 49 share node argument 66824.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66824);
        j = 49;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66882);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66908);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66824);
        isDemo[49] = true;
        j = 50;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66934);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66960);
        // Slots 50 and 51 share node argument 66980.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66980);
        isDemo[50] = true;
        j = 51;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67048);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67074);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66980);
        j = 52;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67116);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67142);
        // Slots 52 and 53 share node argument 67170.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67170);
        j = 53;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67234);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67260);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67170);
        isDemo[53] = true;
        j = 54;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67284);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67310);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67342);
        j = 55;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67406);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67432);
        // Node argument 67460 goes to slot 55 and again to slots 93 through 100.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67460);
        j = 56;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67510);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67536);
        // Slots 56 and 57 share node argument 67576.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67576);
        j = 57;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67656);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67682);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67576);
        j = 58;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67706);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67732);
        // Slot 58 passes the same node argument, 63002, as slots 0, 64 and 65.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63002);
        isDemo[58] = true;
        j = 59;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67760);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67786);
        // Slots 59 to 62 share node argument 67810.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67810);
        j = 60;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67858);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67884);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67810);
        j = 61;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67914);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67940);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67810);
        j = 62;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67970);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67996);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67810);
        j = 63;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68030);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68056);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68082);
        j = 64;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68136);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68162);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63002);
        j = 65;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68184);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68210);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63002);
        j = 66;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68226);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68252);
        // Slots 66 and 67 share node argument 68276.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68276);
        j = 67;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68336);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68362);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68276);
        isDemo[67] = true;
        j = 68;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68378);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68404);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68426);
        j = 69;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68480);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68506);
        // Node argument 68536 is shared by ten consecutive slots, 69 through 78. Of those, slots
        // 69 and 78 are marked demo.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        isDemo[69] = true;
        j = 70;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68598);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68624);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        j = 71;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62424);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68666);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        j = 72;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68706);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68732);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        j = 73;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68768);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68794);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        j = 74;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68854);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68880);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        j = 75;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68924);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68950);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        j = 76;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68998);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69024);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        j = 77;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69070);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69096);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        j = 78;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69146);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69172);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(68536);
        isDemo[78] = true;
        j = 79;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69206);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69232);
        // Slots 79 to 84 share node argument 69262.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69262);
        j = 80;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69318);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69344);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69262);
        j = 81;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69372);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69398);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69262);
        j = 82;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69426);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69452);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69262);
        j = 83;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69472);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69498);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69262);
        j = 84;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69524);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69550);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69262);
        j = 85;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69576);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69602);
        // Slots 85, 86 and 87 share node argument 69630.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69630);
        j = 86;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69676);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69702);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69630);
        j = 87;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69726);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69752);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69630);
        j = 88;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20484);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69778);
        // Slots 88, 89 and 90 share node argument 69812.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69812);
        j = 89;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60852);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69866);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69812);
        j = 90;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69890);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69916);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69812);
        j = 91;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69950);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69976);
        // Slots 91 and 92 share node argument 70008.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70008);
        j = 92;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70050);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70076);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70008);
        j = 93;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70110);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70136);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67460);
        j = 94;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70168);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70194);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67460);
        j = 95;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70218);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70244);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67460);
        j = 96;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70278);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70304);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67460);
        j = 97;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70324);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70350);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67460);
        j = 98;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70376);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70402);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67460);
        // Slot 98 is the highest slot marked demo.
        isDemo[98] = true;
        j = 99;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70426);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70452);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67460);
        j = 100;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70486);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70512);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(67460);
        j = 101;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28628);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70556);
        // Slots 101, 102 and 103 share node argument 70588.
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70588);
        j = 102;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70640);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70666);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70588);
        j = 103;

        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70686);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70712);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70588);
        j = 104;

        // Slot 104 is the last filled slot and passes node argument 63100, like slots 1 to 4.
        strUnityNO[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70746);
        strLabName[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70772);
        strLabNode[j] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(63100);
        // j is 104 here, so labCount becomes 105. Any new entry must set j past 104 and keep this
        // line last, so the count stays equal to the highest filled index plus one.
        labCount = j + 1;
    }

    /// <summary>
    /// Returns a slot index that is valid for all four arrays, or -1 when no filled slot matches.
    /// Callers must check for -1 before indexing, because isDemo[-1] throws
    /// IndexOutOfRangeException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int SceneNameToIndex(string strSceneName)
    {
        // Bounded by labCount, so before init finishes the loop body never runs and the method
        // returns -1 for any key.
        for (int i = 0; i < Chm_Chu_Labs.labCount; i++)
        {
            if (Chm_Chu_Labs.strUnityNO[i] == strSceneName)
            {
                // The first match wins. For a key equal to strUnityNO[45], this returns 45.
                return i;
            }
        }

        // -1 covers both an unknown key and a call made before init.
        return -1;
    }

    /// <summary>
    /// Trims names the same way GetLabNameFromUnityNO does. It differs in two ways: it searches
    /// only the labCount filled slots, and it logs nothing when the key is not found.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string SceneNameToLabName(string strSceneName)
    {
        for (int i = 0; i < Chm_Chu_Labs.labCount; i++)
        {
            if (Chm_Chu_Labs.strUnityNO[i] == strSceneName)
            {
                // Same trim: a 12-character stored name comes back as its last nine characters.
                return Chm_Chu_Labs.strLabName[i].Substring(3, Chm_Chu_Labs.strLabName[i].Length - 3);
            }
        }

        // Returns an empty string without logging. An unknown key and a stored name of exactly
        // three characters both produce this same empty result.
        return string.Empty;
    }

    // Topic and note-type names that _CanvasHomeTongBu_S matches: no key names them, so each holds
    // its own name.
    public static readonly string ljj_kaiTou = "ljj_kaiTou";
    /// <summary>
    /// static readonly rather than const, so callers read the value at run time instead of copying
    /// it in at compile time. These initializers run before the static constructor body.
    /// </summary>
    public static readonly string liXue = "liXue";
    public static readonly string nengLiang = "nengLiang";
    public static readonly string guangXue = "guangXue";
    public static readonly string dianXue = "dianXue";
    public static readonly string shengXianXiang = "shengXianXiang";
    public static readonly string youJiHuaXueJiChu = "youJiHuaXueJiChu";
    public static readonly string huaXueYuJiShu = "huaXueYuJiShu";
    public static readonly string shengHuo = "shengHuo";
    /// <summary>
    /// Each value matches its field name character for character. Renaming a field without changing
    /// its string, or the other way round, breaks that match.
    /// </summary>
    public static readonly string jianJie = "jianJie";
    public static readonly string muDi = "muDi";
    public static readonly string qiCai = "qiCai";
    public static readonly string buZhou = "buZhou";
    public static readonly string jieLun = "jieLun";
    public static readonly string yuanLi = "yuanLi";
}
