/*
 * Declares the JSON models used with the server, all serialized through Unity's JsonUtility, so
 * only public fields of serializable types are read or written. Model types inherit DataBase<T>
 * with themselves as T. That gives each of them static helpers to turn an instance or a list into
 * JSON and back. Server responses use envelopes that carry a message, a code and a data payload.
 */
using System.Collections.Generic;
using System.Security.Policy;
using UnityEngine;
using UnityEngine.Networking;

namespace GarveTec
{
    //-------------------服务器返回数据类型声明-------------------
    [System.Serializable]
    public class DataBase<T>
    {
        /// <summary>
        /// Returns compact JSON that contains only the public serializable fields of obj.
        /// </summary>
        public static string SaveToString(T obj)
        {
            return JsonUtility.ToJson(obj);
        }

        public static T CreateModelFromJSON(string jsonString)
        {
            return JsonUtility.FromJson<T>(jsonString);
        }

        public static List<T> CreateListFromJSON(string jsonString)
        {
            // JsonUtility cannot parse a top-level JSON array, so the array is first wrapped in an
            // object with an items field. For example, [{"userID":1}] becomes
            // {"items":[{"userID":1}]}, and the parsed items list is returned.
            return JsonUtility.FromJson<ListWrapper>("{\"items\":" + jsonString + "}").items;
        }

        /// <summary>
        /// The single field name of this private helper must match the items key written in
        /// CreateListFromJSON.
        /// </summary>
        [System.Serializable]
        private class ListWrapper
        {
            public List<T> items;
        }
    }

    [System.Serializable]
    public class SyID : DataBase<SyID>
    {
        public int userID;
        public int syID;

    }


    /// <summary>
    /// 实验操作视频文件标识符Json模型
    /// </summary>
    [System.Serializable]
    public class SyKey : DataBase<SyKey>
    {
        /// <summary>
        /// 问题描述
        /// </summary>
        public string strReady;

        /// <summary>
        /// 新·文字提示
        /// </summary>
        public string titleNameKey;

    }

    /// <summary>
    /// 游戏数据Json模型
    /// </summary>
    [System.Serializable]
    public class SyModel : DataBase<SyModel>
    {
        public int userID;
        public int syID;

        public byte[] syPicBytes;
        public byte[] syDataBytes;
    }


    /// <summary>
    /// Generic response envelope whose data field is parsed as a DataBase model.
    /// </summary>
    [System.Serializable]
    public class RetMes<T> where T : DataBase<T>
    {
        public string msg;
        public int code;
        public T data;
    }

    /// <summary>
    /// Has the same envelope shape as RetMes, but keeps data as a plain string.
    /// </summary>
    [System.Serializable]
    public class RetMes_Path
    {
        public string msg;
        public int code;
        public string data;
    }

    [System.Serializable]
    public class AlertMes
    {
        public string MesTitle;
        public string MesInfo;
    }

    [System.Serializable]
    public class TongBuMes
    {
        public string key;
        public int viewWidth;
        public int viewHeight;
        public string config;
    }

    [System.Serializable]
    public class DiscoveryMes
    {
        public string key;
        public int userID;
        public int syID;
        public string syName;

        public int isStudy;
        public string token;
        public int viewWidth;
        public int viewHeight;
        public string config;
    }

    /// <summary>
    /// The nested subject entries are serializable types too, so JsonUtility reads and writes them
    /// as nested objects.
    /// </summary>
    [System.Serializable]
    public class Configuration
    {
        public uint crc_AB;

        public string url_AB;
        public string url_Key;

        public string url_Download;
        public string url_Upload;

        public bool isTest;

        public string font_Lab;
        public string font_Blackboard;

        public Configuration_Subject config_Phy;
        public Configuration_Subject config_Chm;
        public Configuration_Subject config_Bly;


        public override string ToString()
        {
            // The true argument turns on pretty printing, which makes the whole configuration
            // readable in logs.
            return JsonUtility.ToJson(this, true);
        }
    }

    [System.Serializable]
    public class Configuration_Subject
    {
        public string name_Labroom;
    }

    public class RetDataToken : DataBase<RetDataToken>
    {
        public string token;
    }
}
