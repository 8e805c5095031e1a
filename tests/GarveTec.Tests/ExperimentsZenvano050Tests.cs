using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

/// <summary>The ready-made experiment scenes chm_zenvano_050 to chm_zenvano_099.</summary>
public class ExperimentsZenvano050Tests
{
    static T Register<T>(T labObj, string name) where T : LabObject
    {
        labObj.gmeObj = new GameObject(name);
        labObj.name = name;
        labObj.labMenu = new LabMenu { iCount = 4, iMenuState = new int[4] };
        Lab3D.labObjs.Add(labObj);
        return labObj;
    }

    static Text Tip()
    {
        GameObject tip = new GameObject("MessageTiShi", typeof(_MessageTiShi_S));
        Text message = new GameObject("message", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        tip.GetComponent<_MessageTiShi_S>().message = message;
        return message;
    }

    // The tube of scene 051 as its prefab holds it, without a mouth point: body, bubble and
    // precipitate systems, meshes, its link centre above its origin and its layer shape.
    [Fact]
    public void Scene051TubeWithoutAMouthPointStillPlacesItsLinkPointsAtItsLinkCentre()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            GameObject layer = Register(new LabObjectChem(), "FenCeng").gmeObj;
            Child(layer, S(29774)).AddComponent<MeshRenderer>();
            Resources.Provide("71328", new GameObject("LiuShui", typeof(MeshFilter), typeof(MeshRenderer)));   // the pouring stream
            GameObject tube = new GameObject(S(47252), typeof(Rigidbody));
            tube.SetActive(false);
            Child(tube, S(47154)).AddComponent<MeshRenderer>().transform.localScale = new Vector3(0.024f, 0.02146f, 0.024f);
            foreach (int key in new[] { 29574, 29614, 29654, 29700 })
                Child(tube, S(key)).AddComponent<ParticleSystem>();
            foreach (string mesh in new[] { S(29774), S(29798), S(29816), S(29838) }.Concat(Enumerable.Range(0, 10).Select(i => S(29870) + i)))
                Child(tube, mesh).AddComponent<MeshRenderer>().gameObject.AddComponent<MeshFilter>();
            GameObject center = Child(tube, 20242, new Vector3(0f, 0.05f, 0f));
            var script = tube.AddComponent<chm_zenvano_051_ShiGuan_S>();
            script.psParticleSteam = Child(tube, "Steam").AddComponent<ParticleSystem>();
            script.gmeFenCengShape = layer;
            tube.SetActive(true);
            host.Frames(2);
            Resources.Provide("71328", null);

            LabObject lab = Lab3D.FindLabObjectByGameObject(tube);
            Assert.Equal(center.transform.position, lab.linkToPropertys[0].position);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("chm_zenvano_051_ShiGuan_S."));
        }
    }

    [Fact]
    public void Scene058BeakerDropsAUsedUpLiquidAndKeepsTheAmountsOfTheRest()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            new GameObject("Camera", typeof(Camera));
            var scene = Spawn<chm_zenvano_058_S>();
            scene.messageBox = new GameObject("messageBox", typeof(RectTransform));
            Child(scene.messageBox, "Text_TS").AddComponent<Text>();
            Child(scene.messageBox, "Text_Num").AddComponent<Text>();
            scene.buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
            LabObjectChem beaker = Register(new LabObjectChem(), "ShaoBei");
            Child(beaker.gmeObj, "Liquid001").AddComponent<MeshRenderer>();
            scene.gmeShoaBei = beaker.gmeObj;
            host.Frames(1);

            // The liquid reagent has run out; the solid after it keeps its 2 mol and 5 g.
            ChemYP solid = new ChemYP { symbol = "reagent_3", wutai = "state_2" };
            beaker.chemContainer.AddYP(new ChemYP { symbol = "reagent_1", wutai = "state_1" }, 0f);
            beaker.chemContainer.AddYP(solid, 2f);
            beaker.chemContainer.yp_zhiliang[1] = 5f;
            host.Frames(1);
            Assert.Equal(new[] { solid }, beaker.chemContainer.yp);
            Assert.Equal(2f, beaker.chemContainer.yp_mol[0]);
            Assert.Equal(5f, beaker.chemContainer.yp_zhiliang[0]);
        }
    }

    // Scene 065 as its scene holds it: the heated tube with its sol, the condenser stand, the
    // delivery tube with its two liquids, the stopper, the test paper and the camera. The gas the
    // tube gives off is in the chemical table.
    sealed class Scene065
    {
        public chm_zenvano_065_S scene;
        public LabObjectChem tube;
        public LabObject stand;
        public GameObject stopper, sideLiquid, mainLiquid, sol;
        public KITestPaper_065 paper;
        public Text message;

        public Scene065()
        {
            Lab3D.Init1();
            ChemCommon.all_yp.Add(new ChemYP { symbol = "okm000000105", fenziliang = 18f, midu = 1f, wutai = "g" });
            new GameObject("Main Camera", typeof(Camera));
            message = Tip();
            tube = Register(new LabObjectChem(), "ShiGuan1");
            sol = Child(tube.gmeObj, "液体_二氧化硅溶胶");
            sol.AddComponent<MeshRenderer>();
            stand = Register(new LabObject(), "ZhiShuiJia");
            LabObject pipe = Register(new LabObject(), "DaoGuan");
            mainLiquid = Child(pipe.gmeObj, "液体_正丙醇");
            sideLiquid = Child(pipe.gmeObj, "液体_苯乙酮");
            stopper = new GameObject("HuoSai");
            stopper.transform.localPosition = new Vector3(0f, 0f, 0.1f);
            GameObject paperObject = new GameObject("PHTest");
            paperObject.SetActive(false);
            paper = paperObject.AddComponent<KITestPaper_065>();
            scene = TestHost.Spawn<chm_zenvano_065_S>();
            scene.gmeShiGuan1 = tube.gmeObj;
            scene.gmeZhiShuiJia = stand.gmeObj;
            scene.gmeDaoGuan = pipe.gmeObj;
            scene.gmeHuoSai = stopper;
            scene.gmePHTest = paperObject;
        }

        public void Dispose() { ChemCommon.all_yp.RemoveAll(yp => yp.symbol == "okm000000105"); }
    }

    [Fact]
    public void Scene065SetsUpItsLabAndTheStopperRisesOnceTheTubeIsHot()
    {
        using (var host = new TestHost())
        {
            var lab = new Scene065();
            try
            {
                host.Frames(1);
                Assert.Equal("chm_zenvano_067", Lab3D.currentSceneName);
                Assert.Equal("okm1d3d4d913586", lab.message.text);
                // Every menu item of the tube but the third is switched off.
                Assert.Equal(new[] { -1, -1, 0, -1 }, lab.tube.labMenu.iMenuState);
                Assert.True(lab.mainLiquid.activeSelf);
                Assert.False(lab.sideLiquid.activeSelf);

                // Below 150 degrees nothing moves.
                lab.tube.chemContainer.wendu = 100f;
                host.Frames(1);
                Assert.Equal(0.1f, lab.stopper.transform.localPosition.z);
                Assert.False(lab.paper.canChangeColor);

                lab.tube.chemContainer.wendu = 200f;
                host.Frames(1);
                Assert.True(lab.stopper.transform.localPosition.z < 0.1f);
                Assert.True(lab.tube.chemContainer.GetYPIndex("okm000000105") != -1);
                Assert.True(lab.paper.canChangeColor);
                Assert.Equal("okm1d3d4d913664", lab.message.text);
            }
            finally { lab.Dispose(); }
        }
    }

    [Fact]
    public void Scene065HoldsTheTubeCoolForThreeSecondsAndShowsTheSideLiquidWhileTheStandHoldsTwoLinks()
    {
        using (var host = new TestHost())
        {
            var lab = new Scene065();
            try
            {
                host.Frames(1);
                // For the first three seconds LateUpdate holds the tube at 20 degrees.
                lab.tube.chemContainer.wendu = 220f;
                host.Frames(1);
                Assert.Equal(20f, lab.tube.chemContainer.wendu);
                for (int i = 0; i < 200; i++) { lab.tube.chemContainer.wendu = 220f; host.Frames(1); }
                Assert.Equal(220f, lab.tube.chemContainer.wendu);
                // The sol glows from grey to orange as the tube heats: at 220 degrees it is orange.
                Color sol = lab.sol.GetComponent<MeshRenderer>().material.color;
                Assert.Equal(1f, sol.r, 3);
                Assert.Equal(0f, sol.b, 3);

                // With two links on the stand, the side liquid shows and the heating step is skipped.
                float z = lab.stopper.transform.localPosition.z;
                lab.stand.linkedTos.Add(new Lab3D.LinkedTo());
                lab.stand.linkedTos.Add(new Lab3D.LinkedTo());
                host.Frames(1);
                Assert.True(lab.sideLiquid.activeSelf);
                Assert.False(lab.mainLiquid.activeSelf);
                Assert.Equal(z, lab.stopper.transform.localPosition.z);
            }
            finally { lab.Dispose(); }
        }
    }

    [Fact]
    public void Scene057TubeClampStandsUprightWhenFirstTakenUp()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            GameObject go = new GameObject("ShiGuanJia");
            go.SetActive(false);
            foreach (string child in new[] { GUID.TagChang_JiaZi_Right, GUID.TagChang_JiaZi_Left, GUID.TagShape, GUID.TagCentralPoint })
                Child(go, child);
            go.transform.eulerAngles = new Vector3(0f, 0f, 30f);
            go.AddComponent<chm_zenvano_057_ShiGuanJia>();
            go.SetActive(true);
            host.Frames(1);

            // Taken up for the first time, it stands upright.
            go.layer = LayerMask.NameToLayer(GUID.TagResUse);
            host.Frames(1);
            Assert.Equal(Vector3.zero, go.transform.localEulerAngles);
        }
    }

    [Fact]
    public void Scene058SandpaperLiesFlatWhenFirstTakenUpAndThenRubsTheStrip()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            GameObject paper = new GameObject("ShaZhi");
            Child(paper, "Mesh").transform.localEulerAngles = new Vector3(0f, 0f, 30f);
            paper.AddComponent<chm_zenvano_058_ShaZhi>();
            host.Frames(1);

            // Taken up for the first time: it lies flat and is held 0.02 above the desk.
            paper.layer = LayerMask.NameToLayer(S(482));
            host.Frames(1);
            Assert.Equal(Vector3.zero, paper.transform.GetChild(0).localEulerAngles);
            Assert.Equal(Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.FindLabObjectByGameObject(paper).limitMinPosition.y, 5);

            // Then it touches a strip: the strip is rubbed.
            GameObject strip = new GameObject(S(60814));
            strip.SetActive(false);
            chm_zenvano_058_MeiTiao meiTiao = strip.AddComponent<chm_zenvano_058_MeiTiao>();
            paper.SendMessage("OnTriggerEnter", strip.AddComponent<BoxCollider>());
            host.Frames(1);
            Assert.True(meiTiao.isMoCa);
        }
    }

    // Scene 066 as its scene holds it: two beakers, two gas cylinders, the peroxide bottle, the
    // funnel, the filter paper, the dish and the camera, with the scene's chemicals and reactions
    // in the tables.
    [Fact]
    public void Scene066FillsItsCylindersInsteadOfReloadingAndWarnsOfNoShortageWithEnoughPermanganate()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            var yps = new System.Collections.Generic.List<ChemYP>();
            foreach (string symbol in new[] { "H2O2", "Fe2O3", "CO", "NaOH", "KMnO4", "O2" })
                yps.Add(new ChemYP { symbol = symbol, fenziliang = 100f, midu = 1f, wutai = "s" });
            var fcs = new System.Collections.Generic.List<ChemFCS>();
            foreach (string name in new[] { "KMnO4", "MnO2", "H2O2" }) fcs.Add(new ChemFCS { name = name });
            ChemCommon.all_yp.AddRange(yps);
            ChemCommon.all_fcs.AddRange(fcs);
            try
            {
                new GameObject("CameraMouseDragTest", typeof(Camera));
                Text message = Tip();
                var scene = Spawn<chm_zenvano_066_S>();
                LabObjectChem beaker = Register(new LabObjectChem(), "ShaoBei1");
                LabObjectChem cylinder1 = Register(new LabObjectChem(), "YaSuoQiPing1");
                LabObjectChem cylinder2 = Register(new LabObjectChem(), "YaSuoQiPing2");
                cylinder1.floatDates.Add(0f);
                cylinder2.floatDates.Add(0f);
                scene.gmeShaoBei1 = beaker.gmeObj;
                scene.gmeShaoBei2 = Register(new LabObjectChem(), "ShaoBei2").gmeObj;
                scene.gmeYaSuoQiPing1 = cylinder1.gmeObj;
                scene.gmeYaSuoQiPing2 = cylinder2.gmeObj;
                scene.gmeShiJiPing = Register(new LabObjectChem(), "ShiJiPing").gmeObj;
                scene.gmeLouDou = Register(new LabObjectChem(), "LouDou").gmeObj;
                scene.gmeLvZhi = Register(new LabObjectChem(), "LvZhi").gmeObj;
                scene.gmeZhengFaMin = Register(new LabObjectChem(), "ZhengFaMin").gmeObj;
                // 0.3 mol is more than the 0.21765915 mol the shortage warning asks for.
                beaker.chemContainer.AddYP("KMnO4", 0.3f);

                // A second after the start the cylinders are filled and the scene is not reloaded.
                host.Frames(70);
                Assert.Equal("Test", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.Equal(1f, cylinder1.chemContainer.yp_mol[cylinder1.chemContainer.GetYPIndex("CO")]);
                Assert.Equal(1f, cylinder2.chemContainer.yp_mol[cylinder2.chemContainer.GetYPIndex("NaOH")]);
                Assert.Equal("", message.text);

                // Oxygen given off once the iron oxide is used up ends the experiment.
                beaker.chemContainer.yp_mol[beaker.chemContainer.GetYPIndex("Fe2O3")] = 0f;
                beaker.chemContainer.AddYP("O2", 0.01f);
                host.Frames(1);
                Assert.Equal("Experiment over, oxygen gas at right beaker.", message.text);
            }
            finally
            {
                ChemCommon.all_yp.RemoveAll(yp => yps.Contains(yp));
                ChemCommon.all_fcs.RemoveAll(f => fcs.Contains(f));
            }
        }
    }

    // Scene 073 as its scene holds it: six tubes, each with its dropper, glass and bubbles, the six
    // pH tests and the camera; the reagent bottles are left out.
    [Fact]
    public void Scene073SetsUpAndTurnsAShakenTubeOfSulphuricAndNitricAcidWhite()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            var yps = new System.Collections.Generic.List<ChemYP>();
            foreach (string symbol in new[] { "硫酸", "硝酸" })
                yps.Add(new ChemYP { symbol = symbol, fenziliang = 100f, midu = 1f, wutai = "l" });
            ChemCommon.all_yp.AddRange(yps);
            try
            {
                new GameObject("Main Camera", typeof(Camera));
                Tip();
                var scene = Spawn<chm_zenvano_073_S>();
                LabObjectChem[] tubes = new LabObjectChem[6];
                for (int i = 0; i < 6; i++)
                {
                    tubes[i] = Register(new LabObjectChem(), "ShiGuan" + (i + 1));
                    GameObject dropper = Child(tubes[i].gmeObj, "滴管");
                    dropper.AddComponent<MeshRenderer>();
                    dropper.SetActive(false);
                    Child(tubes[i].gmeObj, "材质1").AddComponent<MeshRenderer>();
                    Child(tubes[i].gmeObj, "有色气泡").AddComponent<ParticleSystem>();
                    typeof(chm_zenvano_073_S).GetField("gmeShiGuan" + (i + 1)).SetValue(scene, tubes[i].gmeObj);
                    typeof(chm_zenvano_073_S).GetField("gmePHTest" + (i + 1)).SetValue(scene, Register(new LabObjectChem(), "PHTest" + (i + 1)).gmeObj);
                }
                tubes[0].chemContainer.AddYP("硫酸", 0.001f);
                tubes[0].chemContainer.AddYP("硝酸", 0.001f);
                tubes[0].labRongQi.isZhenDang = true;

                // Shaken for over two seconds, the tube reacts and its glass fades to white.
                host.Frames(130);
                Assert.Equal(1f, tubes[0].chemContainer.fanYingSpeed);
                Color glass = tubes[0].gmeObj.transform.Find("材质1").GetComponent<MeshRenderer>().material.color;
                Assert.Equal(1f, glass.r, 3);
                Assert.Equal(0.5882353f, glass.a, 3);
                Assert.Equal(0f, tubes[1].chemContainer.fanYingSpeed);
            }
            finally { ChemCommon.all_yp.RemoveAll(yp => yps.Contains(yp)); }
        }
    }

    // Scene 061 as its scene holds it: the two tubes with their precipitate effects, the restart
    // button and the camera; the acid bottle and its dropper are left out.
    [Fact]
    public void Scene061KeepsTheAcidOfTheSecondTubeWhenItIsShakenWithoutPrecipitate()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            var yps = new System.Collections.Generic.List<ChemYP>();
            foreach (string symbol in new[] { "HCl", "Na2SO4", "CaCO3" })
                yps.Add(new ChemYP { symbol = symbol, fenziliang = 100f, midu = 1f, wutai = "l" });
            ChemCommon.all_yp.AddRange(yps);
            try
            {
                new GameObject("Main Camera", typeof(Camera));
                Tip();
                var scene = Spawn<chm_zenvano_061_S>();
                scene.buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
                LabObjectChem tube1 = Register(new LabObjectChem(), "ShiGuan");
                LabObjectChem tube2 = Register(new LabObjectChem(), "ShiGuan2");
                Child(tube1.gmeObj, "psSGChendian").AddComponent<ParticleSystem>();
                Child(tube2.gmeObj, "psSGChendian").AddComponent<ParticleSystem>();
                scene.gmeShiGuan = tube1.gmeObj;
                scene.gmeShiGuan2 = tube2.gmeObj;
                host.Frames(1);

                // The second tube holds only the 5 ml of acid the scene put in: shaking it leaves
                // the acid as it was and shows no precipitate.
                tube2.labRongQi.isZhenDang = true;
                host.Frames(2);
                Assert.Equal(0.05f, tube2.chemContainer.yp_mol[tube2.chemContainer.GetYPIndex("HCl")], 5);
                Assert.False(tube2.gmeObj.transform.Find("psSGChendian").GetComponent<ParticleSystem>().isPlaying);
            }
            finally { ChemCommon.all_yp.RemoveAll(yp => yps.Contains(yp)); }
        }
    }

    // Scene 095 for a student as its scene holds it: the beaker, the tube, the measuring cylinder
    // with two links in and its hand, the delivery tube with its water column, the nail, the rust
    // effect and the stopwatch, hidden until the nail corrodes.
    [Fact]
    public void Scene095ShowsTheStopwatchOnceTheNailCorrodesAfterTheFirstFrame()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init1();
            var yps = new[] { new ChemYP { symbol = "NH3(l)", fenziliang = 17f, midu = 1f, wutai = "l" }, new ChemYP { symbol = "H2O(l)", fenziliang = 18f, midu = 1f, wutai = "l" } };
            ChemCommon.all_yp.AddRange(yps);
            Lab3D.ifStudentJXZL = true;
            try
            {
                new GameObject("SceneCamera_PY", typeof(Camera));
                Tip();
                var scene = Spawn<chm_zenvano_095_S>();
                scene.gmeShaoBei = Register(new LabObjectChem(), "ShaoBei").gmeObj;
                scene.gmeShiGuan = Register(new LabObjectChem(), "ShiGuan").gmeObj;
                LabObjectChem cylinder = Register(new LabObjectChem(), "JuZhiShiGuan");
                Child(cylinder.gmeObj, "GmeShou");
                cylinder.linkedBys.Add(new Lab3D.LinkedBy());
                cylinder.linkedBys.Add(new Lab3D.LinkedBy());
                scene.gmeJuZhiShiGuan = cylinder.gmeObj;
                scene.gmeDaoGuan = Register(new LabObjectChem(), "DaoGuan").gmeObj;
                Child(scene.gmeDaoGuan, "Water");
                Child(scene.gmeDaoGuan, "ShapesV");
                scene.gmeTieDing = new GameObject("TieDing", typeof(chm_zenvano_086_TieDing));
                scene.particlesTieXiu = new[] { new GameObject("TieXiu", typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
                scene.gmeMiaoBiao = new GameObject("MiaoBiao");
                scene.gmeMiaoBiao.SetActive(false);
                host.Frames(1);
                Assert.False(scene.gmeMiaoBiao.activeSelf);

                // The nail sinks below the surface a frame later: the stopwatch comes up.
                scene.gmeTieDing.GetComponent<chm_zenvano_086_TieDing>().canFuShi = true;
                host.Frames(1);
                Assert.True(scene.gmeMiaoBiao.activeSelf);
                Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("chm_zenvano_095_S."));
            }
            finally
            {
                Lab3D.ifStudentJXZL = false;
                ChemCommon.all_yp.RemoveAll(yp => System.Array.IndexOf(yps, yp) >= 0);
            }
        }
    }

    [Fact]
    public void Scenes084And082CamerasStartAtTheirScenesOwnView()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            Camera cam084 = new GameObject("Camera").AddComponent<Camera>();
            Camera cam082 = new GameObject("MainCamera").AddComponent<Camera>();
            Spawn<chm_zenvano_084_S>().buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
            host.Frames(1);
            Assert.Equal(new Vector3(0f, 0.27f, -0.49f), cam084.transform.position);
            Spawn<chm_zenvano_082_S>().buttonCXSY = new GameObject("buttonCXSY", typeof(RectTransform));
            host.Frames(1);
            Assert.Equal(new Vector3(0f, 0.21f, -0.5f), cam082.transform.position);
        }
    }
}
