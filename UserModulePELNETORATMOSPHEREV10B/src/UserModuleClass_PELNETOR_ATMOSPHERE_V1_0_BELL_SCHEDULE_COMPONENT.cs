/*
 * Connects a SIMPL+ module's signals to a BellScheduleComponent, in both directions. A push on
 * SET_TODAYS_BELL_SCHEDULE passes the current analog input to SetCurrentBellSchedule, and a push
 * on POLL calls Poll. The component's initialized, index and name change events are copied onto
 * the three outputs. LogosSplusInitialize builds and registers the signals, and
 * LogosSimplSharpInitialize creates COMPONENT. FunctionMain uses both: it clears the outputs,
 * subscribes the handlers and then configures the component with the parameter value.
 */
using System;
using Crestron.SimplSharp;                          	// For Basic SIMPL# Classes
using Crestron.Logos.SplusObjects;
using PelneTor.Atmosphere;

namespace UserModule_PELNETOR_ATMOSPHERE_V1_0_BELL_SCHEDULE_COMPONENT
{
public class UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_BELL_SCHEDULE_COMPONENT : SplusObject
{
    /// <summary>
    /// Each index is the signal's position within the list for its own kind, so a digital input and
    /// an analog input can both be 0.
    /// </summary>
    const uint SET_TODAYS_BELL_SCHEDULE__DigitalInput__ = 0;
    const uint POLL__DigitalInput__ = 1;
    const uint NEW_TODAYS_BELL_SCHEDULE__AnalogSerialInput__ = 0;
    const uint IS_INITIALIZED__DigitalOutput__ = 0;
    const uint CURRENT_BELL_SCHEDULE_INDEX__AnalogSerialOutput__ = 0;
    const uint CURRENT_BELL_SCHEDULE_NAME__AnalogSerialOutput__ = 1;
    const uint COMMAND_PROCESSOR_ID__Parameter__ = 10;

    Crestron.Logos.SplusObjects.DigitalInput SET_TODAYS_BELL_SCHEDULE;
    Crestron.Logos.SplusObjects.DigitalInput POLL;
    Crestron.Logos.SplusObjects.AnalogInput NEW_TODAYS_BELL_SCHEDULE;
    Crestron.Logos.SplusObjects.DigitalOutput IS_INITIALIZED;
    Crestron.Logos.SplusObjects.AnalogOutput CURRENT_BELL_SCHEDULE_INDEX;
    Crestron.Logos.SplusObjects.StringOutput CURRENT_BELL_SCHEDULE_NAME;
    Crestron.Logos.SplusObjects.UShortParameter COMMAND_PROCESSOR_ID;

    BellScheduleComponent COMPONENT;
    SplusNVRAM _SplusNVRAM;
    /// <summary>
    /// Static, so the lock is shared by every instance of this module in the program, and their
    /// event subscriptions never overlap.
    /// </summary>
    static CCriticalSection g_criticalSection = new CCriticalSection();

    #region Helper methods
    /// <summary>
    /// Puts all outputs at their idle values, so IS_INITIALIZED reads 0 until the component reports
    /// otherwise.
    /// </summary>
    void RESETOUTPUTS(Crestron.Logos.SplusObjects.SplusExecutionContext __context__)
    {
        IS_INITIALIZED.Value = 0;
        CURRENT_BELL_SCHEDULE_INDEX.Value = 0;
        CURRENT_BELL_SCHEDULE_NAME.UpdateValue("");
    }
    #endregion Helper methods

    #region Event Callbacks
	
    /// <summary>
    /// Runs when the component raises OnInitializedChange and mirrors the payload straight onto the
    /// IS_INITIALIZED digital output.
    /// </summary>
    public void ONINITIALIZEDCHANGE(object __sender__, UInt16EventArgs ARGS)
	{
        BellScheduleComponent __component__ = (BellScheduleComponent)__sender__;
        try
        {
            // Opens an execution context for a callback raised by the component before any output
            // is written; ObjectFinallyHandler closes it even if the write throws.
            Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            IS_INITIALIZED.Value = ARGS.payload;
        }
        finally { ObjectFinallyHandler(); }
	}
	
    /// <summary>
    /// Copies the component's index payload to the analog output unchanged, so a payload of 2 shows
    /// as 2.
    /// </summary>
    public void ONINDEXCHANGE(object __sender__, UInt16EventArgs ARGS)
	{
        BellScheduleComponent __component__ = (BellScheduleComponent)__sender__;
        try
        {
            Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            CURRENT_BELL_SCHEDULE_INDEX.Value = ARGS.payload;
        }
        finally { ObjectFinallyHandler(); }
	}
	
    /// <summary>
    /// Forwards the schedule name string from the component to the serial output.
    /// </summary>
    public void ONNAMECHANGE(object __sender__, SerialEventArgs ARGS)
	{
        BellScheduleComponent __component__ = (BellScheduleComponent)__sender__;
        try
        {
            Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            CURRENT_BELL_SCHEDULE_NAME.UpdateValue(ARGS.payload);
        }
        finally { ObjectFinallyHandler(); }
	}

    #endregion Event Callbacks

    #region Delegates
    /// <summary>
    /// Reads the analog input at the moment of the push, not when it changed. If
    /// NEW_TODAYS_BELL_SCHEDULE holds 3 when the button is pushed, SetCurrentBellSchedule(3) is
    /// called, so the analog value must be set before the push.
    /// </summary>
    object SET_TODAYS_BELL_SCHEDULE_OnPush_0(Object __EventInfo__)
    {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            COMPONENT.SetCurrentBellSchedule(NEW_TODAYS_BELL_SCHEDULE.UshortValue);
        }
        catch (Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        // The input handler signature requires an object return, so the module returns itself.
        return this;
    }

