using System.Collections.Generic;
using Crestron.SimplSharp;
using ZENLETIX.SimplSharp.Library.Comm.Common;

namespace ZENLETIX.SimplSharp.Library.Comm.Priority
{
    /// <summary>
    /// Sends an owner's messages one at a time: the lowest priority number first, first in first
    /// out within one. Each message waits for GoodResponse or for the owner's response time, and
    /// three failures in a row are a strikeout. While started, the owner is asked for a heartbeat
    /// one response time after Start and then every heartbeat time.
    /// </summary>
    public class PriorityCommUtil<T>
    {
        private const int STRIKEOUT_COUNT = 3;

        private ICommUtil<T> owner;
        private SortedDictionary<ushort, Queue<T>> queues;
        private CCriticalSection @lock;
        private CTimer responseTimer;
        private CTimer heartbeatTimer;
        private bool started;
        private bool waiting;
        private int failures;

        /// <summary>
        /// Counts the messages sent, so that a time-out that fires late for an earlier message is
        /// known and ignored.
        /// </summary>
        private int sent;

        public PriorityCommUtil(ICommUtil<T> owner)
        {
            this.owner = owner;
            this.queues = new SortedDictionary<ushort, Queue<T>>();
            this.@lock = new CCriticalSection();
        }

        public void Start()
        {
            try
            {
                this.@lock.Enter();
                if (this.started)
                    return;

                this.started = true;
                this.heartbeatTimer = new CTimer(this.OnHeartbeat, this.owner.GetResponseTime());
            }
            finally
            {
                this.@lock.Leave();
            }
            this.SendNext();
        }

        /// <summary>
        /// Ends the timers. A message waiting for its response is given up; the queue is kept.
        /// </summary>
        public void Stop()
        {
            try
            {
                this.@lock.Enter();
                this.started = false;
                this.waiting = false;
                this.StopTimer(ref this.responseTimer);
                this.StopTimer(ref this.heartbeatTimer);
            }
            finally
            {
                this.@lock.Leave();
            }
        }

        public void Clear()
        {
            try
            {
                this.@lock.Enter();
                foreach (Queue<T> queue in this.queues.Values)
                    queue.Clear();
            }
            finally
            {
                this.@lock.Leave();
            }
        }

        public void Enqueue(T message, ushort priority)
        {
            try
            {
                this.@lock.Enter();
                Queue<T> queue;
                if (!this.queues.TryGetValue(priority, out queue))
                {
                    queue = new Queue<T>();
                    this.queues.Add(priority, queue);
                }
                queue.Enqueue(message);
            }
            finally
            {
                this.@lock.Leave();
            }
            this.SendNext();
        }

        /// <summary>
        /// The message out has its response: the next one may go.
        /// </summary>
        public void GoodResponse()
        {
            try
            {
                this.@lock.Enter();
                if (!this.waiting)
                    return;

                this.waiting = false;
                this.failures = 0;
                this.StopTimer(ref this.responseTimer);
            }
            finally
            {
                this.@lock.Leave();
            }
            this.SendNext();
        }

        /// <summary>
        /// True while started with no message waiting for its response.
        /// </summary>
        public bool IsReady()
        {
            return this.started && !this.waiting;
        }

        private void SendNext()
        {
            T message = default(T);
            try
            {
                this.@lock.Enter();
                if (!this.started || this.waiting)
                    return;

                Queue<T> next = null;
                foreach (Queue<T> queue in this.queues.Values)
                {
                    if (queue.Count > 0)
                    {
                        next = queue;
                        break;
                    }
                }
                if (next == null)
                    return;

                message = next.Dequeue();
                this.waiting = true;
                int number = ++this.sent;
                this.StopTimer(ref this.responseTimer);
                this.responseTimer = new CTimer(delegate { this.OnResponseTimeout(number); }, this.owner.GetResponseTime());
            }
            finally
            {
                this.@lock.Leave();
            }
            this.owner.SendMessage(message);
        }

        private void OnResponseTimeout(int number)
        {
            bool strikeout;
            try
            {
                this.@lock.Enter();
                if (!this.waiting || number != this.sent)
                    return;

                this.waiting = false;
                this.failures++;
                strikeout = (this.failures >= STRIKEOUT_COUNT);
                if (strikeout)
                    this.failures = 0;
            }
            finally
            {
                this.@lock.Leave();
            }

            this.owner.SendTrace(string.Format("No response in {0} ms", this.owner.GetResponseTime()));
            this.owner.FailedResponse();
            if (strikeout)
            {
                this.owner.SendTrace(string.Format("Strikeout after {0} failed responses", STRIKEOUT_COUNT));
                this.owner.Strikeout();
            }
            this.SendNext();
        }

        private void OnHeartbeat(object userSpecific)
        {
            try
            {
                this.@lock.Enter();
                if (!this.started)
                    return;

                this.StopTimer(ref this.heartbeatTimer);
                this.heartbeatTimer = new CTimer(this.OnHeartbeat, this.owner.GetHeartbeatTime());
            }
            finally
            {
                this.@lock.Leave();
            }
            this.owner.SendHeartbeat();
        }

        private void StopTimer(ref CTimer timer)
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }
    }
}
