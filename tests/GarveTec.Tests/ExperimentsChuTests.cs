/*
 * Drives the "chu" experiment scripts of a Unity chemistry lab under xUnit. Each test builds the
 * GameObjects a scene or apparatus script expects, advances frames through a TestHost, and checks
 * reagent amounts, temperatures, particle systems, colliders and transforms. Scene fixtures are
 * put together while their GameObject is inactive, their fields are wired through helpers, and
 * only then are they activated, so Awake and Start see the wiring. Vessel, Jar and Mortar register
 * LabObjectChem entries in the shared static Lab3D.labObjs. Reagents go into the shared
 * ChemCommon.all_yp table, either directly or through Table, which takes its own entries out again
 * on Dispose. Mol reads amounts back and returns 0 for a chemical the container never got.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test that registers lab objects calls Lab3D.Init or Lab3D.Init1 before its first Vessel,
/// Jar or Mortar call, because Lab3D.labObjs and ChemCommon.all_yp are static and shared between
/// tests.
/// </summary>
public class ExperimentsChuTests
{
    [Fact]
    public void Scene083TubeBubblesWhileItsSolidMeltsAboveTheThresholdAndStopsOnceItCools()
    {
        // The host lives for the using block. Frames(n) advances n frames, and Log holds the
        // logged lines that some tests search for exceptions.
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // Each symbol becomes a solid ("s") entry with fenziliang 100 and midu 1, so lookups
            // of these symbols by the scene or by GetYPIndex find a table entry.
            foreach (string s in new[] { "GuiLiZAHISO", "K_NaISO" })
                ChemCommon.all_yp.Add(new ChemYP { symbol = s, wutai = "s", fenziliang = 100f, midu = 1f });
            // The camera exists before the scene object is activated, so it is already in the
            // hierarchy when the scene's Awake or Start runs.
            new GameObject("CameraChem", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_083");
            // Adding a component to an inactive GameObject delays its Awake and OnEnable until
            // SetActive(true), so the fields assigned below are in place when the scene first
            // runs.
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_083_S>();
            // Vessel assigns the scene's field through its out parameter and returns the
            // registered lab object, so the test keeps a handle on the tube's chemContainer.
            LabObjectChem tube = Vessel("ShiGuan", out scene.gmeShiGuan);
            // The tube gets one intDates entry and the stand three, each zero, before the scene
            // starts reading them.
            tube.intDates.Add(0);
            Vessel("TieJiaTai", out scene.gmeTieJiaTaiV).intDates.AddRange(new[] { 0, 0, 0 });
            // The bubble effect the test watches and the gmeChemGui1 object are both parented
            // under the tube, so they are found as its children.
            var bubbles = new GameObject("gmeQiPaoBuLiao", typeof(ParticleSystem));
            bubbles.transform.SetParent(scene.gmeShiGuan.transform);
            new GameObject("gmeChemGui1").transform.SetParent(scene.gmeShiGuan.transform);
            sceneGo.SetActive(true);
            // This first frame runs the scene's Start before any contents are set.
            host.Frames(1);

            // Liquid volume 1 at 165 degrees: two frames later the tube's bubble system must be
            // playing.
            tube.chemContainer.all_yeti_tiji = 1f;
            tube.chemContainer.wendu = 165f;
            host.Frames(2);
            Assert.True(bubbles.GetComponent<ParticleSystem>().isPlaying);

            // Cooled below the threshold with the solid still there: the bubbling ends.
            tube.chemContainer.wendu = 100f;
            // Two frames after the drop to 100 degrees, isPlaying has to be false, so the scene
            // must stop the system and not just stop emitting on its own.
            host.Frames(2);
            Assert.False(bubbles.GetComponent<ParticleSystem>().isPlaying);
        }
    }

    // Scene 081 as its scene holds it: the eight reagent bottles, the beaker, the dish, the iron
    // plate with its smoke and ammonia effects, the message and the camera.
    static LabObjectChem Scene081(out GameObject smoke)
    {
        // Builds scene 081 and hands back its iron plate, with the white-smoke effect through the
        // out parameter.
        Lab3D.Init1();
        // Water ("水"), NH3 and NH4OH are added along with the eight bottle reagents, so the
        // plate's AddYP calls resolve to table entries.
        foreach (string s in new[] { "NH4HCO3", "NH4Cl", "(NH4)2SO4", "KCl", "K2SO4", "Ca[PO4] F", "Ca(H2PO4)2", "Ca(OH)2", "水", "NH3", "NH4OH" })
            ChemCommon.all_yp.Add(new ChemYP { symbol = s, wutai = "s", fenziliang = 100f, midu = 1f });
        new GameObject("Main Camera", typeof(Camera));
        var sceneGo = new GameObject("chm_chu_081");
        sceneGo.SetActive(false);
        var scene = sceneGo.AddComponent<chm_chu_081_S>();
        // The vessel names here differ from the scene's field names; the scene reaches each vessel
        // through the field that Vessel fills.
        Vessel("NH4HCO3", out scene.gmeGuangKouPingNH4HCO3);
        Vessel("NH4CL", out scene.gmeGuangKouPingNH4CL);
        Vessel("NH42SO4", out scene.gmeGuangKouPingNH42SO4);
        Vessel("KCl", out scene.gmeGuangKouPingKCl);
        Vessel("K2SO4", out scene.gmeGuangKouPingK2SO4);
        Vessel("Ca10PO46F2", out scene.gmeGuangKouPingCa10PO46F2);
        Vessel("CaH2PO42", out scene.gmeGuangKouPingCaH2PO42);
        Vessel("CaOH2", out scene.gmeGuangKouPing60mlCaOH2);
        Vessel("ShaoBei", out scene.gmeShaoBei);
        Vessel("YanBo", out scene.gmeYanBo);
        LabObjectChem plate = Vessel("TiePian", out scene.gmeTiePian);
        // The smoke system is created and parented under the plate, as is the second effect on the
        // next lines, so the scene can find both as children of gmeTiePian.
        smoke = new GameObject("氯化铵", typeof(ParticleSystem));
        smoke.transform.SetParent(scene.gmeTiePian.transform);
        new GameObject("氨", typeof(ParticleSystem)).transform.SetParent(scene.gmeTiePian.transform);
        // The message object carries a txtMessage child holding a Text component.
        scene.gmeMessage = new GameObject("Message");
        new GameObject("txtMessage", typeof(Text)).transform.SetParent(scene.gmeMessage.transform);
        // Activation comes last, so the scene's Awake sees every field above.
        sceneGo.SetActive(true);
        return plate;
    }

    [Fact]
    public void Scene081PlateShowsTheWhiteSmokeOnlyOnceAmmoniumChlorideForms()
    {
        using (var host = new TestHost())
        {
            // Discards the plate's scene reference and keeps the plate plus the smoke object for
            // the assertions.
            LabObjectChem plate = Scene081(out GameObject smoke);
            host.Frames(1);

            // Ammonia and ammonia water on the plate, no ammonium chloride yet: no smoke.
            plate.chemContainer.AddYP("NH3", 0.002f);
            // With NH3 and NH4OH present but no NH4Cl, three frames must pass without the smoke
            // object being activated.
            plate.chemContainer.AddYP("NH4OH", 0.002f);
            host.Frames(3);
            Assert.False(smoke.activeSelf);
            // Checks that no logged exception came from chm_chu_081_S while the plate lacked
            // NH4Cl.
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("chm_chu_081_S."));

            // Adding 0.001 mol of NH4Cl is enough: one frame later the smoke object is active and
            // its system playing.
            plate.chemContainer.AddYP("NH4Cl", 0.001f);
            host.Frames(1);
            Assert.True(smoke.activeSelf && smoke.GetComponent<ParticleSystem>().isPlaying);
        }
    }

    [Fact]
    public void Scene081PlateTakesItsAmmoniaWaterOnceWhileTheWaterStays()
    {
        using (var host = new TestHost())
        using (new Table("l", 18f, "H2O", "NH3·H2O"))
        {
            // The discard drops the smoke object this test does not use.
            LabObjectChem plate = Scene081(out _);
            host.Frames(1);
            plate.chemContainer.AddYP("NH3", 0.002f);
            // 0.002 mol NH3 and 0.3 mol water stay on the plate for five frames.
            plate.chemContainer.AddYP("H2O", 0.3f);
            host.Frames(5);
            // The plate must hold exactly 0.1 mol NH3·H2O (5 decimals) after five frames, so a
            // grant repeated on every frame while the water stays would fail this check.
            Assert.Equal(0.1f, Mol(plate, "NH3·H2O"), 5);
        }
    }

    [Fact]
    public void Scene087BurnerEffectPlaysWhileItsSourceStaysAndStaysOffOnceTheSourceLeftDuringAPlay()
    {
        using (var host = new TestHost())
        {
            // The effect, its capsule and the chm_chu_087_RsPs script share one GameObject; the
            // source is a separate BoxCollider named SelfXieLv.
            var go = new GameObject("rs", typeof(ParticleSystem), typeof(CapsuleCollider), typeof(chm_chu_087_RsPs));
            ParticleSystem ps = go.GetComponent<ParticleSystem>();
            var source = new GameObject("SelfXieLv", typeof(BoxCollider)).GetComponent<BoxCollider>();
            // One frame lets the script start before any trigger message arrives.
            host.Frames(1);

            // The source inside the trigger starts the effect after 0.3 s; playing, the capsule is solid.
            go.SendMessage("OnTriggerStay", source);
            // Thirty frames cover the 0.3 s start delay.
            host.Frames(30);
            Assert.True(ps.isPlaying);
            // While the effect plays, the capsule must be a solid collider, not a trigger.
            Assert.False(go.GetComponent<CapsuleCollider>().isTrigger);

            // The source is taken away while the capsule is solid, so no exit message comes. Once
            // the effect ends it stays off.
            ps.Stop();
            host.Frames(60);
            // Sixty frames after Stop the effect is still off and the capsule has gone back to
            // being a trigger, even though no OnTriggerExit was ever sent.
            Assert.False(ps.isPlaying);
            Assert.True(go.GetComponent<CapsuleCollider>().isTrigger);
        }
    }

    [Fact]
    public void Scene054DishNamedAsTheSceneNamesItUsesUpItsBaseIntoCopperIons()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // Reagents of the dish reaction plus Cu2+, the product Mol reads back below.
            foreach (string s in new[] { "CuO", "NaOH", "Al2S3", "HCl", "Cu2+" })
                ChemCommon.all_yp.Add(new ChemYP { symbol = s, wutai = "s", fenziliang = 100f, midu = 1f });
            new GameObject("CameraPrefab1", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_054");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_054_S>();
            // Every field the scene holds is filled, so its startup finds each vessel.
            Vessel("ShiGuanZhiJia", out scene.gmeShiGuanZhiJia);
            Vessel("GuangKouPing1", out scene.gmeGuangKouPing1);
            Vessel("GuangKouPing2", out scene.gmeGuangKouPing2);
            Vessel("ShaoBei1", out scene.gmeShaoBei1);
            Vessel("ShaoBei2", out scene.gmeShaoBei2);
            Vessel("ShiGuan1", out scene.gmeShiGuan1);
            Vessel("ShiGuan2", out scene.gmeShiGuan2);
            Vessel("ShiGuan3", out scene.gmeShiGuan3);
            Vessel("ShiGuan4", out scene.gmeShiGuan4);
            // The dish is registered as "yaoChi1" while the field is gmeYaoChi.
            LabObjectChem dish = Vessel("yaoChi1", out scene.gmeYaoChi);
            dish.chemContainer.AddYP("Al2S3", 0.4f);
            // 0.4 mol Al2S3 and 0.5 mol NaOH go into the dish before the scene activates.
            dish.chemContainer.AddYP("NaOH", 0.5f);
            sceneGo.SetActive(true);

            // The dish the scene finds by its "yaoChi" name turns 0.01 mol of base a second into Cu2+.
            host.Frames(60);
            // Some NaOH has gone.
            Assert.True(Mol(dish, "NaOH") < 0.5f);
            // The sum stays 0.5 to 4 decimals, so the conversion is mol for mol. For example, 0.49
            // NaOH left plus 0.01 Cu2+ made gives 0.5.
            Assert.Equal(0.5f, Mol(dish, "NaOH") + Mol(dish, "Cu2+"), 4);
            // The container must not be left in its dissolving state.
            Assert.False(dish.chemContainer.isDissolving);
        }
    }

    [Fact]
    public void Scene056BeakersHoldingSteadySolidsKeepTheirTemperatureAndOneWhoseSolidDissolvesCools()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // Each key becomes a solid table entry, so AddYP on the beakers below resolves.
            foreach (string s in new[] { "29556", "93002", "100368", "22564", "100392", "81728" })
                ChemCommon.all_yp.Add(new ChemYP { symbol = s, wutai = "s", fenziliang = 100f, midu = 1f });
            new GameObject("238", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_056");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_056_S>();
            // a, b and c are the beakers whose temperature is checked; the three bottles are only
            // registered.
            LabObjectChem a = Vessel("ShaoBeiA", out scene.gmeShaoBeiA);
            LabObjectChem b = Vessel("ShaoBeiB", out scene.gmeShaoBeiB);
            LabObjectChem c = Vessel("ShaoBeiC", out scene.gmeShaoBeiC);
            Vessel("GuanKouPingA", out scene.gmeGuanKouPingA);
            Vessel("GuanKouPingB", out scene.gmeGuanKouPingB);
            Vessel("GuanKouPingC", out scene.gmeGuanKouPingC);
            sceneGo.SetActive(true);
            // One frame runs the scene's Start before the beakers are filled.
            host.Frames(1);

            // Two beakers hold the cooling solid and two the warming one, in different amounts
            // that do not change: each beaker stays at room temperature.
            a.chemContainer.AddYP("100392", 0.1f);
            // b holds both solids: 0.2 mol of the first and 0.1 mol of the second.
            b.chemContainer.AddYP("100392", 0.2f);
            b.chemContainer.AddYP("81728", 0.1f);
            c.chemContainer.AddYP("81728", 0.3f);
            // Temperature is set after the contents are added, so each beaker starts the steady
            // phase at 20 degrees.
            foreach (LabObjectChem beaker in new[] { a, b, c })
                beaker.chemContainer.wendu = 20f;
            host.Frames(60);
            foreach (LabObjectChem beaker in new[] { a, b, c })
                Assert.Equal(20f, beaker.chemContainer.wendu, 3);

            // The cooling solid dissolving in the first beaker cools that beaker alone.
            for (int i = 0; i < 30; i++)
            {
                // Lowering yp_mol by 0.001 mol a frame for 30 frames takes a from 0.1 to 0.07 mol.
                a.chemContainer.yp_mol[a.chemContainer.GetYPIndex("100392")] -= 0.001f;
                host.Frames(1);
            }
            // a must end below 19.5 degrees while c, whose amount never changed, stays at 20.
            Assert.True(a.chemContainer.wendu < 19.5f);
            Assert.Equal(20f, c.chemContainer.wendu, 3);
        }
    }

    // The mortar and the grinding rod of scene chm_chu_002 as the scene holds them: the mortar's
    // lab object (its apparatus script registers it), the rod carrying chm_chu_002_YanBoBang_S, and
    // the reagent and product in the chemicals table. Names are the hidden-strings keys as text.
    static LabObjectChem Mortar(out GameObject yanBo)
    {
        // The two symbols are table entries for the reagent and the product, with no midu set.
        ChemCommon.all_yp.Add(new ChemYP { symbol = "81434", wutai = "s", fenziliang = 100f });
        ChemCommon.all_yp.Add(new ChemYP { symbol = "81500", wutai = "s", fenziliang = 100f });
        yanBo = new GameObject("YanBo");
        // Unlike Vessel, this lab object gets no labMenu, only the YanBo GameObject and its name.
        var lab = new LabObjectChem { gmeObj = yanBo, name = yanBo.name };
        // The mortar is registered directly in Lab3D.labObjs.
        Lab3D.labObjs.Add(lab);
        return lab;
    }

    static chm_chu_002_YanBoBang_S Rod(GameObject yanBo)
    {
        var go = new GameObject("YanBoBang");
        // The rod is inactive while gmeYanBo is set, so its Awake, OnEnable and Start already see
        // the mortar.
        go.SetActive(false);
        var rod = go.AddComponent<chm_chu_002_YanBoBang_S>();
        rod.gmeYanBo = yanBo;
        go.SetActive(true);
        return rod;
    }

    static float Mol(LabObjectChem lab, string symbol)
    {
        int i = lab.chemContainer.GetYPIndex(symbol);
        // GetYPIndex returns -1 for a chemical the container never got, and then Mol returns 0, so
        // asserts can read products that were never added.
        return i == -1 ? 0f : lab.chemContainer.yp_mol[i];
    }

    [Fact]
    public void GrindingOnlyTakesReagentWhileMoreThanATwentiethMolIsLeftAndOnlyFromThePestleSpot()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            LabObjectChem mortar = Mortar(out GameObject yanBo);
            chm_chu_002_YanBoBang_S rod = Rod(yanBo);
            // The index lookup below must find 81434, which requires the reagent to be in the
            // mortar after this frame; an index of -1 would throw on yp_mol.
            host.Frames(1);
            // The mortar is set to 0.08 mol, so the grinding steps below have a known starting
            // amount.
            mortar.chemContainer.yp_mol[mortar.chemContainer.GetYPIndex("81434")] = 0.08f;

            // A collider named "Desk" is not the pestle spot, so the amount stays at 0.08.
            rod.SendMessage("OnTriggerEnter", new GameObject("Desk", typeof(BoxCollider)).GetComponent<BoxCollider>());
            Assert.Equal(0.08f, Mol(mortar, "81434"), 4);

            var pestleSpot = new GameObject("81470_inner", typeof(BoxCollider)).GetComponent<BoxCollider>();
            rod.SendMessage("OnTriggerEnter", pestleSpot);
            // Two strikes on the spot: the first takes 0.05 from 0.08, leaving 0.03. The second
            // takes nothing, because 0.03 is not more than 0.05.
            rod.SendMessage("OnTriggerEnter", pestleSpot);
            Assert.Equal(0.03f, Mol(mortar, "81434"), 4);
            // The 0.05 taken shows up as the same amount of product.
            Assert.Equal(0.05f, Mol(mortar, "81500"), 4);
        }
    }

    [Fact]
    public void Scene002MortarHoldsItsStartingReagentOnceWhenTheRodStartsBeforeTheSceneScript()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            LabObjectChem mortar = Mortar(out GameObject yanBo);
            new GameObject("238", typeof(Camera));
            // The rod is activated before the scene object, so its Start runs first in the same
            // frame.
            Rod(yanBo);
            var sceneGo = new GameObject("chm_chu_002");
            sceneGo.SetActive(false);
            // The scene object is inactive while gmeYanBo is set, then activated.
            sceneGo.AddComponent<chm_chu_002_S>().gmeYanBo = yanBo;
            sceneGo.SetActive(true);
            host.Frames(1);
            // 1.5 mol after the frame means the starting reagent was put in once, not by both the
            // rod and the scene script.
            Assert.Equal(1.5f, Mol(mortar, "81434"), 4);
        }
    }

    [Fact]
    public void Scenes048And002CamerasStartAtTheirScenesOwnView()
    {
        using (var host = new TestHost())
        {
            // This test uses Lab3D.Init rather than Init1.
            Lab3D.Init();
            Camera cam048 = new GameObject("Camera (eye)").AddComponent<Camera>();
            // TestHost.S(238) supplies the second camera's name, the same key used as a name
            // elsewhere in this file.
            Camera cam002 = new GameObject(TestHost.S(238)).AddComponent<Camera>();
            TestHost.Spawn<chm_chu_048_S>();
            host.Frames(1);
            // Each scene places its own camera; the 048 view is checked before the 002 scene is
            // spawned.
            Assert.Equal(new Vector3(0f, 0.13f, -0.65f), cam048.transform.position);
            TestHost.Spawn<chm_chu_002_S>();
            host.Frames(1);
            // Spawning 002 after the first check, and running one more frame, places the second
            // camera at its own view.
            Assert.Equal(new Vector3(0f, 0.35f, -0.8f), cam002.transform.position);
        }
    }

    [Fact]
    public void TeaBurnerLightsWhenTheUserPressesLightAndGoesOutWhenSomethingIsLinkedOnIt()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // The drip system comes before the mist group, whose name starts the same way.
            var beaker = new GameObject("ShaoBei");
            new GameObject("ps_shaobei", typeof(ParticleSystem)).transform.SetParent(beaker.transform);
            var mist = new GameObject("ps_shaobeibi");
            mist.transform.SetParent(beaker.transform);
            for (int i = 1; i <= 4; i++)
                new GameObject("ps_shuiwu" + i, typeof(ParticleSystem)).transform.SetParent(mist.transform);
            new GameObject("ps_xiajiangshaobeibi").transform.SetParent(beaker.transform);
            // The burner is built inactive with its match (huochai) and fire (ps_houhuo, itself
            // inactive) as children, and ShaoBei is assigned before activation.
            var go = new GameObject("QinQi");
            go.SetActive(false);
            new GameObject("huochai").transform.SetParent(go.transform);
            var fire = new GameObject("ps_houhuo", typeof(ParticleSystem));
            fire.transform.SetParent(go.transform);
            fire.SetActive(false);
            var burner = go.AddComponent<chm_chu_QinQi>();
            burner.ShaoBei = beaker;
            go.SetActive(true);
            // The light button sits under a menu layer object; pressing it acts on the selected
            // lab object.
            var menuLayer = new GameObject("菜单层名字");
            var lightButton = new GameObject("DianRan", typeof(PMBDianRan_S));
            lightButton.transform.SetParent(menuLayer.transform);
            host.Frames(1);
            // The burner registers its own labObj, and its first menu entry starts in state 1.
            Assert.Contains(burner.labObj, Lab3D.labObjs);
            Assert.Equal(1, burner.labObj.labMenu.iMenuState[0]);

            // The user selects the burner and presses the light button of its menu.
            Lab3D.lastSelectedGmeObjName = go.name;
            lightButton.GetComponent<PMBDianRan_S>().OnPointDown();
            host.Frames(1);
            Assert.Equal(1, burner.iDianRanState);
            Assert.True(burner.gmeHuoChai.activeSelf);
            // Lighting moves the burner to state 1, shows the match and sets the first menu entry
            // to 2.
            Assert.Equal(2, burner.labObj.labMenu.iMenuState[0]);

            // The match takes a second to reach the wick, then the fire burns.
            host.Frames(90);
            Assert.Equal(2, burner.iDianRanState);
            Assert.False(burner.gmeHuoChai.activeSelf);
            Assert.True(fire.activeSelf && fire.GetComponent<ParticleSystem>().isPlaying);

            // Appending any LinkedBy to the burner's linkedBys is enough to put it out: state 0,
            // fire inactive.
            burner.labObj.linkedBys.Add(new Lab3D.LinkedBy());
            host.Frames(1);
            Assert.Equal(0, burner.iDianRanState);
            Assert.False(fire.activeSelf);
        }
    }

    [Fact]
    public void BeakerMovesTheSolidOntoTheClothOneSecondAfterItsTenthChildThenLiftsTheClothAway()
    {
        using (var host = new TestHost())
        {
            var beaker = new GameObject("ShaoBei");
            // The press script is added while the beaker is inactive, so ShaBu is set before it
            // starts.
            beaker.SetActive(false);
            var press = beaker.AddComponent<chm_chu_064_ShaoBei>();
            var cloth = new GameObject("ShaBu");
            // The cloth has two children: a plain one that is active and a stained one that starts
            // inactive.
            new GameObject("plain").transform.SetParent(cloth.transform);
            var stained = new GameObject("stained");
            stained.transform.SetParent(cloth.transform);
            stained.SetActive(false);
            press.ShaBu = cloth;
            beaker.SetActive(true);
            // Nine plain children are added after activation.
            for (int i = 0; i < 9; i++) new GameObject("part" + i).transform.SetParent(beaker.transform);
            host.Frames(5);
            // After five frames with nine children, the first child is still under the beaker.
            Assert.Same(beaker.transform, beaker.transform.GetChild(0).parent);

            // The tenth child is the solid, looked up by its name.
            var solid = new GameObject("93438");
            // The tenth child, looked up by name, is the solid.
            solid.transform.SetParent(beaker.transform);
            host.Frames(30);
            // Thirty frames after the tenth child arrives, the solid has not moved yet.
            Assert.Same(beaker.transform, solid.transform.parent);
            host.Frames(40);
            // Forty more frames: the solid sits under the cloth at scale (0.2, 0.3, 0.3), the
            // stained child shows and the plain one hides.
            Assert.Same(cloth.transform, solid.transform.parent);
            Assert.Equal(new Vector3(0.2f, 0.3f, 0.3f), solid.transform.localScale);
            Assert.True(stained.activeSelf);
            Assert.False(cloth.transform.GetChild(0).gameObject.activeSelf);

            // The cloth rises 0.0004 a frame and is removed once above 0.02.
            host.Frames(60);
            // Unity's overloaded == reports a destroyed object as null, so this checks that the
            // cloth was destroyed.
            Assert.True(cloth == null);
        }
    }

    [Fact]
    public void CharcoalSlidesFromTenDegreesOfTiltAndDropsIntoTheBottleFromEighteen()
    {
        using (var host = new TestHost())
        {
            // The charcoal is a child of the spoon named "39540", and the spoon's local z angle is
            // the tilt being tested.
            var spoon = new GameObject("39540");
            var bottle = new GameObject("ZhuXinPing", typeof(BoxCollider));
            bottle.transform.position = new Vector3(0.1f, 0.05f, 0f);
            var charcoal = new GameObject("MuTan");
            charcoal.transform.SetParent(spoon.transform);
            // The charcoal is inactive while gmeZhuXinPing is set, then activated.
            charcoal.SetActive(false);
            var muTan = charcoal.AddComponent<chm_chu_033_MuTan>();
            muTan.gmeZhuXinPing = bottle;
            charcoal.SetActive(true);

            spoon.transform.localEulerAngles = new Vector3(0f, 0f, 9f);
            host.Frames(4);
            // At 9 degrees the charcoal stays at local x 0 after four frames.
            Assert.Equal(0f, charcoal.transform.localPosition.x, 5);
            spoon.transform.localEulerAngles = new Vector3(0f, 0f, 12f);
            host.Frames(4);
            // At 12 degrees it has moved to local x -0.002 after four frames.
            Assert.Equal(-0.002f, charcoal.transform.localPosition.x, 5);

            // Touching the bottle at 12 degrees is not enough; at 18 the charcoal drops in.
            charcoal.SendMessage("OnTriggerEnter", bottle.GetComponent<BoxCollider>());
            // At 12 degrees the trigger with the bottle leaves the charcoal on the spoon.
            Assert.Same(spoon.transform, charcoal.transform.parent);
            spoon.transform.localEulerAngles = new Vector3(0f, 0f, 18f);
            charcoal.SendMessage("OnTriggerEnter", bottle.GetComponent<BoxCollider>());
            // At 18 degrees the same trigger reparents it under the bottle.
            Assert.Same(bottle.transform, charcoal.transform.parent);
            // Dropping in also retags it "86016".
            Assert.Equal("86016", charcoal.tag);
            // It is placed 0.01 above the bottle's origin: 0.05 + 0.01 = 0.06 in y.
            Assert.True(Vector3.Distance(new Vector3(0.1f, 0.06f, 0f), charcoal.transform.position) < 1e-6f);
        }
    }

    static LabObjectChem Vessel(string name, out GameObject go)
    {
        // Creates a GameObject under the given name and a LabObjectChem bound to it.
        go = new GameObject(name);
        // Each vessel gets a labMenu with 12 entries, so scripts that index iMenuState up to 11
        // find an element.
        var lab = new LabObjectChem { gmeObj = go, name = name, labMenu = new LabMenu() };
        lab.labMenu.iCount = 12;
        lab.labMenu.iMenuState = new int[12];
        // chemContainer and labRongQi are used without being assigned, so LabObjectChem creates
        // them itself; fMaxV is set to 0.001.
        lab.chemContainer.fMaxV = 0.001f;
        // The vessel is registered in Lab3D.labObjs and returned, so tests can reach its
        // containers.
        Lab3D.labObjs.Add(lab);
        return lab;
    }

    [Fact]
    public void Scene007BlowsThroughTheSecondTubeWhileTheFirstIsUnlinked()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            new GameObject("XiaoShouCamera", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_007");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_007_S>();
            // The tips, trough and glass plate are plain objects; the plate's named child gets a
            // MeshRenderer.
            scene.leftTip = new GameObject("leftTip");
            scene.rightTip = new GameObject("rightTip");
            scene.gmeShuiCao = new GameObject("ShuiCao");
            scene.gmeBoLiPianHC = new GameObject("BoLiPianHC");
            TestHost.Child(scene.gmeBoLiPianHC, "chem_chu_007_S_DaoGuanLiaoBoLiPian2").AddComponent<MeshRenderer>();
            LabObjectChem jar = Vessel("ZiXiRongQi1", out scene.gmeJiQiPingKongQi1);
            Vessel("ZiXiRongQi2", out scene.gmeJiQiPingKongQi2);
            Vessel("ZiXiRongQi3", out scene.gmeJiQiPingHuChu1);
            Vessel("ZiXiRongQi4", out scene.gmeJiQiPingHuChu2);
            // The first jar's inside runs from its foot up to 0.1, within 0.05 of its axis (two
            // HRStep rows at heights 0 and 0.1).
            jar.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1f, 0f);
            jar.labRongQi.HRCount = 2;
            jar.labRongQi.HRStep = new float[,] { { 0f, 0.05f }, { 0.1f, 0.05f } };
            // TQiGuanL sits at height 0.03, inside that range.
            TestHost.Child(jar.gmeObj, "TQiGuanL", new Vector3(0f, 0.03f, 0f));
            // Two delivery tubes: the first has no enabled link pair, the second's end is in the
            // jar standing in the trough.
            var tubes = new LabObject[2];
            for (int i = 0; i < 2; i++)
            {
                // Each tube has two floatDates, two link-by and three link-to properties. Only the
                // second tube gets enabled entries: link-by 0 and link-to 1.
                tubes[i] = new LabObject { gmeObj = new GameObject("DaoGuan" + (i + 1)), name = "DaoGuan" + (i + 1) };
                tubes[i].floatDates.AddRange(new[] { 0f, 0f });
                for (int n = 0; n < 2; n++) tubes[i].linkByPropertys.Add(new Lab3D.LinkByProperty { isEnable = i == 1 && n == 0 });
                for (int n = 0; n < 3; n++) tubes[i].linkToPropertys.Add(new Lab3D.LinkToProperty { isEnable = i == 1 && n == 1 });
                // Both tubes carry a MaoZhiZuiDaoGuan child at 0.03 and a LnkToQiPingDaoGuan
                // child.
                TestHost.Child(tubes[i].gmeObj, "MaoZhiZuiDaoGuan", new Vector3(0f, 0.03f, 0f));
                TestHost.Child(tubes[i].gmeObj, "LnkToQiPingDaoGuan");
                Lab3D.labObjs.Add(tubes[i]);
            }
            // The second tube's enabled link-by point is put at 0.03, the same height as the child
            // points.
            tubes[1].linkByPropertys[0].position = new Vector3(0f, 0.03f, 0f);
            scene.gmeDaoGuan1 = tubes[0].gmeObj;
            scene.gmeDaoGuan2 = tubes[1].gmeObj;
            sceneGo.SetActive(true);
            host.Frames(1);

            // StartCQ is called directly; two frames later the second tube's floatDates[0] has
            // risen above 0.
            scene.StartCQ();
            host.Frames(2);
            Assert.True(tubes[1].floatDates[0] > 0f);
            // No exception may be logged, even though the first tube has no enabled link pair.
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    [Fact]
    public void Scene024FilteringBeforeAnyAlIsPouredOverDissolvesThePrecipitateInBothBeakers()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // Includes the reagent added to the filter paper and the two chemicals read back.
            foreach (string s in new[] { "His", "Al", "Al_Cl3" })
                ChemCommon.all_yp.Add(new ChemYP { symbol = s, wutai = "s", fenziliang = 100f, midu = 1f });
            new GameObject("CameraObject", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_024");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_024_S>();
            scene.Canvas = new GameObject("Canvas");
            // The scene's hint text lives in a TishiText child of the canvas.
            TestHost.Child(scene.Canvas, "TishiText").AddComponent<Text>();
            LabObjectChem t = Vessel("ShaoBei100T", out scene.gmeShaoBei100T);
            Vessel("ShaoBei100F", out scene.gmeShaoBei100F);
            LabObjectChem c = Vessel("ShaoBei100C", out scene.gmeShaoBei100C);
            LabObjectChem paper = Vessel("LvZhi", out scene.gmeLvZhi);
            // Each registered lab object is cast to LabObjectChem and given its own
            // psFennerelDianTypeA system before the scene starts.
            foreach (LabObject lab in Lab3D.labObjs)
                ((LabObjectChem)lab).labRongQi.psFennerelDianTypeA = new GameObject("ps", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            sceneGo.SetActive(true);
            host.Frames(1);

            // The source beaker's Al has reacted; the empty beaker is the target. Liquid reaches
            // the filter paper before any Al is poured over: both beakers gain AlCl3.
            t.chemContainer.yp_mol[t.chemContainer.GetYPIndex("Al")] = 0f;
            host.Frames(1);
            // Liquid reaches the filter paper one frame later.
            paper.chemContainer.AddYP("His", 0.01f);
            host.Frames(2);
            // After two frames, both the source beaker and the target beaker hold some Al_Cl3.
            Assert.True(Mol(t, "Al_Cl3") > 0f);
            Assert.True(Mol(c, "Al_Cl3") > 0f);
        }
    }

    [Fact]
    public void Scene087ShowsItsTipConvertsGasInTheBottlesAndWarnsWhenTheHeatedTubeRunsOutOfSolid()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // Every reagent the scene may look up gets a solid table entry.
            foreach (string s in new[] { "82396", "29556", "96208", "97142", "97164", "92630", "81728", "26430", "97434", "71504", "97528", "36002" })
                ChemCommon.all_yp.Add(new ChemYP { symbol = s, wutai = "s", fenziliang = 100f, midu = 1f });
            // The scene's reaction names are added to ChemCommon.all_fcs by name only.
            foreach (string f in new[] { "97058", "97086", "97114", "97188", "97216" })
                ChemCommon.all_fcs.Add(new ChemFCS { name = f });
            new GameObject("238", typeof(Camera));
            // The tip panel is wired with its buZhou and message Text components before the scene
            // starts.
            var tip = new GameObject("TiShi", typeof(_MessageTiShi_S)).GetComponent<_MessageTiShi_S>();
            tip.buZhou = new GameObject("buZhou", typeof(Text)).GetComponent<Text>();
            tip.message = new GameObject("message", typeof(Text)).GetComponent<Text>();

            var sceneGo = new GameObject("chm_chu_087");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_087_S>();
            Vessel("ShiGuan", out scene.gmeShiGuan);
            LabObjectChem tube = Vessel("BoLiGuan", out scene.gmeBoLiGuan);
            // The glass tube and the flask each carry a CanBeFired_S child named "810".
            new GameObject("810", typeof(CanBeFired_S)).transform.SetParent(scene.gmeBoLiGuan.transform);
            Vessel("LouDou", out scene.gmeLouDou);
            Vessel("ShaoPing", out scene.gmeShaoPing);
            new GameObject("810", typeof(CanBeFired_S)).transform.SetParent(scene.gmeShaoPing.transform);
            Vessel("JiQiPing1", out scene.gmeJiQiPing1);
            Vessel("JiQiPing2", out scene.gmeJiQiPing2);
            LabObjectChem bottle3 = Vessel("JiQiPing3", out scene.gmeJiQiPing3);
            // A "rs" particle system is parented under an object named "97242".
            new GameObject("rs", typeof(ParticleSystem)).transform.SetParent(new GameObject("97242").transform);
            scene.gmeJiuJingDeng = new GameObject("JiuJingDeng");
            scene.gmeBoLiGuanBoom = new GameObject("Boom");
            // The boom object starts inactive.
            scene.gmeBoLiGuanBoom.SetActive(false);
            scene.blackBoard = new GameObject("BlackBoard", typeof(_PlaneBlackboard_S));
            // The blackboard carries a child named "97256".
            new GameObject("97256").transform.SetParent(scene.blackBoard.transform);
            sceneGo.SetActive(true);
            host.Frames(1);
            // After one frame the scene has set Lab3D.currentSceneName and its tip text, both
            // compared as keys.
            Assert.Equal("96906", Lab3D.currentSceneName);
            Assert.Equal("97278", tip.message.text);

            // Gas led into the third bottle turns there, mol for mol, into the product.
            bottle3.chemContainer.AddYP("26430", 0.2f);
            host.Frames(1);
            // One frame after 0.2 mol of gas enters the third bottle, none of it is left.
            Assert.Equal(0f, bottle3.chemContainer.yp_mol[bottle3.chemContainer.GetYPIndex("26430")]);
            // The bottle now holds 0.2 mol of the product, to 4 decimals: one mol of product for
            // each mol of gas.
            Assert.Equal(0.2f, bottle3.chemContainer.yp_mol[bottle3.chemContainer.GetYPIndex("97434")], 4);

            // The user heats the tube past 100 degrees after its solid is nearly used up: a warning.
            tube.chemContainer.yp_zhiliang[tube.chemContainer.GetYPIndex("96208")] = 0.5f;
            tube.chemContainer.wendu = 120f;
            host.Frames(3);
            // Three frames at 120 degrees change the tip message to the warning key.
            Assert.Equal("97564", tip.message.text);
        }
    }

    [Fact]
    public void Scene010IndicatorInTheTubeTurnsPinkWithBaseAndPaleOnceAcidOutweighsIt()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // These entries are liquids ("l"), unlike the solid ones in the other scenes.
            foreach (string s in new[] { "82378", "29556", "83446", "71142", "82396" })
                ChemCommon.all_yp.Add(new ChemYP { symbol = s, wutai = "l", fenziliang = 100f, midu = 1f });
            new GameObject("238", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_010");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_010_S>();
            Vessel("ShiJiPing", out scene.gmeShiJiPing);
            Vessel("ShiGuanNa2CO3", out scene.gmeShiGuanNa2CO3);
            Vessel("LiangTong", out scene.gmeLiangTong);
            Vessel("FenTai", out scene.gmeFenTai);
            LabObjectChem tube = Vessel("ShiGuan", out scene.gmeShiGuan);
            Vessel("XiKouPing", out scene.gmeXiKouPing);
            // The reagent bottle, sodium carbonate tube, stand and narrow-neck bottle each carry a
            // BiaoQian label child.
            foreach (GameObject bottle in new[] { scene.gmeShiJiPing, scene.gmeShiGuanNa2CO3, scene.gmeFenTai, scene.gmeXiKouPing })
                new GameObject("BiaoQian").transform.SetParent(bottle.transform);
            // The tube's liquid mesh is found by name as its child; the test keeps its material to
            // read the colour.
            var liquidMesh = new GameObject("29774", typeof(MeshRenderer));
            liquidMesh.transform.SetParent(scene.gmeShiGuan.transform);
            Material liquid = liquidMesh.GetComponent<MeshRenderer>().material;
            sceneGo.SetActive(true);
            host.Frames(1);

            // 100 ml in the tube: the indicator with 1 mmol of hydroxide shows pink.
            ChemYP ion(string symbol) => new ChemYP { symbol = symbol, wutai = "23890" };
            tube.chemContainer.AddYP("71142", 0.01f);
            tube.chemContainer.AddYP(ion("62056"), 0.001f);
            // all_yeti_tiji is set to 100 after the contents are added.
            tube.chemContainer.all_yeti_tiji = 100f;
            host.Frames(90);
            // After 90 frames the colour under key "6670" equals Color32(208, 89, 141, 95),
            // compared as a Color.
            Assert.Equal((Color)new Color32(208, 89, 141, 95), liquid.GetColor("6670"));

            // 2 mmol of acid in the 100 ml is pH 1.7: the liquid turns pale.
            tube.chemContainer.AddYP(ion("62040"), 0.002f);
            host.Frames(2);
            // Two frames later the colour is Color32(180, 198, 204, 50).
            Assert.Equal((Color)new Color32(180, 198, 204, 50), liquid.GetColor("6670"));
        }
    }

    [Fact]
    public void SizedBeakerOfSceneChu039StartsWithItsCapacityAndPourTable()
    {
        using (var host = new TestHost())
        {
            // This apparatus test uses Lab3D.Init, and the beaker's own script registers it.
            Lab3D.Init();
            Resources.Provide("71328", new GameObject("LiuShui", typeof(MeshFilter), typeof(MeshRenderer)));   // the pouring stream
            // The largest beaker as its prefab holds it: body, particle systems and meshes.
            var go = new GameObject("ShaoBeiE");
            go.SetActive(false);
            go.AddComponent<Rigidbody>();
            // The body renderer's scale is 0.3 on each axis.
            TestHost.Child(go, "leaf_interface").AddComponent<MeshRenderer>().transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            TestHost.Child(go, "screen2DCenter");
            // The beaker gets the same set of particle systems and the same 14 named meshes it has
            // in the prefab.
            foreach (string ps in new[] { "PS_QiPaoTypeA", "PS_QiPaoTypeB", "PS_FennerelDianTypeA", "PS_FennerelDianTypeB" })
                TestHost.Child(go, ps).AddComponent<ParticleSystem>();
            foreach (string mesh in new[] { "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo", "SolidMeshKeLi0", "SolidMeshKeLi1", "SolidMeshKeLi2",
                "SolidMeshKeLi3", "SolidMeshKeLi4", "SolidMeshKeLi5", "SolidMeshKeLi6", "SolidMeshKeLi7", "SolidMeshKeLi8", "SolidMeshKeLi9" })
            {
                GameObject m = TestHost.Child(go, mesh);
                m.AddComponent<MeshFilter>();
                m.AddComponent<MeshRenderer>();
            }
            // The script is added while the beaker is inactive, so psParticleSteam is set before
            // it starts.
            go.AddComponent<chm_chu_039_ShaoBei>().psParticleSteam = TestHost.Child(go, "Steam").AddComponent<ParticleSystem>();
            go.SetActive(true);
            host.Frames(1);

            // The cast works because the script registered a LabObjectChem for this GameObject.
            LabObjectChem cup = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);
            // Capacity 650e-6, checked to 9 decimals.
            Assert.Equal(650e-6f, cup.chemContainer.fMaxV, 9);
            // Tilted to 20 degrees, the 500 ml beaker keeps its nominal 500 ml.
            Assert.Equal(500f, cup.labRongQi.QDStep[6, 1], 3);
            // The next QDStep row holds more than 500, so the pour table grows with tilt past row
            // 6.
            Assert.True(cup.labRongQi.QDStep[7, 1] > cup.labRongQi.QDStep[6, 1]);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("chm_chu_039_ShaoBei."));
        }
    }

    // Chemicals a test adds to the table, taken out again when the test ends.
    sealed class Table : System.IDisposable
    {
        /// <summary>
        /// The entries this Table created, kept so Dispose can take out those same entries.
        /// </summary>
        readonly ChemYP[] yps;

        public Table(string wutai, float fenziliang, params string[] symbols)
        {
            // All symbols share one wutai and fenziliang, with midu 1.
            yps = System.Array.ConvertAll(symbols, s => new ChemYP { symbol = s, wutai = wutai, fenziliang = fenziliang, midu = 1f });
            ChemCommon.all_yp.AddRange(yps);
        }

        /// <summary>
        /// Takes out of all_yp only the entries that Array.IndexOf finds in yps, so entries added
        /// in other ways stay.
        /// </summary>
        public void Dispose() { ChemCommon.all_yp.RemoveAll(yp => System.Array.IndexOf(yps, yp) >= 0); }
    }

    [Fact]
    public void Scene042FlaskInvertsOnTheButtonAndThenStartsItsSprayState()
    {
        using (var host = new TestHost())
        using (new Table("l", 100f, "QI", "H2ZN", "NI"))
        {
            Lab3D.Init1();
            // The camera is a Main Camera child of a LabTransformPackage3.06 object.
            TestHost.Child(new GameObject("LabTransformPackage3.06"), "Main Camera").AddComponent<Camera>();
            var sceneGo = new GameObject("chm_chu_042_S");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_042_S>();
            LabObjectChem flask = Vessel("XiLvPing", out scene.gmeXiLvPing);
            // The flask has Huxi and PenShui children and starts at y 0.05.
            TestHost.Child(scene.gmeXiLvPing, "Huxi");
            TestHost.Child(scene.gmeXiLvPing, "PenShui");
            scene.gmeXiLvPing.transform.position = new Vector3(0f, 0.05f, 0f);
            LabObjectChem tube = Vessel("ShiGuan", out scene.gmeShiGuan);
            Vessel("FeiZhi", out scene.gmeFeiZhi);
            Vessel("ZhengFaMin", out scene.gmeZhengFaMin);
            // The evaporating dish carries a ParticleTestLiquid component.
            scene.gmeZhengFaMin.AddComponent<ParticleTestLiquid>();
            scene.gmeDaoGuanXiangPi = new GameObject("DaoGuanXiangPi");
            scene.gmeCanvas = new GameObject("Canvas");
            // The canvas holds a BtnDZFY child.
            TestHost.Child(scene.gmeCanvas, "BtnDZFY");
            scene.gmePenShui = new GameObject("PenShui", typeof(ParticleSystem));
            sceneGo.SetActive(true);
            host.Frames(1);

            // The user presses the invert button: the flask turns over and rises to 0.22 in two
            // seconds, then the scene moves on to its spray state.
            scene.DZFY();
            // DZFY is called directly; 150 frames cover the two-second turn.
            host.Frames(150);
            // The flask ends at y 0.22 and z angle 180, to 4 and 2 decimals.
            Assert.Equal(0.22f, scene.gmeXiLvPing.transform.position.y, 4);
            Assert.Equal(180f, scene.gmeXiLvPing.transform.eulerAngles.z, 2);
            // The spray state is entered: the tube reports isDaoZhiAndInWater.
            Assert.True(tube.labRongQi.isDaoZhiAndInWater);
            // The iTween component driving the turn is gone from the flask.
            Assert.Null(scene.gmeXiLvPing.GetComponent<iTween>());
        }
    }

    [Fact]
    public void Scene044TubeHeatedToTheBoilCoolsOnceTheReactionEndsAndItsHintHides()
    {
        using (var host = new TestHost())
        using (new Table("l", 100f, "C6H12O6", "H2O"))
        {
            Lab3D.Init1();
            new GameObject("Camera", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_044_S");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_044_S>();
            LabObjectChem tube = Vessel("ShiGuan", out scene.gmeShiGuan);
            Vessel("JiaoTouDiGuan", out scene.gmeJiaoTouDiGuan);
            Vessel("GuangKouPing", out scene.gmeGuangKouPing);
            Vessel("ShaoBei", out scene.gmeShaoBei);
            scene.Canvas = new GameObject("Canvas");
            GameObject hint = TestHost.Child(scene.Canvas, "Tishi");
            hint.AddComponent<Text>();
            sceneGo.SetActive(true);
            host.Frames(1);
            // The hint is hidden after startup, so the next check sees the scene showing it again.
            hint.SetActive(false);

            // Both reagents in the tube, heated to 100 degrees: the hint shows.
            tube.chemContainer.AddYP("C6H12O6", 0.01f);
            tube.chemContainer.AddYP("H2O", 0.1f);
            tube.chemContainer.wendu = 100f;
            // Two frames with both reagents at 100 degrees show the hint.
            host.Frames(2);
            Assert.True(hint.activeSelf);

            // The sugar is used up: the tube cools below 50 within two seconds and the hint hides.
            tube.chemContainer.yp_mol[tube.chemContainer.GetYPIndex("C6H12O6")] = 0f;
            host.Frames(120);
            // After 120 frames the tube is below 50 degrees and the hint is hidden.
            Assert.True(tube.chemContainer.wendu < 50f);
            Assert.False(hint.activeSelf);
        }
    }

    [Fact]
    public void Scene039ClampHoldingATubeAtRoomTemperatureStaysUprightUntilTheTubeWarms()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            // A flask named "W039_小烧瓶" sits at x 1, apart from the clamp.
            Vessel("W039_小烧瓶", out GameObject flask);
            flask.transform.position = new Vector3(1f, 0f, 0f);
            LabObjectChem tube = Vessel("ShiGuan", out _);
            // The tube starts at 20 degrees.
            tube.chemContainer.wendu = 20f;
            var go = new GameObject("ShiGuanJia");
            go.SetActive(false);
            // The clamp has children DaoQiJia07, DaoQiJia08 and W039_Right before its script
            // starts.
            foreach (string child in new[] { "DaoQiJia07", "DaoQiJia08", "W039_Right" })
                TestHost.Child(go, child);
            go.AddComponent<chm_chu_039_ShiGuanJia>();
            go.SetActive(true);
            // The clamp's script registers its lab object, which is then linked to the tube
            // through linkByGuid.
            Lab3D.FindLabObjectByGameObject(go).linkedBys.Add(new Lab3D.LinkedBy { linkByGuid = tube.guid });

            // The tube stays at room temperature: the clamp stays upright.
            host.Frames(5);
            // Five frames at 20 degrees leave the clamp's z angle at 0.
            Assert.Equal(0f, go.transform.localEulerAngles.z);

            // The tube warms: the clamp tilts to -30 degrees.
            tube.chemContainer.wendu = 30f;
            host.Frames(1);
            // Unity reports localEulerAngles between 0 and 360, so a tilt of -30 reads as 330.
            Assert.Equal(330f, go.transform.localEulerAngles.z, 3);
        }
    }

    [Fact]
    public void Scene027CapMovedFirstAwayFromTheFlameStillFlashesItWhenLaterMovedOntoIt()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            new GameObject("MainCamera", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_027");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_027_S>();
            // The lamp's flame is a JiuFire child with a MeshRenderer.
            scene.Jiujinden = new GameObject("JiuJingDeng");
            TestHost.Child(scene.Jiujinden, "JiuFire").AddComponent<MeshRenderer>();
            // The cap, assigned to gmeShiGuan, has a BoxCollider, a _ShiGuanJC component and a
            // Body child.
            scene.gmeShiGuan = new GameObject("DengMao", typeof(BoxCollider), typeof(_ShiGuanJC));
            TestHost.Child(scene.gmeShiGuan, "Body");
            scene.music = new GameObject("music", typeof(AudioSource)).GetComponent<AudioSource>();
            sceneGo.SetActive(true);
            host.Frames(1);
            BoxCollider cap = scene.gmeShiGuan.GetComponent<BoxCollider>();
            // The cap collider is made a trigger after startup, so each MoveMZ call shows whether
            // it turned solid.
            cap.isTrigger = true;

            // Moved while away from the flame: no flash.
            scene.MoveMZ();
            // MoveMZ away from the flame leaves the collider as a trigger.
            Assert.True(cap.isTrigger);

            // Moved onto the flame later: the cap turns solid for the flash.
            scene.gmeShiGuan.GetComponent<_ShiGuanJC>().InFire = true;
            scene.MoveMZ();
            // Once InFire is set, a later MoveMZ makes the collider solid.
            Assert.False(cap.isTrigger);
        }
    }

    [Fact]
    public void Scene039ObjectStaysInWaterUntilItLeavesTheLastOfTwoOverlappingWaterColliders()
    {
        using (var host = new TestHost())
        {
            // Spawn creates the sensor; messages are sent directly, so no physics is involved.
            var sensor = TestHost.Spawn<chm_chu_039_WaterSC>();
            var water = new GameObject("Water", typeof(BoxCollider)).GetComponent<BoxCollider>();
            var lying = new GameObject("WaterLie", typeof(BoxCollider)).GetComponent<BoxCollider>();
            sensor.SendMessage("OnTriggerEnter", water);
            sensor.SendMessage("OnTriggerEnter", lying);
            // Inside two overlapping water colliders, the sensor is in water.
            Assert.True(sensor.isInWater);
            sensor.SendMessage("OnTriggerExit", water);
            // Leaving one of the two keeps it in water.
            Assert.True(sensor.isInWater);
            sensor.SendMessage("OnTriggerExit", lying);
            // Leaving the last one ends it.
            Assert.False(sensor.isInWater);
        }
    }

    [Fact]
    public void Scene016OxygenJarHoldsOnlyItsOxygenAfterTheFirstFrame()
    {
        using (var host = new TestHost())
        using (new Table("g", 32f, "O2", "H2"))
        {
            Lab3D.Init1();
            new GameObject("Main Camera", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_016");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_016_S>();
            LabObjectChem jar = Vessel("JiQiPingO2", out scene.gmeJiQiPingO2);
            sceneGo.SetActive(true);
            host.Frames(1);
            // The expected amount is 0.29166666 / 22.4 * 0.9317755, about 0.01213 mol, to 6
            // decimals.
            Assert.Equal(0.29166666f / 22.4f * 0.9317755f, Mol(jar, "O2"), 6);
            // After the first frame the jar holds no H2 at all; GetYPIndex returns -1.
            Assert.Equal(-1, jar.chemContainer.GetYPIndex("H2"));
        }
    }

    /// <summary>A jar's own behaviour that gives it its default contents in its Start.</summary>
    public sealed class JarDefaultContents : MonoBehaviour
    {
        /// <summary>
        /// The jar whose container receives the defaults.
        /// </summary>
        public LabObjectChem lab;
        /// <summary>
        /// Adds 1.3 mol of H2 in Start. The tests attach it after the scene object is active, so
        /// its Start runs after the scene script's, and then check that no H2 is left.
        /// </summary>
        void Start() { lab.chemContainer.AddYP("H2", 1.3f); }
    }

    [Fact]
    public void Scenes015And005GasJarsHoldOnlyTheirGasWhenTheJarsStartAfterTheSceneScripts()
    {
        using (var host = new TestHost())
        using (new Table("g", 71f, "Cl2", "H2"))
        {
            Lab3D.Init1();
            new GameObject("camrea", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_015");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_015_S>();
            // In scene 015 the chlorine jar is assigned to the field named gmeJiQiPingO2.
            LabObjectChem jar = Vessel("JiQiPingCl2", out scene.gmeJiQiPingO2);
            sceneGo.SetActive(true);
            // The defaults component is created after the scene is activated.
            new GameObject("JiQiPingDefaults").AddComponent<JarDefaultContents>().lab = jar;
            host.Frames(1);
            // The chlorine jar holds the same amount as the oxygen jar of 016 and no H2.
            Assert.Equal(0.29166666f / 22.4f * 0.9317755f, Mol(jar, "Cl2"), 6);
            Assert.Equal(-1, jar.chemContainer.GetYPIndex("H2"));
        }
        // A second host and table run scene 005 in the same test, with fresh Init1 state.
        using (var host = new TestHost())
        using (new Table("g", 32f, "O2", "CO2", "H2"))
        {
            Lab3D.Init1();
            new GameObject("Main Camera", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_005");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_005_S>();
            LabObjectChem o2 = Vessel("JiQiPingO2", out scene.gmeJiQiPingO2);
            LabObjectChem co2 = Vessel("JiQiPingCO2", out scene.gmeJiQiPingCO2);
            sceneGo.SetActive(true);
            new GameObject("JiQiPingO2Defaults").AddComponent<JarDefaultContents>().lab = o2;
            // Both jars get a defaults component that starts after the scene script.
            new GameObject("JiQiPingCO2Defaults").AddComponent<JarDefaultContents>().lab = co2;
            host.Frames(1);
            Assert.Equal(0.29166666f / 22.4f * 0.9317755f, Mol(o2, "O2"), 6);
            // Each jar holds the same single-gas amount, and neither keeps any H2.
            Assert.Equal(0.29166666f / 22.4f * 0.9317755f, Mol(co2, "CO2"), 6);
            Assert.Equal(-1, o2.chemContainer.GetYPIndex("H2"));
            Assert.Equal(-1, co2.chemContainer.GetYPIndex("H2"));
        }
    }

    [Fact]
    public void Scene046CopperTestBottleStartsWithCopperSulfateSolution()
    {
        using (var host = new TestHost())
        using (new Table("l", 160f, "NaOH", "H2O", "CuSO4", "H2SO4", "SO4(2-)"))
        {
            Lab3D.Init1();
            new GameObject("mainCamera", typeof(Camera));
            var sceneGo = new GameObject("chm_chu_046");
            sceneGo.SetActive(false);
            var scene = sceneGo.AddComponent<chm_chu_046>();
            Vessel("ShiGuanA", out scene.gameShiGuanA);
            // The second tube gets a 12-entry strMenu.
            Vessel("ShiGuanB", out scene.gameShiGuanB).labMenu.strMenu = new string[12];
            LabObjectChem bottle = Vessel("ShiJiPing", out scene.gameShiJiPing);
            // The reagent bottle carries a BiaoQian label child.
            TestHost.Child(scene.gameShiJiPing, "BiaoQian");
            sceneGo.SetActive(true);
            host.Frames(1);
            // 24 / 160 = 0.15 mol of CuSO4, to 5 decimals, using the Table's fenziliang of 160.
            Assert.Equal(24f / 160f, Mol(bottle, "CuSO4"), 5);
            // No H2SO4 is in the bottle.
            Assert.Equal(0f, Mol(bottle, "H2SO4"));
        }
    }

    [Fact]
    public void Scene039TubeStartsItsShakeAboutAPivotAboveIt()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            // Both objects the tube loads are provided before it starts.
            Resources.Provide("71328", new GameObject("LiuShui", typeof(MeshFilter), typeof(MeshRenderer)));   // the pouring stream
            Resources.Provide("", new GameObject("Shake"));   // the shake pivot
            // The tube as its prefab holds it: body, particle systems, link points and meshes.
            var go = new GameObject("ShiGuan");
            go.SetActive(false);
            go.AddComponent<Rigidbody>();
            // Body scale (0.024, 0.02146, 0.024).
            TestHost.Child(go, "硬质玻璃试管").AddComponent<MeshRenderer>().transform.localScale = new Vector3(0.024f, 0.02146f, 0.024f);
            // The tube gets the same four particle systems, two link points and 14 meshes it has
            // in the prefab.
            foreach (string ps in new[] { "水试管粒子气泡", "酒精试管粒子气泡", "水试管粒子沉淀", "酒精试管粒子沉淀" })
                TestHost.Child(go, ps).AddComponent<ParticleSystem>();
            TestHost.Child(go, "中心");
            TestHost.Child(go, "试管口");
            foreach (string mesh in new[] { "液体Mesh", "气体Mesh", "固体Mesh", "固气爆炸式混合Mesh", "碘与碘颗粒共容Mesh0", "碘与碘颗粒共容Mesh1", "碘与碘颗粒共容Mesh2",
                "碘与碘颗粒共容Mesh3", "碘与碘颗粒共容Mesh4", "碘与碘颗粒共容Mesh5", "碘与碘颗粒共容Mesh6", "碘与碘颗粒共容Mesh7", "碘与碘颗粒共容Mesh8", "碘与碘颗粒共容Mesh9" })
            {
                GameObject m = TestHost.Child(go, mesh);
                m.AddComponent<MeshFilter>();
                m.AddComponent<MeshRenderer>();
            }
            // The script is added inactive, with psParticleSteam set before activation.
            go.AddComponent<chm_chu_039_ShiGuan>().psParticleSteam = TestHost.Child(go, "Steam").AddComponent<ParticleSystem>();
            go.SetActive(true);
            host.Frames(1);

            // The user shakes the tube for a second: it swings under a pivot raised by its size
            // above it, then stands back where it was.
            LabObjectChem tube = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);
            Vector3 start = go.transform.position;
            tube.labRongQi.lifeTimeZD = 1f;
            // A one-second shake starts once isZhenDang is set.
            tube.labRongQi.isZhenDang = true;
            host.Frames(10);
            // No exception from chm_chu_039_ShiGuan may appear in the log.
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("chm_chu_039_ShiGuan."));
            Assert.True(tube.labRongQi.isZhenDang);
            // After ten frames the tube is still shaking, and the pivot clone sits 6 * 0.0075 =
            // 0.045 above the tube's start.
            Assert.Equal(start + new Vector3(0f, 6 * 0.0075f, 0f), GameObject.Find("Shake(Clone)").transform.position);
            host.Frames(60);
            Assert.False(tube.labRongQi.isZhenDang);
            // Sixty frames later the shake has ended and the tube stands back at its start.
            Assert.Equal(start, go.transform.position);
            Resources.Provide("", null);
        }
    }

    // A gas jar whose inside runs from its foot up to 0.3 within 0.05 of its axis, holding one gas.
    static LabObjectChem Jar(string name, string gas, float mol)
    {
        // Registers the jar through Vessel.
        LabObjectChem jar = Vessel(name, out GameObject go);
        jar.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.3f, 0f);
        jar.labRongQi.HRCount = 2;
        // Two HRStep rows at heights 0 and 0.3, each with radius 0.05, matching daoGuanAxisMax.
        jar.labRongQi.HRStep = new float[,] { { 0f, 0.05f }, { 0.3f, 0.05f } };
        jar.chemContainer.AddYP(gas, mol);
        // all_qiti_mol is set by hand to the same amount, so the jar's total gas equals its one
        // gas.
        jar.chemContainer.all_qiti_mol = mol;
        return jar;
    }

    [Fact]
    public void Scene039CandleBurnsInOxygenAndGoesOutInAJarWithoutAny()
    {
        using (var host = new TestHost())
        using (new Table("g", 28f, "O2", "N2"))
        {
            Lab3D.Init1();
            LabObjectChem oxygen = Jar("JiQiPingO2", "O2", 0.01f);
            var go = new GameObject("LaZhu");
            go.SetActive(false);
            var candle = go.AddComponent<chm_chu_039_LaZhu_S>();
            candle.gmeHuoChai = new GameObject("HuoChai");
            // The flame sits 0.1 up the candle: within the jar's height of 0.3 and on its axis.
            candle.gmeFire = TestHost.Child(go, "Fire", new Vector3(0f, 0.1f, 0f));
            candle.gmeFire.AddComponent<ParticleSystem>();
            candle.gmeSmoke = TestHost.Child(go, "Smoke");
            candle.gmeSmoke.AddComponent<ParticleSystem>();
            go.SetActive(true);
            host.Frames(1);

            // The lit candle stands in the oxygen jar and burns on.
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);
            // The candle is set to the lit state 2 with heating type 3, and the fire is played by
            // hand.
            candle.iDianRanState = 2;
            lab.chemContainer.iHeatingType = 3;
            ParticleSystem fire = candle.gmeFire.GetComponent<ParticleSystem>();
            fire.Play();
            host.Frames(2);
            // After two frames the candle's parentName names the oxygen jar, and the fire still
            // plays.
            Assert.Equal(oxygen.name, lab.parentName);
            Assert.True(fire.isPlaying);

            // Moved into a jar of nitrogen, it goes out.
            Lab3D.labObjs.Remove(oxygen);
            LabObjectChem nitrogen = Jar("JiQiPingN2", "N2", 0.01f);
            host.Frames(2);
            Assert.Equal(nitrogen.name, lab.parentName);
            Assert.False(fire.isPlaying);
            // In nitrogen the fire stops and the heating type drops to 0.
            Assert.Equal(0, lab.chemContainer.iHeatingType);
        }
    }

    [Fact]
    public void Scene039SplintBurnsBrightInTheOxygenJarAndSmallInTheAirAboveIt()
    {
        using (var host = new TestHost())
        using (new Table("g", 17f, "O2", "NH3"))
        {
            Lab3D.Init1();
            // This jar gets no HRStep shape; it holds 0.01 mol O2, which is also its total gas.
            LabObjectChem jar = Vessel("JiQiPing", out GameObject jarGo);
            jar.chemContainer.AddYP("O2", 0.01f);
            jar.chemContainer.all_qiti_mol = 0.01f;
            var go = new GameObject("MuTiao");
            go.SetActive(false);
            var splint = go.AddComponent<chm_chu_039_MuTiao>();
            splint.gmeJiQiPing = jarGo;
            splint.gmeHuoChai = new GameObject("HuoChai");
            // The splint's ember, body, fire and D9_gas02 children are wired before activation.
            splint.gmeHuoXin = TestHost.Child(go, "HuoXin");
            splint.gmeHuoXin.AddComponent<MeshRenderer>();
            splint.gmeBodyCube = TestHost.Child(go, "Body");
            splint.gmeFire = TestHost.Child(go, "Fire");
            splint.gmeFire.AddComponent<ParticleSystem>();
            TestHost.Child(go, "D9_gas02").AddComponent<ParticleSystem>();
            go.SetActive(true);
            host.Frames(1);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);

            // Lit and held with its tip low in the jar of pure oxygen, it burns bright.
            splint.iDianRanState = 2;
            // The lit splint is placed at y 0.2.
            go.transform.position = new Vector3(0f, 0.2f, 0f);
            host.Frames(2);
            Assert.Equal(jar.name, lab.parentName);
            Assert.Equal(2, splint.iDianRanState);
            // Two frames later it is inside the jar and its fanYingSpeed is 1.
            Assert.Equal(1f, lab.chemContainer.fanYingSpeed);

            // Lifted with its tip above the jar, it burns small in the air.
            go.transform.position = new Vector3(0f, 0.5f, 0f);
            host.Frames(2);
            Assert.Equal(string.Empty, lab.parentName);
            Assert.Equal(0.3f, lab.chemContainer.fanYingSpeed);
        }
    }

    [Fact]
    public void ChuTubeStartsItsShakeAboutAPivotRaisedByItsVolume()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            Resources.Provide("71328", new GameObject("LiuShui", typeof(MeshFilter), typeof(MeshRenderer)));   // the pouring stream
            // The pivot is provided under its full resource path, unlike the scene-039 tube test.
            Resources.Provide("Model3DLab/PrefabHuaXue/shakingCenter", new GameObject("Shake"));   // the shake pivot
            // The 6.28 ml tube as its prefab holds it: body, particle systems, link points, meshes.
            var go = new GameObject("ShiGuanS_A");
            go.SetActive(false);
            go.AddComponent<Rigidbody>();
            // Same body scale as the scene-039 tube, with this tube's own child names.
            TestHost.Child(go, "ShiGuanBody").AddComponent<MeshRenderer>().transform.localScale = new Vector3(0.024f, 0.02146f, 0.024f);
            foreach (string ps in new[] { "PS_FenMo", "PS_Steam", "PS_XiaoLiuA", "PS_XiaoLiuB" })
                TestHost.Child(go, ps).AddComponent<ParticleSystem>();
            TestHost.Child(go, "LinkToCenter");
            TestHost.Child(go, "ByCenterExit");
            foreach (string mesh in new[] { "shuimian", "qitilongzhao", "FenMo", "FenMoP", "FenMoParticle0", "FenMoParticle1", "FenMoParticle2",
                "FenMoParticle3", "FenMoParticle4", "FenMoParticle5", "FenMoParticle6", "FenMoParticle7", "FenMoParticle8", "FenMoParticle9" })
            {
                GameObject m = TestHost.Child(go, mesh);
                m.AddComponent<MeshFilter>();
                m.AddComponent<MeshRenderer>();
            }
            // The script is added inactive, with psParticleSteam set before activation.
            go.AddComponent<chm_chu_ShiGuan_S>().psParticleSteam = TestHost.Child(go, "Steam").AddComponent<ParticleSystem>();
            go.SetActive(true);
            host.Frames(1);

            LabObjectChem tube = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);
            Vector3 start = go.transform.position;
            tube.labRongQi.lifeTimeZD = 1f;
            tube.labRongQi.isZhenDang = true;
            // Ten frames into a one-second shake.
            host.Frames(10);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("chm_chu_ShiGuan_S."));
            // The pivot clone is 0.045 above the tube's start, as with the scene-039 tube.
            Assert.Equal(start + new Vector3(0f, 6 * 0.0075f, 0f), GameObject.Find("Shake(Clone)").transform.position);
            host.Frames(60);
            Assert.False(tube.labRongQi.isZhenDang);
            // Once the shake ends, the tube is back at its start.
            Assert.Equal(start, go.transform.position);
            // Both provided resources are set back to null when the test ends.
            Resources.Provide("Model3DLab/PrefabHuaXue/shakingCenter", null);
            Resources.Provide("71328", null);
        }
    }
}