    /// <summary>
    /// Each push triggers one Poll call; any results come back through the change events, not
    /// through this return value.
    /// </summary>
    object POLL_OnPush_1(Object __EventInfo__)
    {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            COMPONENT.Poll();
        }
        catch (Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
    }

    #endregion Delegates
    #region Utility Functions
    /// <summary>
    /// Returns 1 for null and 0 otherwise, an integer result in place of a bool.
    /// </summary>
    public int IsNull(object obj) { return obj == null ? 1 : 0; }
    #endregion Utility Functions
    #region LOGOS_SPLUS_INITIALIZE
    public override object FunctionMain (object __obj__) 
    {
        try
        {
            Crestron.Logos.SplusObjects.SplusExecutionContext __context__ = SplusFunctionMainStartCode();

            // Waits for initialization to complete before the outputs are touched or the component
            // is wired up.
            WaitForInitializationComplete();
            RESETOUTPUTS(__context__);
            // Each subscription is taken under the shared lock and released in a finally block, so
            // a failing += cannot leave the lock held.
            g_criticalSection.Enter();
            try
            {
            COMPONENT.OnInitializedChange += ONINITIALIZEDCHANGE;
            }
            finally
            {
            g_criticalSection.Leave();
            }
            g_criticalSection.Enter();
            try
            {
            COMPONENT.OnIndexChange += ONINDEXCHANGE;
            }
            finally
            {
            g_criticalSection.Leave();
            }
            g_criticalSection.Enter();
            try
            {
            COMPONENT.OnNameChange += ONNAMECHANGE;
            }
            finally
            {
            g_criticalSection.Leave();
            }
            // Configure runs only after all three handlers are attached, so change events raised
            // while configuring still reach the outputs.
            COMPONENT.Configure(COMMAND_PROCESSOR_ID.Value);
        }
        catch (Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
        return __obj__;
    }
    
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM(this);
        
        // Every signal is created with its index constant and also added to the matching list
        // under that same index.
        SET_TODAYS_BELL_SCHEDULE = new Crestron.Logos.SplusObjects.DigitalInput( SET_TODAYS_BELL_SCHEDULE__DigitalInput__, this );
        m_DigitalInputList.Add( SET_TODAYS_BELL_SCHEDULE__DigitalInput__, SET_TODAYS_BELL_SCHEDULE );
        
        POLL = new Crestron.Logos.SplusObjects.DigitalInput( POLL__DigitalInput__, this );
        m_DigitalInputList.Add( POLL__DigitalInput__, POLL );
        
        IS_INITIALIZED = new Crestron.Logos.SplusObjects.DigitalOutput( IS_INITIALIZED__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_INITIALIZED__DigitalOutput__, IS_INITIALIZED );
        
        NEW_TODAYS_BELL_SCHEDULE = new Crestron.Logos.SplusObjects.AnalogInput( NEW_TODAYS_BELL_SCHEDULE__AnalogSerialInput__, this );
        m_AnalogInputList.Add( NEW_TODAYS_BELL_SCHEDULE__AnalogSerialInput__, NEW_TODAYS_BELL_SCHEDULE );
        
        CURRENT_BELL_SCHEDULE_INDEX = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_BELL_SCHEDULE_INDEX__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_BELL_SCHEDULE_INDEX__AnalogSerialOutput__, CURRENT_BELL_SCHEDULE_INDEX );
        
        CURRENT_BELL_SCHEDULE_NAME = new Crestron.Logos.SplusObjects.StringOutput( CURRENT_BELL_SCHEDULE_NAME__AnalogSerialOutput__, this );
        m_StringOutputList.Add( CURRENT_BELL_SCHEDULE_NAME__AnalogSerialOutput__, CURRENT_BELL_SCHEDULE_NAME );
        
        COMMAND_PROCESSOR_ID = new Crestron.Logos.SplusObjects.UShortParameter( COMMAND_PROCESSOR_ID__Parameter__, this );
        m_ParameterList.Add( COMMAND_PROCESSOR_ID__Parameter__, COMMAND_PROCESSOR_ID );
        
        
        // Only rising pushes are handled; releases on either input do nothing here.
        SET_TODAYS_BELL_SCHEDULE.OnDigitalPush.Add( new InputChangeHandlerWrapper( SET_TODAYS_BELL_SCHEDULE_OnPush_0, true ) );
        POLL.OnDigitalPush.Add( new InputChangeHandlerWrapper( POLL_OnPush_1, true ) );
        
        // SplusNVRAM declares no fields, so nothing is kept in nonvolatile memory.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    public override void LogosSimplSharpInitialize()
    {
        // COMPONENT is created here and FunctionMain dereferences it, so this must run before
        // FunctionMain.
        COMPONENT  = new PelneTor.Atmosphere.BellScheduleComponent();
    }
    
    
    public UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_BELL_SCHEDULE_COMPONENT ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    #endregion LOGOS_SPLUS_INITIALIZE

    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    }

    /// <summary>
    /// Wraps CEvent and turns each bool result into 1 or 0.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        public void Close() { base.Close(); }
        public int Reset() { return base.Reset() ? 1 : 0; }
        public int Set() { return base.Set() ? 1 : 0; }
        public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }

    /// <summary>
    /// Wraps CMutex the same way: WaitForMutex returns 1 on success and 0 otherwise.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        public void Close() { base.Close(); }
        public void ReleaseMutex() { base.ReleaseMutex(); }
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
    }
}
}
