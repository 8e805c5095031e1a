using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The chemistry kernel as the lab runs it: the chemical and reaction tables are read by
/// ChemCommon.Init from the program's assets (here provided to the engine stand-in as small tables
/// in the assets' own format), a container is made by its apparatus behaviour, chemicals are added
/// as the add-chemical panel adds them, and RunChemLab_S steps the kernel while the lab plays.
/// </summary>
public class ChemTests
{
    // Field separator, record marker and end marker of the table text, and the state names the
    // kernel compares with, all as the hidden-strings stand-in gives them (the key as text).
    const string Sep = "27274", Rec = "61408", End = "61428";
    const string Water = "29556", Aq = "23890", Solid = "24120", Gas = "23874";
    const int GUTI = 1, YETI = 2, QITI = 3;

    static string Chemic(string symbol, float mr, string wutai, int iWutai, int r, int g, int b, float midu)
    {
        return string.Join(Sep, Rec, symbol, symbol, "1", "test", mr.ToString(), "0", wutai, "", "", "",
            "0", "0", iWutai.ToString(), r.ToString(), g.ToString(), b.ToString(), "255",
            midu.ToString(), "0", "100", "", "0");
    }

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
        new[] { ("AgNO3(aq)", 1), ("NaCl(aq)", 1) }, new[] { ("AgCl(s)", 1), ("NaNO3(aq)", 1) });
    static readonly string HotCopper = Reaction("copper in hot acid", "加热", 100f, "#dxjun",
        new[] { ("Cu(s)", 1), ("H2SO4(aq)", 2) }, new[] { ("CuSO4(aq)", 1), ("SO2(g)", 1) });

    /// <summary>Loads the test chemicals and the given reactions, as ChemCommon.Init does.</summary>
    static void LoadTables(params string[] reactions)
    {
        string air = string.Join(Sep, new[] { "62294", "36002", "54832", "71504", "62310" }
            .Select(s => Chemic(s, 29f, Gas, QITI, 255, 255, 255, 0.0013f)));
        Resources.Provide("61482", new TextAsset(string.Join(Sep, "head",
            Chemic(Water, 18f, Aq, YETI, 255, 255, 255, 1f),
            Chemic("AgNO3(aq)", 170f, Aq, YETI, 255, 255, 255, 1f),
            Chemic("NaCl(aq)", 58.5f, Aq, YETI, 255, 255, 255, 1f),
            Chemic("AgCl(s)", 143.5f, Solid, GUTI, 250, 250, 250, 5.56f),
            Chemic("NaNO3(aq)", 85f, Aq, YETI, 255, 255, 255, 1f),
            Chemic("Cu(s)", 63.5f, Solid, GUTI, 184, 115, 51, 8.96f),
            Chemic("H2SO4(aq)", 98f, Aq, YETI, 255, 255, 255, 1.84f),
            Chemic("CuSO4(aq)", 160f, Aq, YETI, 0, 90, 255, 1f),
            Chemic("SO2(g)", 64f, Gas, QITI, 255, 255, 255, 0.0029f),
            air)));
        Resources.Provide("61566", new TextAsset(string.Join(Sep, new[] { "head" }.Concat(reactions).Concat(new[] { End }))));
        // What RunChemLab_S.Awake does (the job test lets the runner do it).
        ChemCommon.Init();
        H2O_Pa_T.Init();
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
    public void ChemicalsInABeakerPrecipitateThenReactHotGivingGasAndColour()
    {
        using (var host = new TestHost())
        {
            LoadTables(SilverChloride, HotCopper);
            LabObjectChem beaker = NewBeaker(host, out RunChemLab_S runner);
            ChemContainer cc = beaker.chemContainer;
            cc.wendu = 20f;
            cc.AddYP_By_ml(Water, 50f);
            LabRongQi.UpdateChemContainer(cc, 0f);

            // Silver nitrate meets salt: silver chloride settles, the excess salt stays.
            Add(cc, "AgNO3(aq)", 0.01f);
            Add(cc, "NaCl(aq)", 0.02f);
            host.Frames(20);
            Assert.Equal(0f, Mol(cc, "AgNO3(aq)"), 5);
            Assert.Equal(0.01f, Mol(cc, "NaCl(aq)"), 5);
            Assert.Equal(0.01f, Mol(cc, "AgCl(s)"), 5);
            Assert.Equal(0.01f, cc.chendian_mol[cc.GetYPIndex("AgCl(s)")], 5);

            // Copper in acid waits for heat; heated, it gives blue copper sulphate and SO2 gas.
            Add(cc, "Cu(s)", 0.005f);
            Add(cc, "H2SO4(aq)", 0.1f);
            host.Frames(20);
            Assert.Equal(0.005f, Mol(cc, "Cu(s)"), 5);
            float paCold = cc.fPa;
            // Heated; the container looks again for reactions once the temperature has moved and
            // more than a second has gone by.
            cc.wendu = 100f;
            host.Frames(90);
            Assert.Equal(0f, Mol(cc, "Cu(s)"), 5);
            Assert.Equal(0.005f, Mol(cc, "CuSO4(aq)"), 5);
            Assert.Equal(0.005f, Mol(cc, "SO2(g)"), 5);
            Assert.True(cc.fPa > paCold);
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
                    new[] { ("AgNO3(aq)", 1), ("NaCl(aq)", 1) }, new[] { ("AgCl(s)", 1), ("NaNO3(aq)", 1) }));
                ChemContainer cc = Loose(c.wendu, ("AgNO3(aq)", 0.01f), ("NaCl(aq)", 0.01f));
                ChemKernel.Run(cc, 0.1f);
                Assert.True(c.reacts == (Mol(cc, "AgCl(s)") > 0f), c.condition + " at " + c.wendu);
            }
        }
    }

    [Fact]
    public void AStepUsesTheRateUnlessAReactantRunsShort()
    {
        using (new TestHost())
        {
            LoadTables(Reaction("slow", "", 1f, "#dxjun",
                new[] { ("Cu(s)", 1), ("H2SO4(aq)", 2) }, new[] { ("CuSO4(aq)", 1), ("SO2(g)", 1) }));
            // Rate: coefficient x fSpeed 1 x step 0.1 x container speed 0.1 per step.
            ChemContainer cc = Loose(20f, ("Cu(s)", 1f), ("H2SO4(aq)", 1f));
            ChemKernel.Run(cc, 0.1f);
            Assert.Equal(0.99f, Mol(cc, "Cu(s)"), 5);
            Assert.Equal(0.98f, Mol(cc, "H2SO4(aq)"), 5);
            Assert.Equal(0.01f, Mol(cc, "SO2(g)"), 5);
            Assert.Equal(0.01f, cc.qi_pao_molB, 5);

            // Too little acid for a rate step: the acid is used up exactly, copper keeps the rest.
            cc = Loose(20f, ("Cu(s)", 1f), ("H2SO4(aq)", 0.006f));
            ChemKernel.Run(cc, 0.1f);
            Assert.Equal(0f, Mol(cc, "H2SO4(aq)"), 6);
            Assert.Equal(0.997f, Mol(cc, "Cu(s)"), 5);
            Assert.Equal(0.003f, Mol(cc, "CuSO4(aq)"), 5);
        }
    }

    [Fact]
    public void OnlyReactionsWhoseReactantsAreAllThereAreTakenAndOnlyOnce()
    {
        using (new TestHost())
        {
            LoadTables(SilverChloride, HotCopper,
                Reaction("ions", "", 5f, "#dxjun", new[] { ("NaCl(aq)", 1) }, new[] { ("NaNO3(aq)", 1) }, "#balance_type"));
            ChemContainer cc = Loose(20f, ("AgNO3(aq)", 1f), ("NaCl(aq)", 2f), ("Cu(s)", 1f));
            ChemKernel.Run(cc, 0.1f);
            // Copper without acid is not taken; the ion reaction needs a hydrogen-ion container.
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
            LoadTables();
            var rq = new LabRongQi();
            ChemContainer cc = Loose(20f, (Water, 1f), ("CuSO4(aq)", 0.1f));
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
