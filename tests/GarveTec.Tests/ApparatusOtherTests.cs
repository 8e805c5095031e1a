using System.Linq;
using UnityEngine;
using Xunit;
using static TestHost;

/// <summary>Apparatus outside the underscore files: a splint lit from its menu, and the rules the
/// part's shared pieces rest on.</summary>
public class ApparatusOtherTests
{
    static string Key(int key) { return JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(key); }

    // The splint prefab as its scene holds it: inactive until the engine has filled the
    // behaviour's fields, then woken. Its fuel is in the chemicals table.
    static MuTiao_S Splint()
    {
        if (ChemCommon.allyp_symbol_to_index("BePfVfqug") == -1)
            ChemCommon.all_yp.Add(new ChemYP { symbol = "BePfVfqug", wutai = "s" });
        GameObject splint = new GameObject("MuTiao");
        splint.SetActive(false);
        splint.transform.position = new Vector3(0.1f, 0.3f, 0f);
        MuTiao_S muTiao = splint.AddComponent<MuTiao_S>();
        Child(splint, "Bottom", new Vector3(0f, -0.2f, 0f));
        Child(splint, "PyrheliometerSmoke", Vector3.zero).AddComponent<ParticleSystem>();
        // The flame and the ember sit at the splint's lower tip.
        muTiao.gmeFire = Child(splint, "Fire", new Vector3(0f, -0.1975f, 0f));
        muTiao.gmeFire.AddComponent<ParticleSystem>();
        muTiao.gmeFire.SetActive(false);
        muTiao.gmeHuoXin = Child(splint, "HuoXin", new Vector3(0f, -0.1975f, 0f));
        muTiao.gmeHuoXin.AddComponent<MeshRenderer>();
        muTiao.gmeBodyCube = Child(splint, "BodyCube", Vector3.zero);
        muTiao.gmeCubeXin = Child(splint, "CubeXin", Vector3.zero);
        muTiao.gmeHuoChai = Child(splint, "HuoChai", Vector3.zero);
        muTiao.Huox = new Material((Shader)null);
        splint.SetActive(true);
        return muTiao;
    }

    [Fact]
    public void SplintLitFromItsMenuBurnsItsFuelInAir()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            MuTiao_S muTiao = Splint();
            GameObject splint = muTiao.gameObject;
            host.Frames(1);

            // Placed on the desk, it registers its lab object under the hidden names.
            LabObjectChem labObj = muTiao.labObj;
            Assert.Contains(labObj, Lab3D.labObjs);
            Assert.StartsWith(Key(82636), splint.name);
            Assert.Equal(Key(36018) + (Lab3D.ObjNameNO - 1), labObj.showName);
            Assert.Equal(0, muTiao.iDianRanState);

            // The user picks "light" on its menu.
            GameObject menuLayer = new GameObject("菜单层名字");
            GameObject button = Child(menuLayer, "DianRan", Vector3.zero);
            PMBDianRan_S dianRan = button.AddComponent<PMBDianRan_S>();
            Lab3D.lastSelectedGmeObjName = splint.name;
            dianRan.OnPointDown();
            Assert.True(labObj.isDianRaning);
            Assert.False(menuLayer.activeSelf);

            // The match travels to the splint's bottom, lights it, and the splint burns.
            host.Frames(1);
            Assert.Equal(1, muTiao.iDianRanState);
            Assert.True(muTiao.gmeHuoChai.activeSelf);
            for (int i = 0; i < 200 && muTiao.iDianRanState != 2; i++) host.Frames(1);
            Assert.Equal(2, muTiao.iDianRanState);
            Assert.False(labObj.isDianRaning);
            Assert.True(muTiao.gmeFire.activeSelf);
            Assert.True(muTiao.gmeFire.GetComponent<ParticleSystem>().isPlaying);

