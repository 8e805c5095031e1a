/*
 * Connects to a TCP server on a background thread, then loops receiving packets, undoes the
 * BytesLock scrambling with the UTF-8 bytes of strPW, and decodes them as UTF-8 text. A packet
 * holding the marker text carries a float that is compared with the sine of the current second; a
 * match sets Lab3D.isUnlocked, and any other packet clears it and writes a status to
 * Lab3D.strDebug. InitSocket must be called after strIP and strPort are set, and SocketQuit closes
 * everything and also runs on application quit. iState goes from 0 to 1 on connect, and to 3 once
 * a marked packet arrives.
 */
using System;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class TcpClient_S : MonoBehaviour
{
    //客户端socket  
    private Socket clientSocket;
    private IPAddress ip;
    private IPEndPoint ipEnd;

    //接收数据的字符串  
    private string recvStr;
    private string sendStr;
    /// <summary>
    /// One Receive fills at most these 1024 bytes, so a longer message arrives over several loop
    /// passes.
    /// </summary>
    private byte[] recvData = new byte[1024];

    private byte[] sendData = new byte[1024];
    /// <summary>
    /// Its UTF-8 bytes are the XOR key and must match the key the sender used with the BytesLock
    /// scheme.
    /// </summary>
    private string strPW = "YOUR_PASSWORD";

    //接收数据长度  
    private int recvLen;

    //线程，后台监听消息  
    private Thread connectThread;

    public string strIP;
    public string strPort;

    public float fTimeInitSocket;
    public float fTimeSocketConneted;

    public bool bSocketConnected = false;

    public int iState = 0;

    private float fSource = 38.0f;

    private bool isModuleOpened = false;
    private bool isCloseQJX = false;


    //初始化Socket  
    public void InitSocket()
    {
        Lab3D.strDebug = "正在连接中...";

        fTimeInitSocket = Time.time;

        // IPAddress.Parse and int.Parse throw on malformed strIP or strPort before any thread
        // starts.
        ip = IPAddress.Parse(strIP);

        ipEnd = new IPEndPoint(ip, int.Parse(strPort));

        //启动线程接收数据  
        connectThread = new Thread(new ThreadStart(SocketReceive));

        connectThread.Start();
    }

    //连接函数  
    void SocketConnet()
    {
        // Closing any previous socket lets SocketConnet run again when the receive loop sees the
        // stream end.
        if (clientSocket != null)
        {
            clientSocket.Close();
        }

        //socket  
        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        clientSocket.Connect(ipEnd);

        // The first read after connecting is a greeting: it is logged without unscrambling and
        // never checked for the marker.
        recvLen = clientSocket.Receive(recvData);
        recvStr = Encoding.UTF8.GetString(recvData, 0, recvLen);
        Debug.Log(recvStr);
        bSocketConnected = true;
        iState = 1;
        // The status is cleared only if it still shows the connecting text set in InitSocket, so a
        // message written meanwhile is kept.
        if (Lab3D.strDebug == "正在连接中...")
        {
            Lab3D.strDebug = "";
        }
    }

    //发送信息函数  
    private void SocketSend(string sendStr)
    {       
        sendStr = sendStr.Trim();
        //需要发送的数据  
        byte[] sendData = Encoding.UTF8.GetBytes(sendStr);

        // The frame is one zero byte followed by the trimmed text, e.g. "ab" is sent as 00 61 62,
        // unscrambled.
        byte[] newData = new byte[sendData.Length + 1];
        newData[0] = 0;
        System.Buffer.BlockCopy(sendData, 0, newData, 1, sendData.Length);
        clientSocket.Send(newData);
    }

    //接收数据  
    private void SocketReceive()
    {
        SocketConnet();
        while (true)
        {
            // Only the first recvLen bytes of this fresh buffer are unscrambled and decoded.
            recvData = new byte[1024];
            //套接字接受接收的字节数，将数据存入内存缓冲区,并获取长度  
            recvLen = clientSocket.Receive(recvData);

            // Receive returns 0 when the peer has closed the stream; a new socket replaces it.
            if (recvLen == 0)
            {
                //接收到的字节长度为0时，说明连接已中断  
                SocketConnet();
                continue;
            }

            byte[] buf = Encoding.UTF8.GetBytes(strPW);
            BytesUNLock(recvData, recvLen, buf, buf.Length);

            //将套接字获取到的字节数组转换为人可以看懂的字符串  
            recvStr = Encoding.UTF8.GetString(recvData, 0, recvLen);

            if (recvStr.Contains("0dfs"))
            {
                iState = 3;
                // Takes everything after the last occurrence of the marker, e.g. "abc0dfs0.85"
                // yields "0.85".
                string strRecv = recvStr.Substring(recvStr.LastIndexOf("0dfs") + 4, recvStr.Length - recvStr.LastIndexOf("0dfs") - 4);
                float fValue = 0f;
                string strTime = DateTime.Now.ToString("HH-mm-ss");
                // In "HH-mm-ss" the two characters at index 6 are the seconds, 0 to 59.
                string time = strTime.Substring(6, 2);
                float fTime = 0f;
                if (!float.TryParse(time, out fTime) || !float.TryParse(strRecv, out fValue))
                {
                    Lab3D.strDebug = "数据解析失败";
                    isModuleOpened = false;
                    Lab3D.isUnlocked = false;
                    isCloseQJX = true;
                }
                else if (Mathf.Abs(fValue - Mathf.Sin(fTime / 38f * fSource)) < 1e-05)
                {
                    isModuleOpened = true;
                    Lab3D.isUnlocked = true;
                }
                else if (fValue == -10002f)
                {
                    Lab3D.strDebug = "模块已关闭";
                    isModuleOpened = false;
                    Lab3D.isUnlocked = false;
                    isCloseQJX = true;
                }
                else
                {
                    Lab3D.strDebug = "连接服务器成功！";
                    isModuleOpened = false;
                    Lab3D.isUnlocked = false;
                    isCloseQJX = true;
                }
            }
            else
            {
                Lab3D.strDebug = "连接服务器成功！";
                isModuleOpened = false;
                Lab3D.isUnlocked = false;
                isCloseQJX = true;
            }
        }
    }

    //不须连接时，关闭连接  
    public void SocketQuit()
    {
        if (connectThread != null)
        {
            connectThread.Interrupt();
        }
        if (clientSocket != null)
        {
            clientSocket.Close();
            clientSocket = null;
        }
        // bSocketConnected is left unchanged here; only iState returns to 0.
        iState = 0;
    }


    void Awake()
    {

    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnApplicationQuit()
    {
        SocketQuit();
    }

    /// <summary>
    /// Works in place on the first _len bytes: byte i is XORed with _pw[i % _pwLen], then each full
    /// group of three is rotated left, [a,b,c] to [b,c,a]; one or two trailing bytes are not
    /// rotated. _pwLen must not exceed _pw.Length.
    /// </summary>
    public static void BytesLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        int i, n = 0;
        byte chr;

        //encryt-data 加密数组
        for (i = 0; i < _len; i++)
        {
            if (n >= _pwLen)
                n = 0;

            _data[i] ^= _pw[n++];
        }

        //shift the data 位移数据
        for (i = 0; i < _len - 2; i += 3)
        {
            chr = _data[i];
            _data[i] = _data[i + 1];
            _data[i + 1] = _data[i + 2];
            _data[i + 2] = chr;
        }

    }


    /// <summary>
    /// Reverses BytesLock step by step in opposite order: groups of three are rotated right,
    /// [b,c,a] back to [a,b,c], then the same cycling XOR is applied, which cancels itself.
    /// </summary>
    public static void BytesUNLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        int i, n = 0;
        byte chr;

        //move the data back 位移恢复数据
        for (i = 0; i < _len - 2; i += 3)
        {
            chr = _data[i];
            _data[i] = _data[i + 2];
            _data[i + 2] = _data[i + 1];
            _data[i + 1] = chr;
        }

        //un-encryt-data 解密数组
        for (i = 0; i < _len; i++)
        {
            if (n >= _pwLen)
                n = 0;

            _data[i] ^= _pw[n++];
        }
    }
}
