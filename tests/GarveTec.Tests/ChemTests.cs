using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The chemistry kernel as the lab runs it: the chemical and reaction tables are read by
/// ChemCommon.Init from the program's assets (the tables shipped for the engine stand-in in
/// stubs/Resources; a test that needs other reactions hands its own reaction table in), a container
/// is made by its apparatus behaviour, chemicals are added as the add-chemical panel adds them, and
/// RunChemLab_S steps the kernel while the lab plays.
/// </summary>
public class ChemTests
{
    // Field separator, record marker and end marker of the table text, and the state name the
    // kernel compares with, as the hidden-strings stand-in gives them (the key as text); the
    // symbols are those of the shipped chemicals table.
    const string Sep = "27274", Rec = "61408", End = "61428";
    const string Water = "29556", Aq = "23890";
    const string AgNO3 = "AgNO3_(aq)", NaCl = "NaCl_(aq)", AgCl = "AgCl_(s)", CuO = "CuO_(s)", H2SO4 = "H2SO4_(aq)", CuSO4 = "CuSO4_(aq)";
    const string Na = "Na_(s)", H2O = "H2O_(l)", H2 = "H2_(g)";

    static string Reaction(string name, string condition, float speed, string balanceType,
        (string symbol, int n)[] reactants, (string symbol, int n)[] products, string reactionType = "#test")
    {
        var f = new List<string> { Rec, "0", name, reactants.Length.ToString(), products.Length.ToString(),
            "0", condition, speed.ToString(), "0", "0", "0", "0", "1", balanceType, reactionType, "",
            "0", "0", "0", "0", "0", "0", "0", "", "", "" };
        foreach (var x in reactants.Concat(products))
            f.AddRange(new[] { x.symbol, x.n.ToString(), "0", "0", "0", "0" });
        return string.Join(Sep, f);
    }

    static readonly string SilverChloride = Reaction("silver chloride", "", 100f, "#dxjun",
        new[] { (AgNO3, 1), (NaCl, 1) }, new[] { (AgCl, 1), ("NaNO3_(aq)", 1) });
    static readonly string HotCopperOxide = Reaction("copper oxide in hot acid", "加热", 100f, "#dxjun",
        new[] { (CuO, 1), (H2SO4, 1) }, new[] { (CuSO4, 1), ("H2O_(l)", 1) });

    /// <summary>Loads the shipped chemicals and the given reactions, as ChemCommon.Init does, then
    /// takes the reaction table back so that later tests read the shipped one.</summary>
    static void LoadTables(params string[] reactions)
    {
        Resources.Provide("61566", new TextAsset(string.Join(Sep, new[] { "head" }.Concat(reactions).Concat(new[] { End }))));
        // What RunChemLab_S.Awake does (the job test lets the runner do it).
        ChemCommon.Init();
        H2O_Pa_T.Init();
        Resources.Provide("61566", null);
    }

    /// <summary>Adds moles and refreshes the container, as the add-chemical panel does.</summary>
    static void Add(ChemContainer cc, string symbol, float mol)
    {
        cc.AddYP(symbol, mol);
        LabRongQi.UpdateChemContainer(cc, 0f);
    }

    static float Mol(ChemContainer cc, string symbol)
    {
        int i = cc.GetYPIndex(symbol);
        return i == -1 ? 0f : cc.yp_mol[i];
    }

    /// <summary>A beaker made by its behaviour, reacting on its own, and the lab's runner
    /// (its Awake reads the tables) playing.</summary>
    static LabObjectChem NewBeaker(TestHost host, out RunChemLab_S runner)
    {
        Lab3D.labObjs.Clear();
        new GameObject("RongQi", typeof(Rigidbody), typeof(RongQiTest));
        runner = TestHost.Spawn<RunChemLab_S>();
        runner.Play();
        host.Frames(1);
        LabObjectChem beaker = (LabObjectChem)Lab3D.labObjs.Last();
        beaker.chemContainer.isAutoFanYing = true;
        beaker.chemContainer.fanYingSpeed = 0.1f;
        return beaker;
    }

