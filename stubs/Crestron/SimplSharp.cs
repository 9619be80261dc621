// Stand-in for the Crestron SDK (Crestron.SimplSharp): timers, locks, events, the error log and
// the program status event, over System.Threading. Only the members that the project calls.
using System;
using System.Threading;

namespace Crestron.SimplSharp
{
    public delegate void CTimerCallbackFunction(object userSpecific);

    /// <summary>
    /// One-shot timer: the callback runs once, dueTime ms after construction, unless stopped.
    /// </summary>
    public class CTimer : IDisposable
    {
        private readonly CTimerCallbackFunction callback;
        private readonly Timer timer;
        private volatile bool stopped;

        public CTimer(CTimerCallbackFunction callbackFunction, long dueTime)
        {
            callback = callbackFunction;
            timer = new Timer(OnElapsed, null, dueTime, Timeout.Infinite);
        }

        private void OnElapsed(object state)
        {
            if (!stopped)
                Callback.Run("CTimer callback", () => callback(null));
        }

        public void Stop()
        {
            stopped = true;
        }

        public void Dispose()
        {
            stopped = true;
            timer.Dispose();
        }
    }

    public class CCriticalSection
    {
        private readonly object sync = new object();

        public void Enter()
        {
            Monitor.Enter(sync);
        }

        public void Leave()
        {
            Monitor.Exit(sync);
        }
    }

    public class CEvent
    {
        private readonly AutoResetEvent signal = new AutoResetEvent(false);

        public void Close() { signal.Close(); }
        public bool Reset() { return signal.Reset(); }
        public bool Set() { return signal.Set(); }
        public bool Wait(int timeOutInMs) { return signal.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        private readonly SemaphoreSlim owner = new SemaphoreSlim(1, 1);

        public void Close() { owner.Dispose(); }
        public void ReleaseMutex() { owner.Release(); }
        public bool WaitForMutex() { owner.Wait(); return true; }
    }

    /// <summary>
    /// Runs a caller's callback; what it throws is logged, never passed on.
    /// </summary>
    internal static class Callback
    {
        public static void Run(string source, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                ErrorLog.Exception(source, e);
            }
        }
    }

    public static class ErrorLog
    {
        public static void Exception(string message, Exception ex)
        {
            Console.Error.WriteLine("Error: {0} - {1}", message, ex);
        }
    }

    public enum eProgramStatusEventType
    {
        Stopping
    }

    public delegate void ProgramStatusEventHandler(eProgramStatusEventType programEventType);

    public static class CrestronEnvironment
    {
        public static event ProgramStatusEventHandler ProgramStatusEventHandler;

        /// <summary>
        /// Called by the host (the control system) when the program changes state.
        /// </summary>
        public static void RaiseProgramStatus(eProgramStatusEventType programEventType)
        {
            ProgramStatusEventHandler handler = ProgramStatusEventHandler;
            if (handler != null)
                handler(programEventType);
        }
    }
}
