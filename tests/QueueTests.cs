/*
 * Checks PriorityCommUtil against a fake owner that records each callback as a line: what goes out
 * and in what order, when a reply wait fails or strikes out, and when heartbeats fire. The tests
 * play the device by calling GoodResponse, and the times the owner reports set the queue's timers.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;
using ZENLETIX.SimplSharp.Library.Comm.Common;
using ZENLETIX.SimplSharp.Library.Comm.Priority;

namespace Tests
{
    public class QueueTests
    {
        private class Owner : ICommUtil<string>
        {
            public readonly Lines Calls = new Lines();
            /// <summary>
            /// The defaults are long enough that no reply wait or heartbeat fires in the first
            /// test; the other tests lower them.
            /// </summary>
            public int ResponseTime = 5000;
            public int HeartbeatTime = 60000;

            public void SendMessage(string message) { Calls.Add("send " + message); }
            public void FailedResponse() { Calls.Add("failed"); }
            public void Strikeout() { Calls.Add("strikeout"); }
            public int GetResponseTime() { return ResponseTime; }
            public int GetHeartbeatTime() { return HeartbeatTime; }
            public void SendHeartbeat() { Calls.Add("heartbeat"); }
            public void SendTrace(string message) { }

            public string Sequence()
            {
                // Mark gives the line count, so this reads every line so far, drops heartbeats,
                // whose timing varies, and joins the rest.
                return string.Join(", ", Enumerable.Range(0, Calls.Mark()).Select(i => Calls.Line(i)).Where(l => l != "heartbeat"));
            }
        }

        [Fact]
        public void SendsOneAtATimeCommandsBeforeQueriesInOrder()
        {
            Owner owner = new Owner();
            PriorityCommUtil<string> queue = new PriorityCommUtil<string>(owner);
            // Enqueued before Start, so nothing goes out and the queue is not ready.
            queue.Enqueue("early", 1);
            Assert.False(queue.IsReady());
            Assert.Equal("", owner.Sequence());

            // Start sends "early" at once, and the later items wait behind it even when they are
            // more urgent.
            queue.Start();
            queue.Enqueue("query", 1);
            queue.Enqueue("command", 0);
            queue.Enqueue("second command", 0);
            Assert.False(queue.IsReady());
            // Four replies answer early, command, second command and query in turn: priority 0
            // goes before 1, and equal priorities keep their order.
            for (int i = 0; i < 4; i++)
                queue.GoodResponse();
            Assert.True(queue.IsReady());

            // "a" goes out at once because the queue is idle. Clear drops "cleared", which is
            // never sent.
            queue.Enqueue("a", 1);
            queue.Enqueue("cleared", 1);
            queue.Clear();
            queue.GoodResponse();
            queue.Stop();
            Assert.False(queue.IsReady());
            Assert.Equal("send early, send command, send second command, send query, send a", owner.Sequence());
        }

        [Fact]
        public void TimesOutAndStrikesOutAfterThreeFailuresInARow()
        {
            Owner owner = new Owner { ResponseTime = 300 };
            PriorityCommUtil<string> queue = new PriorityCommUtil<string>(owner);
            queue.Start();
            // Each message gets 300 ms for a reply before it counts as failed and the next one is
            // sent.
            for (int i = 1; i <= 6; i++)
                queue.Enqueue(i.ToString(), 1);

            owner.Calls.WaitFor(l => l == "failed", 0, "two failures", 2);
            // Answers message 3, which resets the run of failures. Then 4, 5 and 6 fail, and the
            // third of those triggers the strikeout.
            queue.GoodResponse();
            owner.Calls.WaitFor(l => l == "strikeout", 0, "the strikeout", 1);
            queue.Stop();
            Assert.Equal("send 1, failed, send 2, failed, send 3, send 4, failed, send 5, failed, send 6, failed, strikeout", owner.Sequence());
        }

        [Fact]
        public void HeartbeatAfterTheResponseTimeThenEveryHeartbeatTimeUntilStopped()
        {
            Owner owner = new Owner { ResponseTime = 200, HeartbeatTime = 100 };
            PriorityCommUtil<string> queue = new PriorityCommUtil<string>(owner);
            Stopwatch watch = Stopwatch.StartNew();
            queue.Start();
            owner.Calls.WaitFor(l => l == "heartbeat", 0, "a heartbeat");
            // 190 rather than 200 allows for timer and clock granularity.
            Assert.True(watch.ElapsedMilliseconds >= 190);
            owner.Calls.WaitFor(l => l == "heartbeat", 0, "three heartbeats", 3);

            queue.Stop();
            int count = owner.Calls.Mark();
            // After Stop no call of any kind arrives for 300 ms, three heartbeat periods.
            Thread.Sleep(300);
            Assert.Equal(count, owner.Calls.Mark());
        }
    }
}
