/*
 * Wraps one HTTP GET request. The constructor appends cmd, packageid and sessionid to the query,
 * and Get starts a WWW request and records the send time. The caller polls IsTimeout and IsNumOut
 * to decide whether ReGet should send the request again.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

namespace LANDETOR.Net
{
    public class Http
    {
        /// <summary>
        /// Seconds, measured against Time.realtimeSinceStartup.
        /// </summary>
        const int TIMEOUT = 15;
        const int RETRYNUM = 1;

        public WWW www;
        /// <summary>
        /// Counts reissues. The initial Get does not count.
        /// </summary>
        private int retryNum = 0;
        private float sendTime;
        private String strUrl;
        public Http(string url,int cmd,int seq,string sid)
        {
            this.strUrl = url;
            // Example: url "host/x?y=1" with cmd 5, seq 3 and sid "s" becomes
            // "host/x?y=1&cmd=5&packageid=3&sessionid=s".
            strUrl += "&cmd=" + cmd + "&packageid=" + seq + "&sessionid=" + sid;
            LogUtil.Log_landetor("http://" + url + "&cmd=" + cmd + "&packageid=" + seq + "  retryNum:"+retryNum);
            string[] urlTemp = strUrl.Split('?');
            if(urlTemp != null && urlTemp.Length == 2) {
            }else {
                Debug.LogWarning("Strange Url!");
            }
        }
        public void Get()
        {
            Dictionary<String, String> headers = new Dictionary<string, string>(1);
            headers.Add("Accept-Encoding", "identity");
            this.www = new WWW("http://" + strUrl, null, headers);
            sendTime = Time.realtimeSinceStartup;
        }
        /// <summary>
        /// Resets the counter before ReGet, so a user-triggered retry gets the full allowance
        /// again, with ReGet bringing it to 1.
        /// </summary>
        public void Retry()
        {
            retryNum = 0;
            ReGet();
        }
        /// <summary>
        /// The comparison is strictly greater than RETRYNUM 1, so after the first timeout retryNum
        /// goes to 1 and after the second to 2. Only the third timeout gives up, which allows three
        /// attempts in total.
        /// </summary>
        public bool IsNumOut()
        {
            if (retryNum > RETRYNUM) {
                return true;
            }
            return false;
        }
        public bool IsTimeout()
        {
            if (Time.realtimeSinceStartup - sendTime > TIMEOUT) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Drops the old WWW reference and starts a new request, which also restarts the timeout
        /// clock.
        /// </summary>
        public void ReGet()
        {
            retryNum++;
            this.www = null;
            this.Get();
        }
    }
}