            int fuel = labObj.chemContainer.GetYPIndex("BePfVfqug");
            float before = labObj.chemContainer.yp_mol[fuel];
            host.Frames(50);
            float after = labObj.chemContainer.yp_mol[fuel];
            // In open air the fuel burns at 0.0005 mol a second, and the body shows what is left.
            Assert.Equal(before - 0.0005f * 50 * Time.deltaTime, after, 5);
            host.Frames(1);
            Assert.Equal(labObj.chemContainer.yp_mol[fuel] / 0.1f, muTiao.gmeBodyCube.transform.localScale.y, 3);
        }
    }

    [Fact]
    public void FlameLightsASplintOnlyAfterHalfASecondInsideAndNotWhileAMatchIsOnItsWay()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            MuTiao_S muTiao = Splint();
            CanBeFired_MuTiao_S tip = Child(muTiao.gameObject, "Tip", Vector3.zero).AddComponent<CanBeFired_MuTiao_S>();
            host.Frames(1);
            Collider flame = new GameObject("ShaoJiuChild1_flame").AddComponent<BoxCollider>();
            Collider other = new GameObject("Cup").AddComponent<BoxCollider>();

            // Stepping out of any collider restarts the count, so two short stays never add up.
            tip.gameObject.SendMessage("OnTriggerEnter", flame);
            host.Frames(18);
            tip.gameObject.SendMessage("OnTriggerStay", flame);
            tip.gameObject.SendMessage("OnTriggerExit", other);
            tip.gameObject.SendMessage("OnTriggerEnter", flame);
            host.Frames(18);
            tip.gameObject.SendMessage("OnTriggerStay", flame);
            Assert.Equal(0, muTiao.iDianRanState);

            // A match already on its way (lighting from the menu) is left to finish.
            muTiao.labObj.isDianRaning = true;
            host.Frames(18);
            tip.gameObject.SendMessage("OnTriggerStay", flame);
            Assert.Equal(1, muTiao.iDianRanState);

            // Without it, more than half a second in the flame lights the splint at once.
            muTiao.labObj.isDianRaning = false;
            muTiao.iDianRanState = 0;
            tip.gameObject.SendMessage("OnTriggerStay", flame);
            Assert.Equal(2, muTiao.iDianRanState);
            Assert.True(muTiao.gmeFire.activeSelf);
            Assert.Equal(0.03f, muTiao.gmeFire.GetComponent<ParticleSystem>().startSize);
        }
    }

    // The alcohol burner of scene 029 as its prefab holds it, standing on the desk. Its fuel is
    // in the chemicals table.
    static MuTiao029_S Burner()
    {
        if (ChemCommon.allyp_symbol_to_index("甲烷") == -1)
            ChemCommon.all_yp.Add(new ChemYP { symbol = "甲烷", wutai = "QI" });
        GameObject burner = new GameObject("JiuJingDeng");
        burner.SetActive(false);
        burner.transform.position = new Vector3(0.1f, 0.1f, 0f);
        MuTiao029_S lamp = burner.AddComponent<MuTiao029_S>();
        Child(burner, "烟雾", Vector3.zero).AddComponent<ParticleSystem>();
        lamp.gmeFire = Child(burner, "Fire", new Vector3(0f, -0.1975f, 0f));
        lamp.gmeFire.AddComponent<ParticleSystem>();
        lamp.gmeFire.SetActive(false);
        lamp.gmeHuoXin = Child(burner, "HuoXin", new Vector3(0f, -0.1975f, 0f));
        lamp.gmeHuoXin.AddComponent<MeshRenderer>();
        lamp.gmeBodyCube = Child(burner, "BodyCube", Vector3.zero);
        lamp.gmeHuoChai = Child(burner, "HuoChai", Vector3.zero);
        burner.SetActive(true);
        return lamp;
    }

    [Fact]
    public void ShakeFromTheMenuShakesTheBurnerForTwoSecondsAndGivesItsLinksBack()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            MuTiao029_S lamp = Burner();
            host.Frames(1);
            LabObjectChem labObj = lamp.labObj;
            Vector3 place = lamp.transform.position;
            // Its one link point, to a control box.
            Lab3D.LinkToProperty boxLink = labObj.linkToPropertys[0];
            Assert.True(boxLink.isEnable);

            // The user picks "shake" on its menu the first time.
            GameObject menuLayer = new GameObject("菜单层名字");
            PMBDouDong_S shake = Child(menuLayer, "DouDong", Vector3.zero).AddComponent<PMBDouDong_S>();
            Lab3D.lastSelectedGmeObjName = lamp.name;
            shake.OnPointDown();
            Assert.True(labObj.labRongQi.isZhenDang);

            // While it shakes, its links are off.
            host.Frames(5);
            Assert.False(boxLink.isEnable);

            // After two seconds it stands where it stood, the request is done and it links again.
            host.Frames((int)(2.5f / Time.deltaTime));
            Assert.False(labObj.labRongQi.isZhenDang);
            Assert.Equal(place, lamp.transform.position);
            Assert.True(boxLink.isEnable);
        }
    }

    [Fact]
    public void ShakeFromTheMenuShakesTheSplintAndGivesItsLinksBack()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            MuTiao_S muTiao = Splint();
            host.Frames(1);
            LabObjectChem labObj = muTiao.labObj;
            Lab3D.LinkToProperty boxLink = labObj.linkToPropertys[0];

            // The user picks "shake" on its menu the first time; while it shakes, its links are off.
            GameObject menuLayer = new GameObject("菜单层名字");
            PMBDouDong_S shake = Child(menuLayer, "DouDong", Vector3.zero).AddComponent<PMBDouDong_S>();
            Lab3D.lastSelectedGmeObjName = muTiao.name;
            shake.OnPointDown();
            host.Frames(5);
            Assert.False(boxLink.isEnable);

            // After two seconds the request is done and it links again.
            host.Frames((int)(2.5f / Time.deltaTime));
            Assert.False(labObj.labRongQi.isZhenDang);
            Assert.True(boxLink.isEnable);
        }
    }

    [Fact]
    public void TubeTiltedOffARightAngleHoldsItsAngle()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            // The tube with a pointed end as its prefab holds it: an end handle at each end of its
            // axis, a bubble emitter at each end, its shadow and its end pieces.
            GameObject tube = new GameObject("DaoGuan");
            tube.SetActive(false);
            Child(tube, "LinkToCenter1", new Vector3(0.05f, 0f, 0f)).AddComponent<BoxCollider>();
            Child(tube, "LinkToCenter2", new Vector3(-0.05f, 0f, 0f)).AddComponent<BoxCollider>();
            Child(tube, "ParticleQiPaoTypeC1", new Vector3(0.05f, 0f, 0f)).AddComponent<ParticleSystem>();
            Child(tube, "ParticleQiPaoTypeC2", new Vector3(-0.05f, 0f, 0f)).AddComponent<ParticleSystem>();
            Child(tube, "ShapesH", Vector3.zero);
            foreach (string part in new[] { "ShapeH", "Cylinder1", "Cylinder2", "Sphere1", "Sphere2" })
                Child(tube, part, Vector3.zero).AddComponent<MeshRenderer>();
            tube.AddComponent<JianZuiDaoGuan1>();
            // Placed on the desk at 30 degrees, which is no right angle to snap to.
            tube.transform.position = new Vector3(0f, 0.1f, 0f);
            tube.transform.eulerAngles = new Vector3(0f, 0f, 30f);
            tube.SetActive(true);

            host.Frames(10);
            Assert.Equal(30f, tube.transform.eulerAngles.z, 3);
        }
    }

    [Fact]
    public void FourDigitDisplayLightsItsPointUnderACultureWithADecimalComma()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        try
        {
            using (var host = new TestHost())
            {
                System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
                comma.NumberFormat.NumberDecimalSeparator = ",";
                System.Globalization.CultureInfo.CurrentCulture = comma;

                // The display as its prefab holds it: four seven-segment digits and three points.
                GameObject display = new GameObject("Digit4");
                display.SetActive(false);
                Common_Digit_4_S digits = display.AddComponent<Common_Digit_4_S>();
                Common_Digit_Number_S[] numbers = new Common_Digit_Number_S[5];
                for (int n = 1; n <= 4; n++)
                {
                    GameObject number = Child(display, "Number" + n, Vector3.zero);
                    for (int s = 1; s <= 7; s++) Child(number, "Slice" + s, Vector3.zero);
                    numbers[n] = number.AddComponent<Common_Digit_Number_S>();
                }
                GameObject point1 = Child(display, "Point1", Vector3.zero);
                GameObject point2 = Child(display, "Point2", Vector3.zero);
                GameObject point3 = Child(display, "Point3", Vector3.zero);
                digits.Value = 4.5f;
                display.SetActive(true);
                host.Frames(2);

                // 4.5 shows as 4.500: digits 4 5 0 0 with the point after the first.
                Assert.Equal("4500", new string(new[] { numbers[4].Value, numbers[3].Value, numbers[2].Value, numbers[1].Value }));
                Assert.True(point3.activeSelf);
                Assert.False(point2.activeSelf);
                Assert.False(point1.activeSelf);
            }
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void MenuBlockSetsTheSelectedVesselUprightUnlessADialogIsOpen()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            GameObject cup = new GameObject("ShaoBei0");
            GameObject label = Child(cup, "BiaoQian", Vector3.zero);
            LabObjectChem labObj = new LabObjectChem();
            labObj.gmeObj = cup;
            labObj.name = cup.name;
            labObj.labMenu = new LabMenu();
            labObj.labMenu.isShowing = true;
            labObj.labRongQi.isDaoZhi = true;
            Lab3D.labObjs.Add(labObj);
            cup.transform.eulerAngles = new Vector3(0f, 0f, 60f);
            Lab3D.lastSelectedGmeObjName = cup.name;

            // The pop-up menu layer holds this button, so pressing it hides the layer.
            GameObject menuLayer = new GameObject("菜单层名字");
            PMBQingDao_S upright = Child(menuLayer, "QingDao", Vector3.zero).AddComponent<PMBQingDao_S>();

            Lab3D.isShowingDialog = true;
            upright.OnPointDown();
            Assert.True(labObj.labRongQi.isDaoZhi);
            Assert.True(menuLayer.activeSelf);

            Lab3D.isShowingDialog = false;
            upright.OnPointDown();
            Assert.True(labObj.labRongQi.isQingDao);
            Assert.False(labObj.labRongQi.isDaoZhi);
            Assert.True(labObj.labRongQi.isReDrawAll);
            Assert.Equal(Quaternion.identity, cup.transform.rotation);
            Assert.Equal(new Vector3(0f, 270f, 0f), label.transform.localEulerAngles);
            Assert.False(menuLayer.activeSelf);
            Assert.False(labObj.labMenu.isShowing);
            Assert.True(Lab3D.isMouseCtrlButton);

            // Anything but a chemistry vessel is left alone.
            LabObject stand = new LabObject();
            stand.gmeObj = new GameObject("TieJiaTai0");
            stand.name = stand.gmeObj.name;
            Lab3D.labObjs.Add(stand);
            Lab3D.lastSelectedGmeObjName = stand.name;
            Lab3D.isMouseCtrlButton = false;
            upright.OnPointDown();
            Assert.False(Lab3D.isMouseCtrlButton);
        }
    }

    [Fact]
    public void MenuButtonsOnTheLighterPanelHideItAndGiveTheMouseBack()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            GameObject flask = new GameObject("ZhuiXingPing0");
            LabObjectChem labObj = new LabObjectChem();
            labObj.gmeObj = flask;
            labObj.name = flask.name;
            labObj.labMenu = new LabMenu();
            Lab3D.labObjs.Add(labObj);
            Lab3D.lastSelectedGmeObjName = flask.name;

            // Outside the pop-up menu layer the buttons sit on the lighter panel, which a press hides.
            GameObject panel = new GameObject("我的打火机名字");
            System.Action[] presses =
            {
                Child(panel, "DianRan").AddComponent<PMBDianRan_S>().OnPointDown,
                Child(panel, "DouDong").AddComponent<PMBDouDong_S>().OnPointDown,
                Child(panel, "FaMenDaKai").AddComponent<PMBFaMenDaKai_S>().OnPointDown,
                Child(panel, "FaMenGuanBi").AddComponent<PMBFaMenGuanBi_S>().OnPointDown,
                Child(panel, "QingDao").AddComponent<PMBQingDao_S>().OnPointDown,
            };
            foreach (System.Action press in presses)
            {
                panel.SetActive(true);
                labObj.labMenu.isShowing = true;
                Lab3D.isMouseCtrlButton = false;
                press();
                Assert.False(panel.activeSelf);
                Assert.False(labObj.labMenu.isShowing);
                Assert.True(Lab3D.isMouseCtrlButton);
            }

            // Shaking with anything but a chemistry vessel selected still closes the panel.
            LabObject stand = new LabObject();
            stand.gmeObj = new GameObject("TieJiaTai0");
            stand.name = stand.gmeObj.name;
            Lab3D.labObjs.Add(stand);
            Lab3D.lastSelectedGmeObjName = stand.name;
            panel.SetActive(true);
            Lab3D.isMouseCtrlButton = false;
            presses[1]();
            Assert.False(panel.activeSelf);
            Assert.True(Lab3D.isMouseCtrlButton);
        }
    }

    [Fact]
    public void HeatSourceWarmsAVesselUpToItsOwnHeatAndAirCoolsItToRoomTemperature()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            // The scene's canvas with its shared hint panel.
            GameObject canvas = new GameObject(Base64Util.画布);
            GameObject hint = Child(canvas, Base64Util.提示ZW提示容器提示两字, Vector3.zero);
            Child(hint, "JingZenvano", Vector3.zero);
            Child(hint, "TiShi", Vector3.zero);
            Child(hint, "Message", Vector3.zero).AddComponent<UnityEngine.UI.Text>();
            hint.AddComponent<_Message_S>();

            // A beaker on the desk: 0.1 of glass counts as 25 and its contents weigh 75.
            GameObject cup = new GameObject("ShaoBei1");
            LabObjectChem labObj = new LabObjectChem();
            labObj.gmeObj = cup;
            labObj.name = cup.name;
            labObj.mass = 0.1f;
            labObj.chemContainer.all_zhi_liang = 75f;
            labObj.chemContainer.wendu = 20f;
            Lab3D.labObjs.Add(labObj);
            CanBeFired_S bottom = Child(cup, "Bottom", Vector3.zero).AddComponent<CanBeFired_S>();
            bottom.HeartSpeed = 1f;
            bottom.ColdSpeed = 1f;
            Collider burner = new GameObject("GasBomb_0").AddComponent<BoxCollider>();
            host.Frames(1);

            // Each physics step in the flame adds heat / total mass: 500 / 100 per second.
            float before = labObj.chemContainer.wendu;
            bottom.gameObject.SendMessage("OnTriggerStay", burner);
            host.Frames(1);
            Assert.Equal(before + 5f * Time.deltaTime, labObj.chemContainer.wendu, 4);
            Assert.Equal(labObj.chemContainer.wendu + Lab3D.standardT, labObj.chemContainer.wenduK, 3);

            // It never gets hotter than the source itself.
            labObj.chemContainer.wendu = 499.99f;
            bottom.gameObject.SendMessage("OnTriggerStay", burner);
            host.Frames(1);
            Assert.Equal(500f, labObj.chemContainer.wendu);

            // Out of the flame it cools in proportion to its lead over the room plus 50 ...
            host.Frames(1);
            float wenduK = 500f + Lab3D.standardT;
            float expected = 500f - 5f * Time.deltaTime * (wenduK - Lab3D.environmentT + 50f) * 0.002f;
            Assert.Equal(expected, labObj.chemContainer.wendu, 3);

            // ... and stops at room temperature.
            labObj.chemContainer.wendu = Lab3D.environmentT - Lab3D.standardT + 0.0001f;
            host.Frames(1);
            Assert.Equal(Lab3D.environmentT - Lab3D.standardT, labObj.chemContainer.wendu, 4);
        }
    }

    [Fact]
    public void BathBelowTwentyDegreesWarmsColderContentsUpToItsOwnTemperature()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            GameObject canvas = new GameObject("Canvas");
            Child(Child(Child(Child(canvas, "Camera_Right_Up"), "CanvasUI"), "Layer_Water"), "Tishi");

            // A water bath at 15 degrees, a tube of radius 0.5 and height 1, filled half way.
            GameObject trough = new GameObject("ShuiCao0");
            LabObjectChem bath = new LabObjectChem();
            bath.gmeObj = trough;
            bath.name = trough.name;
            bath.labRongQi.daoGuanAxisMax = new Vector3(0f, 1f, 0f);
            bath.labRongQi.HRStep = new float[,] { { 0f, 0.5f }, { 1f, 0.5f } };
            bath.labRongQi.HRCount = 2;
            bath.labRongQi.cutPlanePosition = new Vector3(0f, 0.5f, 0f);
            bath.chemContainer.wendu = 15f;
            Lab3D.labObjs.Add(bath);

            // A tube standing in it below the water line: 0.1 of glass counts as 25, contents 75.
            GameObject tube = new GameObject("ShiGuan0");
            tube.transform.position = new Vector3(0f, 0.2f, 0f);
            LabObjectChem labObj = new LabObjectChem();
            labObj.gmeObj = tube;
            labObj.name = tube.name;
            labObj.mass = 0.1f;
            labObj.chemContainer.all_zhi_liang = 75f;
            labObj.chemContainer.wendu = 12f;
            Lab3D.labObjs.Add(labObj);
            Child(tube, "Bottom").AddComponent<WaterCanBeFired_S>();

            // Each physics step adds the bath's 15 / total mass 100 per second ...
            host.Frames(1);
            Assert.True(labObj.chemContainer.isInParentLiquid);
            Assert.Equal(12f + 0.15f * Time.deltaTime, labObj.chemContainer.wendu, 4);

            // ... up to the bath's own temperature, where it stays.
            labObj.chemContainer.wendu = 15f;
            host.Frames(1);
            Assert.Equal(15f, labObj.chemContainer.wendu);
        }
    }

    [Fact]
    public void NailPlacedTurnedKeepsItsTurnOnceStarted()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            // As a loaded lab places it: turned 90 degrees about y before it wakes.
            GameObject nail = new GameObject("TieDing");
            nail.SetActive(false);
            nail.AddComponent<Rigidbody>();
            nail.transform.eulerAngles = new Vector3(0f, 90f, 0f);
            nail.AddComponent<TieDing_S>();
            nail.SetActive(true);
            host.Frames(1);
            Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0f, 90f, 0f), nail.transform.rotation), 3);
        }
    }

    [Fact]
    public void CircleBuildsItsFanOfTrianglesAtStart()
    {
        using (var host = new TestHost())
        {
            GameObject circle = new GameObject("Circle", typeof(MeshFilter));
            circle.AddComponent<CreatCircle>();
            host.Frames(1);
            // A centre and 120 rim points, 5 from it; the last triangle closes the fan on the first rim point.
            Mesh mesh = circle.GetComponent<MeshFilter>().mesh;
            Assert.Equal(121, mesh.vertices.Length);
            Assert.Equal(5f, mesh.vertices[1].magnitude, 4);
            Assert.Equal(new[] { 0, 120, 1 }, mesh.triangles.Skip(357).ToArray());
        }
    }

    [Fact]
    public void FreeTestTubeStartsWithItsFortyMillilitreCapacityAndItsBubblesStopped()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            GameObject tube = new GameObject("ShiGuan");
            tube.SetActive(false);
            FreeObjectForShiGuan s = tube.AddComponent<FreeObjectForShiGuan>();
            Child(tube, "RQDeng1-250DMYPSQiPaoTypeA").AddComponent<ParticleSystem>();
            tube.SetActive(true);
            host.Frames(1);
            Assert.Equal(40e-6f, s.labObj.chemContainer.fMaxV, 9);
            Assert.False(s.labObj.labRongQi.psSolidQiPao.isPlaying);
        }
    }

    [Fact]
    public void FreeTestTubeDrawsItsPowderInItsPowderMeshAndLeavesItsBubblesInPlace()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            GameObject tube = new GameObject("ShiGuan");
            tube.SetActive(false);
            FreeObjectForShiGuan s = tube.AddComponent<FreeObjectForShiGuan>();
            GameObject bubbles = Child(tube, "RQDeng1-250DMYPSQiPaoTypeA", new Vector3(0f, 0.001f, 0f));
            bubbles.AddComponent<ParticleSystem>();
            GameObject powder = Child(tube, "RQDeng1-250DMYSolidMeshFenMo");
            foreach (GameObject mesh in new[] { powder }.Concat(Enumerable.Range(0, 10).Select(i => Child(tube, "MYSolidKeli" + i))))
            {
                mesh.AddComponent<MeshFilter>();
                mesh.AddComponent<MeshRenderer>();
            }
            tube.SetActive(true);
            host.Frames(1);

            // Copper oxide settles in the tube as a precipitate, as a free vessel holds its solids.
            s.labObj.chemContainer.AddYP(new ChemYP { symbol = "CuO", wutai = S(24120), i_wutai = ChemCommon.WUTAI_GUTI, fenziliang = 80f, midu = 6f }, 0.01f);
            s.labObj.chemContainer.iType[0] = 1;
            LabRongQi.UpdateChemContainer(s.labObj.chemContainer);
            host.Frames(1);
            Assert.NotEmpty(powder.GetComponent<MeshFilter>().mesh.vertices);
            Assert.Equal(new Vector3(0f, 0.001f, 0f), bubbles.transform.localPosition);
        }
    }

    [Fact]
    public void BallAndLeafOfScene047KeepBurningInAJarOfAir()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            foreach (string fuel in new[] { "W", "KONGQI" })
                if (ChemCommon.allyp_symbol_to_index(fuel) == -1)
                    ChemCommon.all_yp.Add(new ChemYP { symbol = fuel, wutai = "s" });
            // A jar whose gas is a fifth oxygen.
            LabObjectChem jar = new LabObjectChem { name = "Jar", gmeObj = new GameObject("Jar") };
            jar.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.3f, 0f);
            jar.labRongQi.HRCount = 2;
            jar.labRongQi.HRStep = new float[,] { { 0f, 0.05f }, { 0.3f, 0.05f } };
            jar.chemContainer.AddYP(new ChemYP { type = 1, symbol = "O2" }, 0.004f);
            jar.chemContainer.AddYP(new ChemYP { type = 1, symbol = "N2" }, 0.016f);
            jar.chemContainer.all_qiti_mol = 0.02f;
            Lab3D.labObjs.Add(jar);

            // The ball and the leaf as their prefabs hold them, each flame inside the jar.
            GameObject ball = new GameObject("PingPang");
            ball.SetActive(false);
            PingPangQiu_047 pingPang = ball.AddComponent<PingPangQiu_047>();
            pingPang.gmeBodyCube = Child(ball, "Body");
            pingPang.gmeFire = Child(ball, "Fire", new Vector3(0f, 0.1f, 0f));
            Child(ball, "pingpang_ganguoqian");
            foreach (string name in new[] { "smoke", "smoke_pingpang" })
                Child(ball, name).AddComponent<ParticleSystem>();
            GameObject leaf = new GameObject("LvZhi");
            leaf.SetActive(false);
            LvZhiSP_047 lvZhi = leaf.AddComponent<LvZhiSP_047>();
            lvZhi.gmeBodyCube = Child(leaf, "Body");
            lvZhi.gmeFire = Child(leaf, "Fire", new Vector3(0f, 0.1f, 0f));
            Child(leaf, "ganguoqian");
            Child(leaf, "smoke").AddComponent<ParticleSystem>();
            foreach (GameObject fire in new[] { pingPang.gmeFire, lvZhi.gmeFire })
                fire.AddComponent<ParticleSystem>().startSize = 0.2f;
            ball.SetActive(true);
            leaf.SetActive(true);
            host.Frames(1);

            // Both are lit: in air their flames keep burning at full size.
            foreach (LabObjectChem labObj in new[] { pingPang.labObj, lvZhi.labObj })
                labObj.chemContainer.iHeatingType = 3;
            pingPang.gmeFire.GetComponent<ParticleSystem>().Play();
            lvZhi.gmeFire.GetComponent<ParticleSystem>().Play();
            host.Frames(1);
            foreach (LabObjectChem labObj in new[] { pingPang.labObj, lvZhi.labObj })
            {
                Assert.Equal(3, labObj.chemContainer.iHeatingType);
                Assert.True(labObj.gmeObj.transform.Find("Fire").GetComponent<ParticleSystem>().isPlaying);
                Assert.Equal(0.2f, labObj.gmeObj.transform.Find("Fire").GetComponent<ParticleSystem>().startSize, 4);
            }
        }
    }

    [Fact]
    public void NailKeepsItsShapeWhileWholeAndThinsWithTheIronUsed()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            if (ChemCommon.allyp_symbol_to_index("CJS") == -1)
                ChemCommon.all_yp.Add(new ChemYP { symbol = "CJS", wutai = "s" });
            GameObject nail = new GameObject("TieDing");
            nail.SetActive(false);
            tieDing s = nail.AddComponent<tieDing>();
            s.gmeIn = Child(nail, "In");
            s.gmeShapeTieSi = Child(nail, "Shape");
            Mesh mesh = s.gmeShapeTieSi.AddComponent<MeshFilter>().mesh;
            mesh.vertices = new[] { new Vector3(0.002f, 0.04f, 0.002f) };
            nail.SetActive(true);
            host.Frames(60);
            Assert.Equal(new Vector3(0.002f, 0.04f, 0.002f), mesh.vertices[0]);

            // Half its iron used: the shape is half as wide and long.
            LabObjectChem labObj = (LabObjectChem)Lab3D.FindLabObjectByGameObject(nail);
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("CJS")] = 0.005f;
            host.Frames(60);
            Assert.Equal(new Vector3(0.001f, 0.02f, 0.002f), mesh.vertices[0]);
        }
    }
}
