/*
 * Connects SIMPL signals to a PelneTor.Atmosphere.MixComponent. Digital and analog inputs become
 * calls on the component, and the component's change events write the module's outputs.
 * LogosSplusInitialize builds and registers the signals and attaches push and release handlers,
 * and LogosSimplSharpInitialize creates the component. FunctionMain then waits for initialization,
 * zeroes the outputs, subscribes eight callbacks and calls Configure with the three parameters.
 * After that reset, outputs change only inside the callbacks, so a command's effect shows up only
 * when the component reports back. The component object is the one piece of state that handlers
 * and callbacks share.
 */
using System;
using Crestron.SimplSharp;
using Crestron.SimplSharp.Ssh;
using Crestron.SimplSharp.Ssh.Common;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;


namespace UserModule_PELNETOR_ATMOSPHERE_V1_0_MIX_COMPONENT
{
    /// <summary>
    /// Each instance owns its own signal objects and its own component. The lock declared below is
    /// static, so all instances of this class share it.
    /// </summary>
    public class UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_MIX_COMPONENT : SplusObject
    {
        /// <summary>
        /// Because it is static, every instance serializes its event subscriptions in FunctionMain
        /// on this one lock. It guards only those += statements, not the handlers or the callbacks.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Slot indexes for each signal kind. Each one is passed to the signal's constructor and
        /// used as its key in the matching list in LogosSplusInitialize. Digital and analog
        /// numbering both start at 0 because they are kept in separate lists.
        /// </summary>
        private const uint LEVEL_UP__DigitalInput__ = 0;
        private const uint LEVEL_DOWN__DigitalInput__ = 1;
        private const uint SET_NEW_LEVEL_DB__DigitalInput__ = 2;
        private const uint SET_NEW_LEVEL_PERCENT__DigitalInput__ = 3;
        private const uint MUTE_ON__DigitalInput__ = 4;
        private const uint MUTE_OFF__DigitalInput__ = 5;
        private const uint MUTE_TOGGLE__DigitalInput__ = 6;
        private const uint POLL__DigitalInput__ = 7;
        private const uint ENABLE_METERING__DigitalInput__ = 8;
        /// <summary>
        /// The analog setpoints have no change handler. They are read only when the matching
        /// SET_NEW_LEVEL push samples them.
        /// </summary>
        private const uint NEW_LEVEL_DB__AnalogSerialInput__ = 0;
        private const uint NEW_LEVEL_PERCENT__AnalogSerialInput__ = 1;
        /// <summary>
        /// Digital outputs are numbered from 0 in their own list, like the inputs.
        /// </summary>
        private const uint IS_INITIALIZED__DigitalOutput__ = 0;
        private const uint IS_MUTED__DigitalOutput__ = 1;
        private const uint IS_METERING_ENABLED__DigitalOutput__ = 2;
        /// <summary>
        /// MIX_NAME takes index 4 in the same numbering as the four analog outputs, but it is
        /// registered in the string output list instead.
        /// </summary>
        private const uint CURRENT_LEVEL_DB__AnalogSerialOutput__ = 0;
        private const uint CURRENT_METER_DB__AnalogSerialOutput__ = 1;
        private const uint CURRENT_LEVEL_PERCENT__AnalogSerialOutput__ = 2;
        private const uint CURRENT_METER_PERCENT__AnalogSerialOutput__ = 3;
        private const uint MIX_NAME__AnalogSerialOutput__ = 4;
        /// <summary>
        /// Parameters are numbered from 10 to 12. Their values are read once, when FunctionMain
        /// passes them to Configure.
        /// </summary>
        private const uint COMMAND_PROCESSOR_ID__Parameter__ = 10;
        private const uint PARAMETER_INDEX__Parameter__ = 11;
        private const uint STEP_SIZE_DB__Parameter__ = 12;
        
