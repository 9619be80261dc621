/*
 * Static registry linking processors and components by id, with every access to the two
 * dictionaries made under reglock. Each newly added processor or component restarts a 5000 ms
 * one-shot timer, so RegistrationFinished is called on every processor five seconds after the last
 * new registration. Components find their processor, and processors find their components, by
 * matching commandProcessorID against the processor id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;

using Crestron.SimplSharp;

namespace PelneTor.Atmosphere
{
    public class Registrar
    {
        #region Constants

        #endregion

        #region Enumerations

        #endregion

        #region Delegates

        #endregion

        #region Events

        #endregion

        #region Public Properties

        /// <summary>
        /// Keyed by id; a second entry with an id already present is ignored.
        /// </summary>
        private static Dictionary<ushort, IProcessor> processors = new Dictionary<ushort, IProcessor>();
        private static Dictionary<ushort, IComponent> components = new Dictionary<ushort, IComponent>();
        /// <summary>
        /// Counter for GetNextComponentId, changed only through Interlocked.
        /// </summary>
        private static int componentId = 0;
        private static CCriticalSection reglock = new CCriticalSection();

        #endregion

        #region Private Properties

        /// <summary>
        /// The pending debounce timer, or null; it is started and stopped from Register while
        /// reglock is held.
        /// </summary>
        private static CTimer debounceTimer = null;

        #endregion

        #region Constructors

        #endregion

        #region Private Methods

        /// <summary>
        /// Does nothing when a timer is already pending, which is why ResetDebounceTimer stops it
        /// first to push the deadline back.
        /// </summary>
        private static void StartDebounceTimer()
        {
            if (debounceTimer == null)
            {
                debounceTimer = new CTimer(new CTimerCallbackFunction(OnDebounceTimerElapsed), 5000);
            }
        }

        /// <summary>
        /// Stops and disposes the pending timer and clears the field, so the next start creates a
        /// new one.
        /// </summary>
        private static void StopDebounceTimer()
        {
            if (debounceTimer != null)
            {
                debounceTimer.Stop();
                debounceTimer.Dispose();
                debounceTimer = null;
            }
        }

        private static void ResetDebounceTimer()
        {
            StopDebounceTimer();
            StartDebounceTimer();
        }

        /// <summary>
        /// Runs on the timer callback and notifies every registered processor, including ones that
        /// registered earlier. The processors are copied under the lock, as Register may add one
        /// meanwhile.
        /// </summary>
        private static void OnDebounceTimerElapsed(object sender)
        {
            if (processors != null)
            {
                List<KeyValuePair<ushort, IProcessor>> registered;

                try
                {
                    reglock.Enter();
                    registered = processors.ToList();
                }
                finally
                {
                    reglock.Leave();
                }

                foreach (var processor in registered)
                {
                    processor.Value.RegistrationFinished();
                }
            }
        }

        #endregion

        #region Public Methods

        static Registrar() { }
        
        /// <summary>
        /// Null processors and duplicate ids are ignored and do not restart the timer; errors are
        /// logged, and the lock is released in every case.
        /// </summary>
        public static void Register(IProcessor processor)
        {
            try
            {
                reglock.Enter();

                if (processor != null && !processors.ContainsKey(processor.id))
                {
                    processors.Add(processor.id, processor);

                    ResetDebounceTimer();
                }
            }
            catch (Exception e)
            {
                ErrorLog.Exception("Registrar.Register.Processor", e);
            }
            finally
            {
                reglock.Leave();
            }
        }

        /// <summary>
        /// Components also need a nonzero id, so an id of 0 is never registered.
        /// </summary>
        public static void Register(IComponent component)
        {
            try
            {
                reglock.Enter();

                if (component != null && component.id > 0 && !components.ContainsKey(component.id))
                {
                    components.Add(component.id, component);

                    ResetDebounceTimer();
                }
            }
            catch (Exception e)
            {
                ErrorLog.Exception("Registrar.Register.Component", e);
            }
            finally
            {
                reglock.Leave();
            }
        }

        /// <summary>
        /// Returns the components whose commandProcessorID equals the processor's id, which is an
        /// empty list if there are none. It returns null for a null processor or on error.
        /// </summary>
        public static List<IComponent> GetMyComponents(IProcessor processor)
        {
            try
            {
                reglock.Enter();

                return (processor != null && components != null) ? components.Values.Where(c => c.commandProcessorID == processor.id).ToList() : null;
            }
            catch (Exception e)
            {
                ErrorLog.Exception("Registrar.GetMyComponents", e);

                return null;
            }
            finally
            {
                reglock.Leave();
            }
        }

        /// <summary>
        /// Returns the first processor whose id matches the component's commandProcessorID, or
        /// null.
        /// </summary>
        public static IProcessor GetMyProcessor(IComponent component)
        {
            try
            {
                reglock.Enter();

                return (component != null && processors != null) ? processors.Values.Where(p => p.id == component.commandProcessorID).FirstOrDefault() : null;
            }
            catch (Exception e)
            {
                ErrorLog.Exception("Registrar.GetMyProcessor", e);

                return null;
            }
            finally
            {
                reglock.Leave();
            }
        }

        /// <summary>
        /// Returns 1 on the first call, then 2, 3 and so on; the ushort cast keeps the low 16 bits,
        /// so the 65536th call returns 0.
        /// </summary>
        public static ushort GetNextComponentId()
        {
            return (ushort)Interlocked.Increment(ref componentId);
        }

        #endregion

        #region Private Methods

        #endregion
    }
}
