/*
 * Keeps a shared list of named logic blocks (BL), each holding a value string, and a list of
 * statement lists (CX), and runs those statements against the block values. runcx walks one CX
 * list in order. Conditional lines are tested with pd, which splits on connectors and hands single
 * comparisons to jdpd; control lines change Lab3D.iPlayStation or quit the application; other
 * lines are assignments handled by nowzx. Every number is computed by pancal, which pastes block
 * values into the text, and alltreecal, which splits that text into the shared myallcaltree and
 * evaluates it from the bottom up. Save and Load write and read both lists in one fixed order,
 * Init resets them, and Change_Name_In_BLs rewrites stored names. All state is static and reused
 * between calls, so evaluations must run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class LabProgram
{
    /// <summary>
    /// One named variable of the logic program; pancal reads strValue when the name appears in an
    /// expression, and nowzx overwrites strValue when the block is an assignment target.
    /// </summary>
    public class BL //逻辑块的结构
    {
        public string name;             //逻辑块的名称，此处只有“common”,没有加BL
        public string strType;          //逻辑块显示类型，主要用途是比较器和Start组件
        public string strNote;          //逻辑块多行编辑框中的表达式
        public string strValue;         //逻辑块的输出内容，对应本体中的ShowValue
        public string strInitValue;     //输出变量初始值,如果strValue为“”，则strValue=strInitValue
        /// <summary>
        /// Change_Name_In_BLs rewrites this field when the text before its first space equals the
        /// renamed object's name.
        /// </summary>
        public string strYpName;
    }

    /// <summary>
    /// In the code shown, type, qjtype and qjbh are only written by Load and read by Save; runcx
    /// executes the cxs strings in order.
    /// </summary>
    private class CX //从strNote表达式翻译而来的便于计算和比较的结构
    {
        public int type;        //类型：1为计算；2为比较：3为if判断
        public int qjtype;      //区间比较是否封闭：0为开，1为闭
        public int qjbh;
        public List<string> cxs = new List<string>();        //点计算和比较的结果，遇到‘=’时就新增一个
    }

    /// <summary>
    /// NameToIndex searches this list for the variable names found in expressions, and nowzx stores
    /// computed results into it.
    /// </summary>
    public static List<BL> BLs = new List<BL>();     //所有逻辑块
    /// <summary>
    /// runcx indexes this list directly with the number it receives, and Init seeds it with one
    /// entry that holds a single empty statement.
    /// </summary>
    static List<CX> CXs = new List<CX>();            //翻译strNote的结果

    #region //计算数学表达式申明结构
    /// <summary>
    /// One node of the expression split tree: the text in s1 is either split further into child
    /// nodes or, once its children are evaluated, replaced by the number they produce.
    /// </summary>
    private class caltree
    {
        public int son;
        /// <summary>
        /// Index of the node whose text this node was split from; alltreecal writes the group's
        /// result back into that node.
        /// </summary>
        public int father;
        /// <summary>
        /// Group number shared by all children of one parent; the children sit in consecutive
        /// slots, so alltreecal finds a group by walking back while cc stays the same. The root
        /// keeps cc 0, and groups start at 1.
        /// </summary>
        public int cc;
        /// <summary>
        /// Holds the operator character as an int ('+' 43, '-' 45, '*' 42, '/' 47) or a function
        /// code from 150 up, so the two kinds never collide.
        /// </summary>
        public int cal;
        public int value;
        /// <summary>
        /// Expression text ending at the first '\0'; after evaluation it holds the result produced
        /// by double.ToString.
        /// </summary>
        public char[] s1;
    }

    /// <summary>
    /// Flat store for the whole tree: nodes are appended in creation order and each parent's
    /// children are added after all existing nodes.
    /// </summary>
    private class allcaltree
    {
        /// <summary>
        /// Number of nodes in use; allstotree resets it to 1 before every split.
        /// </summary>
        public int count;
        /// <summary>
        /// Next free group number; it grows by one each time a node is split into children.
        /// </summary>
        public int cccount;
        public caltree[] mycaltree;
        public allcaltree()     //每个节点预先建好，表达式最长1000个字符
        {
            // The nodes are created once and reused for every evaluation; a split that needs more
            // than 1000 nodes throws, and alltreecal turns that exception into a false result.
            mycaltree = new caltree[1000];
            for (int i = 0; i < mycaltree.Length; i++)
                mycaltree[i] = new caltree();
        }
    }

    /// <summary>
    /// runcx also sets 31 when no matching end line is found and 5 when an assignment fails; none
    /// of the three fields is cleared when a run succeeds.
    /// </summary>
    static int errortype = 0;//判断错误原因  0-没错误信息 1-try cache错误 30-区间长度有误
    static int errorbh;//上级表达式出错的BL编号
    static int errorhs;//上级表达式出错的CX 行数
    /// <summary>
    /// The single tree shared by every call to alltreecal, so a new evaluation overwrites the
    /// previous one.
    /// </summary>
    static allcaltree myallcaltree = new allcaltree();
    #endregion

    #region //if循环申明结构
    /// <summary>
    /// Scratch data for one assignment: sto01 fills s0, s1 and blbh from s, and nowzx reads blbh to
    /// store the result.
    /// </summary>
    class zx
    {
        public int type;        //类型 0-单项if  1-多项
        public int blbh;        //赋值目标BL
        public string s;        //if表达式
        public string s0;       //转换后的目标BL
        public string s1;       //赋值目标表达式
    }
    /// <summary>
    /// One shared instance, overwritten by each assignment that nowzx handles.
    /// </summary>
    static zx myzx = new zx();

    #endregion

    #region 基本查找删除函数
    //根据逻辑块名称返回编号  
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int NameToIndex(string name)
    {
        // Linear search; the first block whose name matches wins, so if two blocks share a name,
        // the later one is never found.
        for (int i = 0; i < BLs.Count; i++)
        {
            // Any block with an empty name stops the search at once, even when a matching block
            // comes later in the list.
            if (BLs[i].name == string.Empty)
            {
                Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123900));
                return -1;
            }
            if (BLs[i].name == name)
                return i;
        }

        return -1;

    }

    //按逻辑块编号删除
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void DeleteBL(int n)		//List整体往前提
    {
        // Later blocks move down by one index, so any stored block index past n now points to a
        // different block.
        BLs.RemoveAt(n);
    }

    //按逻辑块名称前缀删除，如从物体A克隆出B，就要执行该函数删除B的常规轨迹，见对象克隆。
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DeleteBLsStartsWith(string str)
    {
        // An empty prefix would match every name through StartsWith, so returning here keeps the
        // list from being emptied.
        if (str == string.Empty)
            return;

        for (int i = 0; i < BLs.Count; i++)
        {
            if (BLs[i].name.StartsWith(str))
            {
                BLs.RemoveAt(i);
                // RemoveAt moves the next block into slot i, so i is stepped back to test that
                // block as well.
                i--;
            }
        }
    }

    //同前，删除用于原点输出的CX数据。
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void DeleteCX(int n)		//List整体往前提
    {
        // Removal shifts later entries down, as in DeleteBL, and runcx numbers taken before the
        // call no longer point to the same list.
        CXs.RemoveAt(n);
    }
    #endregion

    #region 脱离BL的存取、初始化和改名
    //写程序
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Save(BinaryWriter bw)
    {
        // Layout: block count, then six strings per block, then the CX count, then per CX three
        // ints, a statement count and that many strings. Load reads the fields in this same order,
        // so both methods must change together.
        int i, j, k;
        bw.Write(BLs.Count);            //保存逻辑块数目
        for (i = 0; i < BLs.Count; i++)
        {
            bw.Write(BLs[i].name);              //保存逻辑块名称
            bw.Write(BLs[i].strType);           //保存逻辑块的比较类型
            bw.Write(BLs[i].strNote);           //保存逻辑块表达式
            bw.Write(BLs[i].strValue);          //保存逻辑块输出值
            bw.Write(BLs[i].strInitValue);      //保存逻辑块输出值初值
            bw.Write(BLs[i].strYpName);         //保存逻辑块的源物体数据，在克隆时要同步改变
        }

        // Written separately from the block count, so the two lists may differ in length inside
        // the stream.
        bw.Write(CXs.Count);        //CX的数量相当于点的数量
        for (j = 0; j < CXs.Count; j++)
        {
            bw.Write(CXs[j].type);          //type类型 
            bw.Write(CXs[j].qjtype);        //qjtype类型
            bw.Write(CXs[j].qjbh);          //qjbh编号
            bw.Write(CXs[j].cxs.Count);     //cxs.Count的数量对应等号数量

            for (k = 0; k < CXs[j].cxs.Count; k++)
                bw.Write(CXs[j].cxs[k]);
        }

    }

    //读程序
    //名称以场景中物体名称开头的逻辑块不读入。
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Load(BinaryReader br)
    {
        // The block list is cleared before reading, while CXs is cleared only after all block
        // records have been read.
        BLs.Clear();
        int n = br.ReadInt32();
        int i;

        for (i = 0; i < n; i++)
        {
            BL bl = new BL();
            bl.name = br.ReadString();
            bl.strType = br.ReadString();
            bl.strNote = br.ReadString();
            bl.strValue = br.ReadString();
            bl.strInitValue = br.ReadString();

            bl.strYpName = br.ReadString();

            // Every record is read in full before deciding whether to keep it, so the stream stays
            // aligned even for blocks that are dropped.
            bool isKept = true;
            // A block is dropped when its name starts with any scene object's showName followed by
            // the fixed separator string.
            foreach (LabObject obj in Lab3D.labObjs)
            {
                if (bl.name.StartsWith(obj.showName + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(5376)))
                    isKept = false;
            }

            if (isKept)
                BLs.Add(bl);
        }

        int n1 = br.ReadInt32();
        int j;
        int k;

        // CX records are all kept, even when blocks were dropped above, so the two lists can
        // differ in length after loading.
        CXs.Clear();
        for (j = 0; j < n1; j++)
        {
            CX cx = new CX();
            cx.type = br.ReadInt32();

            cx.qjtype = br.ReadInt32();
            cx.qjbh = br.ReadInt32();

            int m = br.ReadInt32();

            for (k = 0; k < m; k++)
                cx.cxs.Add(br.ReadString());

            CXs.Add(cx);
        }

    }

    //初始化LabProgram的变量
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Init()
    {
        // Clears both lists and seeds each with one entry: one block built from fixed strings,
        // with strValue starting at strInitValue, and one CX whose only statement is empty.
        BLs.Clear();
        CXs.Clear();

        BL bl = new BL();
        bl.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8810);
        bl.strType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(58034);
        bl.strNote = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123928);
        bl.strInitValue = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2484);
        bl.strValue = bl.strInitValue;
        bl.strYpName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(8810);
        // The seeded block takes index 0; the rename loops in Change_Name_In_BLs start at index 1
        // and leave it untouched.
        BLs.Insert(0, bl);

        CX cx = new CX();
        // runcx treats an empty statement as a successful no-op, so running this CX succeeds
        // without changing anything.
        cx.cxs.Add(string.Empty);
        CXs.Add(cx);
    }
    #endregion

    //功能与new string（char[]数组）相同！！！
    //注意new string（）不能识别char[]数组中的空字符，所以有此函数。
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string NewString(char[] c)
    {
        int i, j;

        // Finds the first '\0'; when the array has none, j ends at c.Length and the whole array is
        // copied.
        for (j = 0; j < c.Length; j++)
        {
            if (c[j] == '\0')
                break;
        }

        // Only the part before the terminator is copied, so the char buffers used throughout can
        // be oversized and padded with '\0'.
        char[] str = new char[j];

        for (i = 0; i < j; i++)
            str[i] = c[i];

        return new string(str);
    }

    //当通过Inspector修改一个对象名时，连带程序中涉及的各处都要更名
    //1	BLs[i].name;
    //2 BLs[i].strNote;
    //3 BLs[i].strYpName;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Change_Name_In_BLs(string old_name, string new_name)
    {
        // Each of the three passes splits a string at its first separator: '.' for names and a
        // space for strNote and strYpName. Only when the part before that separator equals
        // old_name is the string rebuilt as new_name plus the separator and the rest. Strings
        // without the separator stay unchanged.
        int i,
                j,
                k;

        string s1,
                s2;

        char[] c11 = new char[1024];
        char[] c12 = new char[1024];

        s2 = string.Empty;
        // Index 0 is skipped, so the block that Init places first is never renamed.
        for (i = 1; i < BLs.Count; i++)	//modify BL
        {
            s1 = string.Empty;
            c11 = BLs[i].name.ToCharArray();
            for (j = 0; j < BLs[i].name.Length; j++)
            {
                // Example: for the name Ball.x, the first '.' is at index 4; the prefix becomes
                // Ball and the rest .x, so renaming Ball to Ball2 gives Ball2.x.
                if (c11[j] != '.')		//移去.之前增加新名字
                    continue;

                // The separator is overwritten with '\0' so that NewString(c11) yields only the
                // prefix.
                c11[j] = '\0';
                for (k = 0; j < BLs[i].name.Length; k++, j++)
                {
                    if (k == 0)
                        c12[k] = '.';
                    else
                        c12[k] = c11[j];
                }

                c12[k] = '\0';
                s2 = NewString(c12);
                s1 = NewString(c11);
                break;
            }

            // s1 stays empty when the name has no '.', so such names are left as they are.
            if (s1 != string.Empty)
            {
                if (s1 == old_name)
                    BLs[i].name = new_name + s2;
            }
        }

        //strNote里的名字也要该
        for (i = 1; i < BLs.Count; i++)
        {
            s1 = string.Empty;
            c11 = BLs[i].strNote.ToCharArray();
            for (j = 0; j < BLs[i].strNote.Length; j++)
            {
                // Same split as for names, but at the first space, and the whole strNote is
                // replaced when its leading word matches.
                if (c11[j] != ' ')
                    continue;

                c11[j] = '\0';
                for (k = 0; j < BLs[i].strNote.Length; k++, j++)
                {
                    if (k == 0)
                        c12[k] = ' ';
                    else
                        c12[k] = c11[j];
                }

                c12[k] = '\0';
                s2 = NewString(c12);
                s1 = NewString(c11);
                break;
            }

            if (s1 != string.Empty)
            {
                if (s1 == old_name)
                    BLs[i].strNote = new_name + s2;
            }
        }

        for (i = 1; i < BLs.Count; i++)
        {
            s1 = string.Empty;
            c11 = BLs[i].strYpName.ToCharArray();
            for (j = 0; j < BLs[i].strYpName.Length; j++)
            {
                // Same first-space split applied to strYpName.
                if (c11[j] != ' ')
                    continue;

                c11[j] = '\0';
                for (k = 0; j < BLs[i].strYpName.Length; k++, j++)
                {
                    if (k == 0)
                        c12[k] = ' ';
                    else
                        c12[k] = c11[j];
                }

                c12[k] = '\0';
                s2 = NewString(c12);
                s1 = NewString(c11);
                break;
            }

            if (s1 != string.Empty)
            {
                if (s1 == old_name)
                    BLs[i].strYpName = new_name + s2;
            }
        }

    }


    #region //if使用的判断函数
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool panisdouble(object str)
    {
        // The argument is cast to string, so any other object type throws InvalidCastException;
        // the result only tells whether the text parses as a double.
        double resultDouble = 0.0f;
        return double.TryParse((string)str, out resultDouble);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool sheadhave(object s, object s1)
    {
        // Both arguments must be char arrays; each is cut at its first '\0' before the prefix
        // test.
        if (NewString((char[])s).StartsWith(NewString((char[])s1)))
            return true;

        return false;
    }

    #endregion

    #region //将除if以外的表达式转变为allcaltree格式
    /// <summary>
    /// Splits node bh one level and appends its children to myallcaltree; it returns false for a
    /// leaf. Top-level '+' and '-' are tried first, then '*' and '/', then a function prefix, so
    /// sums are evaluated after products. Children of one node share a group number, and each child
    /// stores the operator that came before its text, with '+' or '*' for the first one. Example:
    /// 8-2*3 gives the children 8 ('+') and 2*3 ('-'); the later call on 2*3 gives 2 ('*') and 3
    /// ('*').
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool stotree(int bh)      //把第bh个节点的表达式按运算符拆分，并且存在tree中
    {
        char op;
        char[] t = new char[500],
                bj = new char[500];
        int i,
            j,
            count,
            start,
            depth,
            le,
            fn;

        // The text is copied so that stripping the parentheses does not change the node's own s1.
        t = NewString(myallcaltree.mycaltree[bh].s1).ToCharArray();
        depth = 0;
        le = NewString(t).Length;

        // Outer parentheses are removed only when the first '(' closes at the very last character.
        // Example: in (1+2)*(3) the first '(' closes at index 4, not at the last index 8, so
        // nothing is stripped.
        if (t[0] == '(' && t[le - 1] == ')')	//去掉最外层的括号
        {
            depth = 1;
            for (count = 1; count < t.Length; count++)
            {
                if (t[count] == 0)
                    break;

                if (t[count] == '(')
                    depth++;
                else if (t[count] == ')')
                    depth--;

                if (depth == 0)
                    break;
            }

            if (count == le - 1)
            {
                for (i = 1; i < count; i++)
                    t[i - 1] = t[i];
                t[i - 1] = '\0';
            }
        }

        depth = 0;
        j = 0;
        start = 0;
        op = '+';
        // depth skips operators inside parentheses, so in 2*(3+4) the '+' is not a split point.
        for (count = 0; count < t.Length; count++)		//先按 + - 拆分
        {
            if (t[count] == 0)
                break;

            if (t[count] == '(')
                depth++;
            else if (t[count] == ')')
                depth--;
            else if ((t[count] == '+' || t[count] == '-') && depth == 0)
            {
                // The text before the operator becomes a child. A leading minus, as in -3,
                // produces an empty first child, which alltreecal reads as 0, so the result is
                // 0-3.
                j++;
                for (i = start; i < count; i++)
                    bj[i - start] = t[i];
                bj[i - start] = '\0';

                myallcaltree.count++;
                // The group number is taken only at the first split, so all children of this node
                // share it.
                if (j == 1)
                    myallcaltree.cccount++;
                myallcaltree.mycaltree[myallcaltree.count - 1].father = bh;
                myallcaltree.mycaltree[myallcaltree.count - 1].cc = myallcaltree.cccount - 1;
                myallcaltree.mycaltree[myallcaltree.count - 1].s1 = NewString(bj).ToCharArray();
                myallcaltree.mycaltree[myallcaltree.count - 1].cal = op;
                // The operator found here belongs to the next child, because each child stores the
                // operator in front of it.
                op = t[count];
                start = count + 1;
            }
        }

        // The text after the last operator becomes the final child of the group.
        if (j > 0)
        {
            for (i = start; i < count; i++)
                bj[i - start] = t[i];
            bj[i - start] = '\0';

            myallcaltree.count++;
            myallcaltree.mycaltree[myallcaltree.count - 1].father = bh;
            myallcaltree.mycaltree[myallcaltree.count - 1].cc = myallcaltree.cccount - 1;
            myallcaltree.mycaltree[myallcaltree.count - 1].s1 = NewString(bj).ToCharArray();
            myallcaltree.mycaltree[myallcaltree.count - 1].cal = op;
            return true;
        }

        depth = 0;
        j = 0;
        start = 0;
        op = '*';
        // This pass runs only when no top-level '+' or '-' was found, and it splits the same way
        // at '*' and '/'.
        for (count = 0; count < t.Length; count++)		//再按 * / 拆分
        {
            if (t[count] == 0)
                break;

            if (t[count] == '(')
                depth++;
            else if (t[count] == ')')
                depth--;
            else if ((t[count] == '*' || t[count] == '/') && depth == 0)
            {
                j++;
                for (i = start; i < count; i++)
                    bj[i - start] = t[i];
                bj[i - start] = '\0';

                myallcaltree.count++;
                if (j == 1)
                    myallcaltree.cccount++;
                myallcaltree.mycaltree[myallcaltree.count - 1].father = bh;
                myallcaltree.mycaltree[myallcaltree.count - 1].cc = myallcaltree.cccount - 1;
                myallcaltree.mycaltree[myallcaltree.count - 1].s1 = NewString(bj).ToCharArray();
                myallcaltree.mycaltree[myallcaltree.count - 1].cal = op;
                op = t[count];
                start = count + 1;
            }
        }

        if (j > 0)
        {
            for (i = start; i < count; i++)
                bj[i - start] = t[i];
            bj[i - start] = '\0';

            myallcaltree.count++;
            myallcaltree.mycaltree[myallcaltree.count - 1].father = bh;
            myallcaltree.mycaltree[myallcaltree.count - 1].cc = myallcaltree.cccount - 1;
            myallcaltree.mycaltree[myallcaltree.count - 1].s1 = NewString(bj).ToCharArray();
            myallcaltree.mycaltree[myallcaltree.count - 1].cal = op;
            return true;
        }

        // Prefixes are tried in this order and the first match wins, so a listed name that begins
        // with another listed name must come before it. start is the offset where the argument
        // text begins.
        fn = 0;		//函数类型
        start = 0;
        if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123944).ToCharArray()))
        {
            fn = 201;
            start = 6;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123958).ToCharArray()))
        {
            fn = 150;
            start = 4;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123968).ToCharArray()))
        {
            fn = 160;
            start = 5;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123980).ToCharArray()))
        {
            fn = 160;
            start = 7;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123996).ToCharArray()))
        {
            fn = 151;
            start = 4;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124006).ToCharArray()))
        {
            fn = 161;
            start = 5;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124018).ToCharArray()))
        {
            fn = 161;
            start = 7;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124034).ToCharArray()))
        {
            fn = 162;
            start = 4;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124044).ToCharArray()))
        {
            fn = 162;
            start = 3;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124052).ToCharArray()))
        {
            fn = 163;
            start = 5;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124064).ToCharArray()))
        {
            fn = 163;
            start = 7;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124080).ToCharArray()))
        {
            fn = 164;
            start = 7;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124096).ToCharArray()))
        {
            fn = 164;
            start = 3;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124104).ToCharArray()))
        {
            fn = 152;
            start = 4;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124114).ToCharArray()))
        {
            fn = 153;
            start = 5;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124126).ToCharArray()))
        {
            fn = 153;
            start = 4;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124136).ToCharArray()))
        {
            fn = 155;
            start = 6;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124150).ToCharArray()))
        {
            fn = 154;
            start = 4;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124160).ToCharArray()))
        {
            fn = 158;
            start = 7;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124176).ToCharArray()))
        {
            fn = 156;
            start = 5;
        }
        else if (sheadhave(t, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124188).ToCharArray()))
        {
            fn = 157;
            start = 4;
        }

        // Code 157 takes two arguments separated by ';'; both children go into one group, and
        // alltreecal raises the first to the power of the second.
        if (fn == 157)		//两个参数，用;隔开
        {
            myallcaltree.cccount++;
            for (count = start; count < t.Length; count++)
            {
                if (t[count] == ';' || t[count] == 0)
                    break;

                bj[count - start] = t[count];
            }
            bj[count - start] = '\0';

            myallcaltree.count++;
            myallcaltree.mycaltree[myallcaltree.count - 1].father = bh;
            myallcaltree.mycaltree[myallcaltree.count - 1].cc = myallcaltree.cccount - 1;
            myallcaltree.mycaltree[myallcaltree.count - 1].s1 = NewString(bj).ToCharArray();
            myallcaltree.mycaltree[myallcaltree.count - 1].cal = fn;

            // Skips the ';' itself.
            count++;
            start = count;
            for (; count < t.Length; count++)
            {
                if (t[count] == 0)
                    break;

                bj[count - start] = t[count];
            }
            // The '\0' overwrites the last copied character, so the final character of the text is
            // left out of the second argument.
            bj[count - start - 1] = '\0';

            myallcaltree.count++;
            myallcaltree.mycaltree[myallcaltree.count - 1].father = bh;
            myallcaltree.mycaltree[myallcaltree.count - 1].cc = myallcaltree.cccount - 1;
            myallcaltree.mycaltree[myallcaltree.count - 1].s1 = NewString(bj).ToCharArray();
            myallcaltree.mycaltree[myallcaltree.count - 1].cal = fn;
            return true;
        }

        // No operator and no function prefix: the text is a leaf, so the node keeps its text as
        // the value.
        if (fn <= 0)
            return false;

        myallcaltree.cccount++;
        for (count = start; count < t.Length; count++)
        {
            if (t[count] == 0)
                break;

            bj[count - start] = t[count];
        }
        // As with the second argument above, the final character of the text is dropped. Example:
        // for text of length 8 with start 4, characters 4 to 6 become the argument.
        bj[count - start - 1] = '\0';

        myallcaltree.count++;
        myallcaltree.mycaltree[myallcaltree.count - 1].father = bh;
        myallcaltree.mycaltree[myallcaltree.count - 1].cc = myallcaltree.cccount - 1;
        myallcaltree.mycaltree[myallcaltree.count - 1].s1 = NewString(bj).ToCharArray();
        myallcaltree.mycaltree[myallcaltree.count - 1].cal = fn;
        return true;

    }

    /// <summary>
    /// Builds the whole tree in breadth order: node 0 holds the full expression, and the loop bound
    /// count grows as stotree appends children, so every node created is visited exactly once.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void allstotree(object trees1)		//把表达式逐层拆分，存到tree中
    {
        int i;

        myallcaltree.count = 0;
        myallcaltree.cccount = 0;
        myallcaltree.mycaltree[0].s1 = NewString((char[])trees1).ToCharArray();
        myallcaltree.count++;
        // Group 0 is reserved for the root, so the first split is numbered from 1.
        myallcaltree.cccount = 1;

        for (i = 0; i < myallcaltree.count; i++)
            stotree(i);

    }

    #endregion

    #region //四则运算递归函数
    /// <summary>
    /// Evaluates s1 by building the tree and then folding groups from the highest slot downward. A
    /// node's children are always appended after the node's whole group, so each group is folded
    /// after all groups below its members, and the result reaches node 0 last. Trace for 2*(3+4):
    /// the group {3,4} gives 7, which is written into node 2; then the group {2,7} gives 14, which
    /// is written into node 0; result = 14. It returns false on any exception or on a domain error.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool alltreecal(object s1, ref double result)
    {
        int n = 0,
                cc,
                a,
                i;
        char[] c = new char[1000];
        string str;
        double caval = 0;

        try
        {
            c = ((string)s1).ToCharArray();
            allstotree(c);	//转换为树形结构

            // a starts at the last node; after each group it is left on the node just before that
            // group, and the loop ends when only the root remains.
            for (a = myallcaltree.count - 1; a > 0; )
            {
                cc = myallcaltree.mycaltree[a].cc;
                // Moves a back over all consecutive nodes with this group number, so a+1 is the
                // group's first child.
                while (myallcaltree.mycaltree[a].cc == cc)
                    a--;

                for (i = a + 1; myallcaltree.mycaltree[i].cc == cc && i < myallcaltree.count; i++)
                {
                    if (i == a + 1)
                    {
                        n = myallcaltree.mycaltree[i].father;
                        str = LabProgram.NewString(myallcaltree.mycaltree[i].s1);
                        char[] mm = new char[1000];
                        mm = str.ToCharArray();
                        // Only the first child gets lenient parsing: empty text or text starting
                        // with '"' counts as 0, and unparsable text counts as 0 with a log entry.
                        if (str == string.Empty || mm[0] == '"')
                            caval = 0f;
                        else
                        {

                            try
                            {
                                caval = double.Parse(str);
                            }
                            catch
                            {
                                caval = 0f;
                                Debug.Log(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124198));
                            }

                        }
                        //此处对应JLEP中的函数计算
                        if (myallcaltree.mycaltree[i].cal == 201)
                        {
                            // Code 201 ignores its argument and gives seconds since
                            // Lab3D.fTimeWhenStart, forced to 0 while Lab3D.iPlayStation is 0.
                            caval = Time.time - Lab3D.fTimeWhenStart;
                            if (Lab3D.iPlayStation == 0)
                                caval = 0;
                        }
                        else if (myallcaltree.mycaltree[i].cal == 150)
                            caval = Math.Cos(caval);
                        else if (myallcaltree.mycaltree[i].cal == 160)
                        {
                            // Out-of-range inputs return false for the whole evaluation instead of
                            // producing NaN; the same rule applies to the logarithms (input must
                            // be > 0) and the square root (input must be >= 0).
                            if (Math.Abs(caval) > 1)
                                return false;
                            caval = Math.Acos(caval);
                        }
                        else if (myallcaltree.mycaltree[i].cal == 151)
                            caval = Math.Sin(caval);
                        else if (myallcaltree.mycaltree[i].cal == 161)
                        {
                            if (Math.Abs(caval) > 1)
                                return false;
                            caval = Math.Asin(caval);
                        }
                        else if (myallcaltree.mycaltree[i].cal == 162)
                            caval = Math.Tan(caval);
                        else if (myallcaltree.mycaltree[i].cal == 163)
                            caval = Math.Atan(caval);
                        else if (myallcaltree.mycaltree[i].cal == 164)
                        {
                            if (caval == 0)
                                caval = 0;
                            else if (caval > 0)
                                caval = 1;
                            else if (caval < 0)
                                caval = -1;
                        }
                        else if (myallcaltree.mycaltree[i].cal == 152)
                            caval = Math.Exp(caval);
                        else if (myallcaltree.mycaltree[i].cal == 153)
                            caval = Math.Abs(caval);
                        else if (myallcaltree.mycaltree[i].cal == 154)
                        {
                            if (caval > 0)
                                caval = Math.Log(caval);
                            else
                                return false;
                        }
                        else if (myallcaltree.mycaltree[i].cal == 155)
                        {
                            if (caval > 0)
                                caval = Math.Log10(caval);
                            else
                                return false;
                        }
                        else if (myallcaltree.mycaltree[i].cal == 158)
                        {
                            // int.Parse fails on a non-integer value such as 2.5, and the outer
                            // catch returns false; for 6 the result is a whole number from 0 to 5,
                            // since UnityEngine's integer Range excludes its maximum.
                            caval = UnityEngine.Random.Range(0, int.Parse(caval.ToString()));
                        }
                        else if (myallcaltree.mycaltree[i].cal == 156)
                        {
                            if (caval >= 0)
                                caval = Math.Sqrt(caval);
                            else
                                return false;
                        }
                    }
                    else//当表达式运算结果存在gg往下继续算
                    {
                        // Later children use plain double.Parse, so any text that does not parse
                        // makes the whole evaluation return false.
                        str = LabProgram.NewString(myallcaltree.mycaltree[i].s1);

                        if (myallcaltree.mycaltree[i].cal == 43)
                            caval += double.Parse(str);
                        else if (myallcaltree.mycaltree[i].cal == 45)
                            caval -= double.Parse(str);
                        else if (myallcaltree.mycaltree[i].cal == 42)
                            caval *= double.Parse(str);
                        else if (myallcaltree.mycaltree[i].cal == 47)
                            caval /= double.Parse(str);
                        else if (myallcaltree.mycaltree[i].cal == 157)
                        {
                            // When the exponent text parses as an int within the tolerance, the
                            // integer form is passed to Math.Pow; 2.5 fails int.TryParse, leaves
                            // num at 0, and uses x.
                            double x = double.Parse(str);
                            int num;
                            int.TryParse(str, out num);

                            if (Math.Abs((x - num)) < 0.00000000000000000001)
                            {
                                caval = Math.Pow(caval, num);
                            }
                            else
                                caval = Math.Pow(caval, x);
                        }
                    }

                }

                // The group's value replaces the parent's text, so the parent reads as a leaf when
                // its own group is folded.
                str = caval.ToString();
                myallcaltree.mycaltree[n].s1 = str.ToCharArray();
            }

            str = LabProgram.NewString(myallcaltree.mycaltree[0].s1);	//这个是运算s1的结果
            result = double.Parse(str);					//比较用
            return true;
        }
        catch
        {
            // Catches everything raised while splitting or folding, including bad parses and
            // running past the 1000 preallocated nodes.
            return false;
        }

    }

    /// <summary>
    /// Returns 1 with result set, or 0 when alltreecal fails. Each name that is not a listed
    /// function is looked up with NameToIndex and replaced in the text by that block's strValue
    /// before evaluation.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int pancal(object s1, ref double result)			//把s1中的变量换成数值后计算出result，错误为0
    {
        char[] s = new char[1000],
                rest = new char[1000],
                c = new char[100],
                o;
        int i, j, m;
        string s2,
                s3,
                n;

        s3 = string.Empty;
        s = ((string)s1).ToCharArray();
        // After a replacement the scan goes on from the pasted value, whose digits, sign and point
        // are then skipped as ordinary characters.
        for (i = 0; i < s.Length; i++)
        {
            if (s[i] == 0)
                break;

            // An 'e' or 'E' is skipped only when a digit comes before it and a sign comes after
            // it, so 1.5e-3 is kept as a number.
            if (i > 0 && (s[i] == 'e' || s[i] == 'E') && s[i - 1] >= '0' && s[i - 1] <= '9'
                && (s[i + 1] == '+' || s[i + 1] == '-'))	//科学计数法
                continue;

            // '.' and ',' are skipped here but are not name terminators below, so a name such as
            // obj.x is read whole.
            if ((s[i] >= '0' && s[i] <= '9') || s[i] == '>' || s[i] == '<' || s[i] == '='
                || s[i] == ';' || s[i] == '.' || s[i] == ',' || s[i] == '+' || s[i] == '-'
                || s[i] == '*' || s[i] == '/' || s[i] == '(' || s[i] == ')' || s[i] == ' ')
                continue;

            n = NewString(s);
            o = n.Substring(i, n.Length - i).ToCharArray();

            //函数名直接跳过
            if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123944).ToCharArray()))
                i += 5;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124216).ToCharArray()))
                i += 4;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123958).ToCharArray()))
                i += 3;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123968).ToCharArray()))
                i += 4;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123980).ToCharArray()))
                i += 6;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123996).ToCharArray()))
                i += 3;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124006).ToCharArray()))
                i += 4;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124018).ToCharArray()))
                i += 6;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124034).ToCharArray()))
                i += 3;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124044).ToCharArray()))
                i += 2;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124052).ToCharArray()))
                i += 4;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124064).ToCharArray()))
                i += 6;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124080).ToCharArray()))
                i += 6;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124096).ToCharArray()))
                i += 2;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124228).ToCharArray()))
                i += 2;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124104).ToCharArray()))
                i += 3;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124114).ToCharArray()))
                i += 4;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124126).ToCharArray()))
                i += 3;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124150).ToCharArray()))
                i += 3;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124136).ToCharArray()))
                i += 5;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124160).ToCharArray()))
                i += 6;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124176).ToCharArray()))
                i += 4;
            else if (sheadhave(o, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124188).ToCharArray()))
                i += 3;
            else
            {
                c = new char[100];
                // The name runs until an operator, comparator, parenthesis, space, ';' or '\0'.
                for (j = 0; i + j < s.Length; j++)		//取出变量名
                {
                    if (s[i + j] == '>' || s[i + j] == '<' || s[i + j] == '=' || s[i + j] == ';'
                        || s[i + j] == '+' || s[i + j] == '-' || s[i + j] == '*' || s[i + j] == '/'
                        || s[i + j] == '(' || s[i + j] == ')' || s[i + j] == ' ' || s[i + j] == 0)
                        break;

                    c[j] = s[i + j];
                }
                c[j] = '\0';

                s2 = NewString(c);
                // If no block has this name, c still holds the name, and the text around it is
                // rebuilt unchanged.
                m = NameToIndex(s2);
                if (m != -1)
                {
                    s3 = BLs[m].strValue;
                    try
                    {
                        // Values within 1e-20 of zero are replaced by the same fixed string that
                        // Init uses as the initial value.
                        if (Math.Abs(double.Parse(s3)) < 0.00000000000000000001)
                            s3 = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2484);

                        if (double.Parse(s3) >= 0)
                            c = s3.ToCharArray();
                        else
                        {
                            // A negative value is wrapped between two fixed strings rather than
                            // pasted bare; a bare 3*-2 would be split by stotree at its top-level
                            // '-' into 3* and 2.
                            s3 = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124236) + s3 + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6224);
                            c = s3.ToCharArray();
                        }
                    }
                    catch
                    {
                        // When the value does not parse, c still holds the name, so the name is
                        // pasted back.
                        Debug.Log(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124244));
                    }
                }

                //用变量的值替换变量名
                n = NewString(s);
                // The text is rebuilt as head, value and tail; cutting s at i with '\0' makes
                // NewString(s) give only the head.
                rest = n.Substring(i + j, n.Length - i - j).ToCharArray();
                s[i] = '\0';
                s = (NewString(s) + NewString(c)).ToCharArray();
                s = (NewString(s) + NewString(rest)).ToCharArray();
            }
        }

        s2 = NewString(s);
        if (!alltreecal(s2, ref result))
            return 0;

        return 1;
    }

    /// <summary>
    /// Tests one comparison after stripping outer parentheses. Two-character operators are looked
    /// for at each position before single ones, and the first operator found splits the text into
    /// two sides, each computed by pancal. It returns 1 for true, 0 for false and -1 when either
    /// side fails to compute.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int jdpd(object pds)		//判断命题比较	0:false   1:true  -1:语句输入错误
    {
        char[] c = new char[100],
                a = new char[100],
                bj = new char[100];
        int j,
            i,
            count,
            depth,
            type = 0;
        double result0 = 0,
                result1 = 0;

        a = NewString((char[])pds).ToCharArray();
        depth = 0;
        j = NewString(a).Length;
        if (a[0] == '(' && a[j - 1] == ')')	//去掉最外层的括号
        {
            depth = 1;
            for (i = 1; i < a.Length; i++)
            {
                if (a[i] == 0)
                    break;

                if (a[i] == '(')
                    depth++;
                else if (a[i] == ')')
                    depth--;

                if (depth == 0)
                    break;
            }

            if (i == j - 1)
            {
                for (j = 1; j < i; j++)
                    a[j - 1] = a[j];
                a[j - 1] = '\0';
            }
        }

        for (i = 0; i < a.Length; i++)	//找出比较符，分成左右两边
        {
            if (a[i] == 0)
                break;

            // Checking a[i+1] first makes >= match as one operator instead of matching > with a
            // right side that starts with '='.
            if (a[i + 1] == '=' && (a[i] == '>' || a[i] == '<' || a[i] == '!'))
            {
                for (j = 0; j < i; j++)
                    bj[j] = a[j];
                bj[j] = '\0';

                c = NewString(a).Substring(i + 2, NewString(a).Length - i - 2).ToCharArray();

                if (a[i] == '>')
                    type = 4;	//>=
                else if (a[i] == '<')
                    type = 5;	//<=
                else
                    type = 6;	//!=
                break;
            }

            // Example: for A>3, bj gets A, c gets 3, and type is 1. Without any comparator bj
            // stays empty, pancal fails on the empty text, and the result is -1.
            if (a[i] == '>' || a[i] == '<' || a[i] == '=')
            {
                for (j = 0; j < i; j++)
                    bj[j] = a[j];
                bj[j] = '\0';

                for (j = i + 1; j < a.Length; j++)
                {
                    if (a[j] == 0)
                        break;
                    c[j - i - 1] = a[j];
                }
                c[j - i - 1] = '\0';

                if (a[i] == '>')
                    type = 1;	//>
                else if (a[i] == '<')
                    type = 2;	//<
                else
                    type = 3;	//=
                break;
            }
        }

        // An evaluation failure on either side returns -1, which the callers in this code pass up
        // as a malformed condition.
        count = pancal(NewString(bj), ref result0);
        if (count == -1)
            return 0;
        if (count == 0)
            return -1;

        count = pancal(NewString(c), ref result1);
        if (count == -1)
            return 0;
        if (count == 0)
            return -1;

        switch (type)
        {
            case 1://>
                if (result0 > result1)
                    return 1;
                else
                    return 0;
            case 2://<
                if (result0 < result1)
                    return 1;
                else
                    return 0;
            case 3://=
                // Equality allows a difference below 0.01, so 3.004=3 is true; != uses exact
                // inequality.
                if (Math.Abs(result0 - result1) < 0.01)
                    return 1;
                else
                    return 0;
            case 4://>=
                if (result0 >= result1)
                    return 1;
                else
                    return 0;
            case 5://<=
                if (result0 <= result1)
                    return 1;
                else
                    return 0;
            case 6://!=
                if (result0 == result1)
                    return 0;
                else
                    return 1;
            default:
                return 0;
        }

    }

    /// <summary>
    /// Splits a condition at top-level connectors and evaluates the parts strictly from left to
    /// right with no precedence. The connector under key 124262 combines with AND (link 0) and the
    /// one under key 124270 with OR (link 1). Each part is evaluated by calling pd again, which
    /// reaches jdpd once no connector is left. It returns 1, 0 or -1; any -1 from a part is passed
    /// straight back.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int pd(object pds)		//语句判断，返回1:满足  0:不满足  -1:语句有误
    {
        char[] s = new char[100],
                a = new char[100],
                rest;
        int i,
            j,
            k,
            m,
            depth,
            link;
        string n;

        // j starts at 1 and link at 0, so the first part is ANDed with 1 and decides the start
        // value.
        j = 1;
        k = 0;
        link = 0;		//0为与，1为或
        s = ((string)pds).ToCharArray();
        depth = 0;
        k = ((string)pds).Length;
        if (s[0] == '(' && s[k - 1] == ')')	//去掉最外层的括号
        {
            depth = 1;
            for (i = 1; i < s.Length; i++)
            {
                if (s[i] == 0)
                    break;

                if (s[i] == '(')
                    depth++;
                else if (s[i] == ')')
                    depth--;

                if (depth == 0)
                    break;
            }

            if (i == k - 1)
            {
                for (k = 1; k < i; k++)
                    s[k - 1] = s[k];
                s[k - 1] = '\0';
            }
        }

        // Looks for a connector at any depth; when there is none, the whole text is a single
        // comparison.
        for (i = 0; i < s.Length; i++)	//查找连接符
        {
            if (s[i] == 0)
                break;

            n = NewString(s);
            rest = n.Substring(i, n.Length - i).ToCharArray();
            if (sheadhave(rest, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124262).ToCharArray())
                || sheadhave(rest, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124270).ToCharArray()))
                break;
        }

        if (i == s.Length || s[i] == 0)		//没有连接符，直接比较
            return jdpd(s);

        k = 0;
        depth = 0;
        // Characters are collected into a until a connector at depth 0 ends the current part.
        for (i = 0; i < s.Length; i++)
        {
            if (s[i] == 0)
                break;

            if (s[i] == '(')
                depth++;
            else if (s[i] == ')')
                depth--;

            a[k] = s[i];
            k++;

            n = NewString(s);
            rest = n.Substring(i, n.Length - i).ToCharArray();
            // The finished part is combined using the connector seen before it, and the link is
            // then set for the next part. Example: X, AND, Y, OR, Z gives ((1&X)&Y)|Z.
            if (depth == 0 && sheadhave(rest, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124262).ToCharArray()))
            {
                // The connector's first character was already copied into a and is cleared here;
                // the i++ below skips one more character, so each connector is taken as two
                // characters long.
                a[k - 1] = '\0';
                k = 0;

                if (link == 0)
                {
                    m = pd(NewString(a));
                    if (m == -1)
                        return -1;
                    j &= m;
                }
                else if (link == 1)
                {
                    m = pd(NewString(a));
                    if (m == -1)
                        return -1;
                    j |= m;
                }

                link = 0;
                i++;
            }

            n = NewString(s);
            rest = n.Substring(i, n.Length - i).ToCharArray();
            if (depth == 0 && sheadhave(rest, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124270).ToCharArray()))
            {
                a[k - 1] = '\0';
                k = 0;

                if (link == 0)
                {
                    m = pd(NewString(a));
                    if (m == -1)
                        return -1;
                    j &= m;
                }
                else if (link == 1)
                {
                    m = pd(NewString(a));
                    if (m == -1)
                        return -1;
                    j |= m;
                }

                link = 1;
                i++;
            }
        }

        // The text after the last connector is the final part and uses the last link set.
        a[k] = '\0';
        if (link == 0)
        {
            m = pd(NewString(a));
            if (m == -1)
                return -1;
            j &= m;
        }
        else if (link == 1)
        {
            m = pd(NewString(a));
            if (m == -1)
                return -1;
            j |= m;
        }

        return j;
    }

    #endregion

    #region //if循环判断函数
    /// <summary>
    /// Splits myzx.s at its first '=' into the target name s0 and the expression s1, then records
    /// the target's block index. It returns false when no block has that name. Text without '='
    /// makes Substring throw, and runcx's catch records errortype 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool sto01()
    {
        int bhh;
        char[] s = new char[100],
                c = new char[100],
                s2 = new char[100];
        int i;

        s = myzx.s.ToCharArray();

        for (i = 0; i < s.Length; i++)
        {
            if (s[i] == '=' || s[i] == 0)
                break;

            c[i] = s[i];
        }
        c[i] = '\0';

        s2 = NewString(s).Substring(i + 1, NewString(s).Length - i - 1).ToCharArray();

        myzx.s0 = NewString(c);
        myzx.s1 = NewString(s2);

        // Only the target name must exist here; names inside s1 are resolved later by pancal.
        bhh = NameToIndex(myzx.s0);

        if (bhh < 0)
        {
            return false;
        }

        myzx.blbh = bhh;
        return true;
    }

    #endregion

    #region//对解析后表达式的判断和赋值
    /// <summary>
    /// Runs one assignment of the form Name=expression and stores the result as text in the target
    /// block; it returns false if the target is unknown or the expression fails.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool nowzx(object zxs)		//赋值语句，成功返回true
    {
        double result = 0;
        int rrr;

        myzx.s = (string)zxs;

        if (sto01())
        {
            rrr = pancal(myzx.s1, ref result);
        }
        else
            return false;

        if (rrr == 0)
            return false;

        // The value is stored as double.ToString text, which pancal parses back when this block is
        // used in later expressions.
        BLs[myzx.blbh].strValue = result.ToString();
        return true;
    }
    #endregion

    //对某条逻辑块（bhbh）进行运算，如果出错，则Debug报错定位。
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int runcx(int bhbh)
    {
        // Executes the statements of CXs[bhbh] from first to last and returns 1 on success. On the
        // first failure it records errortype, errorbh and errorhs, writes a log entry and returns
        // 0. Statements are assignments handled by nowzx, which change block values in BLs. Lines
        // starting with the conditional prefix open a block that is skipped when its condition is
        // false.
        int b,
            j,
            m,
            n;

        char[] sss = new char[100],
                c = new char[100],
                bj = new char[100],
                cc = new char[100];

        string s;

        j = 0;
        m = 0;
        b = bhbh;//待运算逻辑块编号bhbh

        try
        {
            for (j = 0; j < CXs[b].cxs.Count; )
            {
                s = CXs[b].cxs[j];
                // Every occurrence of this fixed string is removed before any prefix test; the
                // end-marker search below uses the raw line instead.
                s = s.Replace(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1652), string.Empty);
                c = s.ToCharArray();

                // The conditional test comes first, so a conditional line is never treated as an
                // assignment.
                if (sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124278).ToCharArray()))	//条件语句
                {
                    // The keyword is the text before the first '('; a conditional line without '('
                    // runs past the end and lands in the catch.
                    for (m = 0; c[m] != '('; m++)
                        bj[m] = c[m];
                    bj[m] = '\0';
                    cc = NewString(bj).ToCharArray();
                    // The end marker is a fixed prefix followed by this keyword, so a false
                    // condition skips to the first line that starts with that exact marker.
                    bj = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124286).ToCharArray();
                    bj = (NewString(bj) + NewString(cc)).ToCharArray();	//对应的结束语句

                    // The condition is everything after the first '(' up to the last ')'; for
                    // keyword(A>1) it is A>1.
                    sss = NewString(c).Substring(m + 1, NewString(c).Length - m - 1).ToCharArray();
                    for (m = 0; m < sss.Length; m++)
                    {
                        if (sss[m] == 0)
                            break;
                    }
                    // ToCharArray leaves no '\0', so m is clamped to the last character before
                    // stepping back to the final ')'.
                    if (m >= sss.Length)
                        m = sss.Length - 1;

                    while (sss[m] != ')')	//去掉最后的右括号及其后的内容
                    {
                        sss[m] = '\0';
                        m--;
                    }
                    sss[m] = '\0';

                    n = pd(NewString(sss));//语句判断

                    if (n == -1)
                    {
                        errortype = 30;
                        errorbh = b;
                        errorhs = j;
                        Debug.Log(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124296));
                        return 0;
                    }

                    // A true condition just goes on to the next line; the body runs in place, and
                    // the end line is met later as a line that needs no action.
                    if (n == 1)	//若条件满足，就执行后面的语句
                    {
                        j++;
                        continue;
                    }

                    // Searches forward from the conditional line itself for the first line whose
                    // trimmed text starts with the end marker, ignoring any nesting in between.
                    while (!sheadhave(CXs[b].cxs[j].Trim().ToCharArray(), bj))	//条件不满足，跳到对应的结束语句
                    {
                        if (j < CXs[b].cxs.Count)
                            j++;
                        else
                            break;
                    }

                    // Execution resumes on the line after the end marker.
                    if (j < CXs[b].cxs.Count)
                    {
                        j++;
                        continue;
                    }

                    errortype = 31;
                    errorbh = b;
                    errorhs = j;
                    Debug.Log(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124318));
                    return 0;
                }

                // Lines starting with any of these seven fixed prefixes are passed over without
                // action.
                if (sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124348).ToCharArray())
                    || sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124362).ToCharArray())
                    || sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124370).ToCharArray())
                    || sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124378).ToCharArray())
                    || sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124396).ToCharArray())
                    || sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124408).ToCharArray())
                    || sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124416).ToCharArray()))
                {
                    j++;
                    continue;
                }

                // Sets the play state to 2; function code 201 in alltreecal reports elapsed time
                // only while this state is nonzero.
                if (sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124428).ToCharArray()))
                {
                    Lab3D.iPlayStation = 2;
                    j++;
                    continue;
                }

                // Sets the play state back to 0, which makes function code 201 evaluate to 0.
                if (sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124442).ToCharArray()))
                {
                    Lab3D.iPlayStation = 0;
                    j++;
                    continue;
                }

                if (sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124454).ToCharArray()))
                {
                    j++;
                    continue;
                }

                // Deletes all PlayerPrefs, requests a 1600x900 windowed resolution and asks the
                // application to quit; the loop itself continues to the next line.
                if (sheadhave(c, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124470).ToCharArray()))
                {
                    UnityEngine.PlayerPrefs.DeleteAll();
                    UnityEngine.Screen.SetResolution(1600, 900, false);
                    UnityEngine.Application.Quit();
                    j++;
                    continue;
                }

                // Empty lines count as success; any other line must be a valid assignment or the
                // run stops with errortype 5.
                if (NewString(c) == string.Empty || nowzx(NewString(c)))   //赋值语句
                {
                    j++;
                    continue;
                }

                errortype = 5;
                errorbh = b;
                errorhs = j;
                Debug.Log(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124482));
                return 0;
            }
            return 1;
        }
        catch
        {
            // Any exception in the statements, such as a missing '(' or '=', or an end marker
            // search past the last line, stops the run here with errortype 1 and j as the failing
            // line.
            errortype = 1;
            errorbh = b;
            errorhs = j;
            Debug.Log(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124198));
            return 0;
        }
    }


}
