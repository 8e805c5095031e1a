/*
 * Edits the server IP and port of a TCP client on gmeTcpClient, using TcpClientForXWAndroid_S if
 * present and otherwise TcpClient_S. Start fills the input fields from that client. OK copies the
 * fields back, calls InitSocket, saves IP and port as two lines of a text file in the application
 * data folder, and destroys the dialog. The other buttons either load "scene" with a flag set or
 * quit the application.
 */
using System.Net.Sockets;
using System.IO;
using System;
using UnityEngine;
using UnityEngine.UI;

public class _IP_Port_Setting_S : MonoBehaviour
{
    public GameObject gmeTcpClient;

    public InputField InputFieldIP, InputFieldPort;

    // Use this for initialization
    void Start()
    {
        // Only the IP field is checked; the port field is used as if it were assigned whenever the
        // IP field is.
        if (InputFieldIP != null)
        {
            TcpClientForXWAndroid_S android = gmeTcpClient.GetComponent<TcpClientForXWAndroid_S>();
            InputFieldIP.text = android != null ? android.strIP : gmeTcpClient.GetComponent<TcpClient_S>().strIP;
            InputFieldPort.text = android != null ? android.strPort : gmeTcpClient.GetComponent<TcpClient_S>().strPort;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickYanShiBanButton()
    {
        // The static flag is set first, so it already holds true when the loaded scene starts.
        Chm_Chu_Labs.isPassNetFailed = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("scene");
    }

    public void OnButtonOKClick()
    {
        TcpClientForXWAndroid_S android = gmeTcpClient.GetComponent<TcpClientForXWAndroid_S>();
        if (android != null)
        {
            android.strIP = InputFieldIP.text;
            android.strPort = InputFieldPort.text;
            // Called after both strings are set, so the socket starts with the new address.
            android.InitSocket();
        }
        else
        {
            gmeTcpClient.GetComponent<TcpClient_S>().strIP = InputFieldIP.text;
            gmeTcpClient.GetComponent<TcpClient_S>().strPort = InputFieldPort.text;

            gmeTcpClient.GetComponent<TcpClient_S>().InitSocket();
        }

        FileStream fileStream = null;
        StreamWriter sw = null;
        try
        {
            string docPath = string.Empty;
            docPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            
            // The file is named ChmChu_IP_Port.txt; the IP goes on the first line and the port on
            // the second.
            fileStream = new FileStream(docPath + "/ChmChu_IP_Port.txt", FileMode.OpenOrCreate);
            sw = new StreamWriter(fileStream);
            //开始写入
            
            sw.WriteLine(android != null ? android.strIP : gmeTcpClient.GetComponent<TcpClient_S>().strIP);
            sw.WriteLine(android != null ? android.strPort : gmeTcpClient.GetComponent<TcpClient_S>().strPort);
            //清空缓冲区
            sw.Flush();
        }
        catch (System.Exception)
        {
            // On a write error only this warning appears; the socket has already been
            // re-initialised and the dialog still closes.
            Lab3D.ShowMessageBox("警告", "写入文件错误!", 0, null);
        }
        finally
        {
            //关闭流
            if (sw != null)
                sw.Close();
            // The writer is closed before the stream it wraps.
            if (fileStream != null)
                fileStream.Close();
        }

        // Reached after the finally block, so the dialog closes whether or not saving succeeded.
        DestroyImmediate(gameObject);
    }

    public void OnButtonQuitClick()
    {
        Application.Quit();
    }


}
