using UnityEngine;
using Xunit;

public class ApparatusAToLTests
{
    static void NewLab()
    {
        Lab3D.Init();
        Lab3D.labObjs.Clear();
        Lab3D.isLoading = false;
        Lab3D.labScene.desktopMin = new Vector3(-1f, 0f, -0.5f);
        Lab3D.labScene.desktopMax = new Vector3(1f, 0f, 0.5f);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    /// <summary>An alcohol lamp as its prefab holds it: wick point, inner mesh, match and flame.</summary>
    static _JiuJingDeng_S Lamp(string name)
    {
        GameObject lamp = new GameObject(name);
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
            LabObject lab = Lab3D.FindLabObjectByGameObject(lamp.gameObject);
            Assert.StartsWith("AV_", lab.name);
            Assert.Equal("fl_JiuJingDeng_S", lab.prefabName);
            // Four points onto a support, then the desk frame's ZCube point.
            Assert.Equal(new[] { "LinkTo:Vector3", "LinkTo:Vector3", "LinkTo:Vector3", "LinkTo:Vector3", "ZCube" },
                lab.linkToPropertys.ConvertAll(p => p.linkType).ToArray());
            Assert.False(lamp.gmeHuoChai.activeSelf);
            host.Frames(1);
            Assert.Equal(1, lab.labMenu.iMenuState[0]);

            // "Light" from the menu: the match is shown and moved to the wick, then the flame burns.
            lab.isDianRaning = true;
            host.Frames(1);
            Assert.Equal(1, lamp.iDianRanState);
            Assert.True(lamp.gmeHuoChai.activeSelf);
            Assert.Equal(-1, lab.labMenu.iMenuState[0]);
            for (int i = 0; i < 300 && lamp.iDianRanState != 2; i++) host.Frames(1);
            Assert.Equal(2, lamp.iDianRanState);
            Assert.False(lab.isDianRaning);
            Assert.True(lamp.gmeFlare_JJD.activeSelf);
            Assert.True(lamp.gmeFlare_JJD.GetComponent<ParticleSystem>().isPlaying);

            // The match moves away and is hidden; the burning lamp loses mass; the state is saved.
            float mass = lab.mass;
            host.Frames(120);
            Assert.False(lamp.gmeHuoChai.activeSelf);
            Assert.True(lab.mass < mass);
            Assert.Equal(2, lab.intDates[0]);
            Assert.Equal(-1, lab.labMenu.iMenuState[0]);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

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
            lab.intDates[0] = 2;
            host.Frames(1);
            Assert.True(lamp.gmeFlare_JJD.activeSelf);

            LabObject support = Support(supportName);
            lab.linkedBys.Add(new Lab3D.LinkedBy { linkByGuid = support.guid });
            lab.isDianRaning = true;
            host.Frames(1);
            Assert.False(lab.isMenuEnable);
            Assert.Equal(putOut ? 0 : 2, lamp.iDianRanState);
            Assert.Equal(!putOut, lamp.gmeFlare_JJD.activeSelf);
            // Lighting is cancelled only on the shezhiA support; elsewhere the request waits.
            Assert.Equal(!putOut, lab.isDianRaning);

            lab.linkedBys.Clear();
            host.Frames(1);
            Assert.True(lab.isMenuEnable);
        }
    }
}
