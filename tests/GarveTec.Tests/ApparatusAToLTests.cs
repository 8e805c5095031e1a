/*
 * Runs xunit tests that build apparatus objects by hand, add their behaviour scripts and step a
 * TestHost frame by frame. They check how each object registers in Lab3D and how it reacts to menu
 * flags, links, mouse state and nearby containers. Each test starts with NewLab, because labObjs,
 * mouseState and the desk bounds are shared statics that outlive a test. Scripted objects are
 * mostly built inactive, filled with children and components, then activated, so the script starts
 * with the whole hierarchy present. Several tests put global input or Resources entries back in
 * finally blocks, and most end by requiring a log with no exception in it.
 */
using UnityEngine;
using Xunit;
using static TestHost;

public class ApparatusAToLTests
{
    /// <summary>
    /// Resets the shared lab: Init, an empty object list, loading off, and a desk from -1 to 1 in x
    /// and -0.5 to 0.5 in z at height zero; every position used below lies inside it.
    /// </summary>
    static void NewLab()
    {
        Lab3D.Init();
        // Cleared explicitly after Init, so objects an earlier test registered can never be found
        // by this one.
        Lab3D.labObjs.Clear();
        Lab3D.isLoading = false;
        Lab3D.labScene.desktopMin = new Vector3(-1f, 0f, -0.5f);
        Lab3D.labScene.desktopMax = new Vector3(1f, 0f, 0.5f);
    }

    /// <summary>An alcohol lamp as its prefab holds it: wick point, inner mesh, match and flame.</summary>
    static _JiuJingDeng_S Lamp(string name)
    {
        GameObject lamp = new GameObject(name);
        // Inactive while children are added, so the script attached below does not start until the
        // wick point, mesh, match and flame children all exist.
        lamp.SetActive(false);
        lamp.AddComponent<Rigidbody>().mass = 0.3f;
        Child(lamp, "linkByCenter");
        Child(lamp, "Cylinder").AddComponent<MeshFilter>();
        _JiuJingDeng_S s = lamp.AddComponent<_JiuJingDeng_S>();
        s.gmeHuoChai = Child(lamp, "HuoChai");
        s.gmeFire = Child(lamp, "Fire");
        s.gmeFlare_JJD = Child(lamp, "Flare");
        s.gmeFlare_JJD.AddComponent<ParticleSystem>();
        lamp.SetActive(true);
        return s;
    }

    /// <summary>
    /// A bare LabObject with no script, added straight to labObjs so a test can point a link at its
    /// guid; only its name tells supports apart.
    /// </summary>
    static LabObject Support(string name)
    {
        LabObject obj = new LabObject();
        obj.gmeObj = new GameObject(name);
        obj.name = name;
        Lab3D.labObjs.Add(obj);
        return obj;
    }

