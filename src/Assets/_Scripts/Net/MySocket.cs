/*
 * TCP client with a timeout thread, an async receive loop and a send thread. Connect stores the
 * endpoint and ReConnect starts both the timeout thread and BeginConnect. On success the connect
 * callback starts receiving and the send thread, then sets connectSuccess. Received bytes go
 * through Combine into m_buf, which splits them into frames and queues decoded packs in queRead;
 * Update drains that queue on the caller's thread. SendPack only enqueues into queSend. The send
 * thread drains queSend only after a subclass's Update has called ProccessOnSuccessDelegate and
 * the state is connected. eSocketState is shared between all these threads and the subclasses'
 * Update.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;

namespace LANDETOR.Net
{
    public class MySocket
    {
        protected enum ESocketError
        {
            /// <summary>
            /// Records which failure last moved the state to connectError; subclasses branch on it.
            /// </summary>
            none, timeOut, send, read, disconnect
        }
        protected enum ESocketState
        {
            /// <summary>
            /// ReConnect sets connectStart, subclasses may move it to connecting, the connect
            /// callback sets connectSuccess, ProccessOnSuccessDelegate sets connected, OnError sets
            /// connectError, and Disconnect and Dispose set disconnect and dispose.
            /// </summary>
            disconnect, connectStart, connecting, connectSuccess, connectError, connected, dispose
        }
        /// <summary>
        /// Run once by ProccessOnSuccessDelegate and then cleared.
        /// </summary>
        public VoidDelegate onSuccess;
        /// <summary>
        /// Compared with the difference between TimeSystemMgr.RealTime readings taken in ReConnect
        /// and in the timeout thread.
        /// </summary>
        protected int TIME_OUT = 5;//连接超时

        /// <summary>
        /// Grows by the length of each serialized pack handed to SendAsync.
        /// </summary>
        public long SendBytes;
        public long ReceiveBytes;

        protected ESocketError eSocketError;
        /// <summary>
        /// Written from the connect callback, the receive callback, the timeout thread and the send
        /// thread, and read by Update on the caller's thread.
        /// </summary>
        protected ESocketState eSocketState;
        protected Socket socket;
        protected IPAddress ipAddress;
        protected int port;
        /// <summary>
        /// Guards queSend, which SendEnqueue fills from the caller and ThreadSend drains.
        /// </summary>
        private object sendByteQueueLock = new object();
        protected Thread threadRead;
        protected Thread threadSend;
        protected Thread threadConnect;
        /// <summary>
        /// The send thread takes one pack per pass, so it sends at most about 25 packs per second
        /// (1000 / 40).
        /// </summary>
        const int THREAD_SLEEP = 40;
        /// <summary>
        /// Size of the big-endian length prefix in front of every frame.
        /// </summary>
        const int HEAD_LEN = 4;
        private Queue<SocketNetPack> queSend = new Queue<SocketNetPack>();
        /// <summary>
        /// Filled by Combine on the receive callback under lock(queRead) and drained by Update
        /// under the same lock.
        /// </summary>
        private Queue<SocketNetPack> queRead = new Queue<SocketNetPack>();
        const int READ_BUFFER_SIZE = 65535;

        private float timeConnect;
        /// <summary>
        /// Target of every BeginReceive; Combine copies from it into m_buf before the next receive
        /// reuses it.
        /// </summary>
        private byte[] buffer = new byte[READ_BUFFER_SIZE];
        private byte[] arrImperfect = new byte[0];

        private SocketAsyncEventArgs socketAsyncEventArgs = new SocketAsyncEventArgs();

        /// <summary>
        /// One pack held back for resending. Disconnect sets it from the head of queSend,
        /// ThreadSend sets it when a send throws, and CheckReSend puts it back in the queue.
        /// </summary>
        private SocketNetPack socketNetPack;

        //用来缓冲数据的字节buf
        private ByteBuffer m_buf = new ByteBuffer();

        public MySocket()
        {
        }

        /// <summary>
        /// The endpoint is stored so ReConnect can reuse it for later retries.
        /// </summary>
        public void Connect(IPAddress ip, int p)
        {
            ipAddress = ip;
            port = p;
            ReConnect();
        }

        public void SendPack(SocketNetPack pack)
        {
            SendEnqueue(pack);
        }

        public void Dispose()
        {
            // Setting dispose first makes OnError ignore errors raised by the closing socket or
            // threads.
            eSocketState = ESocketState.dispose;
            Clear();
        }

        private void Disconnect()
        {
            // The head of queSend is saved into socketNetPack before Clear empties the queue, so
            // one pending pack survives for CheckReSend.
            if (queSend.Count > 0)
            {
                lock (sendByteQueueLock)
                    socketNetPack = queSend.Dequeue();
            }
            eSocketState = ESocketState.disconnect;
            Clear();
        }

        private void Clear()
        {
            // Stops all three threads, closes the socket at once with Close(0), then drops the
            // queued packs in both directions.
            AbortThread(threadConnect);
            AbortThread(threadRead);
            AbortThread(threadSend);
            if (socket != null)
            {
                socket.Close(0);
            }
            queRead.Clear();
            queSend.Clear();
            //切断连接后 清空
            arrImperfect = new byte[0];
        }

        /// <summary>
        /// Both the Interrupt and the throw on the calling thread are caught by the lambdas that
        /// start these threads.
        /// </summary>
        private void AbortThread(Thread thread)
        {
            if (thread != null)
            {
                if (thread.IsAlive)
                    thread.Interrupt();//.NET 没有 Thread.Abort：线程在下一次 Sleep 时结束
                if (thread == Thread.CurrentThread)
                    throw new ThreadInterruptedException();//结束自己：立即结束，同 Abort
            }
        }

        /// <summary>
        /// Packs are dequeued under the lock Combine uses and handed to ReceiveManager here, so
        /// protocol handling runs on the thread calling Update, never on a socket thread.
        /// </summary>
        public virtual void Update()
        {
            //处理接受所有接受队列里的数据
            while (queRead.Count > 0)
            {
                SocketNetPack pack;
                lock (queRead)
                    pack = queRead.Dequeue();
                Process(pack);
            }
        }
        protected void ReConnect()
        {
            // Tearing down the previous socket and threads first keeps a retry from leaving two
            // sockets reading.
            Disconnect();
            socket = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            LogUtil.Log_sys("Connect to Server IP:"+ this + " " + ipAddress + " Port:" + port);
            eSocketState = ESocketState.connectStart;
            // Start time for ThreadConnect's timeout check.
            timeConnect = Singleton<TimeSystemMgr>.Ins.RealTime;
            threadConnect = new Thread(() => { try { ThreadConnect(); } catch (ThreadInterruptedException) { } });
            threadConnect.IsBackground = true;
            threadConnect.Start();
            socket.BeginConnect(ipAddress, port, ar => { try { CallBackMethod(ar); } catch (Exception e) { LogUtil.Log_sys("connect callback: " + e.Message); } }, socket);//在超时线程之后开始：本机连接很快，回调要停的是这条线程；连不上时交给连接超时处理（.NET 下线程池里未捕获的异常会结束进程）
        }

        protected virtual void CallBackMethod(IAsyncResult asyncresult)
        {
            // EndConnect throws when the connection failed. The wrapper in ReConnect logs the
            // exception, and the timeout thread later turns the failure into connectError.
            socket.EndConnect(asyncresult);
            // Stopping the timeout thread here keeps it from closing a successful connection once
            // TIME_OUT passes.
            AbortThread(threadConnect);
            StartReadSendThread();
            // OnSuccess only sets connectSuccess; the subclass's Update reacts on the caller's
            // thread.
            OnSuccess();
        }

        private void ThreadConnect()
        {
            while (true)
            {
                float t = Singleton<TimeSystemMgr>.Ins.RealTime - timeConnect;
                // On timeout the socket is closed and timeOut is recorded. AbortThread is then
                // called from this thread itself, so it throws ThreadInterruptedException, which
                // the wrapper in ReConnect catches, ending the loop.
                if (t > TIME_OUT)
                {
                    socket.Close();
                    OnError(ESocketError.timeOut, ipAddress+" Port:"+port);
                    AbortThread(threadConnect);
                    eSocketState = ESocketState.disconnect;
                }
                Thread.Sleep(THREAD_SLEEP);
            }
        }

        private void StartReceive()
        {
            // Each completed receive calls ReceiveCallBack, which arms the next one, so at most
            // one receive is pending per socket.
            socket.BeginReceive(buffer, 0, READ_BUFFER_SIZE, 0, ReceiveCallBack, socket);
        }

        private void ReceiveCallBack(IAsyncResult ar)
        {
            try
            {
                // After a reconnect, socket points to a new instance, so callbacks that carry the
                // old socket as their state are dropped, both here and in the catch.
                if (ar.AsyncState != socket)
                    return;
                int temsize = socket.EndReceive(ar);
                // EndReceive returning 0 means the peer closed the connection; throwing reports it
                // as a read error.
                if (temsize < 1)
                    throw new Exception("连接断开");
                Combine(buffer, temsize);
                StartReceive();
            }
            catch (Exception e)
            {
                if (ar.AsyncState != socket)
                    return;
                OnError(ESocketError.read, " ReceiveCallBack:" + e);
            }
        }

        private void StartReadSendThread()
        {
            // Receiving starts before the send thread, which still waits until the state reaches
            // connected.
            StartReceive();
            threadSend = new Thread(() => { try { ThreadSend(); } catch (ThreadInterruptedException) { } });
            threadSend.IsBackground = true;
            threadSend.Start();
        }

        protected virtual void OnError(ESocketError eSocketError, string err)
        {
            // Errors raised while disconnecting or disposing are ignored, so tearing a socket down
            // does not report connectError.
            if (eSocketState == ESocketState.disconnect || eSocketState == ESocketState.dispose)
                return;
            eSocketState = ESocketState.connectError;
            this.eSocketError = eSocketError;
        }

        protected virtual void OnSuccess()
        {
            LogUtil.Log_sys(this+" OnSuccess ");
            eSocketState = ESocketState.connectSuccess;
        }

        /// <summary>
        /// Subclasses call this after connectSuccess; setting connected is what lets ThreadSend
        /// start draining queSend.
        /// </summary>
        protected void ProccessOnSuccessDelegate()
        {
            if (onSuccess != null)
            {
                onSuccess();
                onSuccess = null;
            }
            eSocketState = ESocketState.connected;
        }
        public void CheckReSend()
        {
            // The held-back pack goes to the tail of queSend, behind any packs queued since.
            if (socketNetPack != null)
            {
                SendPack(socketNetPack);
                socketNetPack = null;
            }
        }
        private void SendEnqueue(SocketNetPack pack)
        {
            lock (sendByteQueueLock) queSend.Enqueue(pack);
        }

        private void ThreadSend()
        {
            while (true)
            {
                Thread.Sleep(THREAD_SLEEP);
                if (eSocketState != ESocketState.connected)
                    continue;
                if (queSend.Count == 0)
                    continue;
                SocketNetPack pack;
                lock (sendByteQueueLock)
                    pack = queSend.Dequeue();
                bool isSendException = false;

                try
                {
                    byte[] bytes = pack.Serialize();


                    // The flag is set only after Serialize succeeds. A pack whose serialization
                    // throws is dropped, while a pack whose send throws is kept in socketNetPack.
                    isSendException = true;
                    SocketAsyncEventArgs sendArgs = new SocketAsyncEventArgs();
                    sendArgs.Completed += OnSend;
                    sendArgs.SetBuffer(bytes, 0, bytes.Length);
                    // 不是异步结束，OnSend不会执行
                    if (!socket.SendAsync(sendArgs))
                    {
                        this.OnSend(this, sendArgs);
                    }
                    // Counted as soon as the send starts, not when OnSend reports success.
                    SendBytes += bytes.Length;
                }
                catch (Exception e)
                {
                    if (isSendException)
                    {
                        LogUtil.Log_landetor("isSendException sendByteQueueLock");
                        socketNetPack = pack;
                    }
                    OnError(ESocketError.send, " :" + e);
                }
            }
        }

        /// <summary>
        /// Only logs the outcome; a failed asynchronous send does not call OnError.
        /// </summary>
        private void OnSend(object sender, SocketAsyncEventArgs e)
        {
            if (e.SocketError == SocketError.Success)
            {
                LogUtil.Log_landetor("同步成功OnSend");
            }
            else
            {
                LogUtil.Log_landetor("同步失败OnSend");
            }
        }

        private void Process(SocketNetPack pack)
        {
            ReceiveManager.Ins.ProcessProtocol(pack);
        }
        //接受粘包
        private void Combine(byte[] data, int size)
        {
            if (size <= 0)
            {
                return;
            }

            //*--粘包分包处理

            try
            {
                //将data包里面的内容写入缓存
                this.m_buf.WriteBytes(data, 0, size);

                //解析包数据
                SocketNetPack sPack;
                // Each frame is a 4-byte big-endian length followed by that many bytes. Example:
                // for the 10 bytes 00 00 00 03 a b c 00 00 00, the first pass reads length 3 and
                // the body abc, and enqueues the pack. Compact then keeps the 3 trailing bytes
                // with position 3. The second pass finds 3 < HEAD_LEN and waits for the next
                // receive to append the rest.
                while (true)
                {
                    // Each pass reads from index 0, because Compact in the previous pass left the
                    // unread bytes at the start.
                    this.m_buf.Flip();

                    if (this.m_buf.Remaing() < HEAD_LEN)
                    {
                        this.m_buf.Compact();
                        break;
                    }

                    //获取客户端自定义的包的长度
                    int msgLength = this.m_buf.ReadInt();
                    // A negative length is treated as a corrupt stream; the throw lands in the
                    // catch below, which drops every buffered byte.
                    if (msgLength < 0)
                    {
                        throw new System.IO.IOException("invalid packet length: " + msgLength);
                    }

                    //2. 检查剩余多少数据未读，如果剩余数据小于消息长度则停止，整理包继续读
                    if (this.m_buf.Remaing() < msgLength)
                    {
                        //重置读取位置
                        this.m_buf.Flip();
                        //压缩数组
                        this.m_buf.Compact();
                        break;
                    }

                    //开始读取余留的字节
                    byte[] pb = this.m_buf.ReadBytes(msgLength);

                    SocketNetPack pack = new SocketNetPack();
                    pack.UnSerialize(pb);

                    //发包数据放进一限定队列里面，集中处理
                    lock (queRead)
                        queRead.Enqueue(pack);
                    //粘包处理完成清空缓存
                    if (this.m_buf.Remaing() == 0)
                    {
                        // Clear also shrinks the array once it has grown past 5120 bytes.
                        this.m_buf.Clear();
                        break;
                    }

                    //5. 重新压缩数组
                    this.m_buf.Compact();
                }
            }
            catch (Exception ea)
            {
                // A decode error drops all buffered bytes, including any partial next frame, and
                // is only logged; the connection stays up.
                this.m_buf.Clear();
                UnityEngine.Debug.LogError("粘包错误!" + ea);
            }
        }
    }
}
