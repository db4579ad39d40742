/*
 * Checks a list of proxy strings in parallel and removes the ones that fail. LoadValidateTask
 * queues the entries as ProxyValidate items in state 没开始. Start then launches ten background
 * workers and one watcher thread. Each worker claims the next unstarted item under a lock, tests
 * it with IpProxy.ValidateUseable, marks it 完成 and reports progress through IMsgShowHandler.
 * Failing proxies are passed to IProxyHandler.RemoveProxy. The watcher waits until progress
 * reaches 100% and then calls the completion handler. Stop aborts the threads started by the last
 * Start call.
 */
using Melrenia.IEOpt.Common;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Melrenia.IEOpt.Core
{
    public class ProxyValidateManager
    {
        /// <summary>
        /// Shared by all worker threads. Items are claimed only through getNextIpproxy, which holds
        /// lockobj.
        /// </summary>
        List<ProxyValidate> proxylist = new List<ProxyValidate>();
        Object lockobj = new object();
        /// <summary>
        /// Filled by Start with ten workers followed by the watcher; Stop aborts exactly these
        /// threads.
        /// </summary>
        List<Thread> Threadlist = new List<Thread>();

        public ProxyValidateManager(IMsgShowHandler msgShowHandler,IProxyHandler proxyHandler)
        {
            this.MsgShowHandler = msgShowHandler;
            this.ProxyHandler = proxyHandler;
        }

        private IMsgShowHandler MsgShowHandler { get; set; }

        private IProxyHandler ProxyHandler { get; set; }

        /// <summary>
        /// Scans in list order and switches the first 没开始 item to 正在执行 inside the lock, so two
        /// workers never claim the same item. Returns null when none are left, which ends the
        /// calling worker.
        /// </summary>
        private ProxyValidate getNextIpproxy() 
        {
            lock (lockobj)
            {
                for (int i = 0; i < proxylist.Count; i++)
                {
                    if (proxylist[i].State == ProxyValidateStateEnum.没开始)
                    {
                        proxylist[i].State = ProxyValidateStateEnum.正在执行;
                        return proxylist[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the number of 完成 items with the list size. An empty list reports "100%", so the
        /// watcher finishes at once.
        /// </summary>
        private string getProxySchedule() 
        {
            if (proxylist.Count == 0)
            {
                return "100%";
            }
            int invNum = 0;
            for (int i = 0; i < proxylist.Count; i++) 
            {
                if (proxylist[i].State == ProxyValidateStateEnum.完成) 
                {
                    invNum++;
                }
            }
            // Rounds the fraction to four decimals before scaling; for example, 1 of 3 done gives
            // 0.3333 and then "33.33%". The string equals "100%" only when every item is 完成, and
            // the watcher loop in Start depends on that.
            return Math.Round((invNum / (float)proxylist.Count), 4)*100 + "%";
        }

        /// <summary>
        /// Appends to proxylist rather than replacing it, and skips null or empty entries. Start
        /// must be called afterwards to process them.
        /// </summary>
        public void LoadValidateTask(string[] proxy) 
        {
            Threadlist.Clear();
            foreach (var i in proxy) 
            {
                if (!string.IsNullOrEmpty(i)) 
                {
                    proxylist.Add(new ProxyValidate
                    {
                        IpProxy = i,
                        State = ProxyValidateStateEnum.没开始
                    });
                }
            }
        }

        public void Start(IProxyValidateComplateHandler ProxyValidateComplateHandler)
        {
            Threadlist.Clear();
            for (int i = 0; i < 10;i++ )
            {
                // Each worker keeps claiming items until getNextIpproxy returns null, then exits.
                ParameterizedThreadStart pts = (object o) =>
                {
                    try
                    {
                        while (true)
                        {
                            ProxyValidate vali = getNextIpproxy();
                            if (vali == null)
                            {
                                break;
                            }

                            try
                            {
                                string oldproxy = vali.IpProxy;
                                IpProxy ipproxy = IpProxy.ParseStr(oldproxy);
                                MsgShowHandler.MsgShow("正在验证代理Ip" + oldproxy);
                                // Both outcomes mark the item 完成 before reporting, so the printed
                                // percentage includes it. Only failed proxies are removed through
                                // ProxyHandler.
                                if (!IpProxy.ValidateUseable(ipproxy))
                                {
                                    vali.State = ProxyValidateStateEnum.完成;
                                    ProxyHandler.RemoveProxy(oldproxy);
                                    MsgShowHandler.MsgShow(oldproxy + "验证失败，已被移除！当前进度" + getProxySchedule());
                                }
                                else
                                {
                                    vali.State = ProxyValidateStateEnum.完成;
                                    MsgShowHandler.MsgShow(oldproxy + "验证成功！当前进度" + getProxySchedule());
                                }
                            }
                            catch (ThreadAbortException ex)
                            {
                                // When Stop aborts a thread during validation, the item goes back
                                // to 没开始 so a later Start can claim it again. The abort is
                                // rethrown and swallowed by the outer catch.
                                vali.State = ProxyValidateStateEnum.没开始;
                                MsgShowHandler.MsgShow(vali.IpProxy + "已被取消验证！当前进度" + getProxySchedule());
                                throw ex;
                            }
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        
                    }
                };
                Thread it = new Thread(pts);
                it.IsBackground = true;
                it.Start();
                Threadlist.Add(it);
            }
            ParameterizedThreadStart pts1 = (object o) =>
            {
                try
                {
                    // Polls every 100 ms. The completion handler runs only once progress reads
                    // "100%", which needs every loaded item to be 完成.
                    while (getProxySchedule() != "100%")
                    {
                        Thread.Sleep(100);
                    }
                    if (ProxyValidateComplateHandler != null)
                    {
                        ProxyValidateComplateHandler.OnProxyValidateComplate(this);
                    }
                }
                catch (ThreadAbortException)
                {
                    
                }
            };
            Thread it1 = new Thread(pts1);
            it1.IsBackground = true;
            it1.Start();
            Threadlist.Add(it1);
        }

        /// <summary>
        /// Aborts every thread from the last Start; the catch blocks in the thread bodies absorb
        /// the ThreadAbortException.
        /// </summary>
        public void Stop()
        {
            foreach (var i in Threadlist)
            {
                i.Abort();
            }
        }
    }
}
