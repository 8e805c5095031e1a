/*
 * Runs a TCP client on a background thread that connects to a configured address, reads one
 * greeting, then loops reading replies, descrambles each with a repeating key and uses its
 * contents to set or clear the unlock flags on Lab3D. Start places the address settings panel
 * under ScalePanel, links it back to this object, and then calls InitSocket, which parses strIP
 * and strPort and starts the thread. iState tracks progress: 0 before start or after quit, 1 once
 * connected, 3 or 4 after each reply depending on whether it carries the expected marker.
 * OnApplicationQuit closes the socket through SocketQuit.
 */
using UnityEngine;
using System;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;

public class TcpClientForXWAndroid_S : MonoBehaviour
{
    Socket clientSocket;
    IPAddress ip;
    IPEndPoint ipEnd;
    string recvStr;
    string sendStr;
    /// <summary>
    /// Fixed 1024-byte buffer; one Receive reads at most this many bytes, so a longer reply is
    /// handled across several loop passes.
    /// </summary>
    byte[] recvData = new byte[1024];
    byte[] sendData;
    /// <summary>
    /// Key passed to BytesUNLock for every reply.
    /// </summary>
    string strPW = "YOUR_PASSWORD";
    int recvLen;
    Thread connectThread;


    public string strIP;
    public string strPort;
    public float fTimeInitSocket;
    public float fTimeSocketConneted;
    public bool bSocketConnected;

    public int iState;

    /// <summary>
    /// strIP and strPort must be set first; IPAddress.Parse and int.Parse throw on malformed text
    /// before any thread starts.
    /// </summary>
    public void InitSocket()
    {
        Lab3D.strDebug = "启动服务器连接线程!";
        fTimeInitSocket = Time.time;
        ip = IPAddress.Parse(strIP);
        ipEnd = new IPEndPoint(ip, int.Parse(strPort));
        // All connecting and receiving happens on this thread, so the blocking Connect and Receive
        // calls stay off Unity's main thread.
        connectThread = new Thread(new ThreadStart(SocketReceive));
        connectThread.Start();
    }

    /// <summary>
    /// Closes any previous socket, opens a fresh IPv4 TCP connection and blocks until the first
    /// message arrives; that greeting goes into recvStr without being descrambled or checked.
    /// </summary>
    void SocketConnet()
    {
        if (clientSocket != null)
            clientSocket.Close();

        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        clientSocket.Connect(ipEnd);

        recvLen = clientSocket.Receive(recvData);
        recvStr = Encoding.UTF8.GetString(recvData, 0, recvLen);
        bSocketConnected = true;
        iState = 1;

        // Replaces the startup message only if nothing else has changed it meanwhile.
        if (Lab3D.strDebug == "启动服务器连接线程!")
            Lab3D.strDebug = "服务器需要连接";
    }

    /// <summary>
    /// Frames a message as one leading zero byte followed by the trimmed UTF-8 text, e.g. "ab" is
    /// sent as bytes 00 61 62.
    /// </summary>
    void SocketSend(string sendStr)
    {
        string sendStr2 = sendStr.Trim();
        byte[] bytes = Encoding.UTF8.GetBytes(sendStr2);

        byte[] _sendData = new byte[bytes.Length + 1];
        _sendData[0] = 0;
        Buffer.BlockCopy(bytes, 0, _sendData, 1, bytes.Length);
        clientSocket.Send(_sendData);
    }

    void SocketReceive()
    {
        SocketConnet();

        while (true)
        {
            recvData = new byte[1024];
            recvLen = clientSocket.Receive(recvData);
            if (recvLen == 0)
                continue;

            byte[] strPW_byte = Encoding.UTF8.GetBytes(strPW);
            // Descrambles in place only the recvLen bytes just received, so the decoding below
            // sees the plain UTF-8 text.
            BytesUNLock(recvData, recvLen, strPW_byte, strPW_byte.Length);

            recvStr = Encoding.UTF8.GetString(recvData, 0, recvLen);

            if (recvStr.Contains("LNZY5328"))
            {
                iState = 3;

                // Takes the text after the last comma; with no comma LastIndexOf gives -1 and the
                // whole string is taken.
                string strInterval0 = recvStr.Substring(recvStr.LastIndexOf(",") + 1, recvStr.Length - recvStr.LastIndexOf(",") - 1);
                float fInterval = 0.0f;

                string strTime = DateTime.Now.ToString("yyyy-MM-dd");
                // Characters 8-9 of yyyy-MM-dd are the day of the month, e.g. "07" on the seventh.
                string strYear = strTime.Substring(8, 2);
                float fYear = 0.0f;

                if (float.TryParse(strYear, out fYear) && float.TryParse(strInterval0, out fInterval))
                {
                    // Expected value is sin(day / 38 * fSource) in radians; with fSource at 38
                    // this is sin(day), e.g. day 15 gives about 0.650, and the reply's number must
                    // agree within 0.00001.
                    float b = Mathf.Sin(fYear / 38.0f * fSource);
                    if (Mathf.Abs(fInterval - b) < 0.00001)
                    {
                        // Only a reply with the marker, a matching number and this second token
                        // unlocks; every other path clears the flags and sets isCloseQJX.
                        if (recvStr.Contains("LTHLDK0091"))
                        {
                            isModuleOpened = true;
                            Lab3D.isUnlocked = true;
                            Lab3D.isNetPassed = true;
                            Lab3D.strDebug = string.Empty;
                        }

                        else
                        {
                            isModuleOpened = false;
                            Lab3D.isUnlocked = false;
                            isCloseQJX = true;
                            Lab3D.strDebug = "没通过认证!";
                        }
                    }

                    else
                    {
                        Lab3D.strDebug = "没通过认证!";
                        isModuleOpened = false;
                        Lab3D.isUnlocked = false;
                        isCloseQJX = true;
                    }
                }

                else
                {
                    Lab3D.strDebug = "没通过认证!";
                    isModuleOpened = false;
                    Lab3D.isUnlocked = false;
                    isCloseQJX = true;
                }
            }

            else
            {
                iState = 4;
                Lab3D.strDebug = "没通过认证!";
                isModuleOpened = false;
                Lab3D.isUnlocked = false;
                isCloseQJX = true;
            }
        }
    }

