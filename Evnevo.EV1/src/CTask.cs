/*
 * Runs queued MSG items one at a time on a dedicated worker thread. Callers enqueue with AddTask
 * from any thread, and Start must be called to launch the worker. The worker polls every 10 ms,
 * dequeues under a lock shared by every instance, hands each message to a new CViewerAction, then
 * frees its data. End only raises a flag, so the loop stops after its current pass, and the
 * finalizer frees the data of messages still queued.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Evnevo.EV1
{
    public class CTask
    {
        /// <summary>
        /// 独自スレッド
        /// </summary>
        Thread _thread = null;

        /// <summary>
        /// 終了フラグ
        /// </summary>
        bool _endFlg = false;

        /// <summary>
        /// 処理キュー
        /// </summary>
        Queue<MSG> _que = new Queue<MSG>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CTask() 
        {
            _thread = null;
            _que.Clear( );
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CTask() 
        {
            _thread = null;
            // Messages left in the queue were never processed or freed by the worker, so their
            // unmanaged data is released here with FreeHGlobal.
            foreach( MSG msg in _que )
            {
                if (msg.data != System.IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(msg.data);
                }
            }
            _que = null;
        }

        /// <summary>
        /// 開始
        /// </summary>
        public void Start()
        {
            _thread = new Thread(ThreadFunction);
            _thread.Start( );
        }

        /// <summary>
        /// 終了
        /// </summary>
        public void End()
        {
            _endFlg = true;
        }

        /// <summary>
        /// キュー追加
        /// </summary>
        public void AddTask( MSG msg )
        {
            lock (_lockObj)
            {
                _que.Enqueue(msg);
            }
        }

        /// <summary>
        /// スレッド関数
        /// </summary>
        void ThreadFunction()
        {
            while( !_endFlg )
            {
                Thread.Sleep(10);

                MSG msg = new MSG();

                try
                {
                    lock (_lockObj)
                    {
                        if (_que.Count == 0)
                        {
                            // Continuing from inside the try still runs the finally block, so
                            // FreeMemory is also called on the freshly constructed MSG's data.
                            continue;
                        }

                        msg = _que.Dequeue();
                    }

                    // Processing runs outside the lock, so AddTask callers are not blocked while
                    // Action executes.
                    CViewerAction viewerAction = new CViewerAction();
                    viewerAction.Action(msg);
                }
                finally
                {
                    CCom.FreeMemory(msg.data);
                }
                //msg.data も解放するのです
            }
        }
        /// <summary>
        /// インスタンスの共有のためのオブジェクトを用意する
        /// </summary>
        private static readonly object _lockObj = new object();
    }
}
