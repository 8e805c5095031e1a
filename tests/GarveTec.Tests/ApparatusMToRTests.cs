/*
 * Runs xunit tests for more apparatus scripts, building each object's hierarchy by hand and
 * stepping a TestHost to check registration, volumes, links, mass, shadows and burning. Children
 * created with a numeric key are found again later with the same key, so the hierarchy and the
 * lookups stay in step. NewLab resets Lab3D's shared state before each test, with shadows off and
 * a desk one unit high. Tests that put materials or a stream into Resources remove them again in
 * finally blocks.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;
using static TestHost;

public class ApparatusMToRTests
{
    /// <summary>
    /// Like the other suite's reset, but it also turns isAlwaysShowShadow off and gives the desk a
    /// height of 1 in y.
    /// </summary>
    static void NewLab()
    {
        Lab3D.Init();
        Lab3D.labObjs.Clear();
        Lab3D.isAlwaysShowShadow = false;
        Lab3D.labScene.desktopMin = new Vector3(-1f, 0f, -0.5f);
        Lab3D.labScene.desktopMax = new Vector3(1f, 1f, 0.5f);
    }

    /// <summary>A balloon as its prefab holds it: body (one-piece and three-piece variants), mouth point, meshes.</summary>
    static _QiQiu_S Balloon(Vector3 position, bool threePiece)
    {
        GameObject balloon = new GameObject("QiQiu");
        balloon.transform.position = position;
        balloon.AddComponent<Rigidbody>().mass = 0.005f;
        // The body holds a one-piece renderer and a parts group of three renderers, the last one
        // nested a level deeper.
        GameObject body = Child(balloon, 30992, Vector3.zero);
        Child(body, 101916, Vector3.zero).AddComponent<MeshRenderer>();
        GameObject parts = Child(body, 101908, Vector3.zero);
        Child(parts, 101930, Vector3.zero).AddComponent<MeshRenderer>();
        Child(parts, 101954, Vector3.zero).AddComponent<MeshRenderer>();
        Child(Child(parts, 101972, Vector3.zero), 101990, Vector3.zero).AddComponent<MeshRenderer>();
        // threePiece hides the one-piece child, so only one of the two variants is active.
        Lab3D.GetChildGameObjectStartsWith(body, S(101916)).SetActive(!threePiece);
        foreach (int key in new[] { 92170, 33318, 29774, 29798 }) Child(balloon, key, Vector3.zero);
        // The mouth child sits 0.02 below the balloon's origin; the first test places the tube's
        // mouth relative to it.
        Child(balloon, 36848, new Vector3(0f, -0.02f, 0f));
        // Added last, on an active object, so the script starts with every child in place.
        return balloon.AddComponent<_QiQiu_S>();
    }

    /// <summary>A tube mouth: a lab object with one link point the balloon's mouth fits on.</summary>
    static LabObject Tube(Vector3 mouth, float mass)
    {
        LabObject obj = new LabObject();
        obj.gmeObj = new GameObject("Tube");
        obj.name = "Tube";
        obj.mass = mass;
        // One link point taking a single link within 0.01 on each axis, of the same link type the
        // balloon's mouth is built for.
        Lab3D.LinkByProperty point = new Lab3D.LinkByProperty();
        point.linkType = S(18496);
        point.position = mouth;
        point.maxLinkCount = 1;
        point.rangeMin = new Vector3(-0.01f, -0.01f, -0.01f);
        point.rangeMax = new Vector3(0.01f, 0.01f, 0.01f);
        obj.linkByPropertys.Add(point);
        Lab3D.labObjs.Add(obj);
        return obj;
    }

    [Fact]
    public void BalloonRegistersAsA580MlVesselAndSealsOnTheTubeItIsPutOn()
    {
        using (var host = new TestHost())
        {
            NewLab();
            _QiQiu_S balloon = Balloon(new Vector3(0.2f, 0.3f, 0f), false);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(balloon.gameObject);
            Assert.StartsWith(S(101894), lab.name);
            Assert.Equal(S(30550), lab.settingDialogName);
            Assert.Equal(new[] { -1, -1, -1, 2, 2, 2, 0 }, lab.labMenu.iMenuState);
            host.Frames(1);
            Assert.Equal(0.00058f, lab.chemContainer.fMaxV, 8);
            Assert.False(lab.chemContainer.isMiFeng);
            ChemContainer c = lab.chemContainer;
            // Expected mass is the rigidbody's 0.005 plus all_zhi_liang times 0.001, minus
            // all_fuli.
            Assert.Equal(0.005f + c.all_zhi_liang * 0.001f - c.all_fuli, lab.mass, 6);

            // Its mouth brought within reach of a tube's mouth: linked, sealed, held at the tube.
            GameObject mouth = Lab3D.GetChildGameObjectStartsWith(balloon.gameObject, S(36848));
            // The tube's mouth is 0.005 to the side of the balloon's, inside the 0.01 range, so
            // one frame is enough to link.
            LabObject tube = Tube(mouth.transform.position + new Vector3(0.005f, 0f, 0f), 0.02f);
            host.Frames(1);
            Assert.Single(lab.linkedTos);
            Assert.Equal(tube.guid, lab.linkedTos[0].guid);
            // The seal is worked out from the links at the start of the next frame.
            host.Frames(1);
            Assert.True(lab.chemContainer.isMiFeng);
            // Once sealed, the balloon's mouth is moved to the tube point's x, to four decimals,
            // and its rigidbody made kinematic so it stays there.
            Assert.Equal(tube.linkByPropertys[0].position.x, mouth.transform.position.x, 4);
            Assert.True(balloon.GetComponent<Rigidbody>().isKinematic);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    [Fact]
    public void BalloonMassCountsWhatIsLinkedOntoIt()
    {
        using (var host = new TestHost())
        {
            NewLab();
            _QiQiu_S balloon = Balloon(new Vector3(0f, 0.3f, 0f), false);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(balloon.gameObject);
            host.Frames(1);
            float alone = lab.mass;
            // A weight of 0.05 joins through a LinkedBy entry alone; the next frame must add its
            // mass to the balloon's.
            LabObject weight = new LabObject { gmeObj = new GameObject("W"), name = "W", mass = 0.05f };
            Lab3D.labObjs.Add(weight);
            lab.linkedBys.Add(new Lab3D.LinkedBy { linkByGuid = weight.guid });
            host.Frames(1);
            Assert.Equal(alone + 0.05f, lab.mass, 5);
        }
    }

    [Theory]
    [InlineData("燃烧匙", "PingDiShaoPing", "匙_")]
    [InlineData("燃烧匙-气体", "PingDiShaoPingB", "匙B_")]
    [InlineData("燃烧匙-固体", "PingDiShaoPingE", "匙E_")]
    public void EachFlaskVariantTakesItsOwnPrefabBySize(string name, string prefabName, string newName)
    {
        using (var host = new TestHost())
        {
            NewLab();
            GameObject flask = new GameObject(name);
            Child(flask, "BodyM", Vector3.zero);
            Child(flask, "气体属性", Vector3.zero);
            flask.AddComponent<_PingDiShaoPing_S>();
            // No frame is run: registration and renaming must happen as soon as the script is
            // added.
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(flask);
            Assert.Equal(prefabName, lab.prefabName);
            Assert.StartsWith(newName, flask.name);
        }
    }

    [Theory]
    [InlineData(false, false, ShadowCastingMode.Off)]
    [InlineData(false, true, ShadowCastingMode.Off)]
    [InlineData(true, false, ShadowCastingMode.On)]
    [InlineData(true, true, ShadowCastingMode.On)]
    public void BalloonCastsShadowOnlyWhenAlwaysShownOnWhicheverBodyIsActive(bool always, bool threePiece, ShadowCastingMode mode)
    {
        using (var host = new TestHost())
        {
            NewLab();
            _QiQiu_S balloon = Balloon(new Vector3(0f, 0.3f, 0f), threePiece);
            GameObject body = Lab3D.GetChildGameObjectStartsWith(balloon.gameObject, S(30992));
            Renderer one = body.transform.Find(S(101916)).GetComponent<Renderer>();
            Transform parts = body.transform.Find(S(101908));
            Renderer[] three = { parts.Find(S(101930)).GetComponent<Renderer>(), parts.Find(S(101954)).GetComponent<Renderer>(),
                parts.Find(S(101972)).Find(S(101990)).GetComponent<Renderer>() };
            // Every renderer starts at the opposite of the expected mode, so one the script leaves
            // alone still differs from one it sets.
            ShadowCastingMode other = mode == ShadowCastingMode.On ? ShadowCastingMode.Off : ShadowCastingMode.On;
            one.shadowCastingMode = other;
            foreach (Renderer r in three) r.shadowCastingMode = other;
            Lab3D.isAlwaysShowShadow = always;
            host.Frames(1);
            // Only the active variant is switched; the hidden one keeps what it had.
            Assert.Equal(threePiece ? other : mode, one.shadowCastingMode);
            foreach (Renderer r in three) Assert.Equal(threePiece ? mode : other, r.shadowCastingMode);
            // Put back because the flag is shared, though an assert failure above skips this line.
            Lab3D.isAlwaysShowShadow = false;
        }
    }

    [Fact]
    public void TwoBlocksOfOnePrefabEachRegisterThemselvesNotTheOtherCopy()
    {
        using (var host = new TestHost())
        {
            NewLab();
            GameObject[] blocks = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                blocks[i] = new GameObject("MuKuai(Clone)");
                blocks[i].AddComponent<Rigidbody>();
                Child(blocks[i], "LinkByCenter");
            }
            // The second copy wakes first, while both still carry the clone name.
            blocks[1].AddComponent<_MuKuai_S>();
            // The first block's name is unchanged, so the second copy's registration did not
            // rename it.
            Assert.Equal("MuKuai(Clone)", blocks[0].name);
            // The newest entry in labObjs must be the second block itself, recorded under whatever
            // name that block now carries.
            Assert.Same(blocks[1], Lab3D.labObjs[Lab3D.labObjs.Count - 1].gmeObj);
            Assert.Equal(blocks[1].name, Lab3D.labObjs[Lab3D.labObjs.Count - 1].name);
        }
    }

    [Fact]
    public void VolumetricFlaskShowsATypeBPrecipitateOnItsOwnSystem()
    {
        using (var host = new TestHost())
        {
            NewLab();
            // The flask as its prefab holds it: body, stopper, top, particle systems and meshes.
            GameObject go = new GameObject(S(43428));
            go.SetActive(false);
            go.AddComponent<Rigidbody>();
            foreach (int key in new[] { 30992, 32516, 37878 }) Child(go, S(key)).AddComponent<MeshRenderer>();
            foreach (int key in new[] { 29574, 29614, 29654, 29700 }) Child(go, S(key)).AddComponent<ParticleSystem>();
            // Five named meshes, then ten numbered ones.
            foreach (string mesh in Numbered(S(29870), S(29774), S(29798), S(29816), S(29838)))
            {
                GameObject m = Child(go, mesh);
                m.AddComponent<MeshFilter>();
                m.AddComponent<MeshRenderer>();
            }
            go.AddComponent<_RongLiangPing_S>();
            go.SetActive(true);
            LabObjectChem lab = (LabObjectChem)Lab3D.FindLabObjectByGameObject(go);
            lab.gmeLiuShui = new GameObject("LiuShui");   // the pouring stream, a Resources prefab
            host.Frames(1);

            // A precipitate whose symbol is one of the type B list forms in it.
            host.FormTypeBPrecipitate(lab);
            // Passes once the last of the four particle systems created above holds a particle.
            Assert.True(Lab3D.GetChildGameObjectStartsWith(go, S(29700)).GetComponent<ParticleSystem>().particleCount > 0);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    /// <summary>A burning sample as its prefab holds it: its content meshes, the steam and the fire, flare and light it shows.</summary>
    static GameObject Sample(string steam, params string[] meshes)
    {
        // Built and left inactive; each caller adds its script, fills its fields, then activates
        // it.
        GameObject go = new GameObject("Sample");
        go.SetActive(false);
        foreach (string mesh in meshes)
        {
            GameObject m = Child(go, mesh);
            m.AddComponent<MeshFilter>();
            m.AddComponent<MeshRenderer>();
        }
        Child(go, steam).AddComponent<ParticleSystem>();
        foreach (string ps in new[] { "Fire", "Flare", "Smoke" })
            Child(go, ps).AddComponent<ParticleSystem>();
        Child(go, "Light").AddComponent<Light>();
        Child(go, "In");
        return go;
    }

    /// <summary>
    /// Returns the given names followed by prefix0 to prefix9; prefix "m" with first {"a"} gives a,
    /// m0 … m9, eleven names.
    /// </summary>
    static string[] Numbered(string prefix, params string[] first)
    {
        var names = new System.Collections.Generic.List<string>(first);
        for (int i = 0; i < 10; i++) names.Add(prefix + i);
        return names.ToArray();
    }

    /// <summary>The profile of the burning sample's cup: its rim radius, top height and pour point.</summary>
    static void AssertSampleCup(GameObject go)
    {
        // The cast has no check, so a sample not registered as a LabObjectChem throws here.
        LabRongQi cup = ((LabObjectChem)Lab3D.FindLabObjectByGameObject(go)).labRongQi;
        Assert.Equal(0.010331f, cup.HRStep[10, 1], 6);
        Assert.Equal(0.0083f, cup.HVStep[2, 0], 6);
        // The rim radius matches HRStep row 10, and the pour point lies at minus that radius in x.
        Assert.Equal(0.010331f, cup.daoGuanAxisR, 6);
        Assert.Equal(new Vector3(-0.010331f, 0.008378f, 0f), cup.qingDaoPoint);
    }

    [Fact]
    public void RedPhosphorusSampleBuildsItsCupAtFullSize()
    {
        using (var host = new TestHost())
        try
        {
            NewLab();
            // A material with no shader is put under the path the script loads; finally removes
            // it.
            Resources.Provide("Materials/_RS_HongLin_S", new Material((Shader)null));
            GameObject go = Sample("水蒸气", Numbered("颗粒", "液体", "气体", "粉末一", "粉末二"));
            _RS_HongLin_S s = go.AddComponent<_RS_HongLin_S>();
            s.gmeIn = go.transform.Find("In").gameObject;
            s.gmeFire_P = go.transform.Find("Fire").gameObject;
            s.gmeFlare_P = go.transform.Find("Flare").gameObject;
            s.gmeSmoke_P2O5 = go.transform.Find("Smoke").gameObject;
            s.gmePointLight = go.transform.Find("Light").gameObject;
            go.SetActive(true);
            host.Frames(1);
            AssertSampleCup(go);
        }
        finally
        {
            Resources.Provide("Materials/_RS_HongLin_S", null);
        }
    }

    /// <summary>A red phosphorus sample 0.1 above the desk, lit: heated past 400 degrees.</summary>
    static _RS_HongLin_S BurningRedPhosphorus(TestHost host)
    {
        // The material and the pouring stream come from Resources, which the stand-in does not hold.
        Resources.Provide("Materials/_RS_HongLin_S", new Material((Shader)null));
        Resources.Provide("71328", new GameObject("LiuShui"));
        // RedPhos is added only when the lookup returns -1, so several tests calling this never
        // add it twice.
        if (ChemCommon.allyp_symbol_to_index("RedPhos") == -1)
            ChemCommon.all_yp.Add(new ChemYP { symbol = "RedPhos", wutai = "s" });
        GameObject go = Sample("水蒸气", Numbered("颗粒", "液体", "气体", "粉末一", "粉末二"));
        // 0.1 above the desk, inside the 0.3 height of the jar that one test builds at the origin.
        go.transform.position = new Vector3(0f, 0.1f, 0f);
        _RS_HongLin_S s = go.AddComponent<_RS_HongLin_S>();
        s.gmeIn = go.transform.Find("In").gameObject;
        s.gmeFire_P = go.transform.Find("Fire").gameObject;
        s.gmeFlare_P = go.transform.Find("Flare").gameObject;
        s.gmeSmoke_P2O5 = go.transform.Find("Smoke").gameObject;
        s.gmePointLight = go.transform.Find("Light").gameObject;
        go.SetActive(true);
        host.Frames(1);
        ((LabObjectChem)Lab3D.FindLabObjectByGameObject(go)).chemContainer.wendu = 500f;
        return s;
    }

    [Fact]
    public void RedPhosphorusKeepsBurningInAJarOfOxygen()
    {
        using (var host = new TestHost())
        try
        {
            NewLab();
            // A jar of pure oxygen, 0.02 mol and all of its gas, a cylinder of radius 0.05 up to
            // 0.3 at the origin, where the sample stands.
            LabObjectChem jar = new LabObjectChem { name = "Jar", gmeObj = new GameObject("Jar") };
            jar.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.3f, 0f);
            jar.labRongQi.HRCount = 2;
            jar.labRongQi.HRStep = new float[,] { { 0f, 0.05f }, { 0.3f, 0.05f } };
            jar.chemContainer.AddYP(new ChemYP { type = 1, symbol = "O2" }, 0.02f);
            jar.chemContainer.all_qiti_mol = 0.02f;
            Lab3D.labObjs.Add(jar);
            _RS_HongLin_S s = BurningRedPhosphorus(host);
            host.Frames(2);
            // Two frames after heating, the heating type must read 3 and the fire must play.
            Assert.Equal(3, ((LabObjectChem)Lab3D.FindLabObjectByGameObject(s.gameObject)).chemContainer.iHeatingType);
            Assert.True(s.gmeFire_P.GetComponent<ParticleSystem>().isPlaying);
        }
        finally
        {
            Resources.Provide("Materials/_RS_HongLin_S", null);
            Resources.Provide("71328", null);
        }
    }

    [Fact]
    public void RedPhosphorusBurningInOpenAirGivesSmoke()
    {
        using (var host = new TestHost())
        try
        {
            NewLab();
            // No jar is registered, so the sample burns in open air.
            _RS_HongLin_S s = BurningRedPhosphorus(host);
            host.Frames(2);
            Assert.True(s.gmeFire_P.GetComponent<ParticleSystem>().isPlaying);
            Assert.True(s.gmeSmoke_P2O5.GetComponent<ParticleSystem>().isPlaying);
        }
        finally
        {
            Resources.Provide("Materials/_RS_HongLin_S", null);
            Resources.Provide("71328", null);
        }
    }

    [Fact]
    public void SulphurSampleBuildsItsCupAtFullSize()
    {
        using (var host = new TestHost())
        try
        {
            NewLab();
            Resources.Provide("FireMaterial", new Material((Shader)null));
            // The sulphur sample's children carry their own names, but its cup must match the same
            // profile as the red phosphorus one.
            GameObject go = Sample("蒸汽", Numbered("用固体_", "用液体", "用气体", "用固体", "用固体_粉末"));
            _RS_LiuFen_S s = go.AddComponent<_RS_LiuFen_S>();
            s.gmeIn = go.transform.Find("In").gameObject;
            s.gmeFire = go.transform.Find("Fire").gameObject;
            s.gmeFlare = go.transform.Find("Flare").gameObject;
            s.gmePointLight = go.transform.Find("Light").gameObject;
            go.SetActive(true);
            host.Frames(1);
            AssertSampleCup(go);
        }
        finally
        {
            Resources.Provide("FireMaterial", null);
        }
    }

    [Fact]
    public void BurningDishBuildsItsCupAtFullSize()
    {
        using (var host = new TestHost())
        {
            NewLab();
            GameObject go = Sample("BinPen", Numbered("MakeAndDot", "Fluid", "HQ", "QD", "FenMo"));
            // This script needs no fields set before activation, unlike the two samples above.
            go.AddComponent<_RanShaoChi_S>();
            go.SetActive(true);
            host.Frames(1);
            AssertSampleCup(go);
        }
    }
}
