/*
 * Drives the chm_zenvano scene behaviours through a test host. Each test builds the GameObjects
 * and lab objects a scene expects, wires them into the scene component's fields, advances frames
 * with host.Frames, and then asserts on positions, temperatures, particle states, tip text and the
 * host's log. Lab objects are made through Register and Container, which append them to the static
 * Lab3D.labObjs list that scene code searches; Scene041 and Scene015 build whole scene setups and
 * return them as tuples. Many tests keep a GameObject inactive while its fields are set, so the
 * component's Awake and OnEnable run only once those references exist. Static state a test changes
 * is put back in finally blocks: substance and reaction registries, delivery tubes, the time step,
 * desktop bounds, mouse state, the environment gas and provided resources.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

/// <summary>The ready-made experiment scenes chm_zenvano_000 to chm_zenvano_049.</summary>
public class ExperimentsZenvano000Tests
{
    /// <summary>
    /// Scene 032 must refuse the step. The tube sits at 0.15 and its mouth child is 0.13 lower, so
    /// the mouth is at 0.15 - 0.13 = 0.02, below the water line at 0.05. It counts as inverted in
    /// water while it holds no SO2, so after two frames its menu is off, the step tip shows the
    /// scene's failure text and nothing is logged.
    /// </summary>
    [Fact]
    public void Scene032RefusesWaterToATubeInvertedInTheBeakerBeforeItHoldsSO2()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            // The environment gas is static lab state the scene may set on start, so it is saved
            // here and restored in finally.
            string environment = Lab3D.environmentQiTi;
            // The beaker's solution, named as the scene names it.
            ChemYP solution = new ChemYP { symbol = "硫酸亚铁", fenziliang = 152f, midu = 1f, wutai = "l" };
            // ChemCommon.all_yp is a static registry shared by every test; the finally block
            // removes this exact instance so later tests never find it.
            ChemCommon.all_yp.Add(solution);
            try
            {
                // The scene expects a camera and the tip box to exist before it starts. The tip's
                // Text child is where the step message lands, and the test reads it back from
                // there.
                new GameObject("Camera", typeof(Camera));
                _MessageTiShi_S tip = new GameObject("MessageTiShi", typeof(_MessageTiShi_S)).GetComponent<_MessageTiShi_S>();
                tip.buZhou = new GameObject("buZhou", typeof(Text)).GetComponent<Text>();
                // A beaker at the origin, water up to 0.05 in a 0.05-wide column.
                LabObjectChem beaker = Container("ShaoBei");
                beaker.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1f, 0f);
                // HRStep holds one row per height, each a height and the radius there. Both rows
                // give radius 0.05, at heights 0 and 0.1, so HRCount is set to those two rows.
                beaker.labRongQi.HRCount = 2;
                beaker.labRongQi.HRStep = new float[,] { { 0f, 0.05f }, { 0.1f, 0.05f } };
                beaker.labRongQi.cutPlanePosition = new Vector3(0f, 0.05f, 0f);
                // The empty tube upside down, its mouth at 0.02, under the water.
                LabObjectChem tube = Container("ShiGuan");
                tube.gmeObj.transform.position = new Vector3(0f, 0.15f, 0f);
                // The mouth child is named "koubu" and offset downward, so its world height is
                // what the scene compares against the beaker's cut plane.
                Child(tube.gmeObj, "koubu", new Vector3(0f, -0.13f, 0f));
                tube.labRongQi.isDaoZhi = true;
                LabObjectChem paper = Container("PHShiZhi");
                // The scene object stays inactive until every field is assigned, because Unity
                // defers Awake and OnEnable of components on an inactive GameObject until it is
                // activated.
                GameObject go = new GameObject("chm_zenvano_032_S");
                go.SetActive(false);
                chm_zenvano_032_S scene = go.AddComponent<chm_zenvano_032_S>();
                scene.gmeShiGuan = tube.gmeObj;
                scene.gmeShaoBei = beaker.gmeObj;
                scene.gmePHShiZhi = paper.gmeObj;
                scene.buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
                go.SetActive(true);
                // Two frames let the scene see the inverted tube and answer it before the asserts
                // run.
                host.Frames(2);

                Assert.True(tube.labRongQi.isDaoZhiAndInWater);
                // Container starts every lab object with its menu enabled, so false here can only
                // come from the scene turning it off.
                Assert.False(tube.isMenuEnable);
                Assert.Equal("操作失败", tip.buZhou.text);
                Assert.Empty(host.Log);
            }
            finally
            {
                ChemCommon.all_yp.Remove(solution);
                Lab3D.environmentQiTi = environment;
            }
        }
    }

    /// <summary>
    /// 0.002 mol at 3000 degrees a mole gives 6 degrees, taking the tube from 20 to 26. Eleven
    /// one-second frames then hold the heat for ten and cool 0.3 for one, giving 25.7. A late 0.001
    /// mol adds 3 more, giving 28.7, which shows growth after cooling has begun still heats the
    /// tube.
    /// </summary>
    [Fact]
    public void Scene041HeatsTheTubeAgainWhenAlCl3FormsAfterTheTenSecondWindow()
    {
        using (TestHost host = new TestHost())
        {
            // Unscaled time is global, so it is saved and restored in finally. Setting it to 1
            // makes each frame one second, so the ten-second window is counted in whole frames.
            float frame = Time.unscaledDeltaTime;
            Time.unscaledDeltaTime = 1f;
            try
            {
                var (scene, tube, thermometer, camera) = Scene041();
                tube.chemContainer.wendu = 20f;
                FormAlCl3(tube, 0.002f);
                // The first of these two frames finds the AlCl3 and the second adds its heat, as
                // the Scene041 setup test also shows.
                host.Frames(2);
                // Ten quiet seconds, then one second of cooling.
                host.Frames(11);
                Assert.Equal(25.7f, tube.chemContainer.wendu, 3);

                // 0.001 mol more forms late: its 3 degrees are added on the next frame.
                FormAlCl3(tube, 0.001f);
                host.Frames(1);
                Assert.Equal(28.7f, tube.chemContainer.wendu, 3);
            }
            finally
            {
                Time.unscaledDeltaTime = frame;
            }
        }
    }

    /// <summary>
    /// Scene 042's rod reacts to the first solid entering the beaker: it shows its copy inside the
    /// beaker and sets the reaction speed to 10.
    /// </summary>
    [Fact]
    public void Scene042RodGoesIntoTheBeakerAndSpeedsTheReactionOnTheFirstSolid()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            LabObjectChem beaker = Container("YanBo");
            // The beaker's child rod stays hidden until the rod component decides it has gone in;
            // the assert before the solid arrives checks it is still hidden then.
            GameObject rodInBeaker = Child(beaker.gmeObj, "yanMoBangInYanBo");
            rodInBeaker.SetActive(false);
            GameObject rod = new GameObject("YanBoBang");
            rod.SetActive(false);
            // gmeYanBo is assigned while the rod is inactive, so the component already knows its
            // beaker when it wakes.
            rod.AddComponent<chm_zenvano_042_YanBoBang>().gmeYanBo = beaker.gmeObj;
            // The rod component looks for a child named "gmeBody"; the second rod test reads that
            // child's rotation.
            Child(rod, "gmeBody");
            rod.SetActive(true);
            // One frame with no solid leaves the copy hidden, so the later change can only come
            // from the solid.
            host.Frames(1);
            Assert.False(rodInBeaker.activeSelf);

            // The first solid, 5 in volume, while the stored volume is still zero.
            beaker.labRongQi.solidV = 5f;
            host.Frames(1);
            Assert.True(rodInBeaker.activeSelf);
            Assert.Equal(10f, beaker.chemContainer.fanYingSpeed);
        }
    }

    /// <summary>
    /// A tube holding liquid and a single unfinished reaction, with fLastMol of 0.01, has its
    /// reaction speed set to 0.03 by scene 047 within one frame, and nothing is logged.
    /// </summary>
    [Fact]
    public void Scene047SlowsATubeWhoseOnlyReactionIsRunning()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            new GameObject("Camera", typeof(Camera));
            // The camera is created first so the scene finds it when it starts.
            chm_zenvano_047_S scene = TestHost.Spawn<chm_zenvano_047_S>();
            scene.buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
            // Three tubes are registered in order, and only the first is given contents, so the
            // other two stay as Container made them.
            LabObjectChem[] tubes = { Container("ShiGuan1"), Container("ShiGuan2"), Container("ShiGuan3") };
            scene.gmeShiGuan_1 = tubes[0].gmeObj;
            scene.gmeShiGuan_2 = tubes[1].gmeObj;
            scene.gmeShiGuan_3 = tubes[2].gmeObj;
            // The first tube holds liquid and a single reaction, still running.
            tubes[0].labRongQi.liquidV = 1f;
            tubes[0].chemContainer.fcs.Add(new ChemFCS { fLastMol = 0.01f });
            host.Frames(1);

            Assert.Equal(0.03f, tubes[0].chemContainer.fanYingSpeed);
            Assert.Empty(host.Log);
        }
    }

    /// <summary>
    /// Gives the lab object a new GameObject with the same name, a fresh LabMenu, and appends it to
    /// Lab3D.labObjs, where scene code looks lab objects up by GameObject or name. The instance is
    /// returned with its own type, so callers keep LabObjectChem. Registering the same instance
    /// twice would list it twice.
    /// </summary>
    static T Register<T>(T labObj, string name) where T : LabObject
    {
        labObj.gmeObj = new GameObject(name);
        labObj.name = name;
        labObj.labMenu = new LabMenu();
        Lab3D.labObjs.Add(labObj);
        return labObj;
    }

    /// <summary>
    /// Builds a registered chemistry lab object with an empty ChemContainer and its menu enabled.
    /// Tests that expect a scene to lock an object can then assert isMenuEnable is false.
    /// </summary>
    static LabObjectChem Container(string name)
    {
        LabObjectChem labObj = Register(new LabObjectChem(), name);
        labObj.chemContainer = new ChemContainer();
        labObj.isMenuEnable = true;
        return labObj;
    }

    // The reaction in the tube forms AlCl3 (hidden-strings key 122506).
    static void FormAlCl3(LabObjectChem tube, float mol)
    {
        // Looks the product up by symbol; on -1 it appends a new ChemYP and uses the last index.
        // The mol is added to the amount at that same index, so calls accumulate: 0.002 and then
        // 0.001 leave 0.003 on one entry, never two entries.
        ChemContainer c = tube.chemContainer;
        int i = c.GetYPIndex(S(122506));
        if (i == -1)
        {
            c.yp.Add(new ChemYP { symbol = S(122506) });
            i = c.yp.Count - 1;
        }
        c.yp_mol[i] += mol;
    }

    // Scene 041 as its scene holds it: the camera, the restart button, the test tube and the
    // thermometer registered as lab objects.
    static (chm_zenvano_041_S scene, LabObjectChem tube, LabObject thermometer, GameObject camera) Scene041()
    {
        // Builds scene 041's lab: a named main camera, the test tube, the thermometer, and the
        // scene component with its three fields set. The test sets the starting temperature
        // itself.
        Lab3D.Init1();
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        LabObjectChem tube = Container("ShiGuan");
        // The acid poured in first: water (key 29556) stands first in the tube.
        tube.chemContainer.yp.Add(new ChemYP { symbol = S(29556) });
        // The water amount is set by index 0, the slot of the only substance in the tube, so the
        // AlCl3 that FormAlCl3 adds later takes the next index.
        tube.chemContainer.yp_mol[0] = 0.5f;
        LabObject thermometer = Register(new LabObject(), "WenDuJi");
        // The thermometer's menu starts enabled, so the setup test can see the scene disable it.
        thermometer.isMenuEnable = true;
        chm_zenvano_041_S scene = TestHost.Spawn<chm_zenvano_041_S>();
        scene.gmeShiGuan = tube.gmeObj;
        scene.gmeWenDuJi = thermometer.gmeObj;
        scene.buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
        return (scene, tube, thermometer, camera);
    }

    // Scene 015 as its scene holds it: the tube with its fire point, the dish with its foam, the
    // soap water, the splint and the lamp, unlit (its own behaviour does not run here, its flare is
    // off); the tip box. The chemicals (keys 45688, 29556, 92652: hydrogen, 88522, 26430: the
    // steam) and the reactions 113054, 110376 of the scene stay registered until undo is called.
    static (chm_zenvano_015_S scene, LabObjectChem tube, LabObjectChem dish, LabObjectChem soap, GameObject lamp, GameObject flare, _MessageTiShi_S tip, System.Action undo) Scene015()
    {
        // Builds scene 015's lab. Each of the five substance keys gets a liquid ChemYP with molar
        // mass 2 and density 1, and the two reactions are named by their keys; both sets go into
        // the static registries. The returned undo lambda removes exactly these instances, so
        // every test must call it in finally.
        Lab3D.Init1();
        List<ChemYP> yps = new List<ChemYP>();
        foreach (int key in new[] { 45688, 29556, 92652, 88522, 26430 }) yps.Add(new ChemYP { symbol = S(key), fenziliang = 2f, midu = 1f, wutai = "l" });
        List<ChemFCS> fcs = new List<ChemFCS> { new ChemFCS { name = S(113054) }, new ChemFCS { name = S(110376) } };
        ChemCommon.all_yp.AddRange(yps);
        ChemCommon.all_fcs.AddRange(fcs);
        // The camera's name comes from a key too, so the scene finds it under the name it expects.
        new GameObject(S(238), typeof(Camera));
        _MessageTiShi_S tip = new GameObject("MessageTiShi", typeof(_MessageTiShi_S)).GetComponent<_MessageTiShi_S>();
        tip.buZhou = new GameObject("buZhou", typeof(Text)).GetComponent<Text>();
        chm_zenvano_015_S scene = TestHost.Spawn<chm_zenvano_015_S>();
        LabObjectChem tube = Container("ShiGuan");
        tube.intDates.Add(0);
        // The tube gets a child, found by its key, that carries CanBeFired_S.
        Child(tube.gmeObj, S(810)).AddComponent<CanBeFired_S>();
        scene.gmeShiGuan = tube.gmeObj;
        LabObjectChem dish = Container(S(82814));
        // The dish's foam particle system sits on a child named by a key; the foam test later
        // takes it through GetComponentInChildren.
        Child(dish.gmeObj, S(113112)).AddComponent<ParticleSystem>();
        LabObjectChem soap = Container("FeiZaoShui");
        scene.gmeFeiZaoShui = soap.gmeObj;
        scene.ps_FireH2 = new GameObject("FireH2").AddComponent<ParticleSystem>();
        GameObject splint = new GameObject("MuTiao");
        // The splint is inactive, so MuTiao_S never wakes or updates; only its Tip child is handed
        // to the scene.
        splint.SetActive(false);
        splint.AddComponent<MuTiao_S>();
        scene.gmeMuTiao = Child(splint, "Tip");
        scene.buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
        GameObject flare = new GameObject("Flare");
        // The lamp and its flare both start inactive. The preheat test activates the flare to
        // light the lamp, while the lamp's own _JiuJingDeng_S never runs.
        flare.SetActive(false);
        scene.gmeJiuJingDeng = new GameObject("JiuJingDeng");
        scene.gmeJiuJingDeng.SetActive(false);
        scene.gmeJiuJingDeng.AddComponent<_JiuJingDeng_S>().gmeFlare_JJD = flare;
        return (scene, tube, dish, soap, scene.gmeJiuJingDeng, flare, tip, () =>
        {
            ChemCommon.all_yp.RemoveAll(yps.Contains);
            ChemCommon.all_fcs.RemoveAll(fcs.Contains);
        });
    }

    /// <summary>
    /// After hydrogen reaches the dish, scene 015 shows that step's tip once. When the tip is
    /// closed, two more frames leave it closed, so the scene does not reopen it.
    /// </summary>
    [Fact]
    public void Scene015ShowsItsHydrogenTipOnceWhenTheDishHoldsHydrogen()
    {
        using (TestHost host = new TestHost())
        {
            var (scene, tube, dish, soap, lamp, flare, tip, undo) = Scene015();
            try
            {
                // One frame lets the scene start before the dish's contents change.
                host.Frames(1);

                // Hydrogen in the dish: the tip of that step, once; closed, it stays closed.
                dish.chemContainer.AddYP(S(92652), 0.01f);
                host.Frames(1);
                Assert.Equal(S(107308), tip.buZhou.text);
                tip.gameObject.SetActive(false);
                host.Frames(2);
                Assert.False(tip.gameObject.activeSelf);
            }
            finally
            {
                undo();
            }
        }
    }

    /// <summary>
    /// Once the flare is active, the scene waits a second and then moves the lamp under the tube,
    /// sweeping it to and fro. After 1.5 seconds of frames its x lies between -0.3 and -0.253 and
    /// its y between 0.0001 and 0.013.
    /// </summary>
    [Fact]
    public void Scene015PreheatsTheTubeOnceTheLampIsLit()
    {
        using (TestHost host = new TestHost())
        {
            var (scene, tube, dish, soap, lamp, flare, tip, undo) = Scene015();
            try
            {
                host.Frames(1);

                // The lamp is lit: a second later it goes to the tube and sweeps to and fro under it.
                flare.SetActive(true);
                // The frame count comes from Time.deltaTime, so the wait stays 1.5 seconds
                // whatever the host's frame step.
                host.Frames((int)(1.5f / Time.deltaTime));
                Assert.InRange(lamp.transform.position.x, -0.3f, -0.253f);
                Assert.InRange(lamp.transform.position.y, 0.0001f, 0.013f);
            }
            finally
            {
                undo();
            }
        }
    }

    /// <summary>
    /// At 101 degrees the tube gains 0.002 mol of steam for each second of frames. Ten frames give
    /// 10 x deltaTime x 0.002, which the assert checks to six places.
    /// </summary>
    [Fact]
    public void Scene015TubeAbove100DegreesGivesOffSteam()
    {
        using (TestHost host = new TestHost())
        {
            var (scene, tube, dish, soap, lamp, flare, tip, undo) = Scene015();
            try
            {
                host.Frames(1);

                // Heated past boiling, the tube takes in steam from its water each frame.
                tube.chemContainer.wendu = 101f;
                host.Frames(10);
                // GetYPIndex returns -1 when the steam is absent, so not -1 proves the scene added
                // it to the tube.
                int steam = tube.chemContainer.GetYPIndex(S(26430));
                Assert.NotEqual(-1, steam);
                Assert.Equal(10 * Time.deltaTime * 0.002f, tube.chemContainer.yp_mol[steam], 6);
            }
            finally
            {
                undo();
            }
        }
    }

    /// <summary>
    /// Gas sent under the dish's water makes the foam spread, with its radius taken from the dish's
    /// own width table. A bubble over the centre survives, and the scene logs nothing.
    /// </summary>
    [Fact]
    public void Scene015FoamSpreadsAndStaysWithinTheDishByTheDishsOwnWidths()
    {
        using (TestHost host = new TestHost())
        {
            var (scene, tube, dish, soap, lamp, flare, tip, undo) = Scene015();
            // The dish's radius grows from 0.03 at its floor to 0.05 at 0.02 high; the soap water
            // bottle, a narrow column, has rows of its own.
            dish.labRongQi.HRCount = 3;
            // The rows interpolate the radius linearly. At the cut-plane height of 0.01, halfway
            // between 0 and 0.02, the radius is halfway between 0.03 and 0.05, which is 0.04.
            dish.labRongQi.HRStep = new float[,] { { 0f, 0.03f }, { 0.02f, 0.05f }, { 0.04f, 0.06f } };
            dish.labRongQi.cutPlanePosition = new Vector3(0f, 0.01f, 0f);
            soap.labRongQi.HRCount = 3;
            soap.labRongQi.HRStep = new float[,] { { 0f, 0.01f }, { 0.005f, 0.01f }, { 0.01f, 0.01f } };
            // The delivery tube from the tube sends gas under the dish's water at its centre.
            LabObject deliveryTube = Register(new LabObject(), "DaoGuan");
            // The child name is the key's string with 0 appended, so the scene can find the outlet
            // by that name.
            Child(deliveryTube.gmeObj, S(20242) + 0, new Vector3(0f, 0.1f, 0f));
            // The delivery tube sends 0.001 mol each time and marks its far end as under liquid.
            // It is added to the static logicDaoGuans list and removed by reference in finally.
            ChemCommon.LogicDaoGuan sending = new ChemCommon.LogicDaoGuan { daoGuan1 = deliveryTube, send_mol1 = 0.001f, isUnderLiquid1 = true };
            ChemCommon.logicDaoGuans.Add(sending);
            try
            {
                host.Frames(1);
                // Linking the tube to something is what tells the scene the gas path is set up; it
                // is done only after the first frame has run.
                tube.linkedTos.Add(new Lab3D.LinkedTo());
                ParticleSystem foam = dish.gmeObj.GetComponentInChildren<ParticleSystem>();
                // A single tiny particle is emitted, so the assert can read exactly one bubble and
                // check that the scene's bounds kept it alive.
                foam.startSize = 0.001f;
                foam.Emit(1);
                host.Frames(1);

                // At 0.01 high the dish's radius is 0.04: the foam starts at radius 0.01 and its
                // bubble over the centre stays.
                Assert.True(foam.isPlaying);
                Assert.InRange(foam.shape.radius, 0.01f, 0.011f);
                ParticleSystem.Particle[] bubbles = new ParticleSystem.Particle[1];
                foam.GetParticles(bubbles);
                Assert.True(bubbles[0].remainingLifetime > 0f);
                // The scene's exceptions and messages would carry its class name in the log, so
                // none may appear.
                Assert.DoesNotContain(host.Log, l => l.Contains("chm_zenvano_015_S"));
            }
            finally
            {
                ChemCommon.logicDaoGuans.Remove(sending);
                undo();
            }
        }
    }

    /// <summary>
    /// In its first frame scene 041 records its name as the current scene, places the camera and
    /// restart button, and locks the tube and thermometer menus. With no AlCl3 the tube stays at 20
    /// degrees; 0.001 mol at 3000 a mole then adds 3.
    /// </summary>
    [Fact]
    public void Scene041SetsUpItsLabAndHeatsTheTubeAsAlCl3Forms()
    {
        using (TestHost host = new TestHost())
        {
            var (scene, tube, thermometer, camera) = Scene041();
            tube.chemContainer.wendu = 20f;
            host.Frames(1);

            Assert.Equal("chm_zenvano_041_S", Lab3D.currentSceneName);
            // The camera is compared with Vector3 equality, which in Unity is approximate, so the
            // scene's own view values match directly.
            Assert.Equal(new Vector3(0.02f, 0.19f, -0.47f), camera.transform.position);
            Assert.Equal(60f, camera.GetComponent<Camera>().fieldOfView);
            Assert.Equal(new Vector2(-46.6f, 0f), scene.buttonCXSY.GetComponent<RectTransform>().anchoredPosition);
            Assert.False(tube.isMenuEnable);
            Assert.False(thermometer.isMenuEnable);

            // No AlCl3 yet: the tube stays at room temperature however long the scene runs.
            host.Frames(5);
            Assert.Equal(20f, tube.chemContainer.wendu);

            // 0.001 mol forms: one frame finds it, the next adds 3000 degrees a mole.
            FormAlCl3(tube, 0.001f);
            host.Frames(2);
            Assert.Equal(23f, tube.chemContainer.wendu, 3);
            Assert.Empty(host.Log);
        }
    }

    /// <summary>
    /// At one second a frame, 0.002 mol lifts the tube from 20 to 26, and ten quiet frames keep it
    /// there. Two more cool it by 0.3 each, to 25.4. From 20.1 one frame cools it to 19.8; after
    /// that it is at or below 20, so the next two frames leave it unchanged.
    /// </summary>
    [Fact]
    public void Scene041CoolsOnlyAfterTenSecondsWithoutNewAlCl3AndNotBelowRoomTemperature()
    {
        using (TestHost host = new TestHost())
        {
            float frame = Time.unscaledDeltaTime;
            Time.unscaledDeltaTime = 1f;
            try
            {
                var (scene, tube, thermometer, camera) = Scene041();
                tube.chemContainer.wendu = 20f;
                FormAlCl3(tube, 0.002f);
                host.Frames(2);
                Assert.Equal(26f, tube.chemContainer.wendu, 3);

                // Ten one-second frames without growth keep the heat.
                host.Frames(10);
                Assert.Equal(26f, tube.chemContainer.wendu, 3);
                // From then on it loses 0.3 degrees a second.
                host.Frames(2);
                Assert.Equal(25.4f, tube.chemContainer.wendu, 3);

                // Cooling stops once it is at or below 20 degrees.
                tube.chemContainer.wendu = 20.1f;
                host.Frames(3);
                Assert.Equal(19.8f, tube.chemContainer.wendu, 3);
            }
            finally
            {
                Time.unscaledDeltaTime = frame;
            }
        }
    }

    [Fact]
    public void Scene043TablePanelSlidesDownAndBackAndFlipsItsState()
    {
        using (TestHost host = new TestHost())
        {
            string environment = Lab3D.environmentQiTi;
            // The environment gas is saved before Spawn because the scene sets it as it is
            // created, as the assert on it shows.
            chm_zenvano_043_S scene = TestHost.Spawn<chm_zenvano_043_S>();
            try
            {
                // Only the panel's slide is driven here, not the scene's Start and Update.
                scene.enabled = false;
                // The scene stores itself in the static _instance when it is created, even though
                // it is disabled right away.
                Assert.Same(scene, chm_zenvano_043_S._instance);
                Assert.Equal(S(62276), Lab3D.environmentQiTi);
                scene.plane_Table = new GameObject("plane_Table", typeof(RectTransform)).GetComponent<RectTransform>();
                scene.plane_Table.anchoredPosition = new Vector2(5f, -22f);

                // Each click flips the panel between up and down. Ten frames carry it from y -22
                // down to -82, 60 lower, and leave x at 5.
                scene.Click_TableMove();
                host.Frames(10);
                Assert.Equal(new Vector2(5f, -82f), scene.plane_Table.anchoredPosition);
                Assert.Equal(chm_zenvano_043_S.TableState.down, scene.tableState);

                // The next click slides it back up.
                scene.Click_TableMove();
                host.Frames(2);
                // After two frames the return slide is strictly between its ends, which shows the
                // panel moves over several frames rather than jumping.
                Assert.True(scene.plane_Table.anchoredPosition.y > -82f && scene.plane_Table.anchoredPosition.y < -22f);
                host.Frames(10);
                Assert.Equal(new Vector2(5f, -22f), scene.plane_Table.anchoredPosition);
                Assert.Equal(chm_zenvano_043_S.TableState.up, scene.tableState);
            }
            finally
            {
                // The scene's surrounding gas is shared lab state.
                Lab3D.environmentQiTi = environment;
            }
        }
    }

    /// <summary>
    /// The scissors register a lab object named "jd46_0" at index 0. A drag counts only while they
    /// are on the LabMove layer. The first such frame sets limitEXType to 1 and limitMinPosition to
    /// desktopMin plus (0.005, 0.05, 0.005), which is (-0.495, 0.15, -0.295); later frames leave
    /// both alone.
    /// </summary>
    [Fact]
    public void Scene048ScissorsBecomeACuttingToolOnTheFirstPickUpOnly()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            // The desktop bounds are static lab state, saved here and restored in finally; fixed
            // values make the expected cutting bounds exact.
            Vector3 desktopMin = Lab3D.labScene.desktopMin, desktopMax = Lab3D.labScene.desktopMax;
            Lab3D.labScene.desktopMin = new Vector3(-0.5f, 0.1f, -0.3f);
            Lab3D.labScene.desktopMax = new Vector3(0.5f, 0.1f, 0.3f);
            try
            {
                chm_zenvano_048_JianDao scissors = TestHost.Spawn<chm_zenvano_048_JianDao>();
                LabObject labObj = Lab3D.labObjs[0];
                Assert.Equal("jd46_0", labObj.name);
                host.Frames(1);
                Assert.Equal(0, labObj.limitEXType);

                // Dragged while not on the LabMove layer: still resting.
                Lab3D.mouseState = 1;
                host.Frames(1);
                Assert.Equal(0, labObj.limitEXType);

                scissors.gameObject.layer = LayerMask.NameToLayer("LabMove");
                host.Frames(1);
                Assert.Equal(1, labObj.limitEXType);
                Assert.Equal(new Vector3(-0.5f + 0.005f, 0.1f + 0.05f, -0.3f + 0.005f), labObj.limitMinPosition);

                // Later pick-ups leave the cutting set-up as it is.
                labObj.limitMinPosition = Vector3.zero;
                host.Frames(1);
                Assert.Equal(Vector3.zero, labObj.limitMinPosition);
            }
            finally
            {
                Lab3D.labScene.desktopMin = desktopMin;
                Lab3D.labScene.desktopMax = desktopMax;
                Lab3D.mouseState = 0;
            }
        }
    }

    /// <summary>
    /// A layered container built with every named particle child and mesh its component looks for
    /// shows particles in its powder partial-precipitate system when a type B precipitate forms.
    /// That child is also raised above the container's origin, and nothing in the log mentions an
    /// exception.
    /// </summary>
    [Fact]
    public void Scene004LayeredContainerShowsATypeBPrecipitateOnItsOwnSystem()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            // The dripping-stream prefab is provided under the container resource path for the
            // precipitate step, then withdrawn in finally so later tests do not load it.
            string stream = Lab3D.resPathJK + "pLiquid";
            Resources.Provide(stream, new GameObject("LiuShui", typeof(MeshFilter), typeof(MeshRenderer)));   // the dripping stream
            GameObject go = new GameObject("FenCeng");
            go.SetActive(false);
            foreach (string ps in new[] { "原4营养液.增强", "原4营养液.气泡", "原4营养液.沉淀", "原4营养液.粉末部分沉淀" })
                Child(go, ps).AddComponent<ParticleSystem>();
            foreach (string mesh in new[] { "液态", "气态", "固态", "固态粉末", "固态颗粒0", "固态颗粒1", "固态颗粒2", "固态颗粒3", "固态颗粒4", "固态颗粒5", "固态颗粒6", "固态颗粒7", "固态颗粒8", "固态颗粒9" })
                Child(go, mesh).AddComponent<MeshRenderer>().gameObject.AddComponent<MeshFilter>();
            // The component is added while the object is inactive, with its bubble system set
            // first, so it finds every child when the object is activated.
            go.AddComponent<chm_zenvano_004_FenCeng>().psQiPaoTypeC1 = Child(go, "QiPaoC1").AddComponent<ParticleSystem>();
            go.SetActive(true);
            host.Frames(1);
            // The component registers the container itself; the test looks it up by GameObject to
            // get its chemistry.
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);

            // A precipitate whose symbol is one of the type B list forms in it.
            try { host.FormTypeBPrecipitate(lab); }
            finally { Resources.Provide(stream, null); }
            GameObject typeB = Lab3D.GetChildGameObjectStartsWith(go, "原4营养液.粉末部分沉淀");
            Assert.True(typeB.GetComponent<ParticleSystem>().particleCount > 0);
            Assert.True(typeB.transform.localPosition.y > 0f);   // raised to its place in the container
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    /// <summary>
    /// When the stopper-and-tube assembly is moved onto the pick-up layer, scene 036 raises it by
    /// 0.15 from 0, and only on the first pick-up.
    /// </summary>
    [Fact]
    public void Scene036StopperAndTubeRiseOnceWhenFirstTakenUp()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            GameObject go = new GameObject("chm_zenvano_036_S");
            go.SetActive(false);
            chm_zenvano_036_S scene = go.AddComponent<chm_zenvano_036_S>();
            scene.gmeShiGuanSaiAndDaoGuan = new GameObject("ShiGuanSaiAndDaoGuan");
            go.SetActive(true);
            host.Frames(1);

            // Taken up: it rises 0.15, and only the first time.
            scene.gmeShiGuanSaiAndDaoGuan.layer = LayerMask.NameToLayer(S(482));
            host.Frames(2);
            Assert.Equal(0.15f, scene.gmeShiGuanSaiAndDaoGuan.transform.position.y, 5);
        }
    }

    /// <summary>
    /// Scene 038 moves the camera named "Camera (eye)" to its start view within one frame.
    /// </summary>
    [Fact]
    public void Scene038CameraStartsAtTheScenesOwnView()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            Camera camera = new GameObject("Camera (eye)").AddComponent<Camera>();
            TestHost.Spawn<chm_zenvano_038_S>();
            host.Frames(1);
            Assert.Equal(new Vector3(0f, 0.17f, -0.47f), camera.transform.position);
        }
    }

    /// <summary>
    /// Each scene finds its camera by name: 009 uses "Main Camera_pos_1", 010 uses "Shi2D_UI", and
    /// 033 and 040 both use "Main Camera". Running 033 and then 040 shows each places the shared
    /// camera at its own view.
    /// </summary>
    [Fact]
    public void Scenes009010033And040CamerasStartAtTheirScenesOwnView()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            Camera Cam(string name) => new GameObject(name).AddComponent<Camera>();
            Camera cam009 = Cam("Main Camera_pos_1"), cam010 = Cam("Shi2D_UI"), cam040 = Cam("Main Camera");
            TestHost.Spawn<chm_zenvano_009_S>();
            GameObject go = new GameObject("chm_zenvano_010_S");
            go.SetActive(false);
            chm_zenvano_010_S scene010 = go.AddComponent<chm_zenvano_010_S>();
            scene010.gmeShiGuan_1 = new GameObject("ShiGuan_1");
            scene010.gmeShiGuan_3 = new GameObject("ShiGuan_3");
            // Scene 010 expects each of its two tubes to have a "Liq_MB" child with a MeshRenderer
            // before it starts.
            foreach (GameObject tube in new[] { scene010.gmeShiGuan_1, scene010.gmeShiGuan_3 }) Child(tube, "Liq_MB").AddComponent<MeshRenderer>();
            go.SetActive(true);
            host.Frames(1);
            Assert.Equal(new Vector3(0.03f, 0.21f, -0.39f), cam009.transform.position);
            Assert.Equal(new Vector3(-0.04f, 0.19f, -0.38f), cam010.transform.position);

            // 033 and 040 both set up the camera named "Main Camera".
            go = new GameObject("chm_zenvano_033_S");
            go.SetActive(false);
            go.AddComponent<chm_zenvano_033_S>().buttonCXSY = new GameObject("CXSY", typeof(RectTransform));
            go.SetActive(true);
            host.Frames(1);
            Assert.Equal(new Vector3(0.01f, 0.28f, -0.69f), cam040.transform.position);
            TestHost.Spawn<chm_zenvano_040_S>();
            host.Frames(1);
            Assert.Equal(new Vector3(0f, 0.24f, -0.5f), cam040.transform.position);
        }
    }

    /// <summary>
    /// The atom's collider message with a bond piece activates the atom's hidden "bonds" child.
    /// </summary>
    [Fact]
    public void Scene048AtomTakesInTheBondPieceThatTouchesItAndShowsItsBonds()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            GameObject atom = new GameObject("C");
            atom.SetActive(false);
            GameObject bonds = Child(atom, "bonds");
            bonds.SetActive(false);
            Child(atom, "chm_zenvano_048H");
            atom.AddComponent<chm_zenvano_048_C>();
            atom.SetActive(true);
            chm_zenvano_048_Bonds piece = TestHost.Spawn<chm_zenvano_048_Bonds>();
            host.Frames(1);

            // The message is sent directly instead of through physics; the collider added to the
            // piece is the argument the trigger handler receives.
            atom.SendMessage("OnTriggerEnter", piece.gameObject.AddComponent<BoxCollider>());
            Assert.True(bonds.activeSelf);
        }
    }

    /// <summary>
    /// With the marble on the second splint and the acid on the first, scene 027 shows the
    /// gas-collection error once. Closing the tip and running two more frames leaves it closed.
    /// </summary>
    [Fact]
    public void Scene027WarnsOnceWhenTheSplintsHoldTheReagentsSwapped()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            new GameObject("camera1", typeof(Camera));
            _MessageTiShi_S tip = new GameObject("MessageTiShi", typeof(_MessageTiShi_S)).GetComponent<_MessageTiShi_S>();
            tip.buZhou = new GameObject("buZhou", typeof(Text)).GetComponent<Text>();
            LabObjectChem splint1 = Container("MuTiao1");
            LabObjectChem splint2 = Container("MuTiao2");
            chm_zenvano_027_S scene = TestHost.Spawn<chm_zenvano_027_S>();
            scene.gmeMuTiao1 = splint1.gmeObj;
            scene.gmeMuTiao2 = splint2.gmeObj;
            scene.buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
            host.Frames(1);
            // The tip is hidden after the first frame, so it becoming active later can only come
            // from the swapped reagents.
            tip.gameObject.SetActive(false);

            // Marble on the second splint and acid on the first: the warning, once; closed, it
            // stays closed.
            splint2.chemContainer.yp.Add(new ChemYP { symbol = "大理石" });
            splint1.chemContainer.yp.Add(new ChemYP { symbol = "盐酸" });
            host.Frames(1);
            Assert.True(tip.gameObject.activeSelf);
            Assert.Equal("气体收集错误", tip.buZhou.text);
            tip.gameObject.SetActive(false);
            host.Frames(2);
            Assert.False(tip.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Spawning the splint adds exactly one lab object for its GameObject; Assert.Single fails on
    /// none or on a duplicate.
    /// </summary>
    [Fact]
    public void Scene017SplintIsRegisteredOnceAsALabObject()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            chm_zenvano_017_MuTiao_S splint = TestHost.Spawn<chm_zenvano_017_MuTiao_S>();
            Assert.Single(Lab3D.labObjs, o => o.gmeObj == splint.gameObject);
        }
    }

    /// <summary>
    /// Scene 002 leaves the precipitate system stopped until the product symbol appears in the
    /// tube. One frame then finds the product and the next plays the system, with nothing logged.
    /// </summary>
    [Fact]
    public void Scene002PlaysItsPrecipitateOnlyOnceTheProductForms()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            // The two solids weighed into the tube at the start.
            List<ChemYP> yps = new List<ChemYP>();
            // Both solids are registered with molar mass 100, density 2 and state "s", and removed
            // by reference in finally.
            foreach (string symbol in new[] { "YP_93002", "YP_22650" }) yps.Add(new ChemYP { symbol = symbol, fenziliang = 100f, midu = 2f, wutai = "s" });
            ChemCommon.all_yp.AddRange(yps);
            try
            {
                new GameObject("MainCamera", typeof(Camera));
                LabObjectChem tube = Container("ShiGuan");
                // The tube gets a real LabRongQi component, so the scene can play particle systems
                // on the tube's own children.
                tube.labRongQi = tube.gmeObj.AddComponent<LabRongQi>();
                ParticleSystem precipitate = Child(tube.gmeObj, "psFennerelDian").AddComponent<ParticleSystem>();
                Child(tube.gmeObj, "psFennerelDianTypeB").AddComponent<ParticleSystem>();
                chm_zenvano_002_S scene = TestHost.Spawn<chm_zenvano_002_S>();
                scene.gmeShiGuan = tube.gmeObj;
                scene.buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));

                // No product yet: the precipitate stays still however long the scene runs.
                host.Frames(3);
                Assert.False(precipitate.isPlaying);

                // The product forms: one frame finds it, the next plays the precipitate.
                tube.chemContainer.yp.Add(new ChemYP { symbol = "HAlSi2O5" });
                host.Frames(2);
                Assert.True(precipitate.isPlaying);
                Assert.Empty(host.Log);
            }
            finally
            {
                ChemCommon.all_yp.RemoveAll(yps.Contains);
            }
        }
    }

    /// <summary>
    /// Unscaled time is one second a frame. The flask is at 100 degrees with one link, and the
    /// condenser is linked at both ends. The water trace stays hidden for eight frames and shows
    /// within the next two, matching the fifth 0.8-second tick of the scene's timer.
    /// </summary>
    [Fact]
    public void Scene003DripsOnceTheCondenserTubeHasBeenLinkedForFiveTicks()
    {
        using (TestHost host = new TestHost())
        {
            float frame = Time.unscaledDeltaTime;
            Time.unscaledDeltaTime = 1f;
            Lab3D.Init1();
            List<ChemYP> yps = new List<ChemYP>();
            foreach (string symbol in new[] { "h2o", "H2O", "H2" }) yps.Add(new ChemYP { symbol = symbol, fenziliang = 18f, midu = 1f, wutai = "l" });
            ChemCommon.all_yp.AddRange(yps);
            // The distillation tube joins the flask's outlet to the condenser; a second tube in
            // the lab joins two other things.
            List<ChemCommon.LogicDaoGuan> tubes = new List<ChemCommon.LogicDaoGuan>
            {
                new ChemCommon.LogicDaoGuan { labObj1 = new LabObject { gmeObj = new GameObject("SX_out") }, labObj2 = new LabObject { gmeObj = new GameObject("Chem_in") } },
                new ChemCommon.LogicDaoGuan { labObj1 = new LabObject { gmeObj = new GameObject("A") }, labObj2 = new LabObject { gmeObj = new GameObject("B") } },
            };
            ChemCommon.logicDaoGuans.AddRange(tubes);
            try
            {
                new GameObject("MainCamera", typeof(Camera));
                new GameObject("MessageTiShi", typeof(_MessageTiShi_S));
                chm_zenvano_003_S scene = TestHost.Spawn<chm_zenvano_003_S>();
                LabObjectChem flask = Container("ShaoPing");
                // The lamp's heat part, off: only its speeds are set here.
                GameObject lamp = Child(Child(Child(flask.gmeObj, "SX_BoLi_JingTouShangSi"), "Model"), "AnimModel");
                lamp.SetActive(false);
                // The lamp's CanBeFired_S sits four levels deep on an inactive object, so its own
                // updates never run; the scene only reaches it by that path.
                lamp.AddComponent<CanBeFired_S>();
                LabObjectChem condenser = Container("LengNingGuan");
                LabObjectChem flask2 = Container("ZhuiXingPing");
                flask2.labRongQi = flask2.gmeObj.AddComponent<LabRongQi>();
                LabObjectChem tube1 = Container("ShiGuanWeiZhengLiu");
                Child(tube1.gmeObj, "Psyin").AddComponent<ParticleSystem>();
                LabObjectChem tube2 = Container("ShiGuanZhengLiu");
                Child(tube2.gmeObj, "Psruan").AddComponent<ParticleSystem>();
                Child(tube2.gmeObj, "Rposition");
                scene.gmeShaoPing = flask.gmeObj;
                scene.gmeLengNingGuan = condenser.gmeObj;
                scene.gmeZhuiXingPing = flask2.gmeObj;
                scene.gmeShiGuanWeiZhengLiu = tube1.gmeObj;
                scene.gmeShiGuanZhengLiu = tube2.gmeObj;
                scene.gmeShaoBei = Container("ShaoBei").gmeObj;
                scene.gmeWater = new GameObject("Water");
                scene.gmeOutPutWater = new GameObject("OutPutWater");
                // The droplet and water-trace objects start hidden, so the scene showing the trace
                // is the thing asserted.
                scene.gmeShuiDi = new GameObject("ShuiDi", typeof(chm_zenvano_003_ShuiDi));
                scene.gmeShuiDi.SetActive(false);
                scene.gmeShuiHen = new GameObject("ShuiHen");
                scene.gmeShuiHen.SetActive(false);
                scene.buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
                host.Frames(1);

                // The flask boils, joined to the condenser, which is joined at both ends.
                flask.chemContainer.wendu = 100f;
                flask.linkedBys.Add(new Lab3D.LinkedBy());
                condenser.linkedBys.Add(new Lab3D.LinkedBy());
                condenser.linkedBys.Add(new Lab3D.LinkedBy());
                // Four 0.8-second ticks are not enough; the fifth drips.
                host.Frames(8);
                Assert.False(scene.gmeShuiHen.activeSelf);
                host.Frames(2);
                Assert.True(scene.gmeShuiHen.activeSelf);
            }
            finally
            {
                Time.unscaledDeltaTime = frame;
                ChemCommon.all_yp.RemoveAll(yps.Contains);
                ChemCommon.logicDaoGuans.RemoveAll(tubes.Contains);
            }
        }
    }

    /// <summary>
    /// The 6 ml tube, built with every child its component expects, shakes for the one second
    /// asked. After 1.5 more seconds of frames the shake flag is off and the tube is back at
    /// exactly its starting position, with no exception in the log.
    /// </summary>
    [Fact]
    public void Scene015TubeShakesForItsTimeAndStandsBackWhereItWas()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init();
            // The list is cleared so the only lab object registered is the one the tube component
            // adds, which FindLabObjectByGameObject then returns.
            Lab3D.labObjs.Clear();
            // The shake pivot and the pouring stream the tube takes.
            Resources.Provide("Prefabs/gmeShake", new GameObject("gmeShake"));
            Resources.Provide(S(71328), new GameObject("LiuShui", typeof(MeshFilter), typeof(MeshRenderer)));
            try
            {
                // The 6 ml tube as its prefab holds it: body, particle systems and meshes.
                GameObject go = new GameObject("ShiGuanA");
                go.SetActive(false);
                go.transform.position = new Vector3(0.1f, 0.2f, 0f);
                go.AddComponent<Rigidbody>();
                Child(go, "body").AddComponent<MeshRenderer>();
                Child(go, "guan_break").SetActive(false);
                foreach (string part in new[] { "psSolidQiPao", "psLiquidQiPao", "psFennerelDianTypeA", "psFennerelDianTypeB" })
                    Child(go, part).AddComponent<ParticleSystem>();
                foreach (string part in new[] { "qieJieLiquid", "qieJieGas", "qieJieSolid", "SolidMeshFenMo", "SolidMeshKeLi0", "SolidMeshKeLi1", "SolidMeshKeLi2",
                    "SolidMeshKeLi3", "SolidMeshKeLi4", "SolidMeshKeLi5", "SolidMeshKeLi6", "SolidMeshKeLi7", "SolidMeshKeLi8", "SolidMeshKeLi9" })
                {
                    GameObject mesh = Child(go, part);
                    mesh.AddComponent<MeshFilter>();
                    mesh.AddComponent<MeshRenderer>();
                }
                Child(go, "center");
                Child(go, "shiGuanKou");
                chm_zenvano_015_ShiGuan tube = go.AddComponent<chm_zenvano_015_ShiGuan>();
                tube.psParticleSteam = Child(go, "Steam").AddComponent<ParticleSystem>();
                go.SetActive(true);
                host.Frames(1);
                LabObjectChem labObj = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);
                Vector3 place = go.transform.position;

                // The user asks for a one-second shake: it runs, then the tube stands where it stood.
                labObj.labRongQi.lifeTimeZD = 1f;
                labObj.labRongQi.isZhenDang = true;
                host.Frames(2);
                // Two frames in, the one-second shake is still running, so it does not end at
                // once.
                Assert.True(labObj.labRongQi.isZhenDang);
                host.Frames((int)(1.5f / Time.deltaTime));
                Assert.False(labObj.labRongQi.isZhenDang);
                Assert.Equal(place, go.transform.position);
                Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
            }
            finally
            {
                Resources.Provide("Prefabs/gmeShake", null);
                Resources.Provide(S(71328), null);
            }
        }
    }

    /// <summary>
    /// Once blotted, the sodium stays in the dish it is parented to. After the knife touches it and
    /// the 0.5-second cut clip has had 0.6 seconds of frames, isQieGe is set and the cut-face
    /// object shows.
    /// </summary>
    [Fact]
    public void Scene011BlottedSodiumStaysInItsDishAndTheKnifeCutsIt()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init();
            // The cut face is an inactive child of a separate "NA" object, which the component
            // finds and shows after the cut.
            GameObject cut = Child(new GameObject("NA"), "CutNa");
            cut.SetActive(false);
            GameObject go = new GameObject("Na", typeof(Animation));
            go.SetActive(false);
            chm_zenvano_011_Na sodium = go.AddComponent<chm_zenvano_011_Na>();
            sodium.qieMian = new Material((Shader)null);
            sodium.cutNa = new AnimationClip { length = 0.5f };
            sodium.NaShape = Child(go, "NaShape");
            go.SetActive(true);
            host.Frames(1);

            // Blotted dry and put into the dish, it stays there.
            sodium.isCaShi = true;
            Transform dish = new GameObject("SP-dish").transform;
            go.transform.parent = dish;
            host.Frames(2);
            Assert.Same(dish, go.transform.parent);

            // The knife comes down on it: once the cut has played, the cut face shows.
            go.SendMessage("OnTriggerEnter", new GameObject("sp-knife").AddComponent<BoxCollider>());
            host.Frames((int)(0.6f / Time.deltaTime));
            Assert.True(sodium.isQieGe);
            Assert.True(cut.activeSelf);
        }
    }

    /// <summary>
    /// When the tweezers take the strip and then touch the dish, 2.5 seconds later the strip is
    /// parented to the dish. The tweezers stand over the dish's x 0.3 and z 0.2, and the pad sits
    /// at 0.3 - 0.045 = 0.255.
    /// </summary>
    [Fact]
    public void Scene029TweezersCarryTheStripToTheWeighingDish()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init();
            Vector3 desktopMin = Lab3D.labScene.desktopMin, desktopMax = Lab3D.labScene.desktopMax;
            Lab3D.labScene.desktopMin = new Vector3(-1f, 0f, -0.5f);
            Lab3D.labScene.desktopMax = new Vector3(1f, 0f, 0.5f);
            try
            {
                GameObject go = new GameObject("NieZi");
                go.SetActive(false);
                go.transform.position = new Vector3(-0.2f, 0.1f, -0.1f);
                chm_zenvano_029_NieZi tweezers = go.AddComponent<chm_zenvano_029_NieZi>();
                tweezers.bigNieZi = Child(go, "big");
                tweezers.smallNieZi = Child(go, "small");
                go.SetActive(true);
                LabObject strip = Register(new LabObject(), "ZhiTiao");
                BoxCollider stripCollider = strip.gmeObj.AddComponent<BoxCollider>();
                GameObject dish = new GameObject("ChiMaPan");
                dish.transform.position = new Vector3(0.3f, 0f, 0.2f);
                GameObject pad = Child(dish, "dianzi");
                host.Frames(1);

                // The tweezers take the strip, then touch the dish: they carry it over the dish and
                // its pad slides to 0.045 left of the dish's centre.
                go.SendMessage("OnTriggerEnter", stripCollider);
                go.SendMessage("OnTriggerEnter", dish.AddComponent<BoxCollider>());
                host.Frames((int)(2.5f / Time.deltaTime));
                Assert.Same(dish.transform, strip.gmeObj.transform.parent);
                Assert.Equal(0.3f, go.transform.position.x, 4);
                Assert.Equal(0.2f, go.transform.position.z, 4);
                Assert.Equal(0.3f - 0.045f, pad.transform.position.x, 4);
            }
            finally
            {
                Lab3D.labScene.desktopMin = desktopMin;
                Lab3D.labScene.desktopMax = desktopMax;
            }
        }
    }

    /// <summary>
    /// Touching a tube at height 0.1 makes the splint stand 0.4 higher, at 0.5, keeping the tube's
    /// x and z, and it stays there after 1.5 seconds.
    /// </summary>
    [Fact]
    public void Scene027SplintTouchingATubeStaysAboveIt()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init();
            chm_zenvano_027_MuTiao_S splint = TestHost.Spawn<chm_zenvano_027_MuTiao_S>();
            // Only the splint's tube-touch part runs here, not the splint's own burning.
            splint.enabled = false;
            chm_zenvano_027_MuTiaoMove touch = Child(splint.gameObject, "Touch").AddComponent<chm_zenvano_027_MuTiaoMove>();
            touch.shapes = Child(splint.gameObject, "shapes");
            host.Frames(1);

            // It touches a tube: it is held 0.4 above the tube and stays there.
            Collider tube = new GameObject("试管9").AddComponent<BoxCollider>();
            tube.transform.position = new Vector3(0.3f, 0.1f, 0.2f);
            touch.gameObject.SendMessage("OnTriggerEnter", tube);
            host.Frames((int)(1.5f / Time.deltaTime));
            Assert.Equal(new Vector3(0.3f, 0.5f, 0.2f), splint.transform.position);
        }
    }

    /// <summary>
    /// The flask's panel lists one row per substance with a nonzero amount. A and B give two rows,
    /// each 19.5 high, so the visible body is 39. Setting B to zero removes its row, and the
    /// remaining row carries the substance name "A".
    /// </summary>
    [Fact]
    public void Scene009ContainerTableHasOneRowPerShownSubstance()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            const string rowPath = "Prefabs/UI_lab3d/ContainerHR/CHModel_Container";
            // A table row as its prefab holds it: four text cells.
            GameObject row = new GameObject("Row", typeof(RectTransform));
            // The row prefab provided at the panel's resource path has four text cells,
            // Text_Title0 to Text_Title3; it is withdrawn in finally.
            for (int i = 0; i < 4; i++) Child(row, "Text_Title" + i).AddComponent<Text>();
            Resources.Provide(rowPath, row);
            try
            {
                LabObjectChem flask = Container("ShaoPing");
                foreach (string symbol in new[] { "A", "B", "C" }) flask.chemContainer.yp.Add(new ChemYP { symbol = symbol, name = symbol, wutai = "L" });
                // Only A and B are given amounts, so C stays unshown.
                flask.chemContainer.yp_mol[0] = 0.1f;
                flask.chemContainer.yp_mol[1] = 0.2f;
                // The panel shows the lab object whose name is the last selected one, so the flask
                // is chosen here.
                Lab3D.lastSelectedGmeObjName = flask.name;

                GameObject go = new GameObject("Panel", typeof(RectTransform));
                go.SetActive(false);
                GameObject content = Child(go, "Table_Content");
                content.AddComponent<RectTransform>();
                foreach (string name in new[] { "Text_Title", "Text_Titlewendu", "Text_TitleYaQiang" }) Child(go, name).AddComponent<Text>();
                foreach (string name in new[] { "PanelForControlTable", "PanelForControlScroll" }) Child(go, name).AddComponent<RectTransform>();
                RectTransform body = Child(go, "Scroll View_TableBody").AddComponent<RectTransform>();
                chm_zenvano_009_PanelChemContainerYP_S panel = go.AddComponent<chm_zenvano_009_PanelChemContainerYP_S>();
                panel.gmePanelTable = new GameObject("PanelTable", typeof(RectTransform));
                panel.gmePanelTableTitle = new GameObject("PanelTableTitle", typeof(RectTransform));
                panel.gmeWenDuYaQiang = new GameObject("WenDuYaQiang");
                go.SetActive(true);

                // Two of the three substances are there: two rows, and they fit, so the visible
                // body is two rows (19.5 each) high.
                host.Frames(2);
                Assert.Equal(2, content.transform.childCount);
                Assert.Equal(39f, body.sizeDelta.y, 3);

                // One is used up: its row goes.
                flask.chemContainer.yp_mol[1] = 0f;
                host.Frames(2);
                Assert.Equal(1, content.transform.childCount);
                Assert.Equal("A", content.transform.GetChild(0).name);
            }
            finally
            {
                Resources.Provide(rowPath, null);
            }
        }
    }

    /// <summary>
    /// Sodium held in the water collider for about six seconds catches fire. About three seconds
    /// later a child named "Na2O2" has formed on it.
    /// </summary>
    [Fact]
    public void Scene012BurningSodiumFormsNa2O2()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init();
            // The lump as its prefab holds it: its cube, flame, light and smoke.
            GameObject go = new GameObject("Na");
            go.SetActive(false);
            go.transform.parent = new GameObject("_kuang").transform;
            GameObject cube = Child(go, "Cube");
            cube.AddComponent<MeshRenderer>();
            cube.AddComponent<DrawOctahedronSphere>();
            chm_zenvano_012_Na sodium = go.AddComponent<chm_zenvano_012_Na>();
            sodium.fire = Child(go, "Fire");
            sodium.fire.AddComponent<Light>();
            sodium.firePS = sodium.fire.AddComponent<ParticleSystem>();
            sodium.smokePS = Child(go, "Smoke").AddComponent<ParticleSystem>();
            sodium.Na2O2Prefab = new GameObject("Na2O2Prefab");
            sodium.xiMieTime = 10f;
            go.SetActive(true);
            host.Frames(1);

            // Held in the water for six seconds it catches fire; three seconds later the Na2O2
            // pieces form on it.
            Collider water = new GameObject("File_::qgbm_g0029_zzb0012::1").AddComponent<BoxCollider>();
            // The trigger-stay message is sent once per frame while the summed frame time is under
            // 6.1 seconds, so it covers the six-second threshold whatever the frame step.
            for (float t = 0f; t < 6.1f; t += Time.deltaTime)
            {
                go.SendMessage("OnTriggerStay", water);
                host.Frames(1);
            }
            host.Frames((int)(3.2f / Time.deltaTime));
            Assert.Contains(go.GetComponentsInChildren<Transform>(), t => t.name == "Na2O2");
        }
    }

    /// <summary>
    /// The first grab turns the rod's body to 180 degrees about y, and the rod's lower movement
    /// limit drops to the desktop height.
    /// </summary>
    [Fact]
    public void Scene042RodTurnsUprightAndDropsItsRaisedFloorOnTheFirstGrab()
    {
        using (TestHost host = new TestHost())
        {
            Lab3D.Init1();
            LabObjectChem beaker = Container("YanBo");
            Child(beaker.gmeObj, "yanMoBangInYanBo").SetActive(false);
            GameObject rod = new GameObject("YanBoBang");
            rod.SetActive(false);
            rod.AddComponent<chm_zenvano_042_YanBoBang>().gmeYanBo = beaker.gmeObj;
            GameObject body = Child(rod, "gmeBody");
            rod.SetActive(true);
            // The rod registers itself when it wakes, so the test finds its lab object by
            // GameObject.
            LabObject labRod = Lab3D.labObjs.Find(l => l.gmeObj == rod);
            try
            {
                Lab3D.mouseState = 1;
                host.Frames(1);
                Assert.Equal(180f, body.transform.localEulerAngles.y, 3);
                Assert.Equal(Lab3D.labScene.desktopMin.y, labRod.limitMinPosition.y, 5);
            }
            finally
            {
                // The mouse state is static and reset so later tests start idle.
                Lab3D.mouseState = 0;
            }
        }
    }
}
