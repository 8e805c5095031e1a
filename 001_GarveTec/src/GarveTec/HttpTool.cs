/*
 * Wraps UnityWebRequest calls in coroutines that a caller runs with StartCoroutine. Each call
 * creates its own request, waits for it to finish and passes the outcome to a delegate instead of
 * returning it. The string-returning calls pass the response text on success and an empty string
 * on failure. The byte call passes the error text alongside null data instead. No state is shared
 * between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace GarveTec
{
    public class HttpTool
    {
        public delegate void CallBack_Result(string result);

        public delegate void CallBack_Progress(float progress);

        /// <summary>
        /// The constraint limits T to the JSON model types that derive from DataBase&lt;T&gt;.
        /// </summary>
        public delegate void CallBack_Data<T>(T data) where T : DataBase<T>;

        public delegate void CallBack_Bytes(byte[] bytes, string result);

        #region 接收数据-返回string

        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="token"></param>
        /// <param name="callBack"></param>
        /// <returns></returns>
        public IEnumerator GetWebData(string url, string token, CallBack_Result callBack)
        {
            using (UnityWebRequest webRequest = UnityWebRequest.Get(url))
            {
                // The token is sent verbatim as the Authorization header, so any scheme prefix
                // must already be part of it.
                webRequest.SetRequestHeader("Authorization", token);
                yield return webRequest.SendWebRequest();
                if (webRequest.result == UnityWebRequest.Result.Success)
                {
                    //请求成功
                    string retStr = webRequest.downloadHandler.text;

                    if (callBack != null)
                        callBack(retStr);
                }
                else
                {
                    Debug.LogError("网络请求异常");
                    if (callBack != null)
                        callBack("");
                }
            }
        }

        /// <summary>
        /// 下载文件成 string
        /// </summary>
        /// <param name="url"></param>
        /// <param name="callBack"></param>
        /// <param name="callBack_Progress"></param>
        /// <returns></returns>
        public IEnumerator GetWebFile_Str(string url, CallBack_Result callBack, CallBack_Progress callBack_Progress)
        {
            using (UnityWebRequest webRequest = UnityWebRequest.Get(url))
            {
                // The send is not yielded on, so the loop below can poll and report progress while
                // the download runs.
                webRequest.SendWebRequest();
                while (true)
                {
                    // Progress is reported before each wait, so the first report comes right after
                    // sending and is usually 0. Later reports follow roughly every 0.2 seconds.
                    if (callBack_Progress != null)
                        callBack_Progress(webRequest.downloadProgress);
                    yield return new WaitForSeconds(0.2f);

                    // Completion is checked only after a wait, so the result arrives up to 0.2
                    // seconds after the request finishes.
                    if (!webRequest.isDone)
                        continue;

                    // Both outcomes leave the loop. Only success sends a closing progress of 1,
                    // and a failure is not logged.
                    if (webRequest.result == UnityWebRequest.Result.Success)
                    {
                        // The last polled value may have been read before the download finished,
                        // so 1 is reported explicitly.
                        if (callBack_Progress != null)
                            callBack_Progress(1);

                        //请求成功
                        string retStr = webRequest.downloadHandler.text;

                        if (callBack != null)
                            callBack(retStr);
                        break;
                    }
                    else
                    {
                        //网络请求异常
                        if (callBack != null)
                            callBack("");
                        break;
                    }
                }
            }
        }
        #endregion

        #region 接收数据-返回Bytes


        /// <summary>
        /// 获取路径的文件数据
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetWebFile_Bytes(string url, CallBack_Bytes callBack)
        {
            using (UnityWebRequest webRequest = UnityWebRequest.Get(url))
            {
                yield return webRequest.SendWebRequest();
                if (webRequest.result == UnityWebRequest.Result.Success)
                {
                    if (callBack != null)
                    {
                        // An empty string as the second argument marks success.
                        callBack(webRequest.downloadHandler.data, "");
                    }
                }
                else
                {
                    Debug.LogError(webRequest.error);
                    if (callBack != null)
                    {
                        callBack(null, webRequest.error);
                    }
                }
            }
        }
        #endregion

        #region 提交数据-返回string

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="token"></param>
        /// <param name="postData"></param>
        /// <param name="callBack"></param>
        /// <returns></returns>
        public IEnumerator PostWebData(string url, string token, string postData, CallBack_Result callBack)
        {
            // The bare constructor attaches no upload or download handler, which is why both are
            // assigned below. Without the buffer handler the response text could not be read.
            using (UnityWebRequest webRequest = new UnityWebRequest(url))
            {
                // The body is UTF-8 encoded to match the charset in the Content-Type header. A
                // null postData throws here before any request is made.
                byte[] post_Json_Data = System.Text.Encoding.UTF8.GetBytes(postData);

                webRequest.method = "POST";
                webRequest.SetRequestHeader("Authorization", token);
                webRequest.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
                // After 60 seconds the request is aborted and takes the failure path, which calls
                // back with an empty string.
                webRequest.timeout = 60;
                webRequest.uploadHandler = new UploadHandlerRaw(post_Json_Data);
                webRequest.downloadHandler = new DownloadHandlerBuffer();
                yield return webRequest.SendWebRequest();
                if (webRequest.result == UnityWebRequest.Result.Success)
                {
                    //请求成功
                    string retStr = webRequest.downloadHandler.text;

                    if (callBack != null)
                        callBack(retStr);
                }
                else
                {
                    Debug.LogError("网络请求异常：" + webRequest.error);
                    if (callBack != null)
                        callBack("");
                }
            }
        }
        #endregion
    }
}
