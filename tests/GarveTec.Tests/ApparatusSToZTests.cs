/*
 * Builds lab apparatus in code, laid out the way each of its prefabs is, adds the apparatus
 * behaviour, advances frames through TestHost, and then checks what the static Lab3D lists hold.
 * The checks cover registered lab objects, link points, menus, container volumes, pour tables and
 * transforms. Each test starts with NewLab, which clears the shared static lab state and resets
 * the desk bounds, because that state would otherwise carry over from the test before. Stand,
 * StandV, Tube and Prefab create the hierarchies. Linker places bare objects with one link point
 * so that Lab3D.UpdateLinkTos can attach them. Searching host.Log catches exceptions raised inside
 * the behaviours during frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestHost;

public class ApparatusSToZTests
{
    /// <summary>An iron stand as its prefab holds it: clamp, two rings, their link points and cubes.</summary>
    static _TieJiaTai_S Stand(Vector3 position)
    {
        // The stand is active, so every child is created before the behaviour is added on the last
        // line; the test finds its lab object right after this returns, with no frame run.
        GameObject stand = new GameObject("TieJiaTai");
        stand.transform.position = position;
        // Each part gets a different position so a test can tell which link point sits on which
        // marker; the clamp holds its own link marker and jaws, and each ring its own marker.
        GameObject clamp = Child(stand, 19124, new Vector3(0.1f, 0.3f, 0f));
        Child(clamp, 18978, new Vector3(0.05f, 0f, 0f));
        Child(clamp, 19046, Vector3.zero);
        GameObject ringS = Child(stand, 19140, new Vector3(0f, 0.2f, 0f));
        Child(ringS, 18890, new Vector3(0.06f, 0f, 0f));
        GameObject ringB = Child(stand, 19178, new Vector3(0f, 0.1f, 0f));
        Child(ringB, 18934, new Vector3(0.08f, 0f, 0f));
        Child(stand, 19022, Vector3.zero);
        Child(stand, 19060, Vector3.zero);
        Child(stand, 19074, Vector3.zero);
        Child(stand, 19088, new Vector3(0f, 0.01f, 0f));
        return stand.AddComponent<_TieJiaTai_S>();
    }

    /// <summary>
    /// Clears the static lab lists and sets a desk 2 wide on x and 1 deep on z around the origin;
    /// without it, objects from an earlier test would still be found by lookups and link calls.
    /// </summary>
    static void NewLab()
    {
        Lab3D.Init();
        Lab3D.labObjs.Clear();
        Lab3D.tranCtrls.Clear();
        Lab3D.environmentQiTi = "";   // no surrounding gas for the vessels to take in
        // Desk edges run from x -1 to 1 and z -0.5 to 0.5; frame clamping and position limits in
        // later tests are measured from these.
        Lab3D.labScene.desktopMin = new Vector3(-1f, 0f, -0.5f);
        Lab3D.labScene.desktopMax = new Vector3(1f, 0f, 0.5f);
    }

    /// <summary>A plain lab object with one link point of the given type at a world position.</summary>
    static LabObject Linker(string name, string linkType, Vector3 at)
    {
        // The link point is put at the object's own world position, so UpdateLinkTos measures from
        // exactly at; adding the object to Lab3D.labObjs lets lookups and links see it.
        LabObject obj = new LabObject();
        obj.gmeObj = new GameObject(name);
        obj.gmeObj.transform.position = at;
        obj.name = name;
        Lab3D.LinkToProperty point = new Lab3D.LinkToProperty();
        point.linkType = linkType;
        point.position = at;
        obj.linkToPropertys.Add(point);
        Lab3D.labObjs.Add(obj);
        return obj;
    }

    [Fact]
    public void StandRegistersItsLinksAndItsClampClosesOnTheTubeItHolds()
    {
        using (var host = new TestHost())
        {
            NewLab();
            _TieJiaTai_S stand = Stand(new Vector3(0.2f, 0f, 0.1f));
            GameObject go = stand.gameObject;

            // The stand registers as soon as its behaviour is added, before any frame.
            LabObject lab = Lab3D.FindLabObjectByGameObject(go);
            Assert.NotNull(lab);
            Assert.StartsWith(S(18866), lab.name);
            // Four link points in this order; index 3 is the clamp's, which the later steps use.
            Assert.Equal(new[] { S(19088), S(18890), S(18934), S(19252) },
                lab.linkByPropertys.ConvertAll(p => p.linkNameSW).ToArray());
            // Each link point sits on its marker child: the clamp's on the clamp's marker.
            Assert.Equal(Lab3D.GetChildGameObjectStartsWith(go, S(18978)).transform.position, lab.linkByPropertys[3].position);
            Assert.Equal(new[] { S(19292), S(17342) }, lab.labMenu.strMenu);

            // One frame lets the stand apply its starting visibility.
            host.Frames(1);
            // The small ring starts hidden: it is switched off and shrunk, its link point stays.
            GameObject ringS = Lab3D.GetChildGameObjectStartsWith(go, S(19140));
            Assert.False(ringS.activeSelf);
            Assert.Equal(0.0001f, ringS.transform.localScale.x);

            // A 35 ml tube (name prefix S(18606)) held at the clamp's link point: the jaws close to 0.65.
            LabObject tube = Linker(S(18606) + "_1", S(19124), lab.linkByPropertys[3].position);
            Lab3D.UpdateLinkTos(tube);
            Assert.Single(lab.linkedBys);
            // The jaw width is applied on the next frame, not by the link call.
            host.Frames(1);
            GameObject jaws = Lab3D.GetChildGameObjectStartsWith(go, S(19046));
            Assert.Equal(0.65f, jaws.transform.localScale.z, 4);

            // Hiding the clamp from the menu disables its link point and lets the tube go.
            lab.intDates[0] = 0;
            host.Frames(1);
            Assert.False(Lab3D.GetChildGameObjectStartsWith(go, S(19124)).activeSelf);
            Assert.False(lab.linkByPropertys[3].isEnable);
            Assert.Empty(lab.linkedBys);
            Assert.Empty(tube.linkedTos);
            // An exception from the stand during frames could be logged without failing the test,
            // so the log is searched for one naming _TieJiaTai_S.
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_TieJiaTai_S."));
        }
    }
    /// <summary>
    /// Each row pairs a held object's name key with the expected jaw z scale; 12345 names nothing
    /// the stand knows, so the jaws keep scale 1.
    /// </summary>
    [Theory]
    [InlineData(18606, 0.65f)]
    [InlineData(18576, 0.75f)]
    [InlineData(18546, 0.95f)]
    [InlineData(19458, 0.65f)]
    [InlineData(19500, 0.85f)]
    [InlineData(19542, 1.08f)]
    [InlineData(19584, 0.95f)]
    [InlineData(12345, 1f)]
    public void ClampWidthFollowsTheHeldObjectsNameAndStaysForUnknownOnes(int prefixKey, float width)
    {
        using (var host = new TestHost())
        {
            NewLab();
            _TieJiaTai_S stand = Stand(Vector3.zero);
            LabObject lab = Lab3D.FindLabObjectByGameObject(stand.gameObject);
            host.Frames(1);
            // Only the part of the name that the key gives decides the width; the _3 suffix does
            // not.
            LabObject held = Linker(S(prefixKey) + "_3", S(19124), lab.linkByPropertys[3].position);
            Lab3D.UpdateLinkTos(held);
            host.Frames(1);
            Assert.Equal(width, Lab3D.GetChildGameObjectStartsWith(stand.gameObject, S(19046)).transform.localScale.z, 4);
        }
    }

    [Fact]
    public void ClampTakesOneObjectAndOnlyAtItsOwnHeight()
    {
        using (var host = new TestHost())
        {
            NewLab();
            _TieJiaTai_S stand = Stand(Vector3.zero);
            LabObject lab = Lab3D.FindLabObjectByGameObject(stand.gameObject);
            host.Frames(1);
            Vector3 at = lab.linkByPropertys[3].position;
            // Three candidates: one 0.001 above the clamp point, one 0.02 beside it at the same
            // height, and one exactly on it.
            LabObject above = Linker(S(18606) + "_1", S(19124), at + new Vector3(0f, 0.001f, 0f));
            LabObject first = Linker(S(18576) + "_2", S(19124), at + new Vector3(0.02f, 0f, 0f));
            LabObject second = Linker(S(18546) + "_3", S(19124), at);
            // The order matters. above is refused for its height alone, first takes the clamp, and
            // second finds it taken even though it sits exactly on the point.
            Lab3D.UpdateLinkTos(above);
            Lab3D.UpdateLinkTos(first);
            Lab3D.UpdateLinkTos(second);
            Assert.Empty(above.linkedTos);
            Assert.Single(first.linkedTos);
            Assert.Empty(second.linkedTos);
            host.Frames(1);
            // 0.75 is the width for S(18576), the key of first, so the jaws follow the object that
            // was taken.
            Assert.Equal(0.75f, Lab3D.GetChildGameObjectStartsWith(stand.gameObject, S(19046)).transform.localScale.z, 4);
        }
    }

    [Fact]
    public void DeskFrameHoldsApparatusWithinItsDepthAndStaysOnTheDesk()
    {
        using (var host = new TestHost())
        {
            NewLab();
            GameObject frameGo = new GameObject("ZFrame");
            // Adding _TCBoxA_S renames the object, and the assertion checks the new name prefix.
            frameGo.AddComponent<_TCBoxA_S>();
            LabObject frame = Lab3D.FindLabObjectByGameObject(frameGo);
            Assert.StartsWith("_TCBox_Z_Frame", frameGo.name);

            // Stands at depths z 0.07 and 0.08: after one frame only the nearer one links to the
            // frame, so the frame's reach in depth ends between them.
            LabObject near = Lab3D.FindLabObjectByGameObject(Stand(new Vector3(0.3f, 0f, 0.07f)).gameObject);
            LabObject far = Lab3D.FindLabObjectByGameObject(Stand(new Vector3(-0.3f, 0f, 0.08f)).gameObject);
            host.Frames(1);
            Assert.Single(near.linkedTos);
            Assert.Equal(frame.guid, near.linkedTos[0].guid);
            Assert.Empty(far.linkedTos);

            // Dragged past the desk's back edge, the frame is held 0.075 inside it.
            frameGo.transform.position = new Vector3(0f, 0f, 0.9f);
            host.Frames(1);
            Assert.Equal(0.425f, frameGo.transform.position.z, 4);
        }
    }
    /// <summary>
    /// Gives the object a MeshFilter and MeshRenderer and returns it, so a call can wrap Child(...)
    /// inline.
    /// </summary>
    static GameObject Mesh(GameObject go)
    {
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>
    /// An apparatus as its prefab holds it: a rigidbody, its parts (particle systems for names
    /// starting "PS", meshes otherwise), ten granule meshes and a steam system, woken where placed.
    /// </summary>
    static T Prefab<T>(string name, Vector3 at, Action<T, ParticleSystem> steam, string keLi, params string[] parts) where T : MonoBehaviour
    {
        // The object stays inactive while parts are added, so the behaviour's Awake waits until
        // SetActive(true) and then sees every child and any field the steam callback set.
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = at;
        go.AddComponent<Rigidbody>();
        // Ten granule parts are appended, named keLi followed by 0 to 9; for example,
        // "mesh_Solid_KeLi" gives mesh_Solid_KeLi0 through mesh_Solid_KeLi9.
        foreach (string part in parts.Concat(Enumerable.Range(0, 10).Select(i => keLi + i)))
        {
            // A name beginning with PS gets a ParticleSystem, and any other name gets mesh
            // components.
            if (part.StartsWith("PS")) Child(go, part).AddComponent<ParticleSystem>();
            else Mesh(Child(go, part));
        }
        T behaviour = go.AddComponent<T>();
        // The callback receives the behaviour and a new Steam particle system before activation,
        // so a test can wire fields or extra children; null skips it.
        if (steam != null) steam(behaviour, Child(go, "Steam").AddComponent<ParticleSystem>());
        go.SetActive(true);
        return behaviour;
    }

    [Fact]
    public void VesselPartsExistBeakerSizesAreToldApartAndThePlateTakesWhatLandsOnIt()
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream the vessels take
            string[] parts = { "Body", "PSQiPaoTypeA", "PSQiPaoTypeB", "PSFennerelDianTypeA", "PSFennerelDianTypeB", "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo" };
            // The filter paper takes the shared part list plus MainBody and WQBody, with no steam
            // callback.
            GameObject paper = Prefab<_LvZhiPian_S>("LvZhiPian", new Vector3(-0.5f, 0f, 0f), null, "SolidMeshKeLi", parts.Concat(new[] { "MainBody", "WQBody" }).ToArray()).gameObject;
            _ShaoBei_S beaker = Prefab<_ShaoBei_S>("Lab3D_ShaoBei_S_500", new Vector3(-0.2f, 0f, 0f), (b, s) => b.psParticleSteam = s, "mesh_Solid_KeLi",
                "body", "PS_QiPao_TypeA", "PS_QiPao_TypeB", "PS_FennerelDian_TypeA", "PS_FennerelDian_TypeB", "mesh_Liquid", "mesh_Gas", "mesh_Solid_FenMo", "Screen2DCenter", "pointText");
            _TiePian_S plate = Prefab<_TiePian_S>("TiePian", new Vector3(0.7f, 0f, 0f), (b, s) => b.psParticleSteam = s, "SolidMeshKeLi", parts);
            // One frame runs before any lookups, so each behaviour's first-frame work has run.
            host.Frames(1);
            // The filter paper's granule array exists before Awake fills it, so it registers.
            Assert.NotNull(Lab3D.FindLabObjectByGameObject(paper));
            LabObjectChem cup = (LabObjectChem)Lab3D.FindLabObjectByGameObject(beaker.gameObject);
            // The prefab name is the object name, so the _500 size suffix survives into it.
            Assert.Equal("Lab3D_ShaoBei_S_500", cup.prefabName);

            // A new powder in the beaker is drawn.
            cup.chemContainer.AddYP(new ChemYP { symbol = "CuO", wutai = S(24120), i_wutai = ChemCommon.WUTAI_GUTI, fenziliang = 80f, midu = 6f }, 0.01f);
            LabRongQi.UpdateChemContainer(cup.chemContainer);
            host.Frames(1);
            Assert.NotEmpty(Lab3D.GetChildGameObjectStartsWith(beaker.gameObject, "mesh_Solid_FenMo").GetComponent<MeshFilter>().mesh.vertices);

            // A stopper dropped on the plate, far from the desk's centre, links to it.
            LabObject stopper = Linker("Stopper", "position", plate.transform.position + new Vector3(0.01f, 0.005f, 0f));
            Lab3D.UpdateLinkTos(stopper);
            // Assert.Single both checks for exactly one link and returns it for the guid
            // comparison.
            Assert.Equal(Lab3D.FindLabObjectByGameObject(plate.gameObject).guid, Assert.Single(stopper.linkedTos).guid);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    /// <summary>
    /// Each row gives the object name, the expected top capacity in ml, and the nominal size in ml.
    /// </summary>
    [Theory]
    [InlineData("WaterA", 125f, 100f)]
    [InlineData("WaterE", 650f, 500f)]
    public void SizedBeakerStartsWithItsCapacityAndPourTable(string name, float topMark, float size)
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream
            _ShaoBei_C beaker = Prefab<_ShaoBei_C>(name, Vector3.zero, (b, s) => b.psParticleSteam = s, "SolidMeshKeLi",
                "Body", "Screen2DCenter", "PSSolidQiPao", "PSLiquidQiPao", "PSFennerelDianTypeA", "PSFennerelDianTypeB", "PointText", "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo");
            host.Frames(1);
            LabObjectChem cup = (LabObjectChem)Lab3D.FindLabObjectByGameObject(beaker.gameObject);
            // fMaxV is in cubic metres: for WaterA, 125 ml gives 125 × 1e-6 = 1.25e-4.
            Assert.Equal(topMark * 1e-6f, cup.chemContainer.fMaxV, 9);
            // Tilted to 20 degrees, it keeps its nominal size.
            Assert.Equal(size, cup.labRongQi.QDStep[6, 1], 3);
            // The next row holds a larger value, so the table keeps rising past that row.
            Assert.True(cup.labRongQi.QDStep[7, 1] > cup.labRongQi.QDStep[6, 1]);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_ShaoBei_C."));
        }
    }

    /// <summary>
    /// Each row gives the flask's object name and the size in ml its tables must reach.
    /// </summary>
    [Theory]
    [InlineData("FlaskPrefixA", 100f)]
    [InlineData("FlaskPrefixD", 500f)]
    public void FlaskStartsWithTheVolumeAndPourTablesOfItsSize(string name, float size)
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream
            // The material is registered under this path before the flask is built; its shader is
            // null.
            Resources.Provide("LabObject/LiquidTest/shader/LiquidSimulationWithRefraction_1", new Material((Shader)null));
            // Besides steam, the callback adds Fire, Flare and Smoke particle children and assigns
            // them, all before activation, so they are set when the flask wakes.
            _ZhuiXingPing_C flask = Prefab<_ZhuiXingPing_C>(name, Vector3.zero, (b, s) =>
            {
                b.psParticleSteam = s;
                b.gmeFire_P = Child(b.gameObject, "Fire"); b.gmeFire_P.AddComponent<ParticleSystem>();
                b.gmeFlare_P = Child(b.gameObject, "Flare"); b.gmeFlare_P.AddComponent<ParticleSystem>();
                b.gmeSmoke_P2O5 = Child(b.gameObject, "Smoke"); b.gmeSmoke_P2O5.AddComponent<ParticleSystem>();
            }, "¡£¡£”Ê", "—àÃø”Ê", "Ãin__ÕÍ¡ÀŒÔÃÂ_qiu_night", "PS17431_‘Ê÷÷∆¯≈›‘‰", "PS17431_“∫‘Ê∆¯≈›‘‰ ", "PS_–Èœ›≥Ω µ_–Èœ›≥Ω µ—∞—ß»‰_ ", "PSÕº øRed(4)", "PointText", "«Ú“ªÃÂ", "—àÃø”Ê—∫", "Áî—àÃø”Ê", "£∂—àÃø”Ê", "£∂—àÃø”ÊΩ¦ƒ©");
            host.Frames(1);
            LabObjectChem labFlask = (LabObjectChem)Lab3D.FindLabObjectByGameObject(flask.gameObject);
            // The 500 mark of the tables is the flask's own size.
            Assert.Equal(size, labFlask.labRongQi.HVStep[8, 1], 3);
            // The same size also appears in row 5 of the pour table.
            Assert.Equal(size, labFlask.labRongQi.QDStep[5, 1], 3);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_ZhuiXingPing_C."));
        }
    }

    [Fact]
    public void ReactionBottleRegistersWithItsGranuleMeshes()
    {
        using (var host = new TestHost())
        {
            NewLab();
            // Built with no steam callback; the object name is a path.
            _ShiJiPing_S bottle = Prefab<_ShiJiPing_S>("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器", Vector3.zero, null, "XpSJP_Solid_Keli",
                "Xp_Body", "PS_QiPaoA", "PS_QiPaoB", "PS_FennerelDianA", "PS_FennerelDianB", "LinkByCenter", "Xp_SJP_Liquid", "Xp_SJP_Gas", "Xp_SJP_Solid", "Xp_SJP_SolidFenMo");
            host.Frames(1);
            Assert.NotNull(Lab3D.FindLabObjectByGameObject(bottle.gameObject));
            // Only exceptions from _ShiJiPing_S.Awake are looked for.
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_ShiJiPing_S.Awake"));
        }
    }

    /// <summary>The V stand as its prefab holds it: clamp, two rings, label cubes and link points.</summary>
    static _TieJiaTaiV_S StandV(Vector3 position)
    {
        // Unlike Stand, every part here is a direct child at the stand's origin, except the four
        // key points, whose positions keep them apart.
        GameObject stand = new GameObject("TieJiaTaiV");
        stand.transform.position = position;
        foreach (string part in new[] { "model_jiaziX_Mesh", "model_tieshangX_Mesh", "model_tiexiaX_Mesh", "jiazi_root", "Cube_jiazi", "Cube_tieshang", "Cube_tiexia" })
            Child(stand, part);
        Child(stand, "KeyPointJia", new Vector3(0.1f, 0.3f, 0f));
        Child(stand, "KeyPointS", new Vector3(0.06f, 0.2f, 0f));
        Child(stand, "KeyPointB", new Vector3(0.08f, 0.1f, 0f));
        Child(stand, "KeyPointBase", new Vector3(0f, 0.01f, 0f));
        // Added last, after all the children exist.
        return stand.AddComponent<_TieJiaTaiV_S>();
    }

    [Fact]
    public void VStandSwitchesOnlyTheLinkPointOfEachShownOrHiddenPart()
    {
        using (var host = new TestHost())
        {
            NewLab();
            LabObject lab = Lab3D.FindLabObjectByGameObject(StandV(Vector3.zero).gameObject);
            host.Frames(1);

            // A new stand hides its small ring, so a ring set at that ring's link point is not taken.
            Assert.False(lab.linkByPropertys[1].isEnable);
            // Link type LABSCENE_GME_LabResource, placed right on link point 1.
            LabObject ring = Linker("TieQuan_1", "LABSCENE_GME_LabResource", lab.linkByPropertys[1].position);
            Lab3D.UpdateLinkTos(ring);
            Assert.Empty(ring.linkedTos);

            // Hiding the big ring switches its own link point off; the base keeps taking power cubes.
            lab.intDates[2] = 0;
            host.Frames(1);
            Assert.False(lab.linkByPropertys[2].isEnable);
            Assert.True(lab.linkByPropertys[0].isEnable);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_TieJiaTaiV_S."));
        }
    }

    /// <summary>A 6 ml test tube as its prefab holds it: body, bubble and precipitate systems, meshes.</summary>
    static _ShiGuan_L Tube(Vector3 position)
    {
        // Named S(47252); the registered lab object gets a name starting with S(47296), as
        // asserted later.
        GameObject tube = new GameObject(S(47252));
        tube.transform.position = position;
        Child(tube, 47154, Vector3.zero).AddComponent<MeshRenderer>();
        // Four particle systems, then four meshes, then ten granule meshes named S(29870) plus 0
        // to 9, each parented after it is created.
        foreach (int key in new[] { 29574, 29614, 29654, 29700 })
            Child(tube, key, Vector3.zero).AddComponent<ParticleSystem>();
        foreach (int key in new[] { 29774, 29798, 29816, 29838 })
            Mesh(Child(tube, key, Vector3.zero));
        for (int i = 0; i < 10; i++)
        {
            GameObject keLi = Mesh(new GameObject(S(29870) + i));
            keLi.transform.parent = tube.transform;
        }
        GameObject steam = new GameObject("Steam");
        steam.transform.parent = tube.transform;
        // The tube is active, so the behaviour is added before psParticleSteam is set; the steam
        // system is still assigned before any frame runs.
        _ShiGuan_L behaviour = tube.AddComponent<_ShiGuan_L>();
        behaviour.psParticleSteam = steam.AddComponent<ParticleSystem>();
        return behaviour;
    }

    [Fact]
    public void TestTubeRegistersItsVesselAndLaidDownLosesItsLiquid()
    {
        using (var host = new TestHost())
        {
            NewLab();
            _ShiGuan_L tube = Tube(new Vector3(0f, 0f, 0f));
            // The registered object is a LabObjectChem, and its container points back to it.
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(tube.gameObject);
            Assert.StartsWith(S(47296), lab.name);
            Assert.Equal(S(22348), lab.type);
            Assert.Equal(S(47728), lab.prefabName);
            Assert.Same(lab, lab.chemContainer.labObj);

            host.Frames(1);
            // The vessel holds 98 ml scaled to the 6.28 ml tube, in m3.
            Assert.Equal(98f * 6.28f / 98.125f * 1e-6f, lab.chemContainer.fMaxV, 9);
            Assert.Equal(0f, lab.labRongQi.forceDeg);

            ChemYP water = new ChemYP { type = 2, symbol = "H2O", wutai = S(23890), fenziliang = 18f, midu = 1f };
            lab.chemContainer.AddYP(water, 0.1f);
            // The water's index in yp is also its index into yp_mol, which is read after the
            // frames.
            int w = lab.chemContainer.yp.IndexOf(water);
            host.Frames(1);
            // While the tube stands upright, all 0.1 added is still there after a frame.
            Assert.Equal(0.1f, lab.chemContainer.yp_mol[w], 4);

            // Laid down (rest angle -95 from its menu), the tube is held at -95 and spills.
            lab.intDates[0] = -95;
            // Two frames run before both the held angle and the loss show.
            host.Frames(2);
            Assert.True(lab.labRongQi.isForceDeg);
            Assert.Equal(-95f, lab.labRongQi.forceDeg);
            // All the water is gone, so yp_mol at the same index reads 0.
            Assert.Equal(0f, lab.chemContainer.yp_mol[w]);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_ShiGuan_L."));
        }
    }
    /// <summary>
    /// Each row gives a target name and the mark the drop must leave in its intDates[0].
    /// </summary>
    [Theory]
    [InlineData("Xiao7Guan_2", 1)]
    [InlineData("ShaoBei_2", 0)]
    public void DropFallsUntilItsLandingLevelThenGoesAndMarksOnlyASmallTube(string targetName, int mark)
    {
        using (var host = new TestHost())
        {
            NewLab();
            // The source and target are plain LabObjectChem objects with no game object.
            LabObjectChem from = new LabObjectChem { name = "DiGuan_1" };
            LabObjectChem to = new LabObjectChem { name = targetName };
            // The target gets one intDates entry, so index 0 exists for the mark.
            to.intDates.Add(0);
            GameObject drop = new GameObject("ShuiDi");
            drop.AddComponent<MeshRenderer>();
            drop.transform.position = new Vector3(0f, 0.3f, 0f);
            _ShuiDi_S shuiDi = drop.AddComponent<_ShuiDi_S>();
            shuiDi.from = from;
            shuiDi.to = to;
            // The landing level is y 0.1, and the drop starts 0.2 above it.
            shuiDi.endPosition = new Vector3(0f, 0.1f, 0f);

            // After two frames above the landing level, the drop survives and the mark stays 0.
            host.Frames(2);
            Assert.False(drop == null);
            Assert.Equal(0, to.intDates[0]);

            // Moved to y 0.05, below the landing level, the drop is destroyed by one frame.
            drop.transform.position = new Vector3(0f, 0.05f, 0f);
            host.Frames(1);
            // drop == null uses Unity's overloaded equality, which is true once the object is
            // destroyed.
            Assert.True(drop == null);
            // A target named Xiao7Guan_2 gets mark 1, while ShaoBei_2 keeps 0.
            Assert.Equal(mark, to.intDates[0]);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_ShuiDi_S."));
        }
    }

    [Fact]
    public void PlateShowsATypeBPrecipitateOnItsOwnSystem()
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream
            _TiePian_S plate = Prefab<_TiePian_S>("TiePian", Vector3.zero, (b, s) => b.psParticleSteam = s, "SolidMeshKeLi",
                "Body", "PSQiPaoTypeA", "PSQiPaoTypeB", "PSFennerelDianTypeA", "PSFennerelDianTypeB", "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo");
            host.Frames(1);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(plate.gameObject);
            // A precipitate whose symbol is one of the type B list forms on the plate.
            host.FormTypeBPrecipitate(lab);
            // A particle count above zero on the PSFennerelDianTypeB child shows the plate played
            // its own type B system.
            Assert.True(Lab3D.GetChildGameObjectStartsWith(plate.gameObject, "PSFennerelDianTypeB").GetComponent<ParticleSystem>().particleCount > 0);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    [Fact]
    public void TubeAtARestAngleKeepsItsBallLinkPointOffUntilUprightAgain()
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream
            // A 20 ml tube as its prefab holds it; its bubble and precipitate systems are "yqp" and "vfjcd".
            GameObject go = new GameObject("A_ShiGuan20");
            go.SetActive(false);
            go.AddComponent<Rigidbody>();
            // Built by hand because this tube's particle parts start with yqp and vfjcd, which
            // Prefab would turn into meshes since they lack the PS prefix.
            foreach (string part in new[] { "b", "yqp", "yqp2", "vfjcd", "vfjcd2", "p", "s", "h", "dyml", "xianian", "fenmo", "fenmoxian" }.Concat(Enumerable.Range(0, 10).Select(i => "keli" + i)))
            {
                if (part.StartsWith("yqp") || part.StartsWith("vfjcd")) Child(go, part).AddComponent<ParticleSystem>();
                else Mesh(Child(go, part));
            }
            _ShiGuan_S tube = go.AddComponent<_ShiGuan_S>();
            // Steam is set while the object is inactive, so the behaviour sees it when it wakes.
            tube.psParticleSteam = Child(go, "Steam").AddComponent<ParticleSystem>();
            go.SetActive(true);
            host.Frames(1);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(tube.gameObject);
            // Standing upright at first, the tube's ball link point 0 is enabled.
            Assert.True(lab.linkToPropertys[0].isEnable);

            // Set to rest at -45 from its menu, neither pouring nor shaking: nothing may snap to its ball point.
            lab.intDates[0] = -45;
            // After two frames, point 0 is off while point 1 stays on.
            host.Frames(2);
            Assert.False(lab.linkToPropertys[0].isEnable);
            Assert.True(lab.linkToPropertys[1].isEnable);

            // Setting the angle back to 0 turns point 0 on again after two frames.
            lab.intDates[0] = 0;
            host.Frames(2);
            Assert.True(lab.linkToPropertys[0].isEnable);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_ShiGuan_S."));
        }
    }

    [Fact]
    public void ReactionBottleStartsWithTheCapacityOfItsSize()
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream
            // The same path-like name and parts as the other reaction bottle tests.
            _ShiJiPing_S bottle = Prefab<_ShiJiPing_S>("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器", Vector3.zero, null, "XpSJP_Solid_Keli",
                "Xp_Body", "PS_QiPaoA", "PS_QiPaoB", "PS_FennerelDianA", "PS_FennerelDianB", "LinkByCenter", "Xp_SJP_Liquid", "Xp_SJP_Gas", "Xp_SJP_Solid", "Xp_SJP_SolidFenMo");
            host.Frames(1);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(bottle.gameObject);
            // Every reaction bottle is the 40 ml size its prefabs name: 40 ml at the shoulder.
            Assert.Equal(40f, lab.labRongQi.HVStep[1, 1], 3);
            // 62 × 40 / 60 ≈ 41.33 ml, so fMaxV is about 4.133e-5 m³.
            Assert.Equal(62f * 40f / 60f * 1e-6f, lab.chemContainer.fMaxV, 6);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_ShiJiPing_S.Start"));
        }
    }

    [Fact]
    public void WashBottleStartsWithTheCapacityOfItsSize()
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream
            // The callback gives the Cylinder part a Cylinder mesh child of its own; no steam
            // system is assigned.
            _XiKouPingZ_019 bottle = Prefab<_XiKouPingZ_019>("_XiKouPingZ_015_Suan", Vector3.zero,
                (b, s) => Mesh(Child(b.transform.Find("Cylinder").gameObject, "Cylinder")), "SolidMeshKeLi",
                "Cylinder", "PSQiPaoTypeA", "PSQiPaoTypeB", "PSFennerelDianTypeA", "PSFennerelDianTypeB", "LinkByCenter", "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo");
            host.Frames(1);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(bottle.gameObject);
            // The acid bottle is the second size: 60 ml at the shoulder.
            Assert.Equal(60f, lab.labRongQi.HVStep[1, 1], 3);
            // A top capacity of 62 ml, which is 62e-6 m³.
            Assert.Equal(62f * 1e-6f, lab.chemContainer.fMaxV, 6);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_XiKouPingZ_019.Start"));
        }
    }

    [Fact]
    public void Scene051LayeringBottleStartsWithTheCapacityOfItsSize()
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream
            // The keli prefix gives granule meshes keli0 to keli9.
            chm_zenvano_051_ShiJiPingFenCeng_S bottle = Prefab<chm_zenvano_051_ShiJiPingFenCeng_S>("NAME_PREFIX_C", Vector3.zero, null, "keli",
                "body", "PS_QiPao_TypeA", "PS_QiPao_TypeB", "PS_FennerelDian_TypeA", "PS_FennerelDian_TypeB", "LinkByCenter", "liquid", "gas", "jiaosawan", "fenmo");
            host.Frames(1);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(bottle.gameObject);
            // The third type is the third size: 125 ml at the shoulder.
            Assert.Equal(125f, lab.labRongQi.HVStep[1, 1], 3);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("chm_zenvano_051_ShiJiPingFenCeng_S.Start"));
        }
    }

    [Fact]
    public void ThousandMlConicalFlaskNamesItsPrefabSoASavedLabCanBringItBack()
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream
            // SD_RegionPoint is the granule prefix here, so parts SD_RegionPoint0 to
            // SD_RegionPoint9 become meshes.
            _ZhuiXingPing_S flask = Prefab<_ZhuiXingPing_S>("ZhuiXingPingE", Vector3.zero, (b, s) => b.psParticleSteam = s, "SD_RegionPoint",
                "S_BodyMesh", "PS_QiPaoTypeA", "PS_QiPaoTypeB", "PS_FennerelDianTypeA", "PS_FennerelDianTypeB", "PointText", "IK_center", "LiquidMesh", "GasMesh", "SolidMesh", "FM_Bottom");
            // No frame is run, so the prefab name and limits are both in place once the behaviour
            // wakes.
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(flask.gameObject);
            // The prefab name is the object name with Prefabs/ in front of it.
            Assert.Equal("Prefabs/ZhuiXingPingE", lab.prefabName);
            // Its foot stays on the desk: the limits are drawn in from the desk's edges.
            Assert.True(lab.limitMaxPosition.x < Lab3D.labScene.desktopMax.x);
            // The log must not report an unknown mlType for this flask size.
            Assert.DoesNotContain(host.Log, l => l.Contains("Unknown mlType"));
        }
    }
    [Fact]
    public void OpticalPartLiftedWithABackwardTiltStandsUpTheShortWay()
    {
        using (var host = new TestHost())
        {
            NewLab();
            Lab3D.labScene.desktopMax = new Vector3(1f, 0.1f, 0.5f);   // room above the desk to lift it
            // A screw part as its prefab holds it, held up above 0.04 and tipped 10 degrees back on z.
            GameObject go = new GameObject("降低");
            go.SetActive(false);
            go.AddComponent<Rigidbody>();
            Child(go, "光学导轨").AddComponent<MeshRenderer>();
            go.transform.position = new Vector3(0f, 0.06f, 0f);
            // Euler z 350 is a 10 degree tip back; turning forward 10 degrees reaches upright,
            // while turning the long way would take 350.
            go.transform.eulerAngles = new Vector3(0f, 0f, 350f);
            go.AddComponent<_XiangPiSai>();
            go.SetActive(true);
            host.Frames(1);
            // It turns back the 10 degrees to upright, not round the other way.
            Assert.Equal(0f, Quaternion.Angle(go.transform.rotation, Quaternion.identity), 2);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception") && l.Contains("_XiangPiSai."));
        }
    }

    [Fact]
    public void ReactionBottleLoadedFromASavedLabDropsBothItsLinkAndMenuChildren()
    {
        using (var host = new TestHost())
        {
            NewLab();
            Resources.Provide("71328", Mesh(new GameObject("LiuShui")));   // the pouring stream
            // isLoading is static, so the finally block resets it and later tests are not run as a
            // load.
            Lab3D.isLoading = true;
            try
            {
                // The prefab also holds its own Link and MENU children, each a lab object; the loader brings their saved copies.
                _ShiJiPing_S bottle = Prefab<_ShiJiPing_S>("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器", Vector3.zero, (b, s) =>
                {
                    // Both children are created and registered as lab objects before the bottle
                    // wakes.
                    foreach (string name in new[] { "Link~1", "MENU~1" })
                        Lab3D.labObjs.Add(new LabObject { name = name, gmeObj = Child(b.gameObject, name) });
                }, "XpSJP_Solid_Keli",
                    "Xp_Body", "PS_QiPaoA", "PS_QiPaoB", "PS_FennerelDianA", "PS_FennerelDianB", "LinkByCenter", "Xp_SJP_Liquid", "Xp_SJP_Gas", "Xp_SJP_Solid", "Xp_SJP_SolidFenMo");
                // By the time Prefab returns, with no frame run, both children are gone from the
                // hierarchy and from labObjs.
                Assert.Null(bottle.transform.Find("Link~1"));
                Assert.Null(bottle.transform.Find("MENU~1"));
                Assert.DoesNotContain(Lab3D.labObjs, o => o.name == "Link~1" || o.name == "MENU~1");
            }
            finally { Lab3D.isLoading = false; }
        }
    }

    [Theory]
    [InlineData("水")]
    [InlineData("过氧化氢")]
    [InlineData("硝酸")]
    public void ReagentBottleNamesItsOwnPrefabSoASavedLabBringsBackTheSameReagent(string reagent)
    {
        using (var host = new TestHost())
        {
            NewLab();
            // The name carries a reagent segment between the container name and /Boliping.
            _ShiJiPing_S bottle = Prefab<_ShiJiPing_S>("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器 · " + reagent + "/Boliping", Vector3.zero, null, "XpSJP_Solid_Keli",
                "Xp_Body", "PS_QiPaoA", "PS_QiPaoB", "PS_FennerelDianA", "PS_FennerelDianB", "LinkByCenter", "Xp_SJP_Liquid", "Xp_SJP_Gas", "Xp_SJP_Solid", "Xp_SJP_SolidFenMo");
            LabObject lab = Lab3D.FindLabObjectByGameObject(bottle.gameObject);
            // Only the prefix up to the reagent and its slash is checked, and that is what lets a
            // saved lab bring back the same reagent.
            Assert.StartsWith("FenvoLio/全自动模拟反应容器 · " + reagent + "/", lab.prefabName);
        }
    }
}
