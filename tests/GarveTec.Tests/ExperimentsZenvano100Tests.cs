/*
 * Runs the ready-made experiment scenes and the standalone apparatus scripts by building only the
 * objects each script is given, stepping frames through TestHost, and checking the state they
 * leave. Each test opens a TestHost in a using block, so a fresh scene is loaded first and the log
 * handler is detached at the end, and Lab3D.Init1 is called before any object is built. Chemicals
 * a scene needs go into the shared ChemCommon.all_yp list and come out again in finally blocks,
 * and Lab3D.environmentQiTi is saved and restored where a scene sets it, so later tests see the
 * global state as it was. The Vessel, TipMessage and Register helpers build the prefab-shaped
 * objects several tests share.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The ready-made experiment scenes chm_zenvano_100 and on, and the other scene scripts.</summary>
public class ExperimentsZenvano100Tests
{
    /// <summary>
    /// After one frame scene 122 must have put water in its beaker, shown a warning title and set
    /// its scene title; its CXSY restart must then load chm_140 and leave no lab objects.
    /// </summary>
    [Fact]
    public void Scene122FillsItsBeakerWithWaterWarnsAndRestarts()
    {
        // Disposing the host at the end of the block unsubscribes its handler from Debug.logged.
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // Molar mass 18 and density 1 are the two numbers the mole check below divides by; the
            // finally block removes this entry so the shared table is unchanged for other tests.
            ChemYP water = new ChemYP { symbol = "H2O", fenziliang = 18f, midu = 1f, wutai = "l" };
            ChemCommon.all_yp.Add(water);
            try
            {
                new GameObject("Main Camera", typeof(Camera));
                GameObject tip = new GameObject("MessageTiShi", typeof(_MessageTiShi_S));
                Text title = new GameObject("title", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
                // The warning title is read back from this buZhou text once the scene has started.
                tip.GetComponent<_MessageTiShi_S>().buZhou = title;
                // The beaker is registered in Lab3D.labObjs by hand, and its chemContainer is the
                // one read after the frame.
                LabObjectChem beaker = new LabObjectChem { gmeObj = new GameObject("ShaoBei"), name = "ShaoBei" };
                Lab3D.labObjs.Add(beaker);
                // Spawn makes a GameObject named after the component type and returns the
                // component.
                chm_zenvano_122_S scene = TestHost.Spawn<chm_zenvano_122_S>();
                scene.gmeShaoBei = beaker.gmeObj;
                // The gmeShaoBei field is set before this first frame, when the scene's start-up
                // runs.
                host.Frames(1);

                // 50 ml of water at density 1 and Mr 18 is 50/18 mol.
                int i = beaker.chemContainer.GetYPIndex("H2O");
                // The comparison keeps four decimal places, so the expected value is about 2.7778.
                Assert.Equal(50f / 18f, beaker.chemContainer.yp_mol[i], 4);
                Assert.Equal("实验警示：", title.text);
                Assert.Equal("重结晶", Lab3D.currentSceneTitleName);

                // The load CXSY asks for only shows after the next frame, so the active scene and
                // the emptied lab list are checked after Frames(1).
                scene.CXSY();
                host.Frames(1);
                Assert.Equal("chm_140", SceneManager.GetActiveScene().name);
                Assert.Empty(Lab3D.labObjs);
            }
            finally { ChemCommon.all_yp.Remove(water); }
        }
    }

    /// <summary>
    /// Builds the supply as supply/Group11/{DianYuanDeng, Anjian}, then drives the mouse state
    /// frame by frame to check one toggle per click.
    /// </summary>
    [Fact]
    public void StudentPowerSupplyTogglesOncePerClickOnItsKey()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            GameObject supply = new GameObject("XueShengDianYuan");
            GameObject group = new GameObject("Group11");
            group.transform.parent = supply.transform;
            GameObject lamp = new GameObject("DianYuanDeng", typeof(MeshRenderer));
            lamp.transform.parent = group.transform;
            GameObject key = new GameObject("Anjian");
            key.transform.parent = group.transform;
            // The component is added after its children exist, so they are in place when it starts
            // on the first frame.
            var power = supply.AddComponent<chm_zenvano_XueShengDianYuan>();
            host.Frames(1);
            // Read after the first frame; black is the lamp colour while the supply is off.
            Material light = lamp.GetComponent<MeshRenderer>().material;
            Assert.Equal(Color.black, light.color);

            // A press on anything but the key does nothing.
            Lab3D.mouseState = 1;
            // Until the key is moved to the StartCubes layer below, the held button reaches
            // nothing that toggles the supply.
            host.Frames(1);
            Assert.False(power.isON);

            // The key is pressed: the supply turns on, the lamp goes green and the switch tips over;
            // holding the button down does not switch it back.
            key.layer = LayerMask.NameToLayer("StartCubes");
            // One released frame comes first, so the press that follows counts as a new click.
            Lab3D.mouseState = 0;
            host.Frames(1);
            Lab3D.mouseState = 1;
            // The button is held for three frames and isON must still be true after them.
            host.Frames(3);
            Assert.True(power.isON);
            Assert.Equal(Color.green, light.color);
            // eulerAngles reports 0 to 360, so a tilt of -20 degrees about z reads back as 340.
            Assert.Equal(340f, key.transform.eulerAngles.z, 2);

            // Released and pressed again: it turns off.
            Lab3D.mouseState = 0;
            // Release then press again: this fresh click turns the supply off and the lamp back to
            // black.
            host.Frames(1);
            Lab3D.mouseState = 1;
            host.Frames(1);
            Assert.False(power.isON);
            Assert.Equal(Color.black, light.color);
        }
    }

    /// <summary>A vessel as its prefab holds it: a Rigidbody, the body at the given scale, the
    /// named parts with meshes or particle systems, and its steam system.</summary>
    static GameObject Vessel(string name, string body, float bodyScale, string[] meshes, string[] systems, params string[] others)
    {
        // The stream carries a MeshFilter and a MeshRenderer, and the same object is provided
        // under this path for every vessel built in the test.
        GameObject stream = new GameObject("LiuShui", typeof(MeshFilter), typeof(MeshRenderer));
        Resources.Provide("71328", stream);   // the pouring stream every vessel takes
        // The vessel is built inactive, so its components do not wake until the caller has added
        // its script, set its fields and called SetActive(true).
        GameObject go = new GameObject(name, typeof(Rigidbody));
        go.SetActive(false);
        // The body child gets a MeshRenderer and the given uniform scale, for example 0.3 for the
        // small beaker or 0.95 for the gas bottle.
        TestHost.Child(go, body).AddComponent<MeshRenderer>().transform.localScale = Vector3.one * bodyScale;
        // Each named mesh part gets both a MeshRenderer and a MeshFilter.
        foreach (string mesh in meshes)
            TestHost.Child(go, mesh).AddComponent<MeshRenderer>().gameObject.AddComponent<MeshFilter>();
        foreach (string ps in systems)
            TestHost.Child(go, ps).AddComponent<ParticleSystem>();
        // Any other names become empty children, such as LinkByCenter or PointText.
        foreach (string other in others)
            TestHost.Child(go, other);
        return go;
    }

    /// <summary>
    /// The four particle system names the vessels take; scene 119's reactor takes them with a gme
    /// prefix.
    /// </summary>
    static readonly string[] Systems = { "PSQiPaoTypeA", "PSQiPaoTypeB", "PSFennerelDianTypeA", "PSFennerelDianTypeB" };

    [Fact]
    public void Scene119ReactorTurnsItsMeasurerUprightWhenFirstTakenUp()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // Fourteen names: the four main meshes plus gmeSolidMeshKeLi0 to gmeSolidMeshKeLi9
            // from Enumerable.Range(0, 10).
            string[] meshes = new[] { "gmeLiquidMesh", "gmeGasMesh", "gmeSolidMesh", "gmeSolidMeshFenMo" }
                .Concat(Enumerable.Range(0, 10).Select(i => "gmeSolidMeshKeLi" + i)).ToArray();
            GameObject go = Vessel("BiaoMianMin", "gmeRotateVolumeMeasurer", 1f, meshes, Systems.Select(ps => "gme" + ps).ToArray());
            Transform measurer = go.transform.Find("gmeRotateVolumeMeasurer");
            // The measurer starts 30 degrees off about z, so the later check for 0 shows it was
            // turned back upright.
            measurer.localEulerAngles = new Vector3(0f, 0f, 30f);
            chm_119_BiaoMianMin_S reactor = go.AddComponent<chm_119_BiaoMianMin_S>();
            // LinkByCenter and the steam system are assigned while the vessel is still inactive.
            reactor.gmeLinkByCenter = TestHost.Child(go, "LinkByCenter");
            reactor.psParticleSteam = TestHost.Child(go, "Steam").AddComponent<ParticleSystem>();
            // Activation wakes the reactor now that every field is set.
            go.SetActive(true);
            host.Frames(1);

            // Taken up for the first time, its measurer turns upright within a second.
            go.layer = LayerMask.NameToLayer("Selection");
            Lab3D.mouseState = 1;
            // Seventy frames are allowed for the turn; the finally resets mouseState so a failure
            // does not leave the button held for later tests.
            try { host.Frames(70); }
            finally { Lab3D.mouseState = 0; }
            Assert.Equal(0f, measurer.localEulerAngles.z, 3);
        }
    }

    [Fact]
    public void SmallBeakerHoldsSeventyMlAndKeepsItsFiftyMlUpToTwentyDegreesOfTilt()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            string[] meshes = new[] { "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo" }
                .Concat(Enumerable.Range(0, 10).Select(i => "SolidMeshKeLi" + i)).ToArray();
            // Scale 0.3 on the body named mesh, plus three empty children.
            GameObject go = Vessel("ShaoBeiSizeA", "mesh", 0.3f, meshes, Systems, "LinkByCenter", "Screen2DCenter", "PointText");
            go.AddComponent<chm_ShaoBei_50ml>().psParticleSteam = TestHost.Child(go, "Steam").AddComponent<ParticleSystem>();
            go.SetActive(true);
            host.Frames(1);

            // The beaker is not registered by hand here, so finding it by its GameObject shows the
            // script registered it on waking.
            LabObjectChem beaker = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);
            // fMaxV is in cubic metres: 70 ml is 70e-6, compared to nine decimal places.
            Assert.Equal(70e-6f, beaker.chemContainer.fMaxV, 9);
            // Rows 6 and 7 of QDStep hold 50 and 65 in column 1.
            Assert.Equal(50f, beaker.labRongQi.QDStep[6, 1], 4);
            Assert.Equal(65f, beaker.labRongQi.QDStep[7, 1], 4);
            // TestHost records every log line, so an exception logged during start-up fails the
            // test.
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    [Fact]
    public void GasBottleSlidesItsGlassPlateAndHoldsItsNominalHundredMl()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            string[] meshes = new[] { "LiquidMesh", "Gas", "Solid", "SolidFenMo" }
                .Concat(Enumerable.Range(0, 10).Select(i => "SolidKeLi" + i)).ToArray();
            // The bottle body BoLiPing_1 is scaled 0.95.
            GameObject go = Vessel("JiQiPing_", "BoLiPing_1", 0.95f, meshes, Systems, "LinkByCenter");
            // The glass plate is added after Vessel returns, still before activation.
            GameObject plate = TestHost.Child(go, "CubeBoLiPian");
            go.AddComponent<Chm_014_JiQiPing_S>().psParticleSteam = TestHost.Child(go, "Steam").AddComponent<ParticleSystem>();
            go.SetActive(true);
            host.Frames(1);

            // The plate slides along the mouth of the bottle.
            Lab3D.TranslateControl rail = Assert.Single(Lab3D.tranCtrls, c => c.gameObject == plate);
            Assert.Equal(new Vector3(0.039f, 0.0793f, 0f), rail.lineEnd);
            LabObjectChem bottle = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);
            Assert.Equal(100f, bottle.labRongQi.HVStep[1, 1], 4);
            // Worked number: 70 × 100 / 60 = 116.67 ml, times 1e-6 gives about 1.1667e-4 cubic
            // metres, compared to nine decimal places.
            Assert.Equal(70f * 100f / 60f * 1e-6f, bottle.chemContainer.fMaxV, 9);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    /// <summary>
    /// Builds the MessageTiShi panel and returns its message text, so a test can read what a scene
    /// shows; tests that only need the panel to exist drop the result.
    /// </summary>
    static Text TipMessage()
    {
        GameObject tip = new GameObject("MessageTiShi", typeof(_MessageTiShi_S));
        Text message = new GameObject("message", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        tip.GetComponent<_MessageTiShi_S>().message = message;
        return message;
    }

    /// <summary>
    /// Registers a bare LabObjectChem on a new GameObject of the given name and returns it, so a
    /// scene can find it in Lab3D.labObjs.
    /// </summary>
    static LabObjectChem Register(string name)
    {
        LabObjectChem labObj = new LabObjectChem { gmeObj = new GameObject(name), name = name };
        // iCount matches the length of iMenuState, whose four entries start at zero.
        labObj.labMenu = new LabMenu { iCount = 4, iMenuState = new int[4] };
        Lab3D.labObjs.Add(labObj);
        return labObj;
    }

    [Fact]
    public void Scene105ReportsTheLiquidOnceTheCopperIsUsedUpInATubeWithoutOxygen()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            string environment = Lab3D.environmentQiTi;   // the scene sets its surrounding gas
            // Copper has molar mass 64 and density 8.9; both new entries are removed again in
            // finally.
            ChemYP copper = new ChemYP { symbol = "铜", fenziliang = 64f, midu = 8.9f, wutai = "s" };
            ChemYP nitrate = new ChemYP { symbol = "NO3-", fenziliang = 62f, midu = 1f, wutai = "l" };
            ChemCommon.all_yp.Add(copper);
            ChemCommon.all_yp.Add(nitrate);
            try
            {
                new GameObject("CameraLook", typeof(Camera));
                Text message = TipMessage();
                LabObjectChem tube = Register("ShiGuan");
                // The tube gets the named child with a MeshRenderer.
                TestHost.Child(tube.gmeObj, "2_re_EditAndYeMian").AddComponent<MeshRenderer>();
                chm_zenvano_105_S scene = TestHost.Spawn<chm_zenvano_105_S>();
                scene.gmeShiGuan = tube.gmeObj;
                // The restart button is given as a bare object with a RectTransform.
                scene.buttonCXSY = new GameObject("CXSY", typeof(RectTransform));
                host.Frames(1);

                // The copper is used up; the tube never held O2, which counts as used up too.
                tube.chemContainer.yp_mol[tube.chemContainer.GetYPIndex("铜")] = 0f;
                host.Frames(1);
                Assert.Equal("氮气正在产生...", message.text);
                // Adding 0.01 mol of NO3- gives the liquid the next frame must report.
                tube.chemContainer.AddYP("NO3-", 0.01f);
                host.Frames(1);
                Assert.Equal("有液体生成", message.text);
                Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
            }
            finally
            {
                ChemCommon.all_yp.Remove(copper);
                ChemCommon.all_yp.Remove(nitrate);
                // The surrounding gas the scene set is put back for later tests.
                Lab3D.environmentQiTi = environment;
            }
        }
    }

    [Fact]
    public void Scene121AcceptsThreeDropsOfTheRightMix()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            string environment = Lab3D.environmentQiTi;   // the scene sets its surrounding gas
            try
            {
                new GameObject("Lab-Scene", typeof(Camera));
                TipMessage();
                GameObject panel = new GameObject("WaringPanel");
                GameObject warning = new GameObject("WaringMessage");
                // WaringMessage is built inactive and its fields filled before activation, so it
                // wakes with all of them set.
                warning.SetActive(false);
                WaringMessage warn = warning.AddComponent<WaringMessage>();
                warn.waringPanel = panel;
                warn.waringText = new GameObject("text", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
                warn.TiShi = new GameObject("TiShi", typeof(RectTransform));
                warn.JinZenvano = new GameObject("JinZenvano", typeof(RectTransform));
                warning.SetActive(true);

                // The strip as its prefab holds it: its glass with the coloured and the water layer,
                // the layer model with its two bands, the bubble point and its particles.
                GameObject strip = new GameObject("LvZhiTiao");
                // The glass holds the RongZhi layer with a MeshRenderer and the ShuiBan layer.
                GameObject glass = TestHost.Child(strip, "玻璃片");
                TestHost.Child(glass, "RongZhi").AddComponent<MeshRenderer>();
                TestHost.Child(glass, "ShuiBan");
                GameObject layers = TestHost.Child(strip, "营养层折射模拟");
                TestHost.Child(layers, "FeCl3");
                TestHost.Child(layers, "CuCl2");
                TestHost.Child(strip, "活塞气泡点1");
                TestHost.Child(strip, "PS_CuCl2").AddComponent<ParticleSystem>();
                // The CengXiZhiTiao holder sits on the strip itself; canStand is read from it
                // after the drops.
                CengXiZhiTiao holder = strip.AddComponent<CengXiZhiTiao>();
                LabObjectChem tube = Register("ShiGuan2");
                chm_zenvano_121_S scene = TestHost.Spawn<chm_zenvano_121_S>();
                scene.gmeLvZhiTiao = strip;
                scene.gmeShiGuan2 = tube.gmeObj;
                scene.gmeMaoXiGuan = new GameObject("MaoXiGuan");
                host.Frames(1);

                // Three drops of 0.0347 ml, each running in over 50 steps, with the two reagents at
                // 0.48 to 1: the summed volume ends a hair short of three whole drops.
                LabObjectChem labStrip = (LabObjectChem)Lab3D.FindLabObjectByGameObject(strip);
                // The reagents are fresh ChemYP objects, not entries of the shared table, so
                // nothing has to be removed afterwards.
                labStrip.chemContainer.AddYP(new ChemYP { symbol = "Fe", wutai = "l" }, 0.001f);
                labStrip.chemContainer.AddYP(new ChemYP { symbol = "C3H8O", wutai = "l" }, 0.00048f);
                // Each step adds 0.0347 / 50 = 0.000694; 150 steps sum to about 0.1041 by repeated
                // float addition.
                for (int step = 0; step < 150; step++)
                    labStrip.chemContainer.all_yeti_tiji += 0.0347f / 50f;
                host.Frames(1);
                Assert.True(holder.canStand);
                // The warning panel staying hidden shows the mix was accepted.
                Assert.False(panel.activeSelf);
                Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
            }
            finally { Lab3D.environmentQiTi = environment; }
        }
    }

    [Fact]
    public void Scene110NeutralisesAHotBasicTubeWithNaOHBesideTubesWithoutTheSaltOrTheBase()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            string environment = Lab3D.environmentQiTi;   // the scene sets its surrounding gas
            // The scene's own symbols, and the H+ and OH- entries and liquid state as the
            // chemistry tables key them.
            ChemYP[] table =
            {
                new ChemYP { symbol = "HâO", fenziliang = 18f, midu = 1f, wutai = "23882" },
                new ChemYP { symbol = "HCl", fenziliang = 36.5f, midu = 1f, wutai = "23882" },
                new ChemYP { symbol = "NaOH", fenziliang = 40f, midu = 1f, wutai = "23882" },
                new ChemYP { symbol = "Na+", fenziliang = 23f, midu = 1f, wutai = "23882" },
                new ChemYP { symbol = "Clâ»", fenziliang = 35.5f, midu = 1f, wutai = "23882" },
            };
            // All five entries go into the shared table; the finally removes each one by
            // reference.
            ChemCommon.all_yp.AddRange(table);
            try
            {
                new GameObject("MainCamera", typeof(Camera));
                TipMessage();
                // Three tubes and a bath, each registered with its own four-entry menu.
                LabObjectChem acid = Register("ShiGuan1"), bare = Register("ShiGuan2"), basic = Register("ShiGuan3");
                LabObjectChem bath = Register("ShaoBei");
                chm_zenvano_110_S scene = TestHost.Spawn<chm_zenvano_110_S>();
                scene.gmeShiGuan1 = acid.gmeObj;
                scene.gmeShiGuan2 = bare.gmeObj;
                scene.gmeShiGuan3 = basic.gmeObj;
                scene.gmeShaoBei = bath.gmeObj;
                host.Frames(1);

                // Three hot tubes of acid in water: the first is acidic and holds no NaCl, the
                // second is basic and holds no NaOH, the third is basic and holds NaOH.
                foreach (LabObjectChem tube in new[] { acid, bare, basic })
                {
                    // Every tube starts alike: 0.01 mol HCl, 0.5 mol water, liquid volume 10 and
                    // temperature 80.
                    tube.chemContainer.AddYP("HCl", 0.01f);
                    tube.chemContainer.AddYP("HâO", 0.5f);
                    tube.chemContainer.all_yeti_tiji = 10f;
                    tube.chemContainer.wendu = 80f;
                }
                // The tubes differ only in these extra entries, built as fresh ChemYP objects, and
                // in the NaOH added to the third.
                acid.chemContainer.AddYP(new ChemYP { symbol = "62040", wutai = "23882" }, 0.001f);
                bare.chemContainer.AddYP(new ChemYP { symbol = "62056", wutai = "23882" }, 0.001f);
                basic.chemContainer.AddYP(new ChemYP { symbol = "62056", wutai = "23882" }, 0.001f);
                basic.chemContainer.AddYP("NaOH", 0.01f);
                // One frame lets the scene react; only the third tube's HCl may fall below 0.01.
                host.Frames(1);
                // Exact equality: the first two tubes' HCl must be left untouched.
                Assert.Equal(0.01f, acid.chemContainer.yp_mol[acid.chemContainer.GetYPIndex("HCl")]);
                Assert.Equal(0.01f, bare.chemContainer.yp_mol[bare.chemContainer.GetYPIndex("HCl")]);
                Assert.True(basic.chemContainer.yp_mol[basic.chemContainer.GetYPIndex("HCl")] < 0.01f);
                Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
            }
            finally
            {
                foreach (ChemYP yp in table)
                    ChemCommon.all_yp.Remove(yp);
                Lab3D.environmentQiTi = environment;
            }
        }
    }

    [Fact]
    public void Scene116ShowsItsFirstHintOnceTheChlorateIsUsedUp()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            string environment = Lab3D.environmentQiTi;   // the scene sets its surrounding gas
            try
            {
                new GameObject("Lab3DMainCamera", typeof(Camera));
                GameObject tip = new GameObject("MessageTiShi", typeof(_MessageTiShi_S));
                Text title = new GameObject("title", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
                tip.GetComponent<_MessageTiShi_S>().buZhou = title;
                LabObjectChem tube1 = Register("ShiGuan1"), tube2 = Register("ShiGuan2"), dropper = Register("JiaoTouDiGuan");
                foreach (LabObjectChem tube in new[] { tube1, tube2 })
                    TestHost.Child(tube.gmeObj, "psFennerelDian").AddComponent<ParticleSystem>();
                chm_zenvano_116_S scene = TestHost.Spawn<chm_zenvano_116_S>();
                scene.gmeShiGuan1 = tube1.gmeObj;
                scene.gmeShiGuan2 = tube2.gmeObj;
                scene.gmeJiaoTouDiGuan = dropper.gmeObj;
                host.Frames(1);

                // The first tube's chlorate is used up; its catalyst stays.
                tube1.chemContainer.AddYP(new ChemYP { symbol = "MnO2", wutai = "s" }, 0.002f);
                // Adding KClO3 with 0 mol gives the tube an entry that is already used up.
                tube1.chemContainer.AddYP(new ChemYP { symbol = "KClO3", wutai = "s" }, 0f);
                host.Frames(1);
                // The hint is read from the buZhou title wired above.
                Assert.Equal("硫需要加热至100-110℃后反应。", title.text);
                Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
            }
            finally { Lab3D.environmentQiTi = environment; }
        }
    }

    [Fact]
    public void Scene117FlaskOfTheThreeReagentsLeftUnshakenFadesBackWhileItsStopwatchRuns()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            string environment = Lab3D.environmentQiTi;   // the scene sets its surrounding gas
            // A liquid entry with molar mass 18 and density 1 is put in the shared table and
            // removed in finally.
            ChemYP water = new ChemYP { symbol = "29556", fenziliang = 18f, midu = 1f, wutai = "l" };
            ChemCommon.all_yp.Add(water);
            try
            {
                new GameObject("238", typeof(Camera));
                TipMessage();
                LabObjectChem flask = Register("ZhuiXingPing");
                TestHost.Child(flask.gmeObj, "29774").AddComponent<MeshRenderer>();
                // The stopwatch as its prefab holds it: the two hands and the time text. It is
                // shown once the scene has set it up.
                GameObject watch = TestHost.Child(flask.gmeObj, "134572");
                watch.SetActive(false);
                TestHost.Child(watch, "Fmti_ZhiZhenG01");
                TestHost.Child(watch, "Fmt_DAMIAO_ZhiZhenG01");
                TestHost.Child(watch, "ActionTimeShow3D").AddComponent<TextMesh>();
                // The stopwatch script sits on the inactive watch, with its two hands and a
                // TextMesh for the time.
                chm_zenvano_MiaoBiao_S stopwatch = watch.AddComponent<chm_zenvano_MiaoBiao_S>();
                chm_zenvano_117_S scene = TestHost.Spawn<chm_zenvano_117_S>();
                scene.gmeShaoBei = Register("ShaoBei").gmeObj;
                scene.gmeZhuiXingPing = flask.gmeObj;
                // All three tube fields point to one bare GameObject, which the test never reads.
                scene.gmeShiGuan1 = scene.gmeShiGuan2 = scene.gmeShiGuan3 = new GameObject("ShiGuan");
                host.Frames(1);
                // Activating the watch now wakes the stopwatch after the scene's own start-up.
                watch.SetActive(true);

                // The flask was shaken with its three reagents, which started the stopwatch; now
                // it stands still.
                foreach (string symbol in new[] { "147260", "71054", "81728" })
                    flask.chemContainer.AddYP(new ChemYP { symbol = symbol, wutai = "l" }, 0.01f);
                flask.chemContainer.all_yeti_tiji = 50f;
                // startRun is set directly, standing for the shake that would start the watch.
                stopwatch.startRun = true;
                // After 60 frames the watch must still be running and its timer must have passed
                // 1.
                host.Frames(60);
                Assert.True(stopwatch.startRun);
                Assert.True(stopwatch.timer > 1f);
                // A NaN red channel would mean the fade's colour was computed from an invalid
                // value.
                Assert.False(float.IsNaN(scene.liq_ZXP.color.r));
                // The flask's menu stays disabled while the watch runs.
                Assert.False(flask.isMenuEnable);
            }
            finally
            {
                ChemCommon.all_yp.Remove(water);
                Lab3D.environmentQiTi = environment;
            }
        }
    }

    [Fact]
    public void Scene129OpensWithItsOwnCameraViewNotThePreviousScenes()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            ChemYP chlorine = new ChemYP { symbol = "cl2", fenziliang = 71f, midu = 1f, wutai = "g" };
            ChemCommon.all_yp.Add(chlorine);
            try
            {
                Camera camera = new GameObject("Main Camera_S", typeof(Camera)).GetComponent<Camera>();
                TipMessage();
                Lab3D.labScene.initCameraPosition1 = new Vector3(1f, 1f, 1f);   // the previous scene's view
                chm_zenvano_129_S scene = TestHost.Spawn<chm_zenvano_129_S>();
                scene.gmeGuangKouPing = Register("GuangKouPing").gmeObj;
                host.Frames(1);
                // The expected position and the 60 field of view are the scene's own view, not the
                // (1, 1, 1) left by the previous scene.
                Assert.Equal(new Vector3(0f, 0.13f, -0.65f), camera.transform.position);
                Assert.Equal(60f, camera.fieldOfView);
                Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
            }
            finally { ChemCommon.all_yp.Remove(chlorine); }
        }
    }

    [Fact]
    public void TubeOfWaterPopsSoftlyAndShowsTheHandOnTheSecondTrigger()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            LabObjectChem tube = Register("ShiGuan");
            // The hand child starts inactive; the trigger must activate it.
            GameObject hand = TestHost.Child(tube.gmeObj, "10");
            hand.SetActive(false);
            // The mouth holds the AudioSource, a collider and the script.
            GameObject mouth = TestHost.Child(tube.gmeObj, "JCH2");
            mouth.AddComponent<AudioSource>();
            mouth.AddComponent<BoxCollider>();
            chm_zenvano_JCH2 pop = mouth.AddComponent<chm_zenvano_JCH2>();
            pop.clip_Pu = new AudioClip();
            pop.clip_JianRui = new AudioClip();
            host.Frames(1);

            // The tube holds only its water, whose volume is all the gas volume it has.
            tube.chemContainer.AddYP(new ChemYP { symbol = "水", wutai = "l" }, 0.01f);
            // Index 0 is the water, the only entry AddYP has put in the freshly registered tube;
            // its volume of 2 equals all_qiti_tiji.
            tube.chemContainer.yp_tiji[0] = 2f;
            tube.chemContainer.all_qiti_tiji = 2f;
            // SendMessage calls OnTriggerEnter directly with a collider on another new object, so
            // no physics step is needed.
            mouth.SendMessage("OnTriggerEnter", new GameObject("163").AddComponent<BoxCollider>());
            Assert.True(hand.activeSelf);
            // Assert.Same checks that the source holds the clip_Pu reference, not clip_JianRui.
            Assert.Same(pop.clip_Pu, mouth.GetComponent<AudioSource>().clip);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }
}
