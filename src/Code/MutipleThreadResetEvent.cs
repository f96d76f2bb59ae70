using System;
using System.Threading;

namespace EldaNia.Code {
    /// <summary>
    /// Countdown latch: WaitAll blocks until SetOne has been called total times. The event stays
    /// set afterwards, so later waits return at once.
    /// </summary>
    public class MutipleThreadResetEvent : IDisposable {
        private readonly ManualResetEvent _event;
        private readonly int _total;
        private long _current;

        /// <summary>
        /// With a total of 0 or less, no decrement reaches exactly 0, so the event is never set.
        /// </summary>
        public MutipleThreadResetEvent(int total) {
            _total = total;
            _current = total;
            _event = new ManualResetEvent(false);
        }

        /// <summary>Sets the state of the event to signaled, allowing one or more waiting threads to proceed.</summary>
        public void SetOne() {
            //如果多线程执行，那么第一次_current值为_total - 1
            //依次递减下去，当减到0时，则认为完成所有事件。
            if (System.Threading.Interlocked.Decrement(ref _current) == 0) {
                //将事件设置成激活状态，允许一个或多个等待线程继续。
                _event.Set();
            }
        }

        /// <summary>
        ///     阻止当前线程，直到当前线程收到信号
        /// </summary>
        public void WaitAll() {
            _event.WaitOne();
        }

        /// <summary>释放由<see cref="T:System.Threading.ManualResetEvent" />占用的所有资源。</summary>
        public void Dispose() {
            _event.Dispose();
        }
    }
}
