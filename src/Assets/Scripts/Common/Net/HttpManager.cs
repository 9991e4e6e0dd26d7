/*
 * Runs HTTP requests one at a time. Send builds an Http and starts it at once when idle, or queues
 * it otherwise. Update, called each frame, first dispatches parsed response packs, then either
 * starts the next queued request or polls the current one. A finished request is checked for a
 * non-200 status line and then a transport error, and only then are its bytes parsed into a pack
 * queued for the next Update. Assignments through the IsWait property also notify waitDelegate.
 */
using System;
using System.Collections.Generic;

namespace LANDETOR.Net
{
    public class HttpManager
    {
	    /// <summary>
	    /// Requests waiting for the one in flight, started in FIFO order.
	    /// </summary>
	    private Queue<Http> queSend=new Queue<Http>();
		/// <summary>
		/// Parsed responses. Read runs after UpdateReceive within an Update, so a response is
		/// dispatched on the following frame.
		/// </summary>
		private Queue<JsonNetPack> queReceice=new Queue<JsonNetPack>();
        /// <summary>
        /// True while a request is in flight or parked after a bad status. While it is true, queued
        /// requests are not started.
        /// </summary>
        private bool isWait=false;
		/// <summary>
		/// Incremented once per JSON send and sent as packageid.
		/// </summary>
		public int sequence=0;
		public String sessionId=String.Empty;
        private Http htCur;
        /// <summary>
        /// Holds a request that got a non-200 status until Retry restarts it.
        /// </summary>
        private Http htFailed;
		public string Url;
		public WaitDelegate waitDelegate;
		public ErrorDelegate hostErrorDelegate;
		public ErrorDelegate timeOutDelegate;
		const string STATUS = "STATUS";
		private Dictionary<String, String> dic;
		public static readonly HttpManager Ins = new HttpManager();
		public HttpManager() {
		}
		public void Update()
        {
            UpdateReceive();
            if (!isWait)
            {
                if (queSend.Count > 0)
                {
                    Http ht = queSend.Dequeue();
					Get(ht);
				}
			}
			else{
				if(htCur==null)
				{
					return;
				}
				if(htCur.www.isDone)
				{
					dic = htCur.www.responseHeaders;
					
					// The status comes from a STATUS header if there is one; otherwise it comes
					// from the first header value containing "HTTP/". "HTTP/1.1 404 Not Found"
					// splits on spaces into code 404.
					string status = String.Empty;
					if (dic.ContainsKey(STATUS)) {
						status = dic[STATUS];
					}
					else {
						foreach (string value in dic.Values) {
							if (value.Contains("HTTP/")) {
								status = value;
								break;
							}
						}
					}


					if (status != String.Empty) {
						String[] statusArr = status.Split(' ');
						int statusCode = GameUtil.IntParse(statusArr[1]);
						// On a non-200 status the request is parked in htFailed and a popup offers
						// Retry. isWait ends up true, so the queue stays blocked until Retry runs.
						if (statusCode != 200) {
							MediatorManager.Ins.OpenPopUpMediatorOne("netError"+statusCode,Retry,"retry",string.Empty);
							htFailed=htCur;
							htCur=null;
							this.IsWait=false;
							this.isWait=true;
							return;
						}
					}
					                   
				    // A transport error runs hostErrorDelegate and clears the wait flag without
				    // reading the body. The next request started by Get replaces htCur.
				    if (htCur.www.error != null){
                        if (hostErrorDelegate != null) {
							hostErrorDelegate();
                        }

				        this.IsWait=false;
				        return ;
					}
					
					byte[] bytes = htCur.www.bytes;
					if (bytes != null) {
                        Read(bytes);
					}
					else {
                        LogUtil.LogError_sys("HttpManager Update error",false);
					}
					// Clearing htCur before the wait flag means the next Update either starts a
					// queued request or does nothing.
					htCur=null;
					this.IsWait=false;
				}
				else{
					// While still running past TIMEOUT, the request is reissued as long as retries
					// remain. Otherwise the wait is released and timeOutDelegate runs.
					if(htCur.IsTimeout())
					{
						if (!htCur.IsNumOut())
						{
							htCur.ReGet();
						}
						else
						{
							this.IsWait=false;
							if(timeOutDelegate!=null)
							{
								timeOutDelegate();
							}
						}
					}
				}
			}
		}
        private void UpdateReceive()
        {

            while (queReceice.Count > 0)
            {
				JsonNetPack pack;
				lock(queReceice)
				{
					pack = queReceice.Dequeue();
				}
                JsonNetPackManager.Ins.ReceiveNetPack(pack);
            }
        }
        /// <summary>
        /// Parses right away on the main thread, and the pack is queued for dispatch on the next
        /// Update.
        /// </summary>
        public void Read(byte[] data)
        {
            JsonNetPack pack = JsonNetPackManager.Ins.CreateNetPack(data);
			queReceice.Enqueue(pack);
        }
        /// <summary>
        /// Restarts the parked failed request if there is one, otherwise the current request.
        /// Http.Retry resets its retry counter.
        /// </summary>
        public void Retry()
        {
            IsWait = true;
			if (htFailed != null) {
				htCur = htFailed;
				htFailed = null;
			}
			htCur.Retry();
		}
        /// <summary>
        /// Marks the manager busy before the request starts, so a Send in the same frame goes to
        /// the queue.
        /// </summary>
        public void Get(Http ht)
        {
            IsWait = true;
            htCur = ht;
            ht.Get();
        }
        /// <summary>
        /// sequence is incremented first, so the new value becomes this request's packageid. The
        /// query carries main, sub and then the vo's own URL parameters.
        /// </summary>
        public void Send(JsonNetPack pack,string main,string sub,int protocol)
        {
			sequence++;
            Send("/IntHunter/enter.html?main="+main+"&sub="+sub+"&"+pack.ToUrl(),protocol);
		}
        private void Send(string path,int protocol)
        {
            Http ht=new Http(this.Url+path,protocol,sequence,sessionId);
            if (!isWait)
            {
                Get(ht);
            }
            else
            {
                queSend.Enqueue(ht);
            }
        }
		internal void Init()
		{
		}
		/// <summary>
		/// Setter only. Assigning through it reports the new value to waitDelegate, while writing
		/// isWait directly does not.
		/// </summary>
		private bool IsWait{
			set{
				this.isWait=value;
				if (waitDelegate != null) {
					waitDelegate(isWait);
				}
			}
		}
	}
}