        private Crestron.Logos.SplusObjects.DigitalInput LEVEL_UP;
        private Crestron.Logos.SplusObjects.DigitalInput LEVEL_DOWN;
        private Crestron.Logos.SplusObjects.DigitalInput SET_NEW_LEVEL_DB;
        private Crestron.Logos.SplusObjects.DigitalInput SET_NEW_LEVEL_PERCENT;
        private Crestron.Logos.SplusObjects.DigitalInput MUTE_ON;
        private Crestron.Logos.SplusObjects.DigitalInput MUTE_OFF;
        private Crestron.Logos.SplusObjects.DigitalInput MUTE_TOGGLE;
        private Crestron.Logos.SplusObjects.DigitalInput POLL;
        private Crestron.Logos.SplusObjects.DigitalInput ENABLE_METERING;
        private Crestron.Logos.SplusObjects.AnalogInput NEW_LEVEL_DB;
        private Crestron.Logos.SplusObjects.AnalogInput NEW_LEVEL_PERCENT;
        private Crestron.Logos.SplusObjects.DigitalOutput IS_INITIALIZED;
        private Crestron.Logos.SplusObjects.DigitalOutput IS_MUTED;
        private Crestron.Logos.SplusObjects.DigitalOutput IS_METERING_ENABLED;
        private Crestron.Logos.SplusObjects.AnalogOutput CURRENT_LEVEL_DB;
        private Crestron.Logos.SplusObjects.AnalogOutput CURRENT_METER_DB;
        private Crestron.Logos.SplusObjects.AnalogOutput CURRENT_LEVEL_PERCENT;
        private Crestron.Logos.SplusObjects.AnalogOutput CURRENT_METER_PERCENT;
        private Crestron.Logos.SplusObjects.StringOutput MIX_NAME;
        private Crestron.Logos.SplusObjects.UShortParameter COMMAND_PROCESSOR_ID;
        private Crestron.Logos.SplusObjects.UShortParameter PARAMETER_INDEX;
        private Crestron.Logos.SplusObjects.UShortParameter STEP_SIZE_DB;
        /// <summary>
        /// Created in LogosSimplSharpInitialize. Every input handler calls into this object, and
        /// every callback is attached to its events in FunctionMain.
        /// </summary>
        private PelneTor.Atmosphere.MixComponent COMPONENT;
        
        /// <summary>
        /// Puts every output into an idle state: digitals 0, analogs 0, name empty. FunctionMain
        /// calls it before subscribing, so the outputs read zero and empty until the component
        /// raises its first events.
        /// </summary>
        private void RESETOUTPUTS ( SplusExecutionContext __context__ ) 
            { 
            __context__.SourceCodeLine = 118;
            IS_INITIALIZED . Value = (int) ( 0 ) ; 
            __context__.SourceCodeLine = 119;
            IS_MUTED . Value = (int) ( 0 ) ; 
            __context__.SourceCodeLine = 120;
            IS_METERING_ENABLED . Value = (int) ( 0 ) ; 
            __context__.SourceCodeLine = 123;
            CURRENT_LEVEL_DB  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 124;
            CURRENT_METER_DB  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 125;
            CURRENT_LEVEL_PERCENT  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 126;
            CURRENT_METER_PERCENT  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 129;
            MIX_NAME  .UpdateValue ( ""  ) ; 
            
            }
            
        /// <summary>
        /// Push half of ENABLE_METERING. Together with the release handler, the request follows the
        /// input: 1 while it is high, 0 once it is released. IS_METERING_ENABLED itself changes
        /// only in ONMETERINGENABLEDCHANGE.
        /// </summary>
        object ENABLE_METERING_OnPush_10 ( Object __EventInfo__ )
        
            { 
            // Each push and release handler has the same shape. It casts the event info, opens an
            // S+ thread context, forwards one call to the component, hands any exception to
            // ObjectCatchHandler and always runs ObjectFinallyHandler with the signal args.
            Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
                __SignalEventArg__.SourceCodeLine = 230;
                ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  EnableMetering (
 (ushort) ( 1 ) ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__context__); }
            return this;
            
        }
        
    /// <summary>
    /// Callback for the component's initialized event. The payload is written straight to
    /// IS_INITIALIZED, so the output mirrors whatever the component reports, and a 0 payload clears
    /// it.
    /// </summary>
    public void ONINITIALIZEDCHANGE ( Object __sender__, PelneTor.Atmosphere.UInt16EventArgs ARGS )
        { 
        PelneTor.Atmosphere.MixComponent InputChangeDelegationSenderVariable = (PelneTor.Atmosphere.MixComponent)__sender__;
        
        // Callbacks have try/finally but no catch. An exception here therefore goes back to
        // whatever raised the component event, while the input handlers pass theirs to
        // ObjectCatchHandler.
        try
        {
            // Callbacks are invoked by the component rather than by a signal change. They open
            // their context with the delegate variant of the thread-start call, which takes no
            // signal args.
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode ();
            __context__.SourceCodeLine = 136;
            // UInt16EventArgs is cast to CustomEventArgs<ushort> to reach payload. The cast throws
            // if the args are of some other type.
            IS_INITIALIZED . Value = (int) ( (PelneTor.Atmosphere.CustomEventArgs<ushort>)ARGS).payload ; 
            
        }
        finally
        {
            ObjectFinallyHandler();
        }
        
        }
        
