using UnityEngine;
using Xunit;

public class ExperimentsChuTests
{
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
            var go = new GameObject("QinQi");
            go.SetActive(false);
            new GameObject("huochai").transform.SetParent(go.transform);
            var fire = new GameObject("ps_houhuo", typeof(ParticleSystem));
            fire.transform.SetParent(go.transform);
            fire.SetActive(false);
            var burner = go.AddComponent<chm_chu_QinQi>();
            burner.ShaoBei = beaker;
            go.SetActive(true);
            host.Frames(1);
            Assert.Contains(burner.labObj, Lab3D.labObjs);
            Assert.Equal(1, burner.labObj.labMenu.iMenuState[0]);

            // The user lights the burner from its menu (the light button sets isDianRaning).
            burner.labObj.isDianRaning = true;
            host.Frames(1);
            Assert.Equal(1, burner.iDianRanState);
            Assert.True(burner.gmeHuoChai.activeSelf);
            Assert.Equal(2, burner.labObj.labMenu.iMenuState[0]);

            // The match takes a second to reach the wick, then the fire burns.
            host.Frames(90);
            Assert.Equal(2, burner.iDianRanState);
            Assert.False(burner.gmeHuoChai.activeSelf);
            Assert.True(fire.activeSelf && fire.GetComponent<ParticleSystem>().isPlaying);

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
            beaker.SetActive(false);
            var press = beaker.AddComponent<chm_chu_064_ShaoBei>();
            var cloth = new GameObject("ShaBu");
            new GameObject("plain").transform.SetParent(cloth.transform);
            var stained = new GameObject("stained");
            stained.transform.SetParent(cloth.transform);
            stained.SetActive(false);
            press.ShaBu = cloth;
            beaker.SetActive(true);
            for (int i = 0; i < 9; i++) new GameObject("part" + i).transform.SetParent(beaker.transform);
            host.Frames(5);
            Assert.Same(beaker.transform, beaker.transform.GetChild(0).parent);

            // The tenth child is the solid, looked up by its name.
            var solid = new GameObject("93438");
            solid.transform.SetParent(beaker.transform);
            host.Frames(30);
            Assert.Same(beaker.transform, solid.transform.parent);
            host.Frames(40);
            Assert.Same(cloth.transform, solid.transform.parent);
            Assert.Equal(new Vector3(0.2f, 0.3f, 0.3f), solid.transform.localScale);
            Assert.True(stained.activeSelf);
            Assert.False(cloth.transform.GetChild(0).gameObject.activeSelf);

            // The cloth rises 0.0004 a frame and is removed once above 0.02.
            host.Frames(60);
            Assert.True(cloth == null);
        }
    }

    [Fact]
    public void CharcoalSlidesFromTenDegreesOfTiltAndDropsIntoTheBottleFromEighteen()
    {
        using (var host = new TestHost())
        {
            var spoon = new GameObject("39540");
            var bottle = new GameObject("ZhuXinPing", typeof(BoxCollider));
            bottle.transform.position = new Vector3(0.1f, 0.05f, 0f);
            var charcoal = new GameObject("MuTan");
            charcoal.transform.SetParent(spoon.transform);
            charcoal.SetActive(false);
            var muTan = charcoal.AddComponent<chm_chu_033_MuTan>();
            muTan.gmeZhuXinPing = bottle;
            charcoal.SetActive(true);

            spoon.transform.localEulerAngles = new Vector3(0f, 0f, 9f);
            host.Frames(4);
            Assert.Equal(0f, charcoal.transform.localPosition.x, 5);
            spoon.transform.localEulerAngles = new Vector3(0f, 0f, 12f);
            host.Frames(4);
            Assert.Equal(-0.002f, charcoal.transform.localPosition.x, 5);

            // Touching the bottle at 12 degrees is not enough; at 18 the charcoal drops in.
            charcoal.SendMessage("OnTriggerEnter", bottle.GetComponent<BoxCollider>());
            Assert.Same(spoon.transform, charcoal.transform.parent);
            spoon.transform.localEulerAngles = new Vector3(0f, 0f, 18f);
            charcoal.SendMessage("OnTriggerEnter", bottle.GetComponent<BoxCollider>());
            Assert.Same(bottle.transform, charcoal.transform.parent);
            Assert.Equal("86016", charcoal.tag);
            Assert.True(Vector3.Distance(new Vector3(0.1f, 0.06f, 0f), charcoal.transform.position) < 1e-6f);
        }
    }
}
