using System;
using System.Collections.Concurrent;
using System.Threading;

namespace DouBanSearch.Example
{
    /// <summary>
    /// The phone's UI thread off the phone: what WebClient posts on completion runs on the thread
    /// that waits in RunUntil.
    /// </summary>
    public class MessageLoop : SynchronizationContext
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        //把回调放入队列
        public override void Post(SendOrPostCallback callback, object state)
        {
            queue.Add(delegate { callback(state); });
        }

        //执行回调，直到done()成立或超时；返回done()是否成立
        public bool RunUntil(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            Action action;
            while (!done())
            {
                TimeSpan left = end - DateTime.Now;
                if (left <= TimeSpan.Zero || !queue.TryTake(out action, left))
                {
                    return false;
                }
                action();
            }
            return true;
        }
    }
}