    /// <summary>
    /// Writes the component's name string to MIX_NAME through UpdateValue, the same call
    /// RESETOUTPUTS uses to clear it.
    /// </summary>
    public void ONNAMECHANGE ( Object __sender__, PelneTor.Atmosphere.SerialEventArgs ARGS )
        { 
        PelneTor.Atmosphere.MixComponent InputChangeDelegationSenderVariable = (PelneTor.Atmosphere.MixComponent)__sender__;
        
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode ();
            __context__.SourceCodeLine = 141;
            MIX_NAME  .UpdateValue ( ((PelneTor.Atmosphere.CustomEventArgs<string>)ARGS).payload  ) ; 
            
        }
        finally
        {
            ObjectFinallyHandler();
        }
        
        }
        
    /// <summary>
    /// The level in dB is a signed short, but analog outputs are unsigned. The unchecked cast keeps
    /// the bit pattern, so a payload of -20 appears on CURRENT_LEVEL_DB as 65516 (65536 - 20), and
    /// the receiving logic must read it as signed to get -20 back.
    /// </summary>
    public void ONLEVELDBCHANGE ( Object __sender__, PelneTor.Atmosphere.Int16EventArgs ARGS )
        { 
        PelneTor.Atmosphere.MixComponent InputChangeDelegationSenderVariable = (PelneTor.Atmosphere.MixComponent)__sender__;
        
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode ();
            __context__.SourceCodeLine = 146;
            CURRENT_LEVEL_DB  .Value = (ushort) ( (PelneTor.Atmosphere.CustomEventArgs<short>)ARGS).payload ; 
            
        }
        finally
        {
            ObjectFinallyHandler();
        }
        
        }
        
    /// <summary>
    /// Uses the same signed-to-unsigned cast as the level callback. A meter reading of -60 is
    /// output as 65476, and 0 stays 0.
    /// </summary>
    public void ONMETERDBCHANGE ( Object __sender__, PelneTor.Atmosphere.Int16EventArgs ARGS )
        { 
        PelneTor.Atmosphere.MixComponent InputChangeDelegationSenderVariable = (PelneTor.Atmosphere.MixComponent)__sender__;
        
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode ();
            __context__.SourceCodeLine = 151;
            CURRENT_METER_DB  .Value = (ushort) ( (PelneTor.Atmosphere.CustomEventArgs<short>)ARGS).payload ; 
            
        }
        finally
        {
            ObjectFinallyHandler();
        }
        
        }
        
    /// <summary>
    /// The percent payload is already a ushort, so it is written with no reinterpretation or
    /// scaling. Its range is whatever the component sends.
    /// </summary>
    public void ONLEVELPERCENTCHANGE ( Object __sender__, PelneTor.Atmosphere.UInt16EventArgs ARGS )
        { 
        PelneTor.Atmosphere.MixComponent InputChangeDelegationSenderVariable = (PelneTor.Atmosphere.MixComponent)__sender__;
        
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode ();
            __context__.SourceCodeLine = 156;
            CURRENT_LEVEL_PERCENT  .Value = (ushort) ( (PelneTor.Atmosphere.CustomEventArgs<ushort>)ARGS).payload ; 
            
        }
        finally
        {
            ObjectFinallyHandler();
        }
        
        }
        
    /// <summary>
    /// The meter percent is passed through exactly as the level percent is, with no scaling here.
    /// </summary>
    public void ONMETERPERCENTCHANGE ( Object __sender__, PelneTor.Atmosphere.UInt16EventArgs ARGS )
        { 
        PelneTor.Atmosphere.MixComponent InputChangeDelegationSenderVariable = (PelneTor.Atmosphere.MixComponent)__sender__;
        
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode ();
            __context__.SourceCodeLine = 161;
            CURRENT_METER_PERCENT  .Value = (ushort) ( (PelneTor.Atmosphere.CustomEventArgs<ushort>)ARGS).payload ; 
            
        }
        finally
        {
            ObjectFinallyHandler();
        }
        
        }
        
    /// <summary>
    /// Mute state comes only from this callback. MUTE_ON, MUTE_OFF and MUTE_TOGGLE never write
    /// IS_MUTED, so the output keeps its old value until the component raises this event.
    /// </summary>
    public void ONMUTECHANGE ( Object __sender__, PelneTor.Atmosphere.UInt16EventArgs ARGS )
        { 
        PelneTor.Atmosphere.MixComponent InputChangeDelegationSenderVariable = (PelneTor.Atmosphere.MixComponent)__sender__;
        
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode ();
            __context__.SourceCodeLine = 166;
            IS_MUTED . Value = (int) ( (PelneTor.Atmosphere.CustomEventArgs<ushort>)ARGS).payload ; 
            
        }
        finally
        {
            ObjectFinallyHandler();
        }
        
        }
        
    /// <summary>
    /// IS_METERING_ENABLED shows the component's report, not the ENABLE_METERING input. The two can
    /// differ until this callback fires.
    /// </summary>
    public void ONMETERINGENABLEDCHANGE ( Object __sender__, PelneTor.Atmosphere.UInt16EventArgs ARGS )
        { 
        PelneTor.Atmosphere.MixComponent InputChangeDelegationSenderVariable = (PelneTor.Atmosphere.MixComponent)__sender__;
        
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode ();
            __context__.SourceCodeLine = 171;
            IS_METERING_ENABLED . Value = (int) ( (PelneTor.Atmosphere.CustomEventArgs<ushort>)ARGS).payload ; 
            
        }
        finally
        {
            ObjectFinallyHandler();
        }
        
        }
        
    /// <summary>
    /// Pushing LEVEL_UP starts a ramp, and the matching release handler stops it. The ramp
    /// therefore lasts as long as the input is held.
    /// </summary>
    object LEVEL_UP_OnPush_0 ( Object __EventInfo__ )
    
        { 
        Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
            __SignalEventArg__.SourceCodeLine = 180;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  RampLevelUp (  ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__context__); }
        return this;
        
    }
    