    [Fact]
    public void ChemicalsInABeakerPrecipitateThenReactHotGivingColour()
    {
        using (var host = new TestHost())
        {
            LabObjectChem beaker = NewBeaker(host, out RunChemLab_S runner);
            ChemContainer cc = beaker.chemContainer;
            cc.wendu = 20f;
            cc.AddYP_By_ml(Water, 50f);
            LabRongQi.UpdateChemContainer(cc, 0f);

            // Silver nitrate meets salt: silver chloride settles, the excess salt stays.
            Add(cc, AgNO3, 0.01f);
            Add(cc, NaCl, 0.02f);
            host.Frames(20);
            Assert.Equal(0f, Mol(cc, AgNO3), 5);
            Assert.Equal(0.01f, Mol(cc, NaCl), 5);
            Assert.Equal(0.01f, Mol(cc, AgCl), 5);
            Assert.Equal(0.01f, cc.chendian_mol[cc.GetYPIndex(AgCl)], 5);

            // Copper oxide in acid waits for heat; heated, it gives blue copper sulphate.
            Add(cc, CuO, 0.005f);
            Add(cc, H2SO4, 0.1f);
            host.Frames(20);
            Assert.Equal(0.005f, Mol(cc, CuO), 5);
            // Heated; the container looks again for reactions once the temperature has moved and
            // more than a second has gone by.
            cc.wendu = 100f;
            host.Frames(90);
            Assert.Equal(0f, Mol(cc, CuO), 5);
            Assert.Equal(0.005f, Mol(cc, CuSO4), 5);
            beaker.labRongQi.MixYeTi(cc);
            Assert.True(cc.YeTi_Color.b > cc.YeTi_Color.r);

            // A mistake the code checks for: pouring out a chemical the beaker does not hold
            // moves nothing.
            ChemContainer other = new ChemContainer();
            float[] before = cc.yp_mol.Take(cc.yp.Count).ToArray();
            Assert.Equal(-1, LabRongQi.SendYPBySymbol("NoSuchChemical(aq)", cc, other, 1f));
            Assert.Equal(before, cc.yp_mol.Take(cc.yp.Count).ToArray());
            Assert.Empty(other.yp);

            // The lab stops and its objects go, so later tests start from a still, empty lab.
            runner.Stop();
            Lab3D.labObjs.Clear();
        }
    }

    /// <summary>An 800 ml beaker as its prefab holds it: body, meshes and particle systems.</summary>
    static LabObjectChem ShaoBei()
    {
        GameObject go = new GameObject("Lab3D_ShaoBei_S", typeof(Rigidbody));
        TestHost.Child(go, "body").AddComponent<MeshRenderer>().transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        TestHost.Child(go, "Screen2DCenter");
        TestHost.Child(go, "pointText");
        foreach (string mesh in new[] { "mesh_Liquid", "mesh_Gas", "mesh_Solid", "mesh_Solid_FenMo" }.Concat(Enumerable.Range(0, 10).Select(i => "mesh_Solid_KeLi" + i)))
            TestHost.Child(go, mesh).AddComponent<MeshRenderer>().gameObject.AddComponent<MeshFilter>();
        foreach (string ps in new[] { "PS_QiPao_TypeA", "PS_QiPao_TypeB", "PS_FennerelDian_TypeA", "PS_FennerelDian_TypeB" })
            TestHost.Child(go, ps).AddComponent<ParticleSystem>();
        go.AddComponent<_ShaoBei_S>().psParticleSteam = TestHost.Child(go, "Steam").AddComponent<ParticleSystem>();
        return (LabObjectChem)Lab3D.labObjs.Last();
    }

