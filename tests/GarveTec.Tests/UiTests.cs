using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The editor UI: camera, apparatus box, panels, dialogs, blackboard, notes and menus.</summary>
public class UiTests : System.IDisposable
{
    readonly TestHost host = new TestHost();

    public UiTests() { Lab3D.Init(); }

    public void Dispose() { host.Dispose(); }

    static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>A prefab as the program's Resources folders would ship it.</summary>
    static GameObject Prefab(string path, string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        Resources.Provide(path, go);
        return go;
    }

    [Fact]
    public void CameraTakesThePresetViewsAndTheHeadsetTurnsTheView()
    {
        GameObject main = new GameObject("Main Camera", typeof(Camera));
        Camera camera = main.GetComponent<Camera>();

        // The overview preset: the camera stands at (1.4, 0.9, 0) and is turned to the desk centre.
        Lab3D.labScene.initFieldOfView1Value = 40f;
        InitCam.InitSj();
        Assert.Equal(new Vector3(1.4f, 0.9f, 0f), main.transform.position);
        Assert.Equal(40f, camera.fieldOfView);
        Vector3 toCentre = (new Vector3(0f, 0.1f, 0f) - main.transform.position).normalized;
        Assert.True(Vector3.Distance(toCentre, main.transform.forward) < 1e-4f);
        Assert.Equal(Vector3.Distance(new Vector3(1.4f, 0.9f, 0f), new Vector3(0f, 0.1f, 0f)), Lab3D.labScene.cameraDistance31, 4);

        // The close-up preset zooms in: nearer, narrower field of view, still on the centre.
        InitCam.SetSj();
        Assert.Equal(24f, camera.fieldOfView);
        Assert.Equal(new Vector3(0f, 0.1f, 0f), Lab3D.labScene.lookAtPositionNow1);
        toCentre = (new Vector3(0f, 0.1f, 0f) - main.transform.position).normalized;
        Assert.True(Vector3.Distance(toCentre, main.transform.forward) < 1e-4f);

        // MouseLook turns its object with the headset's eye anchor, frame by frame.
        GameObject eye = new GameObject("CenterEyeAnchor");
        eye.transform.rotation = Quaternion.Euler(10f, 30f, 0f);
        MouseLook look = TestHost.Spawn<MouseLook>("Pointer");
        host.Frames(1);
        Assert.True(Quaternion.Angle(eye.transform.rotation, look.transform.rotation) < 0.01f);
        eye.transform.rotation = Quaternion.Euler(0f, -45f, 0f);
        host.Frames(1);
        Assert.True(Quaternion.Angle(eye.transform.rotation, look.transform.rotation) < 0.01f);
    }

    [Fact]
    public void FirstMenuBuildsOneItemPerEntryAndScrollsOnlyLongNames()
    {
        GameObject item = new GameObject("Item", typeof(RectTransform), typeof(ScrollRect));
        Child(item, "Label", typeof(RectTransform), typeof(Text));

        GameObject menu = new GameObject("化学实验", typeof(RectTransform));
        Child(menu, "Title", typeof(RectTransform), typeof(Text));
        GameObject list = Child(menu, "List", typeof(RectTransform));
        FirstMenu first = menu.AddComponent<FirstMenu>();
        first.itemRect = item;
        first.AllChild = new[] { "氧气的制取", "二氧化碳的制取与性质检验实验" };
        host.Frames(1);

        // The header label is sized from the menu's own name: 4 characters give 4*18+36 = 108.
        Assert.Equal("  化学实验", menu.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(108f, menu.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x);

        Assert.Equal(2, list.transform.childCount);
        GameObject shortItem = first.childs[0], longItem = first.childs[1];
        Assert.Equal("氧气的制取", shortItem.name);
        Assert.Equal("  氧气的制取", shortItem.transform.GetChild(0).GetComponent<Text>().text);
        host.Frames(1);
        Assert.Null(shortItem.GetComponent<ScrollRect>());
        // A name over 12 characters gets a wider label, a mask and a scrolling text.
        Assert.NotNull(longItem.GetComponent<ScrollText>());
        Assert.NotNull(longItem.GetComponent<Mask>());
        Assert.Equal(14 * 17 + 34, longItem.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x);
        // The list is filled, then closed.
        Assert.False(list.activeSelf);
    }
}