/// <summary>
/// LEVEL_UP's release calls the same RampLevelStop as LEVEL_DOWN's release. The stop call carries
/// no direction.
/// </summary>
object LEVEL_UP_OnRelease_1 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 185;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  RampLevelStop (  ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

/// <summary>
/// Starts a downward ramp that runs until release. No step or rate is passed here; the only step
/// value the module hands over is STEP_SIZE_DB, given to Configure at start-up.
/// </summary>
object LEVEL_DOWN_OnPush_2 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 190;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  RampLevelDown (  ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

object LEVEL_DOWN_OnRelease_3 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 195;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  RampLevelStop (  ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

/// <summary>
/// The setpoint is sampled from NEW_LEVEL_DB only on the rising edge of SET_NEW_LEVEL_DB, so
/// changing the analog alone sends nothing. It is read through ShortValue and passed as a short,
/// the input-side counterpart of the signed cast in the dB callbacks.
/// </summary>
object SET_NEW_LEVEL_DB_OnPush_4 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 200;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  SetLevelDb (  (short) ( NEW_LEVEL_DB  .ShortValue) ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

/// <summary>
/// The percent setpoint is sampled on a push of SET_NEW_LEVEL_PERCENT and passed unsigned. No range
/// check is made in this module.
/// </summary>
object SET_NEW_LEVEL_PERCENT_OnPush_5 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 205;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  SetLevelPercent (  (ushort) ( NEW_LEVEL_PERCENT  .UshortValue) ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

/// <summary>
/// MUTE_ON and MUTE_OFF send a fixed state, 1 and 0, so a repeated push requests the same state
/// again. MUTE_TOGGLE instead leaves the resulting state to ToggleMute.
/// </summary>
object MUTE_ON_OnPush_6 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 210;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  SetMute (  (ushort) ( 1 ) ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

object MUTE_OFF_OnPush_7 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 215;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  SetMute (  (ushort) ( 0 ) ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

/// <summary>
/// ToggleMute takes no argument. The resulting state is decided by the component and reaches
/// IS_MUTED only through ONMUTECHANGE.
/// </summary>
object MUTE_TOGGLE_OnPush_8 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 220;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  ToggleMute (  ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

/// <summary>
/// Poll is called through the BaseComponent cast. Every other handler and subscription casts to
/// BaseInputOutputComponent.
/// </summary>
object POLL_OnPush_9 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 225;
        ((PelneTor.Atmosphere.BaseComponent)COMPONENT ) .  Poll (  ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

/// <summary>
/// Release half of ENABLE_METERING: it requests metering off (0) whenever the input falls.
/// </summary>
object ENABLE_METERING_OnRelease_11 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __context__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __SignalEventArg__ = SplusThreadStartCode(__context__);
        __SignalEventArg__.SourceCodeLine = 235;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  EnableMetering (  (ushort) ( 0 ) ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__context__); }
    return this;
    
}

/// <summary>
/// Runs once at module start, in this order: wait for initialization, reset outputs, attach all
/// eight callbacks, then Configure. Because Configure comes last, any event the component raises
/// while configuring already finds its callback attached and reaches an output.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        __context__.SourceCodeLine = 244;
        // Nothing below writes an output or touches the component until the runtime reports
        // initialization complete.
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 245;
        RESETOUTPUTS (  __context__  ) ; 
        __context__.SourceCodeLine = 247;
        // Each += has its own Enter/Leave pair with Leave in finally. If one subscription throws,
        // the static lock is released before ObjectCatchHandler runs, and the remaining
        // subscriptions and Configure are skipped.
        g_criticalSection . Enter ( ) ; 
        
            try 
            { 
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  OnInitializedChange  += new PelneTor.Atmosphere.UInt16Callback ( ONINITIALIZEDCHANGE ) ;
            
        }
        finally
        { 
            g_criticalSection . Leave ( ) ; 
            }
        
        __context__.SourceCodeLine = 248;
        g_criticalSection . Enter ( ) ; 
        
            try 
            { 
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  OnNameChange  += new PelneTor.Atmosphere.SerialCallback ( ONNAMECHANGE ) ;
            
        }
        finally
        { 
            g_criticalSection . Leave ( ) ; 
            }
        
        __context__.SourceCodeLine = 249;
        g_criticalSection . Enter ( ) ; 
        
            try 
            { 
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  OnLevelDbChange  += new PelneTor.Atmosphere.Int16Callback ( ONLEVELDBCHANGE ) ;
            
        }
        finally
        { 
            g_criticalSection . Leave ( ) ; 
            }
        
        __context__.SourceCodeLine = 250;
        g_criticalSection . Enter ( ) ; 
        
            try 
            { 
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  OnMeterDbChange  += new PelneTor.Atmosphere.Int16Callback ( ONMETERDBCHANGE ) ;
            
        }
        finally
        { 
            g_criticalSection . Leave ( ) ; 
            }
        
        __context__.SourceCodeLine = 251;
        g_criticalSection . Enter ( ) ; 
        
            try 
            { 
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  OnLevelPercentChange  += new PelneTor.Atmosphere.UInt16Callback ( ONLEVELPERCENTCHANGE ) ;
            
        }
        finally
        { 
            g_criticalSection . Leave ( ) ; 
            }
        
        __context__.SourceCodeLine = 252;
        g_criticalSection . Enter ( ) ; 
        
            try 
            { 
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  OnMeterPercentChange  += new PelneTor.Atmosphere.UInt16Callback ( ONMETERPERCENTCHANGE ) ;
            
        }
        finally
        { 
            g_criticalSection . Leave ( ) ; 
            }
        
        __context__.SourceCodeLine = 253;
        g_criticalSection . Enter ( ) ; 
        
            try 
            { 
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  OnMuteChange  += new PelneTor.Atmosphere.UInt16Callback ( ONMUTECHANGE ) ;
            
        }
        finally
        { 
            g_criticalSection . Leave ( ) ; 
            }
        
        __context__.SourceCodeLine = 254;
        g_criticalSection . Enter ( ) ; 
        
            try 
            { 
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  OnMeteringEnabledChange  += new PelneTor.Atmosphere.UInt16Callback ( ONMETERINGENABLEDCHANGE ) ;
            
        }
        finally
        { 
            g_criticalSection . Leave ( ) ; 
            }
        
        // The three parameter values are cast to ushort and read only here. No other code in the
        // module reads them again.
        __context__.SourceCodeLine = 256;
        ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT ) .  Configure (  (ushort) ( COMMAND_PROCESSOR_ID  .Value ) , (ushort)( PARAMETER_INDEX  .Value ) , (ushort)( STEP_SIZE_DB  .Value )  ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    return __obj__;
    }
    
    /// <summary>
    /// Builds every signal object and registers it under its index constant, then attaches the
    /// input handlers. The NVRAM structure is set up last and assigned to NVRAM.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        LEVEL_UP = new Crestron.Logos.SplusObjects.DigitalInput( LEVEL_UP__DigitalInput__, this );
        m_DigitalInputList.Add( LEVEL_UP__DigitalInput__, LEVEL_UP );
        
        LEVEL_DOWN = new Crestron.Logos.SplusObjects.DigitalInput( LEVEL_DOWN__DigitalInput__, this );
        m_DigitalInputList.Add( LEVEL_DOWN__DigitalInput__, LEVEL_DOWN );
        
        SET_NEW_LEVEL_DB = new Crestron.Logos.SplusObjects.DigitalInput( SET_NEW_LEVEL_DB__DigitalInput__, this );
        m_DigitalInputList.Add( SET_NEW_LEVEL_DB__DigitalInput__, SET_NEW_LEVEL_DB );
        
        SET_NEW_LEVEL_PERCENT = new Crestron.Logos.SplusObjects.DigitalInput( SET_NEW_LEVEL_PERCENT__DigitalInput__, this );
        m_DigitalInputList.Add( SET_NEW_LEVEL_PERCENT__DigitalInput__, SET_NEW_LEVEL_PERCENT );
        
        MUTE_ON = new Crestron.Logos.SplusObjects.DigitalInput( MUTE_ON__DigitalInput__, this );
        m_DigitalInputList.Add( MUTE_ON__DigitalInput__, MUTE_ON );
        
        MUTE_OFF = new Crestron.Logos.SplusObjects.DigitalInput( MUTE_OFF__DigitalInput__, this );
        m_DigitalInputList.Add( MUTE_OFF__DigitalInput__, MUTE_OFF );
        
        MUTE_TOGGLE = new Crestron.Logos.SplusObjects.DigitalInput( MUTE_TOGGLE__DigitalInput__, this );
        m_DigitalInputList.Add( MUTE_TOGGLE__DigitalInput__, MUTE_TOGGLE );
        
        POLL = new Crestron.Logos.SplusObjects.DigitalInput( POLL__DigitalInput__, this );
        m_DigitalInputList.Add( POLL__DigitalInput__, POLL );
        
        ENABLE_METERING = new Crestron.Logos.SplusObjects.DigitalInput( ENABLE_METERING__DigitalInput__, this );
        m_DigitalInputList.Add( ENABLE_METERING__DigitalInput__, ENABLE_METERING );
        
        IS_INITIALIZED = new Crestron.Logos.SplusObjects.DigitalOutput( IS_INITIALIZED__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_INITIALIZED__DigitalOutput__, IS_INITIALIZED );
        
        IS_MUTED = new Crestron.Logos.SplusObjects.DigitalOutput( IS_MUTED__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_MUTED__DigitalOutput__, IS_MUTED );
        
        IS_METERING_ENABLED = new Crestron.Logos.SplusObjects.DigitalOutput( IS_METERING_ENABLED__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_METERING_ENABLED__DigitalOutput__, IS_METERING_ENABLED );
        
        NEW_LEVEL_DB = new Crestron.Logos.SplusObjects.AnalogInput( NEW_LEVEL_DB__AnalogSerialInput__, this );
        m_AnalogInputList.Add( NEW_LEVEL_DB__AnalogSerialInput__, NEW_LEVEL_DB );
        
        NEW_LEVEL_PERCENT = new Crestron.Logos.SplusObjects.AnalogInput( NEW_LEVEL_PERCENT__AnalogSerialInput__, this );
        m_AnalogInputList.Add( NEW_LEVEL_PERCENT__AnalogSerialInput__, NEW_LEVEL_PERCENT );
        
        CURRENT_LEVEL_DB = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_LEVEL_DB__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_LEVEL_DB__AnalogSerialOutput__, CURRENT_LEVEL_DB );
        
        CURRENT_METER_DB = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_METER_DB__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_METER_DB__AnalogSerialOutput__, CURRENT_METER_DB );
        
        CURRENT_LEVEL_PERCENT = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_LEVEL_PERCENT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_LEVEL_PERCENT__AnalogSerialOutput__, CURRENT_LEVEL_PERCENT );
        
        CURRENT_METER_PERCENT = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_METER_PERCENT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_METER_PERCENT__AnalogSerialOutput__, CURRENT_METER_PERCENT );
        
        MIX_NAME = new Crestron.Logos.SplusObjects.StringOutput( MIX_NAME__AnalogSerialOutput__, this );
        m_StringOutputList.Add( MIX_NAME__AnalogSerialOutput__, MIX_NAME );
        
        COMMAND_PROCESSOR_ID = new Crestron.Logos.SplusObjects.UShortParameter( COMMAND_PROCESSOR_ID__Parameter__, this );
        m_ParameterList.Add( COMMAND_PROCESSOR_ID__Parameter__, COMMAND_PROCESSOR_ID );
        
        PARAMETER_INDEX = new Crestron.Logos.SplusObjects.UShortParameter( PARAMETER_INDEX__Parameter__, this );
        m_ParameterList.Add( PARAMETER_INDEX__Parameter__, PARAMETER_INDEX );
        
        STEP_SIZE_DB = new Crestron.Logos.SplusObjects.UShortParameter( STEP_SIZE_DB__Parameter__, this );
        m_ParameterList.Add( STEP_SIZE_DB__Parameter__, STEP_SIZE_DB );
        
        
        // LEVEL_UP, LEVEL_DOWN and ENABLE_METERING get both push and release handlers; the other
        // inputs get push only, so releasing them does nothing.
        LEVEL_UP.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LEVEL_UP_OnPush_0, true ) );
        LEVEL_UP.OnDigitalRelease.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LEVEL_UP_OnRelease_1, true ) );
        LEVEL_DOWN.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LEVEL_DOWN_OnPush_2, true ) );
        LEVEL_DOWN.OnDigitalRelease.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( LEVEL_DOWN_OnRelease_3, true ) );
        SET_NEW_LEVEL_DB.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( SET_NEW_LEVEL_DB_OnPush_4, true ) );
        SET_NEW_LEVEL_PERCENT.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( SET_NEW_LEVEL_PERCENT_OnPush_5, true ) );
        MUTE_ON.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( MUTE_ON_OnPush_6, true ) );
        MUTE_OFF.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( MUTE_OFF_OnPush_7, true ) );
        MUTE_TOGGLE.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( MUTE_TOGGLE_OnPush_8, true ) );
        POLL.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( POLL_OnPush_9, true ) );
        ENABLE_METERING.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( ENABLE_METERING_OnPush_10, true ) );
        ENABLE_METERING.OnDigitalRelease.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( ENABLE_METERING_OnRelease_11, true ) );
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
    }
    
    /// <summary>
    /// Every handler, every subscription in FunctionMain and the Configure call dereference
    /// COMPONENT, so it has to be set before any of them runs.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        COMPONENT = new PelneTor.Atmosphere.MixComponent();
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding straight to SplusObject. All
    /// setup happens in the two Logos initialize overrides.
    /// </summary>
    public UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_MIX_COMPONENT ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// These wrappers turn the bool results of CEvent and CMutex into 1 or 0, the integer truth
    /// values S+ code works with.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        public void Close() { base.Close(); }
        public int Reset() { return base.Reset() ? 1 : 0; }
        public int Set() { return base.Set() ? 1 : 0; }
        public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        public void Close() { base.Close(); }
        public void ReleaseMutex() { base.ReleaseMutex(); }
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
    }
     /// <summary>
     /// Returns 1 for null and 0 otherwise, in the same integer-truth style.
     /// </summary>
     public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
    /// <summary>
    /// Declares no members of its own, so this module adds no fields to the NVRAM structure.
    /// </summary>
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
    }
    
    /// <summary>
    /// Set in LogosSplusInitialize and then exposed through the base NVRAM property.
    /// </summary>
    SplusNVRAM _SplusNVRAM = null;
    
}
}