    /// <summary>The add-chemical panel as its prefab holds it, for the selected container; its rows
    /// are made from the chemicals table out of the row prefab handed in here.</summary>
    static _PanelAddChemical_S AddChemicalPanel()
    {
        GameObject row = new GameObject("Line", typeof(RectTransform));
        foreach (string text in new[] { "Text_Name", "Text_Symbol", "Text_Id", "Text_FenZhi_Fenliang" })
            TestHost.Child(row, text).AddComponent<Text>();
        foreach (string cell in new[] { "Text_ZhiLiang", "Text_Nongdu", "Text_Dai_Mol_NongDu", "Text_TiJi" })
            TestHost.Child(row, cell).AddComponent<Image>();
        Resources.Provide("Prefabs/PanelAddChemicalTextLine", row);
        GameObject panel = new GameObject("PanelAddChemical", typeof(RectTransform));
        foreach (string child in new[] { "Table_content", "Panel_ZhiLiangAdd", "Panel_MolAdd", "Panel_TiJiAdd", "Panel_ZhiLiangFenShuAdd", "Panel_MolNongDuAdd" })
            TestHost.Child(panel, child).AddComponent<RectTransform>();
        foreach (string text in new[] { "Text_InfoAdd", "Text_Input_Value_TiJi", "Text_Input_Value_MolMass" })
            TestHost.Child(panel, text).AddComponent<Text>();
        _PanelAddChemical_S add = panel.AddComponent<_PanelAddChemical_S>();
        add.gmeLabelDropdown = new GameObject("Label", typeof(Text));
        add.gmeScrollVertical = new GameObject("Scrollbar", typeof(Scrollbar));
        return add;
    }

    /// <summary>Selects a row of the panel, as clicking it does, and adds the amount typed.</summary>
    static void AddByPanel(_PanelAddChemical_S add, string symbol, string field, string amount, System.Action handler)
    {
        add.currentLine = add.transform.Find("Table_content").Find(symbol).gameObject;
        Lab3D.GetChildGameObjectStartsWith(add.gameObject, field).GetComponent<Text>().text = amount;
        handler();
    }

