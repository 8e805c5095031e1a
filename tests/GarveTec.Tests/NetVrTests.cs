/*
 * Runs the program's HTTP, encryption, licence-socket and VR code against real loopback endpoints,
 * driven frame by frame through TestHost. HTTP tests start a LocalHttp server on a free port and
 * launch HttpTool coroutines on a CoroutineCarrier. They then pump frames with FramesUntil until
 * every callback has fired, because replies arrive on other threads. Socket tests aim TcpClient_S
 * or TcpClientForXWAndroid_S at a LicenceServer.RefusingListener or at a port nobody listens on,
 * then watch the static Lab3D fields and the lines collected by Gather. The VR tests build a rig
 * or an event system and check which ShowLine statics a few frames change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GarveTec;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Web requests, encryption, the licence server connection and VR mode.</summary>
public class NetVrTests
{
    /// <summary>Carries the program's coroutines, as the behaviour that starts them would.</summary>
    public sealed class CoroutineCarrier : MonoBehaviour { }

    /// <summary>A local HTTP server on 127.0.0.1: /syid answers a SyID model (with the request's
    /// Authorization echoed in its userID), /echo answers the body, method and content type it was
    /// sent, /file answers 64 KiB of bytes, anything else 404.</summary>
    sealed class LocalHttp : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Root;
        /// <summary>
        /// Each byte is the index times 7, truncated to 8 bits, so the content varies along the
        /// file; for example, index 37 gives 259, which is stored as 3. The array is static so the
        /// bytes test can compare the download against the exact bytes served.
        /// </summary>
        public static readonly byte[] File = Enumerable.Range(0, 65536).Select(i => (byte)(i * 7)).ToArray();

        public LocalHttp()
        {
            int port = FreePort();
            // HttpListener prefixes must end in '/', so Root ends with one and callers append
            // paths without a leading slash.
            Root = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Root);
            listener.Start();
            // A background thread does not keep the test process alive, and it serves requests
            // until Dispose stops the listener.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                // GetContext blocks; once Stop is called it throws, and returning here ends the
                // serving thread.
                try { c = listener.GetContext(); } catch (Exception) { return; }
                // The whole body is read before answering; a GET with no body reads as an empty
                // string.
                string body = new System.IO.StreamReader(c.Request.InputStream).ReadToEnd();
                byte[] reply;
                switch (c.Request.Url.AbsolutePath)
                {
                    // The Authorization value is spliced in without quotes, so sending "7" yields
                    // the JSON number 7 for userID.
                    case "/syid": reply = Encoding.UTF8.GetBytes("{\"userID\":" + c.Request.Headers["Authorization"] + ",\"syID\":42}"); break;
                    // The reply has the form method|content type|body; a bodiless GET gives
                    // "GET||".
                    case "/echo": reply = Encoding.UTF8.GetBytes(c.Request.HttpMethod + "|" + c.Request.ContentType + "|" + body); break;
                    case "/file": reply = File; break;
                    default: c.Response.StatusCode = 404; reply = Encoding.UTF8.GetBytes("missing"); break;
                }
                // The length is set before the first write, since the response headers go out with
                // it.
                c.Response.ContentLength64 = reply.Length;
                c.Response.OutputStream.Write(reply, 0, reply.Length);
                c.Response.Close();
            }
        }

        public void Dispose() { listener.Stop(); }
    }

    /// <summary>
    /// Binding to port 0 lets the system choose a free port; stopping the probe releases it for the
    /// caller. Tests also use the result as an address where nothing listens.
    /// </summary>
    static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Runs frames until the condition holds (the reply comes in on another thread).</summary>
    static void FramesUntil(TestHost host, Func<bool> done, int seconds = 10)
    {
        // The deadline is measured in wall-clock time, not frames, because replies come from other
        // threads.
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done() && DateTime.UtcNow < end)
        {
            // One frame and a short sleep per loop lets coroutines see replies while the network
            // threads get time to run.
            host.Frames(1);
            Thread.Sleep(10);
        }
        // The condition is checked once more, so a condition that becomes true right at the
        // deadline still passes.
        Assert.True(done(), "timed out");
    }

    [Fact]
    public void HttpToolGetsPostsAndDownloadsFromLocalServer()
    {
        using (var host = new TestHost())
        using (var server = new LocalHttp())
        {
            // Coroutines need a MonoBehaviour to run on. It is spawned after the host has reset
            // the scene, so the reset does not remove it.
            var carrier = TestHost.Spawn<CoroutineCarrier>();
            var http = new HttpTool();

            string got = null, posted = null, fileText = null;
            byte[] fileBytes = null; string bytesResult = null;
            var progress = new List<float>();
            // All four requests run at once; each variable turns non-null only when its callback
            // fires.
            carrier.StartCoroutine(http.GetWebData(server.Root + "syid", "7", r => got = r));
            carrier.StartCoroutine(http.PostWebData(server.Root + "echo", "7", "{\"syID\":1}", r => posted = r));
            carrier.StartCoroutine(http.GetWebFile_Str(server.Root + "echo", r => fileText = r, p => progress.Add(p)));
            carrier.StartCoroutine(http.GetWebFile_Bytes(server.Root + "file", (b, r) => { fileBytes = b; bytesResult = r; }));
            FramesUntil(host, () => got != null && posted != null && fileText != null && bytesResult != null);

            // The reply is read into the program's model through JsonUtility.
            SyID model = SyID.CreateModelFromJSON(got);
            Assert.Equal(7, model.userID);
            Assert.Equal(42, model.syID);
            // This shows the POST carried the JSON body and a UTF-8 JSON content type.
            Assert.Equal("POST|application/json;charset=utf-8|{\"syID\":1}", posted);
            Assert.Equal("GET||", fileText);
            // The last progress report is 1 once the download has completed.
            Assert.Equal(1f, progress.Last());
            // An empty result string marks success for the byte download, unlike the status line
            // seen on a 404.
            Assert.Equal("", bytesResult);
            Assert.Equal(LocalHttp.File, fileBytes);
        }
    }

    [Fact]
    public void HttpToolReportsFailureOn404()
    {
        using (var host = new TestHost())
        using (var server = new LocalHttp())
        {
            var carrier = TestHost.Spawn<CoroutineCarrier>();
            var http = new HttpTool();
            string got = null, fileText = null, bytesResult = null;
            // The array starts non-null, so the Assert.Null below proves the callback handed back
            // null.
            byte[] fileBytes = new byte[1];
            carrier.StartCoroutine(http.GetWebData(server.Root + "nothing", "7", r => got = r));
            // A null progress callback is passed here, and the download must cope with it.
            carrier.StartCoroutine(http.GetWebFile_Str(server.Root + "nothing", r => fileText = r, null));
            carrier.StartCoroutine(http.GetWebFile_Bytes(server.Root + "nothing", (b, r) => { fileBytes = b; bytesResult = r; }));
            FramesUntil(host, () => got != null && fileText != null && bytesResult != null);

            // A failed request looks like an empty reply; the bytes download passes the error.
            Assert.Equal("", got);
            Assert.Equal("", fileText);
            Assert.Null(fileBytes);
            Assert.Equal("HTTP/1.1 404 Not Found", bytesResult);
            Assert.Contains("网络请求异常", host.Log);
        }
    }

    [Fact]
    public void EncryptHelperRoundTripsAndRejectsWrongKey()
    {
        // The DES key is given as Base64 text; text that is not Base64 makes the encrypt return
        // null.
        string key = Convert.ToBase64String(Encoding.ASCII.GetBytes("k3y-for-des-0123"));
        string wrongKey = Convert.ToBase64String(Encoding.ASCII.GetBytes("other-key-456789"));
        // The mix of CJK characters and '%' checks that multibyte UTF-8 text survives the round
        // trip.
        string secret = "氯化钠 NaCl 0.9%";

        string des = EncryptHelper.DESEncrypt(secret, key);
        Assert.NotEqual(secret, des);
        Assert.Equal(secret, EncryptHelper.DESDecrypt(des, key));
        // A wrong key breaks the padding, and the decrypt hands back its input unchanged.
        Assert.Equal(des, EncryptHelper.DESDecrypt(des, wrongKey));
        // A key that is not Base64 makes the encrypt give null.
        Assert.Null(EncryptHelper.DESEncrypt(secret, "not base64!"));

        // The AES key is given as plain text, not Base64.
        string aesKey = "0123456789abcdef";
        string aes = EncryptHelper.AESEncrypt(secret, aesKey);
        Assert.Equal(secret, EncryptHelper.AESDecrypt(aes, aesKey));
        // Unlike the DES decrypt, a wrong AES key surfaces as an exception; ThrowsAny also accepts
        // derived exception types.
        Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => EncryptHelper.AESDecrypt(aes, "fedcba9876543210"));

        // Checks the known digest of "abc", written as 32 lowercase hex digits.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", EncryptHelper.MD5("abc"));
    }

    /// <summary>Lines the engine logs, gathered safely from the client's thread too.</summary>
    static System.Collections.Concurrent.ConcurrentQueue<string> Gather()
    {
        // A concurrent queue is used because the client's socket thread can log while the test
        // thread reads.
        var lines = new System.Collections.Concurrent.ConcurrentQueue<string>();
        // The handler stays subscribed. Each test gathers into a fresh queue, so only lines logged
        // from now on count.
        Debug.logged += (text, type) => lines.Enqueue(text);
        return lines;
    }

    static InputField Field(string name, Transform parent)
    {
        // The InputField component is added with the object, and it is parented under the panel it
        // belongs to.
        var go = new GameObject(name, typeof(InputField));
        go.transform.SetParent(parent);
        return go.GetComponent<InputField>();
    }

    [Fact]
    public void SettingsPanelSavesAddressAndClientReadsTheRefusal()
    {
        // A fresh folder per run, named by a GUID in its 32-digit form, keeps saved address files
        // from mixing between runs.
        string config = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "netvr-" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(config);
        // Redirecting XDG_CONFIG_HOME makes the panel save ChmChu_IP_Port.txt into the temporary
        // folder, where the test reads it back.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        // Lab3D fields are static and outlive tests, so the lock flag is reset first.
        Lab3D.isUnlocked = false;
        var lines = Gather();
        using (var host = new TestHost())
        using (var server = new LicenceServer.RefusingListener(0))
        {
            TcpClient_S client = TestHost.Spawn<TcpClient_S>("PanNetTmpData");
            _IP_Port_Setting_S panel = TestHost.Spawn<_IP_Port_Setting_S>("LanIP");
            panel.gmeTcpClient = client.gameObject;
            panel.InputFieldIP = Field("IP", panel.transform);
            panel.InputFieldPort = Field("Port", panel.transform);
            // One frame runs Awake and Start before the fields are filled and the button is
            // pressed.
            host.Frames(1);

            panel.InputFieldIP.text = "127.0.0.1";
            panel.InputFieldPort.text = server.Port.ToString();
            panel.OnButtonOKClick();
            bool unlockedSeen = false;
            // unlockedSeen is ORed on every poll, so an unlock that lasted only between two frames
            // would still be caught.
            FramesUntil(host, () => { unlockedSeen |= Lab3D.isUnlocked; return Lab3D.strDebug == "模块已关闭"; });

            // The greeting is logged, the "module closed" answer keeps the lab locked.
            Assert.Contains(LicenceServer.RefusingListener.Greeting, lines);
            Assert.True(client.bSocketConnected);
            Assert.Equal(3, client.iState);
            Assert.False(unlockedSeen);
            Assert.False(Lab3D.isUnlocked);
            Assert.Equal(new[] { "127.0.0.1", server.Port.ToString() },
                System.IO.File.ReadAllLines(System.IO.Path.Combine(config, "ChmChu_IP_Port.txt")));
            // Unity's overloaded == reports a destroyed object as null, so this checks that the
            // panel removed itself after OK.
            Assert.True(panel == null);

            // When the server goes, the reset ends the client's thread, and the engine logs it.
            server.Dispose();
            FramesUntil(host, () => lines.Any(l => l.Contains("SocketException")));
            Assert.False(Lab3D.isUnlocked);
        }
    }

    [Fact]
    public void LeavingTheLabClosesTheConnectionAndLoadsTheMenu()
    {
        // The blackboard needs a notes path to load; it is cleared again at the end because the
        // field is static.
        Lab3D.currentSceneNotesName = "Notes/Leave";
        var lines = Gather();
        using (var host = new TestHost())
        using (var server = new LicenceServer.RefusingListener(0))
        {
            TcpClient_S client = TestHost.Spawn<TcpClient_S>("PanNetTmpData");
            client.strIP = "127.0.0.1";
            client.strPort = server.Port.ToString();
            // The address is set directly and InitSocket connects without going through a panel.
            client.InitSocket();
            FramesUntil(host, () => Lab3D.strDebug == "模块已关闭");

            // The 3D blackboard with the aim tab already shown; its back tab on the Default layer
            // leaves the lab.
            _PlaneBlackboard_S board = TestHost.Spawn<_PlaneBlackboard_S>();
            board.strCurrent = "SYMD";
            foreach (string tab in new[] { "gmeSYMD", "gmeSYYL", "gmeSYQC", "gmeSYBZ", "gmeSYJL", "gmeBack" })
                typeof(_PlaneBlackboard_S).GetField(tab).SetValue(board, new GameObject(tab, typeof(MeshRenderer)) { layer = LayerMask.NameToLayer("UI") });
            board.gme3DTextNameOfShiYan = new GameObject("Title", typeof(TextMesh));
            board.gmeTextNote = new GameObject("TextNote", typeof(RectTransform), typeof(Text));
            board.gmeRawImageMask = new GameObject("Mask", typeof(RectTransform));
            board.gmeScrollBar = new GameObject("Scrollbar", typeof(RectTransform), typeof(Scrollbar));
            // A frame with every tab on UI lets the board start; then the back tab alone is moved
            // to Default.
            host.Frames(1);
            board.gmeSYMD.layer = LayerMask.NameToLayer("UI");
            board.gmeBack.layer = LayerMask.NameToLayer("Default");
            // This static is set before the frames that leave the lab, and restored to 0
            // afterwards.
            Lab3D.mouseState = 1;
            host.Frames(2);

            Assert.Equal("SceneMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            // The socket is closed, so the blocked receive fails and the client's thread ends.
            Assert.Equal(0, client.iState);
            // Also matching the method name ensures only the receive loop's failure counts.
            FramesUntil(host, () => lines.Any(l => l.Contains("SocketException") && l.Contains("TcpClient_S.SocketReceive")));
            Lab3D.mouseState = 0;
            Lab3D.currentSceneNotesName = string.Empty;
        }
    }

    [Fact]
    public void ClientWithNoServerListeningStaysConnectingAndLocked()
    {
        Lab3D.isUnlocked = false;
        var lines = Gather();
        using (var host = new TestHost())
        {
            TcpClient_S client = TestHost.Spawn<TcpClient_S>("PanNetTmpData");
            client.strIP = "127.0.0.1";
            // A port freed just before has nothing listening, so the connect is refused.
            client.strPort = FreePort().ToString();
            client.InitSocket();
            FramesUntil(host, () => lines.Any(l => l.Contains("SocketException")));

            // After a refused connect, the status text stays on the connecting message and the
            // client is never marked connected.
            Assert.Equal("正在连接中...", Lab3D.strDebug);
            Assert.False(client.bSocketConnected);
            Assert.Equal(0, client.iState);
            Assert.False(Lab3D.isUnlocked);
        }
    }

    [Fact]
    public void AndroidClientConnectsFromItsPanelAndIsRefused()
    {
        Lab3D.isUnlocked = false;
        Lab3D.isNetPassed = false;
        Lab3D.strLoadingMessage = string.Empty;
        var lines = Gather();
        using (var host = new TestHost())
        using (var server = new LicenceServer.RefusingListener(0))
        {
            // The Main Camera/ScalePanel/LanIP/Text chain is built before the client exists; after
            // one frame, the panel holds the client and the Text shows the connecting message.
            var camera = new GameObject("Main Camera");
            var scalePanel = new GameObject("ScalePanel", typeof(RectTransform));
            scalePanel.transform.SetParent(camera.transform);
            var lan = new GameObject("LanIP", typeof(RectTransform), typeof(_IP_Port_Setting_S));
            lan.transform.SetParent(scalePanel.transform);
            var text = new GameObject("Text", typeof(Text));
            text.transform.SetParent(lan.transform);

            TcpClientForXWAndroid_S client = TestHost.Spawn<TcpClientForXWAndroid_S>();
            client.strIP = "127.0.0.1";
            client.strPort = server.Port.ToString();
            host.Frames(1);

            Assert.Same(client.gameObject, lan.GetComponent<_IP_Port_Setting_S>().gmeTcpClient);
            Assert.Equal("正在连接网络...", text.GetComponent<Text>().text);
            // This client reaches state 4 on the refused path, where TcpClient_S reaches 3.
            FramesUntil(host, () => client.iState == 4);
            Assert.True(client.bSocketConnected);
            Assert.Equal("没通过认证!", Lab3D.strDebug);
            Assert.False(Lab3D.isUnlocked);
            Assert.False(Lab3D.isNetPassed);
            server.Dispose();
            FramesUntil(host, () => lines.Any(l => l.Contains("SocketException")));
        }
    }

    [Fact]
    public void AndroidClientTakesTheAddressTypedInItsPanel()
    {
        // As in the panel test, the config folder is redirected so the saved address can be read
        // back.
        string config = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "netvr-" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(config);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        Lab3D.isUnlocked = false;
        Lab3D.isNetPassed = false;
        Lab3D.strLoadingMessage = string.Empty;
        var lines = Gather();
        using (var host = new TestHost())
        using (var server = new LicenceServer.RefusingListener(0))
        {
            var scalePanel = new GameObject("ScalePanel", typeof(RectTransform));
            scalePanel.transform.SetParent(new GameObject("Main Camera").transform);
            // The client starts first and hands itself to the panel; nothing listens at its address,
            // so its first connect fails and ends its thread.
            TcpClientForXWAndroid_S client = TestHost.Spawn<TcpClientForXWAndroid_S>();
            client.strIP = "127.0.0.1";
            client.strPort = FreePort().ToString();
            var panel = new GameObject("LanIP", typeof(RectTransform), typeof(_IP_Port_Setting_S)).GetComponent<_IP_Port_Setting_S>();
            panel.transform.SetParent(scalePanel.transform);
            new GameObject("Text", typeof(Text)).transform.SetParent(panel.transform);
            panel.InputFieldIP = Field("IP", panel.transform);
            panel.InputFieldPort = Field("Port", panel.transform);
            // After one frame, the panel's fields show the address the client started with.
            host.Frames(1);

            Assert.Equal("127.0.0.1", panel.InputFieldIP.text);
            Assert.Equal(client.strPort, panel.InputFieldPort.text);
            // Counts the client's receive-loop failures: one after the first failed connect, and
            // two once the server has gone.
            Func<int, bool> threadsEnded = n => lines.Count(l => l.Contains("SocketException") && l.Contains("TcpClientForXWAndroid_S.SocketReceive")) == n;
            FramesUntil(host, () => threadsEnded(1));
            panel.InputFieldIP.text = "127.0.0.1";
            panel.InputFieldPort.text = server.Port.ToString();
            // OK saves the typed address and connects the same client to the listening server.
            panel.OnButtonOKClick();
            bool unlockedSeen = false;
            FramesUntil(host, () => { unlockedSeen |= Lab3D.isUnlocked; return client.iState == 4; });

            // Only the second attempt reached this server, because the first went to an empty
            // port.
            Assert.Equal(1, server.Connections);
            Assert.True(client.bSocketConnected);
            Assert.False(unlockedSeen);
            Assert.False(Lab3D.isUnlocked);
            Assert.False(Lab3D.isNetPassed);
            Assert.Equal(new[] { "127.0.0.1", server.Port.ToString() },
                System.IO.File.ReadAllLines(System.IO.Path.Combine(config, "ChmChu_IP_Port.txt")));
            // When the server goes, the reset ends the second thread too.
            server.Dispose();
            FramesUntil(host, () => threadsEnded(2));
        }
    }

    [Fact]
    public void VrHandDoesNothingWhileLabIsLocked()
    {
        Lab3D.isUnlocked = false;
        using (var host = new TestHost())
        {
            Resources.Provide("370", new Material((Shader)null));
            foreach (string name in new[] { "186", "212", "238", "262", "322" }) new GameObject(name);
            var hand = new GameObject("Hand");
            hand.transform.position = new Vector3(1f, 2f, 3f);
            var rig = new GameObject("VR Rig");
            // The rig is kept inactive while its fields are assigned, so its Awake and Start do
            // not run until everything is set.
            rig.SetActive(false);
            JD_VR_Ctr ctr = rig.AddComponent<JD_VR_Ctr>();
            ctr.HandModel = hand;
            ctr.BiaoDian = new GameObject("BiaoDian");
            ctr.VRCanvasPos = new GameObject("VRCanvasPos");
            ctr.RayOrigin = new GameObject("RayOrigin");
            ctr.Line_Parent = new GameObject("Line_Parent");
            rig.SetActive(true);
            host.Frames(1);

            // Start wires the hand, the ray and the hit marker; the lock then stops every frame
            // before the controller is read.
            Assert.Same(hand, ShowLine.VRcontroller_obj);
            Assert.Equal(hand.transform.position, ShowLine.VRcontroller_Lastpos);
            Assert.False(ctr.BiaoDian.activeSelf);
            Assert.Equal("354", ShowLine.HitPos.name);
            // Both the hand and the tracked position are changed; since neither ShowLine value
            // follows, each locked frame returns before reading the controller.
            hand.transform.position = new Vector3(4f, 5f, 6f);
            ShowLine.VRcontroller_pos = Vector3.zero;
            host.Frames(3);
            Assert.Equal(Vector3.zero, ShowLine.VRcontroller_pos);
            Assert.Equal(new Vector3(1f, 2f, 3f), ShowLine.VRcontroller_Lastpos);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }

    [Fact]
    public void VrPointerRunsEachFrameAndFindsNoUiOnTheStandIn()
    {
        using (var host = new TestHost())
        {
            // These statics outlive tests. IsVRUI starts true, so seeing it false later shows that
            // the pointer cleared it.
            ShowLine.UseObj = null;
            ShowLine.Droping = false;
            ShowLine.IsVRUI = true;
            var head = new GameObject("Head", typeof(Camera));
            ShowLine.VR_Head = head;
            var canvas = new GameObject("CanvasVR", typeof(Canvas), typeof(WorldCanvasRaycast));
            var button = new GameObject("Button", typeof(RectTransform), typeof(Image));
            button.transform.SetParent(canvas.transform);
            new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem), typeof(VRInputModule), typeof(VRPointer));
            // Two frames let the canvas take the headset camera and let the pointer cast its ray.
            host.Frames(2);

            // The canvas takes the headset as its event camera; the ray hits nothing drawn, so the
            // pointer reports no UI under it.
            Assert.Same(head.GetComponent<Camera>(), canvas.GetComponent<Canvas>().worldCamera);
            Assert.False(ShowLine.IsVRUI);
            Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
        }
    }
}