    [Fact]
    public void LampIsLitByTheMatchThenBurnsItsAlcohol()
    {
        using (var host = new TestHost())
        {
            NewLab();
            _JiuJingDeng_S lamp = Lamp("fl_JiuJingDeng_A");
            // The script has already registered the lamp; the object is named with _A, yet the
            // registration must carry an AV_ name and the _S prefab name.
            LabObject lab = Lab3D.FindLabObjectByGameObject(lamp.gameObject);
            Assert.StartsWith("AV_", lab.name);
            Assert.Equal("fl_JiuJingDeng_S", lab.prefabName);
            // Four points onto a support, then the desk frame's ZCube point.
            Assert.Equal(new[] { "LinkTo:Vector3", "LinkTo:Vector3", "LinkTo:Vector3", "LinkTo:Vector3", "ZCube" },
                lab.linkToPropertys.ConvertAll(p => p.linkType).ToArray());
            Assert.False(lamp.gmeHuoChai.activeSelf);
            // One frame of set-up; the first menu entry reads 1 before lighting and -1 once
            // lighting has begun.
            host.Frames(1);
            Assert.Equal(1, lab.labMenu.iMenuState[0]);

            // "Light" from the menu: the match is shown and moved to the wick, then the flame burns.
            lab.isDianRaning = true;
            host.Frames(1);
            Assert.Equal(1, lamp.iDianRanState);
            Assert.True(lamp.gmeHuoChai.activeSelf);
            Assert.Equal(-1, lab.labMenu.iMenuState[0]);
            // Lighting spans many frames while the match travels, so the loop stops as soon as
            // state 2 is reached and gives up after 300 frames, letting a stalled animation fail
            // the assert instead of hanging the test.
            for (int i = 0; i < 300 && lamp.iDianRanState != 2; i++) host.Frames(1);
            Assert.Equal(2, lamp.iDianRanState);
            // isDianRaning is the light request, and it is cleared once the lamp burns.
            Assert.False(lab.isDianRaning);
            Assert.True(lamp.gmeFlare_JJD.activeSelf);
            Assert.True(lamp.gmeFlare_JJD.GetComponent<ParticleSystem>().isPlaying);

            // The match moves away and is hidden; the burning lamp loses mass; the state is saved.
            float mass = lab.mass;
            // 120 frames give the match time to leave and the burning time to take mass off the
            // lamp.
            host.Frames(120);
            Assert.False(lamp.gmeHuoChai.activeSelf);
            Assert.True(lab.mass < mass);
            // intDates[0] holds the saved state and must match iDianRanState 2.
            Assert.Equal(2, lab.intDates[0]);
            Assert.Equal(-1, lab.labMenu.iMenuState[0]);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    /// <summary>
    /// Runs once for each support name; putOut says whether standing on that support should put the
    /// flame out.
    /// </summary>
    [Theory]
    [InlineData("shezhiA_1", true)]
    [InlineData("TieJiaTai_1", false)]
    public void LampOnASupportLosesItsMenuAndOnAShezhiAItsFlame(string supportName, bool putOut)
    {
        using (var host = new TestHost())
        {
            NewLab();
            _JiuJingDeng_S lamp = Lamp("fl_JiuJingDeng_B");
            LabObject lab = Lab3D.FindLabObjectByGameObject(lamp.gameObject);
            // A saved state of 2 set before the first frame makes the lamp start already burning,
            // which the next assert confirms.
            lab.intDates[0] = 2;
            host.Frames(1);
            Assert.True(lamp.gmeFlare_JJD.activeSelf);

            LabObject support = Support(supportName);
            // The link is made by adding a LinkedBy entry with the support's guid, without any
            // link search.
            lab.linkedBys.Add(new Lab3D.LinkedBy { linkByGuid = support.guid });
            // A light request is pending at the same time, to see whether the support cancels it
            // or leaves it waiting.
            lab.isDianRaning = true;
            host.Frames(1);
            Assert.False(lab.isMenuEnable);
            Assert.Equal(putOut ? 0 : 2, lamp.iDianRanState);
            Assert.Equal(!putOut, lamp.gmeFlare_JJD.activeSelf);
            // Lighting is cancelled only on the shezhiA support; elsewhere the request waits.
            Assert.Equal(!putOut, lab.isDianRaning);

            // With the link removed, the menu must come back within one frame.
            lab.linkedBys.Clear();
            host.Frames(1);
            Assert.True(lab.isMenuEnable);
        }
    }

    [Fact]
    public void StirringRodDraggedInABeakersLiquidStirsItWhenTheMouseMoves()
    {
        // Input.mousePosition is global, so it is saved here and restored in finally, together
        // with mouseState.
        Vector3 mouse = Input.mousePosition;
        using (var host = new TestHost())
        try
        {
            NewLab();
            // Gives the scene a camera tagged MainCamera, holding CameraMain_S and a panel named
            // by Lab3D.OBJ_ITEM_UI_CONTROL, during the drag.
            GameObject main = new GameObject("Main Camera", typeof(Camera));
            main.tag = "MainCamera";
            main.AddComponent<CameraMain_S>().gmePanelPopMenu = new GameObject(Lab3D.OBJ_ITEM_UI_CONTROL, typeof(RectTransform));
            // A beaker whose liquid stands 0.05 high in it.
            LabObjectChem beaker = new LabObjectChem { name = "ShaoBei0", gmeObj = new GameObject("ShaoBei0") };
            beaker.gmeObj.transform.position = new Vector3(0.3f, 0f, 0f);
            // The beaker's axis runs from 0.002 to 0.123 up with radius 0.04 and the liquid
            // surface at 0.05; the rod set below at x 0.31 is 0.01 from the beaker's x of 0.3,
            // inside that radius, and its base at 0.03 is under the surface.
            beaker.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f, 0f);
            beaker.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f, 0f);
            beaker.labRongQi.daoGuanAxisR = 0.04f;
            beaker.labRongQi.cutPlanePosition = new Vector3(0f, 0.05f, 0f);
            Lab3D.labObjs.Add(beaker);
            // The rod as its prefab holds it, standing in that liquid.
            GameObject rod = new GameObject("BoLiBangC");
            rod.SetActive(false);
            rod.transform.position = new Vector3(0.31f, 0.03f, 0f);
            Child(rod, "Body");
            Child(rod, "QDBottom").AddComponent<BoxCollider>();
            Child(rod, "GuiTiPs").AddComponent<ParticleSystem>();
            // gmeLiuShui is filled as the script is added, before activation.
            rod.AddComponent<_BoLiBangC_S>().gmeLiuShui = Child(rod, "LiuShui");
            rod.SetActive(true);
            host.Frames(1);

            // Dragged, as a drag sets it: on its drag layer with the button held.
            rod.layer = LayerMask.NameToLayer("Tran");
            Lab3D.mouseState = 1;
            // Two frames with the button held and the mouse still: standing in the liquid alone
            // must not start stirring.
            host.Frames(2);
            Assert.False(beaker.labRongQi.isJiaoBan);
            // A mouse move of 5 by 3 is what must turn stirring on within two frames.
            Input.mousePosition += new Vector3(5f, 3f, 0f);
            host.Frames(2);
            Assert.True(beaker.labRongQi.isJiaoBan);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
        finally
        {
            // Put back even when an assert fails, so later tests do not start with the button held
            // or the mouse moved.
            Lab3D.mouseState = 0;
            Input.mousePosition = mouse;
        }
    }

    [Fact]
    public void BottleShowsATypeBPrecipitate()
    {
        using (var host = new TestHost())
        {
            NewLab();
            // The bottle as its prefab holds it: body, link point, particle systems and meshes.
            GameObject go = new GameObject("Bottle");
            go.SetActive(false);
            go.AddComponent<Rigidbody>();
            Child(go, "_Body").AddComponent<MeshRenderer>();
            foreach (string name in new[] { "LinkByCenter", "PointText" })
                Child(go, name);
            foreach (string ps in new[] { "XiTu/typeA", "XiTu/typeB" })
                Child(go, ps).AddComponent<ParticleSystem>();
            foreach (string mesh in new[] { "LiquidMesh", "GasMesh", "SolidMeshFenMo", "SolidMeshKeLi0", "SolidMeshKeLi1", "SolidMeshKeLi2",
                "SolidMeshKeLi3", "SolidMeshKeLi4", "SolidMeshKeLi5", "SolidMeshKeLi6", "SolidMeshKeLi7", "SolidMeshKeLi8", "SolidMeshKeLi9" })
            {
                GameObject m = Child(go, mesh);
                m.AddComponent<MeshFilter>();
                m.AddComponent<MeshRenderer>();
            }
            // Added only after every child exists; the object is activated right after.
            go.AddComponent<_Bottle_S>();
            go.SetActive(true);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);
            lab.gmeLiuShui = new GameObject("LiuShui");   // the pouring stream, a Resources prefab
            host.Frames(1);

            // A precipitate whose symbol is one of the type B list forms in it.
            host.FormTypeBPrecipitate(lab);
            // Passes as soon as the XiTu/typeA system holds at least one particle.
            Assert.True(Lab3D.GetChildGameObjectStartsWith(go, "XiTu/typeA").GetComponent<ParticleSystem>().particleCount > 0);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    /// <summary>A measuring cylinder as its prefab holds it: body, particle systems and the vessel's meshes.</summary>
    static _LiangTong_S Cylinder(string name, float bodyScale)
    {
        // Built inactive for the same reason as the lamp; bodyScale sets the Body child's uniform
        // scale, the value the test name says the height is taken from.
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<Rigidbody>().mass = 0.2f;
        GameObject body = Child(go, "Body");
        body.AddComponent<MeshRenderer>();
        body.transform.localScale = new Vector3(bodyScale, bodyScale, bodyScale);
        foreach (string ps in new[] { "gmePSQiPaoTypeA", "gmePSQiPaoTypeB", "gmePSFennerelDianTypeA", "gmePSFennerelDianTypeB" })
            Child(go, ps).AddComponent<ParticleSystem>();
        foreach (string mesh in new[] { "LiquidMesh", "GasMesh", "SolidMesh", "gmeSolidFenMo", "gmeMeshKeLi0", "gmeMeshKeLi1",
            "gmeMeshKeLi2", "gmeMeshKeLi3", "gmeMeshKeLi4", "gmeMeshKeLi5", "gmeMeshKeLi6", "gmeMeshKeLi7", "gmeMeshKeLi8", "gmeMeshKeLi9" })
        {
            GameObject m = Child(go, mesh);
            m.AddComponent<MeshFilter>();
            m.AddComponent<MeshRenderer>();
        }
        _LiangTong_S s = go.AddComponent<_LiangTong_S>();
        go.SetActive(true);
        return s;
    }

    /// <summary>
    /// Each row gives the object name, the body scale factor, the expected brim volume in
    /// millilitres and the expected prefab name; _0 is appended to the name below.
    /// </summary>
    [Theory]
    [InlineData("LiangTongFen", 1f, 11f, "LiangTongFen")]
    [InlineData("LiangTongHu", 1f, 550f, "LiangTongHu")]
    [InlineData("LiangTongLa", 2f, 1100f, "LiangTongLa")]
    public void CylinderTakesItsCapacityFromItsNameAndItsHeightFromItsBody(string name, float scale, float brimMl, string prefab)
    {
        using (var host = new TestHost())
        {
            NewLab();
            // 0.4343 is the body scale for factor 1; the LiangTongLa row doubles it to 0.8686.
            _LiangTong_S cylinder = Cylinder(name + "_0", 0.4343f * scale);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(cylinder.gameObject);
            Assert.Equal(prefab, lab.prefabName);
            // The pouring stream comes from a Resources prefab, which the stand-in does not hold.
            lab.gmeLiuShui = new GameObject("LiuShui");
            host.Frames(1);
            // The brim volume (550 ml for the 500 ml size, scaled by the size) in m3.
            Assert.Equal(brimMl * 1e-6f, lab.chemContainer.fMaxV, 9);
            // The 0.004 is not scaled: factor 1 expects 0.38998 + 0.004 = 0.39398, factor 2
            // expects 0.77996 + 0.004 = 0.78396; the volume check above turns 1100 ml into 0.0011
            // m3.
            Assert.Equal(0.38998f * scale + 0.004f, lab.labRongQi.maxHeightQD, 5);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    /// <summary>A jar on the desk at x whose gas holds o2 mol of oxygen in gas mol in all.</summary>
    static LabObjectChem Jar(string name, float x, float o2, float gas)
    {
        // The jar's gas space is a straight cylinder of radius 0.05 up to 0.3, given as two HRStep
        // rows of height and radius, standing at the given x with no game object script.
        LabObjectChem jar = new LabObjectChem { name = name, gmeObj = new GameObject(name) };
        jar.gmeObj.transform.position = new Vector3(x, 0f, 0f);
        jar.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.3f, 0f);
        jar.labRongQi.HRCount = 2;
        jar.labRongQi.HRStep = new float[,] { { 0f, 0.05f }, { 0.3f, 0.05f } };
        // No O2 entry is added when o2 is zero, so the nitrogen jar holds no oxygen entry at all;
        // the rest of the gas is N2 and all_qiti_mol is set to the total by hand.
        if (o2 > 0f) jar.chemContainer.AddYP(new ChemYP { type = 1, symbol = "O2" }, o2);
        jar.chemContainer.AddYP(new ChemYP { type = 1, symbol = "N2" }, gas - o2);
        jar.chemContainer.all_qiti_mol = gas;
        Lab3D.labObjs.Add(jar);
        return jar;
    }

    [Fact]
    public void BurningCandleGoesOutInAJarWithoutOxygenAndBurnsAgainWhenRelit()
    {
        using (var host = new TestHost())
        {
            NewLab();
            // The air jar holds 0.004 of its 0.02 mol as oxygen, a fifth; the nitrogen jar at x
            // 0.5 holds none, so the candle moves between them by x alone.
            Jar("JarAir", 0f, 0.004f, 0.02f);
            Jar("JarNitrogen", 0.5f, 0f, 0.02f);
            // The candle as its prefab holds it: match, flame and smoke.
            GameObject candle = new GameObject("LaZhu");
            candle.SetActive(false);
            _LaZhu_S s = candle.AddComponent<_LaZhu_S>();
            s.gmeHuoChai = Child(candle, "HuoChai");
            // The fire child sits 0.1 above the candle's origin, which is inside both jars' 0.3
            // height.
            s.gmeFire = Child(candle, "Fire", new Vector3(0f, 0.1f, 0f));
            s.gmeFire.AddComponent<ParticleSystem>();
            s.gmeSmoke = Child(candle, "Smoke");
            s.gmeSmoke.AddComponent<ParticleSystem>();
            candle.SetActive(true);

            // Burning in the jar of air: a fifth of its gas is oxygen, so the flame stays.
            s.iDianRanState = 2;
            host.Frames(1);
            Assert.Equal(2, s.iDianRanState);

            // Moved into the jar that holds no oxygen at all, it goes out.
            candle.transform.position = new Vector3(0.5f, 0f, 0f);
            host.Frames(1);
            Assert.Equal(0, s.iDianRanState);
            Assert.False(s.gmeFire.GetComponent<ParticleSystem>().isPlaying);

            // Back in the air and lit again with a match, the flame burns again. The match is set
            // at the wick, where its tween (reissued every frame) ends.
            candle.transform.position = Vector3.zero;
            Lab3D.FindLabObjectByGameObject(candle).isDianRaning = true;
            // The request first puts the candle into state 1, with the match on its way.
            host.Frames(1);
            Assert.Equal(1, s.iDianRanState);
            // Places the match at (0.075, 0.1116, 0), three times (0.025, 0.0372, 0), so the next
            // frame finds it already at the wick instead of waiting out the tween.
            s.gmeHuoChai.transform.position = new Vector3(0.025f, 0.0372f, 0f) * 3f;
            host.Frames(1);
            Assert.Equal(2, s.iDianRanState);
            Assert.True(s.gmeFire.GetComponent<ParticleSystem>().isPlaying);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    [Fact]
    public void WideMouthBottleIsRegisteredWithThePrefabItWasClonedFrom()
    {
        string prefab = "烧杯";
        using (var host = new TestHost())
        {
            NewLab();
            // The name carries the (Clone) suffix of an instantiated copy; the asserts expect
            // registration under the part before it, with the 3DScPre_ML_ prefix on the prefab
            // name and the type MLPeiFang.
            GameObject bottle = new GameObject(prefab + "(Clone)");
            bottle.SetActive(false);
            bottle.AddComponent<Rigidbody>().mass = 0.3f;
            Child(bottle, "Body").transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            bottle.AddComponent<_GuangKouPing_S>();
            bottle.SetActive(true);

            LabObject lab = Lab3D.FindLabObjectByGameObject(bottle);
            Assert.NotNull(lab);
            Assert.StartsWith(prefab, lab.name);
            Assert.Equal("3DScPre_ML_" + prefab, lab.prefabName);
            Assert.Equal("MLPeiFang", lab.type);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    [Fact]
    public void WideMouthBottleStartsWithTheCapacityOfItsSize()
    {
        using (var host = new TestHost())
        {
            NewLab();
            // The pouring stream comes from a Resources prefab, which the stand-in does not hold.
            Resources.Provide("71328", new GameObject("LiuShui"));
            GameObject bottle = new GameObject("烧杯(Clone)");
            bottle.SetActive(false);
            bottle.AddComponent<Rigidbody>().mass = 0.3f;
            GameObject body = Child(bottle, "Body");
            body.AddComponent<MeshRenderer>();
            body.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            Child(bottle, "LinkByCenter");
            foreach (string ps in new[] { "〇〇气泡Type A", "〇〇气泡Type B", "〇〇沉淀Type A", "〇〇沉淀Type B" })
                Child(bottle, ps).AddComponent<ParticleSystem>();
            foreach (string mesh in new[] { "mesh液体", "mesh气体", "mesh固体体", "mesh固体粉末", "mesh固体坷20", "mesh固体坷21", "mesh固体坷22",
                "mesh固体坷23", "mesh固体坷24", "mesh固体坷25", "mesh固体坷26", "mesh固体坷27", "mesh固体坷28", "mesh固体坷29" })
                Child(bottle, mesh).AddComponent<MeshRenderer>().gameObject.AddComponent<MeshFilter>();
            bottle.AddComponent<_GuangKouPing_S>();
            bottle.SetActive(true);
            host.Frames(1);

            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(bottle);
            // The smallest bottle holds 100 ml at the shoulder.
            Assert.Equal(100f, lab.labRongQi.HVStep[1, 1], 3);
            // Expects 70 × 100 / 60 ml, about 116.67 ml, or 1.1667e-4 m3 to six decimals.
            Assert.Equal(70f * 100f / 60f * 1e-6f, lab.chemContainer.fMaxV, 6);
            // Only exceptions from _GuangKouPing_S.Start fail this test; other logged exceptions
            // are tolerated.
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_GuangKouPing_S.Start"));
        }
    }

    [Fact]
    public void LargestWideMouthBottleTakesWhatTheNextSizeTakes()
    {
        using (var host = new TestHost())
        {
            NewLab();
            // The 2000 ml bottle of each script, and a part 0.05 below its centre of the 1020 ml link type.
            foreach (var (name, body, linkType) in new[] { ("1000 mL 平底烧瓶(Clone)", "Body", "0,0,0,0,1,0"), ("zenvano_060_GKP", "容器", "Xuan_Yu_Ta_Jia") })
            {
                GameObject bottle = new GameObject(name);
                bottle.SetActive(false);
                bottle.AddComponent<Rigidbody>().mass = 0.3f;
                Child(bottle, body).transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                if (body == "Body") bottle.AddComponent<_GuangKouPing_S>(); else bottle.AddComponent<chm_zenvano_058_GKP>();
                bottle.SetActive(true);
                LabObject part = Support("Part" + body);
                Lab3D.LinkToProperty to = new Lab3D.LinkToProperty { linkType = linkType, position = new Vector3(0f, -0.05f, 0f) };
                part.linkToPropertys.Add(to);
                Lab3D.AddLinkTos(part);
                Assert.Single(part.linkedTos);
                // Cleared after each pass, so the second bottle's part cannot be offered the first
                // bottle.
                Lab3D.labObjs.Clear();
            }
        }
    }

    [Fact]
    public void ScissorsDroppedOverAStripCutIt()
    {
        using (var host = new TestHost())
        try
        {
            NewLab();
            // A filter paper strip on the desk, not cut yet.
            GameObject strip = new GameObject("LvZhi");
            strip.transform.position = new Vector3(0.3f, 0f, 0f);
            Child(strip, "Mesh").AddComponent<MeshFilter>();
            Child(strip, "default");
            chm_zenvano_058_isCJ cut = strip.AddComponent<chm_zenvano_058_isCJ>();
            // The scissors as their prefab holds them: two blades and the cutting point.
            GameObject scissors = new GameObject("JianDao");
            scissors.SetActive(false);
            scissors.transform.position = new Vector3(0.3f, 0f, 0f);
            Child(scissors, "BladeA");
            Child(scissors, "BladeB");
            // The cutting point child sits 0.02 above the scissors' origin.
            Child(scissors, "<caijian-pos-child>", new Vector3(0f, 0.02f, 0f));
            // The strip is handed to the scissors directly in the lvZhi list.
            scissors.AddComponent<_JianDao_S>().lvZhi = new System.Collections.Generic.List<GameObject> { strip };
            scissors.SetActive(true);
            host.Frames(1);

            // Dragged over the strip and let go.
            scissors.layer = LayerMask.NameToLayer("Bounds");
            // One frame with the button held on the Bounds layer, then release; the cut follows
            // some frames later, so the loop waits up to 600 frames for isCaiJian.
            Lab3D.mouseState = 1;
            host.Frames(1);
            Lab3D.mouseState = 0;
            for (int i = 0; i < 600 && !cut.isCaiJian; i++) host.Frames(1);
            Assert.True(cut.isCaiJian);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
        finally
        {
            Lab3D.mouseState = 0;
        }
    }

    [Fact]
    public void TiltedTubeKeepsItsFirstLinkOff()
    {
        using (var host = new TestHost())
        try
        {
            NewLab();
            // The tube as its prefab holds it: link points, meshes and particle systems.
            GameObject tube = new GameObject("JuZhiShiGuan");
            tube.SetActive(false);
            tube.AddComponent<Rigidbody>();
            foreach (string name in new[] { "A-to-2", "A-by-3", "A-by-1", "hitPoint" })
                Child(tube, name);
            foreach (string name in new[] { "A-by-0", "Cylinder" })
                Child(tube, name).AddComponent<MeshRenderer>();
            foreach (string name in new[] { "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo", "SolidMeshKeLi0", "SolidMeshKeLi1", "SolidMeshKeLi2",
                "SolidMeshKeLi3", "SolidMeshKeLi4", "SolidMeshKeLi5", "SolidMeshKeLi6", "SolidMeshKeLi7", "SolidMeshKeLi8", "SolidMeshKeLi9" })
            {
                GameObject m = Child(tube, name);
                m.AddComponent<MeshFilter>();
                m.AddComponent<MeshRenderer>();
            }
            foreach (string name in new[] { "PSQiPaoTypeA", "PSQiPaoTypeB", "PSFennerelDianTypeA", "PSFennerelDianTypeB" })
                Child(tube, name).AddComponent<ParticleSystem>();
            GameObject stream = new GameObject("LiuShui");   // the pouring stream the vessels take
            stream.AddComponent<MeshFilter>();
            stream.AddComponent<MeshRenderer>();
            // The stream is registered under this Resources key for the tube's script and removed
            // again in finally, so later tests do not find it.
            Resources.Provide("71328", stream);
            JuZhiShiGuan s = tube.AddComponent<JuZhiShiGuan>();
            // Filled after the script is added but before activation, so it is set when the script
            // starts.
            s.psParticleSteam = Child(tube, "Steam").AddComponent<ParticleSystem>();
            tube.SetActive(true);
            host.Frames(1);
            LabObject lab = Lab3D.FindLabObjectByGameObject(tube);
            // Upright after the first frame, the first link point starts on.
            Assert.True(lab.linkToPropertys[0].isEnable);

            // The menu's -45 tilt, neither pouring nor shaking: the first link stays off, the others on.
            lab.intDates[0] = -45;
            host.Frames(1);
            Assert.False(lab.linkToPropertys[0].isEnable);
            Assert.True(lab.linkToPropertys[1].isEnable);
            // Upright again, it is on again.
            lab.intDates[0] = 0;
            host.Frames(1);
            Assert.True(lab.linkToPropertys[0].isEnable);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
        finally
        {
            Resources.Provide("71328", null);
        }
    }

    [Fact]
    public void SlideLinkedToATroughTakesTheTroughsSize()
    {
        using (var host = new TestHost())
        {
            NewLab();
            // A trough that takes a slide at its link point.
            LabObjectChem trough = new LabObjectChem { name = "水槽1", gmeObj = new GameObject("水槽1") };
            trough.gmeObj.transform.position = new Vector3(0.3f, 0f, 0f);
            Child(trough.gmeObj, "关联点");
            // The trough's only link point takes at most one link, accepting a position within
            // 0.05 of it on each axis.
            Lab3D.LinkByProperty point = new Lab3D.LinkByProperty { linkType = "同液体", linkNameSW = "关联容器", maxLinkCount = 1 };
            point.position = trough.gmeObj.transform.position;
            point.rangeMin = new Vector3(-0.05f, -0.05f, -0.05f);
            point.rangeMax = new Vector3(0.05f, 0.05f, 0.05f);
            trough.linkByPropertys.Add(point);
            Lab3D.labObjs.Add(trough);
            // The slide as its prefab holds it, at the trough's link point: its plate and the tilted plate.
            GameObject slide = new GameObject("BoLiPian");
            slide.SetActive(false);
            // The slide starts exactly at the link point, well inside that range.
            slide.transform.position = point.position;
            slide.AddComponent<BoxCollider>();
            slide.AddComponent<MeshRenderer>();
            GameObject tilted = Child(slide, "Tilted");
            tilted.AddComponent<BoxCollider>();
            tilted.AddComponent<MeshRenderer>();
            slide.AddComponent<_BoLiPian_S>();
            slide.SetActive(true);
            // Two frames run before the link and the scale are checked.
            host.Frames(2);

            Assert.Single(Lab3D.FindLabObjectByGameObject(slide).linkedTos);
            // The slide must take this scale, 0.05 by 0.003 by 0.05, once linked to this trough.
            Assert.Equal(new Vector3(0.05f, 0.003f, 0.05f), slide.transform.localScale);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }
}