    /// <summary>
    /// Interrupts the receive thread, then closes and clears the socket and resets iState to 0.
    /// </summary>
    void SocketQuit()
    {
        // 关闭线程
        if (connectThread != null)
        {
            connectThread.Interrupt();
        }
        // 最后关闭服务器

        if (clientSocket != null)
        {
            clientSocket.Close();
            clientSocket = null;
        }
        iState = 0;
    }
    void Awake()
    {
    }

    bool isModuleOpened;
    bool isCloseQJX;
    float fSource = 38.0f;
    // Use this for initialization
    void Start()
    {
        GameObject gmeScalePanel = GameObject.Find("Main Camera/ScalePanel");
        GameObject gmeThis;
        // Reuses an existing LanIP child when one exists, otherwise creates it from the LanConfig
        // resource.
        if (Lab3D.GetChildGameObjectByName(gmeScalePanel, "LanIP") == null)
        {
            gmeThis = GameObject.Instantiate(Resources.Load("Network/LanConfig"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            gmeThis.name = "LanIP";
        }

        else
        {
            gmeThis = Lab3D.GetChildGameObjectByName(gmeScalePanel, "LanIP");
        }

        gmeThis.GetComponent<_IP_Port_Setting_S>().gmeTcpClient = this.gameObject;
        RectTransform rtfForScale = gmeThis.GetComponent<RectTransform>();
        Rect rect = gmeScalePanel.GetComponent<RectTransform>().rect;
        // Moves the panel left by half the ScalePanel width, e.g. a width of 800 puts it at x =
        // -400.
        rtfForScale.anchoredPosition = new Vector2(-rect.width / 2, 0);

        // One factor on all three axes, e.g. base 1 and scale 2 give 0.5.
        gmeThis.transform.localScale = new Vector3(Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale);
        gmeThis.transform.SetParent(gmeScalePanel.transform);


        // The connecting text and isMouseCtrlButton are set only when no loading message is
        // pending.
        if (Lab3D.strLoadingMessage == string.Empty)
        {
            isLoadingMessage = false;
            Lab3D.GetChildGameObjectByName(gmeThis, "Text").GetComponent<UnityEngine.UI.Text>().text = "正在连接网络...";
            Lab3D.isMouseCtrlButton = true;
        }

        iState = 0;
        InitSocket();
    }
    bool isLoadingMessage;
    // Update is called once per frame
    void Update()
    {
        if (isLoadingMessage == false)
            return;
    }

    void OnApplicationQuit()
    {
        SocketQuit();
    }

    /// <summary>
    /// XORs each byte with the key, cycling through it, then rotates every full group of three
    /// left, so [a,b,c] becomes [b,c,a]; bytes after the last full group are only XORed.
    /// </summary>
    public static void BytesLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        int i = 0, j = 0;
        byte bTemp;

        for (; j < _len; ++j)
        {
            if (i >= _pwLen)
                i = 0;
            _data[j] ^= _pw[i++];
        }

        for (int a = 0; a < _len - 2; a += 3)
        {
            bTemp = _data[a];
            _data[a] = _data[a + 1];
            _data[a + 1] = _data[a + 2];
            _data[a + 2] = bTemp;
        }
    }

    /// <summary>
    /// Inverse of BytesLock with the steps reversed: rotates each triple right, turning [b,c,a]
    /// back into [a,b,c], then XORs with the same key from index 0. With _len 7, groups start at 0
    /// and 3 and byte 6 is only XORed.
    /// </summary>
    public static void BytesUNLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        byte bTemp;
        for (int a = 0; a < _len - 2; a += 3)
        {
            bTemp = _data[a];
            _data[a] = _data[a + 2];
            _data[a + 2] = _data[a + 1];
            _data[a + 1] = bTemp;
        }

        int i = 0;
        for (int j = 0; j < _len; ++j)
        {
            if (i >= _pwLen)
                i = 0;
            _data[j] ^= _pw[i++];
        }
    }
}