    [Fact]
    public void AChemistryLabWakesWithTheShippedTablesAndSodiumInWaterGivesHydrogen()
    {
        using (var host = new TestHost())
        {
            Lab3D.labObjs.Clear();
            RunChemLab_S runner = TestHost.Spawn<RunChemLab_S>();
            Assert.NotEmpty(ChemCommon.all_yp);
            Assert.NotEmpty(ChemCommon.all_fcs);
            LabObjectChem beaker = ShaoBei();
            Lab3D.lastSelectedGmeObjName = beaker.name;
            _PanelAddChemical_S add = AddChemicalPanel();
            host.Frames(1);

            // 50 ml of water and 0.1 mol of sodium, through the panel; the container settings turn
            // its reactions on.
            AddByPanel(add, H2O, "Text_Input_Value_TiJi", "50", add.AddTiJi);
            AddByPanel(add, Na, "Text_Input_Value_MolMass", "0.1", add.AddMol);
            ChemContainer cc = beaker.chemContainer;
            cc.isAutoFanYing = true;
            cc.fanYingSpeed = 0.1f;
            float paBefore = cc.fPa;
            runner.Play();
            // A step every 0.1 s takes about 0.02 mol of sodium; half a mole of hydrogen comes from
            // each mole of it until the sodium is gone.
            host.Frames(7);
            Assert.InRange(Mol(cc, H2), 0.005f, 0.02f);
            host.Frames(40);
            Assert.Equal(0f, Mol(cc, Na), 5);
            Assert.Equal(0.05f, Mol(cc, H2), 4);
            Assert.True(cc.fPa > paBefore);
            // The hydroxide the table names by its key counts as liquid: the water turns basic.
            Assert.True(cc.GetPH() > 7f);
            // The stand-in ships no art (the pour stream's prefab); nothing of the chemistry throws.
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && new[] { "ChemCommon.", "ChemKernel.", "RunChemLab_S.", "_PanelAddChemical_S." }.Any(l.Contains));

            runner.Stop();
            Lab3D.labObjs.Clear();
            Resources.Provide("Prefabs/PanelAddChemicalTextLine", null);
        }
    }

    /// <summary>A loose container, as the container settings panel makes one.</summary>
    static ChemContainer Loose(float wendu, params (string symbol, float mol)[] contents)
    {
        var cc = new ChemContainer { isAutoFanYing = true, fanYingSpeed = 0.1f, wendu = wendu };
        foreach (var c in contents) cc.AddYP(c.symbol, c.mol);
        return cc;
    }

    [Fact]
    public void ConditionsGateAReactionByTemperature()
    {
        using (new TestHost())
        {
            var cases = new (string condition, float wendu, bool reacts)[]
            {
                ("", 20f, true), ("加热", 89f, false), ("加热", 90f, true),
                ("点燃", 100f, false), ("点燃", 600f, true), ("温度>50", 50f, false), ("温度>50", 51f, true),
                ("温度<50", 50f, false), ("光照", 1000f, false),
            };
            foreach (var c in cases)
            {
                LoadTables(Reaction("r", c.condition, 100f, "#dxjun",
                    new[] { (AgNO3, 1), (NaCl, 1) }, new[] { (AgCl, 1), ("NaNO3_(aq)", 1) }));
                ChemContainer cc = Loose(c.wendu, (AgNO3, 0.01f), (NaCl, 0.01f));
                ChemKernel.Run(cc, 0.1f);
                Assert.True(c.reacts == (Mol(cc, AgCl) > 0f), c.condition + " at " + c.wendu);
            }
        }
    }

    [Fact]
    public void AStepUsesTheRateUnlessAReactantRunsShort()
    {
        using (new TestHost())
        {
            ChemCommon.Init();
            // Sodium in water (2Na + 2H2O, fSpeed 1 in the shipped table). Rate: coefficient x
            // fSpeed 1 x step 0.1 x container speed 0.1 per step.
            ChemContainer cc = Loose(20f, (Na, 1f), (H2O, 1f));
            ChemKernel.Run(cc, 0.1f);
            Assert.Equal(0.98f, Mol(cc, Na), 5);
            Assert.Equal(0.98f, Mol(cc, H2O), 5);
            Assert.Equal(0.01f, Mol(cc, H2), 5);
            Assert.Equal(0.01f, cc.qi_pao_molB, 5);

            // Too little water for a rate step: the water is used up exactly, sodium keeps the rest.
            cc = Loose(20f, (Na, 1f), (H2O, 0.006f));
            ChemKernel.Run(cc, 0.1f);
            Assert.Equal(0f, Mol(cc, H2O), 6);
            Assert.Equal(0.994f, Mol(cc, Na), 5);
            Assert.Equal(0.003f, Mol(cc, H2), 5);
        }
    }

    [Fact]
    public void OnlyReactionsWhoseReactantsAreAllThereAreTakenAndOnlyOnce()
    {
        using (new TestHost())
        {
            LoadTables(SilverChloride, HotCopperOxide,
                Reaction("ions", "", 5f, "#dxjun", new[] { (NaCl, 1) }, new[] { ("NaNO3_(aq)", 1) }, "#balance_type"));
            ChemContainer cc = Loose(20f, (AgNO3, 1f), (NaCl, 2f), (CuO, 1f));
            ChemKernel.Run(cc, 0.1f);
            // Copper oxide without acid is not taken; the ion reaction needs a hydrogen-ion container.
            Assert.Equal(new[] { "silver chloride" }, cc.fcs.Select(f => f.name).ToArray());

            cc.isHydrogenion = true;
            cc.isAutoFanYingNeedUpdate = true;
            ChemKernel.Run(cc, 0.1f);
            cc.isAutoFanYingNeedUpdate = true;
            ChemKernel.Run(cc, 0.1f);
            // Taken once, and the faster reaction is run first from then on.
            Assert.Equal(new[] { "ions", "silver chloride" }, cc.fcs.Select(f => f.name).OrderBy(n => n).ToArray());
            ChemKernel.order_fcs(cc);
            Assert.Equal("silver chloride", cc.fcs[0].name);

            // An empty container takes nothing.
            ChemContainer empty = Loose(20f);
            ChemKernel.Run(empty, 0.1f);
            Assert.Empty(empty.fcs);
            Assert.Empty(empty.yp);
        }
    }

    [Fact]
    public void TheTablesReadTheSameOnASystemThatWritesDecimalCommas()
    {
        using (new TestHost())
        {
            // A reaction at fSpeed 0.5, written with a decimal point as the tables are.
            string slow = Reaction("slow silver chloride", "", 0.5f, "#dxjun",
                new[] { (AgNO3, 1), (NaCl, 1) }, new[] { (AgCl, 1), ("NaNO3_(aq)", 1) });
            CultureInfo keep = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                LoadTables(slow);
                Assert.Equal(58.5f, ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(NaCl)].fenziliang);
                Assert.Equal(0.97f, ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(Na)].midu);
                // Coefficient 1 x fSpeed 0.5 x step 0.1 x container speed 0.1.
                ChemContainer cc = Loose(20f, (AgNO3, 1f), (NaCl, 1f));
                ChemKernel.Run(cc, 0.1f);
                Assert.Equal(0.005f, Mol(cc, AgCl), 5);
            }
            finally
            {
                CultureInfo.CurrentCulture = keep;
                ChemCommon.Init();
            }
        }
    }

    [Fact]
    public void WaterPouredOntoASolidInABeakerStandsAtItsOwnLevel()
    {
        using (var host = new TestHost())
        {
            Lab3D.labObjs.Clear();
            ChemCommon.Init();
            LabObjectChem beaker = ShaoBei();
            host.Frames(1);
            ChemContainer cc = beaker.chemContainer;
            Add(cc, CuO, 0.1f);

            // 50 ml of water poured in from a jug; the 8 g of copper oxide (about 1.3 ml) raise the
            // level by the share of the beaker's 125 ml that the water fills: 50 + 1.3 x 0.4.
            ChemContainer jug = Loose(20f, (Water, 50f / 18f));
            LabRongQi.SendYPBySymbol(Water, jug, cc, 50f / 18f);
            Assert.Equal(50f / 18f, Mol(cc, Water), 4);
            Assert.Equal(50.51f, beaker.labRongQi.liquidV, 2);
            Lab3D.labObjs.Clear();
        }
    }

    [Fact]
    public void PHComesFromHydrogenOrHydroxideIonsInTheLiquid()
    {
        using (new TestHost())
        {
            ChemYP ion(string symbol) => new ChemYP { symbol = symbol, wutai = Aq };
            var acid = new ChemContainer { all_yeti_tiji = 100f };
            acid.AddYP(ion("62040"), 0.001f);
            Assert.Equal(2f, acid.GetPH(), 4);

            var alkali = new ChemContainer { all_yeti_tiji = 100f };
            alkali.AddYP(ion("62056"), 0.001f);
            Assert.Equal(12f, alkali.GetPH(), 4);
            // A trace of hydroxide still reads basic, not neutral or acid.
            var trace = new ChemContainer { all_yeti_tiji = 100f };
            trace.AddYP(ion("62056"), 1e-9f);
            Assert.Equal(7.5f, trace.GetPH());

            Assert.Equal(7f, new ChemContainer().GetPH());
        }
    }

    [Fact]
    public void LiquidColourIsTheColouredLiquidsThinnedByColourlessOnes()
    {
        using (new TestHost())
        {
            ChemCommon.Init();
            var rq = new LabRongQi();
            ChemContainer cc = Loose(20f, (Water, 1f), (CuSO4, 0.1f));
            cc.yp_tiji[0] = 30f;
            cc.yp_tiji[1] = 10f;
            rq.MixYeTi(cc);
            Assert.Equal(new Color(0f, 90f / 255f, 1f, 0.3f + 0.7f * 10f / 40f), rq.liquidColor);
            Assert.Equal(rq.liquidColor, cc.YeTi_Color);

            // Only colourless liquid: water's own colour, faint.
            ChemContainer clear = Loose(20f, (Water, 1f));
            clear.yp_tiji[0] = 30f;
            rq.MixYeTi(clear);
            Assert.Equal(new Color(1f, 1f, 1f, 0.3f), rq.liquidColor);
        }
    }
}
