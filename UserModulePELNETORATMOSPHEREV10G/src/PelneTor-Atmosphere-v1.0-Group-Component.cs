/*
 * Connects the digital and analog signals of a SIMPL+ module instance to a PelneTor.Atmosphere
 * GroupComponent. Input pushes and releases call methods on the component to ramp, set or mute the
 * level, pick a source, switch the group active, poll, or turn metering on and off. Change
 * callbacks raised by the component write the reported values back to the matching outputs.
 * LogosSimplSharpInitialize creates the component and LogosSplusInitialize builds and wires the
 * signals. FunctionMain then clears the outputs, subscribes the callbacks under a lock shared by
 * every instance, and only then configures the component from the three parameters.
 */
using System;
using Crestron.SimplSharp;                          	// For Basic SIMPL# Classes
using Crestron.SimplSharpPro;                       	// For Basic SIMPL#Pro classes
using Crestron.SimplSharpPro.CrestronThread;        	// For Threading
using Crestron.SimplSharpPro.Diagnostics;		    	// For System Monitoring
using Crestron.SimplSharp.CrestronIO;
using Crestron.SimplSharpPro.CrestronSockets;
using Crestron.SimplSharpPro.DeviceSupport; 			// For Generic Device Support
using Crestron.Logos.SplusObjects;


using Crestron.SimplSharp.CrestronSockets;
using SimplSharpArrayHelper;
using SimplSharpArrayHelper.Dictionaries;
using SimplSharpArrayHelper.Interfaces;
using PelneTor.Atmosphere;


namespace UserModule_PELNETOR_ATMOSPHERE_V1_0_GROUP_COMPONENT
{
    /// <summary>
    /// Each instance owns one GroupComponent in COMPONENT, and every input handler and callback in
    /// the class works on that single object.
    /// </summary>
    public class UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_GROUP_COMPONENT : SplusObject
    {
        

        
        #region Constants

        //
        //  Input Sig Array Index
        //
        const uint LEVEL_UP__DigitalInput__ = 0;
            /// <summary>
            /// Digital inputs are numbered 0 to 12 and analog inputs start again at 0, so the two
            /// kinds use separate index spaces. Each constant is used twice in
            /// LogosSplusInitialize: once to construct the signal and once as its key in the
            /// matching input list. Changing one number alone moves that signal to a different pin.
            /// </summary>
            const uint LEVEL_DOWN__DigitalInput__ = 1;
            const uint SET_NEW_LEVEL_DB__DigitalInput__ = 2;
            const uint SET_NEW_LEVEL_PERCENT__DigitalInput__ = 3;
            const uint SET_NEW_SOURCE__DigitalInput__ = 4;
            const uint MUTE_ON__DigitalInput__ = 5;
            const uint MUTE_OFF__DigitalInput__ = 6;
            const uint MUTE_TOGGLE__DigitalInput__ = 7;
            const uint ACTIVE_ON__DigitalInput__ = 8;
            const uint ACTIVE_OFF__DigitalInput__ = 9;
            const uint ACTIVE_TOGGLE__DigitalInput__ = 10;
            const uint POLL__DigitalInput__ = 11;
            const uint ENABLE_METERING__DigitalInput__ = 12;
            const uint NEW_LEVEL_DB__AnalogSerialInput__ = 0;
            const uint NEW_LEVEL_PERCENT__AnalogSerialInput__ = 1;
            const uint NEW_SOURCE__AnalogSerialInput__ = 2;
            
            
            
            
        //
        //  Output Sig Array Index
        //
        const uint IS_INITIALIZED__DigitalOutput__ = 0;
            /// <summary>
            /// Digital outputs run from 0 to 3. The analog outputs and GROUP_NAME share one
            /// numbering, so the string output takes index 5 after the five analog outputs at 0 to
            /// 4.
            /// </summary>
            const uint IS_MUTED__DigitalOutput__ = 1;
            const uint IS_ACTIVE__DigitalOutput__ = 2;
            const uint IS_METERING_ENABLED__DigitalOutput__ = 3;
            const uint CURRENT_LEVEL_DB__AnalogSerialOutput__ = 0;
            const uint CURRENT_METER_DB__AnalogSerialOutput__ = 1;
            const uint CURRENT_LEVEL_PERCENT__AnalogSerialOutput__ = 2;
            const uint CURRENT_METER_PERCENT__AnalogSerialOutput__ = 3;
            const uint CURRENT_SOURCE__AnalogSerialOutput__ = 4;
            const uint GROUP_NAME__AnalogSerialOutput__ = 5;
            
        //
        //  Parameter Sig Array Index
        //
        const uint COMMAND_PROCESSOR_ID__Parameter__ = 10;
            /// <summary>
            /// Parameter indices start at 10 rather than 0. They are used both to construct each
            /// UShortParameter and as its key in m_ParameterList.
            /// </summary>
            const uint PARAMETER_INDEX__Parameter__ = 11;
            const uint STEP_SIZE_DB__Parameter__ = 12;
        #endregion


        #region Delegates

        
        
        #endregion
        #region Structure Definitions
        
        /// <summary>
        /// The structure declares no members of its own. LogosSplusInitialize still creates one
        /// instance, populates its attribute list and assigns it to NVRAM.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ){}
            

            
        }
        
        #endregion
        
        #region Variables

        /// <summary>
        /// Every signal field stays null until LogosSplusInitialize constructs it. Handlers and
        /// FunctionMain dereference these fields without any null check, so they rely on that
        /// initialization having run first.
        /// </summary>
        DigitalInput LEVEL_UP;
        DigitalInput LEVEL_DOWN;
        DigitalInput SET_NEW_LEVEL_DB;
        DigitalInput SET_NEW_LEVEL_PERCENT;
        DigitalInput SET_NEW_SOURCE;
        DigitalInput MUTE_ON;
        DigitalInput MUTE_OFF;
        DigitalInput MUTE_TOGGLE;
        DigitalInput ACTIVE_ON;
        DigitalInput ACTIVE_OFF;
        DigitalInput ACTIVE_TOGGLE;
        DigitalInput POLL;
        DigitalInput ENABLE_METERING;
        AnalogInput NEW_LEVEL_DB;
        AnalogInput NEW_LEVEL_PERCENT;
        AnalogInput NEW_SOURCE;
        DigitalOutput IS_INITIALIZED;
        DigitalOutput IS_MUTED;
        DigitalOutput IS_ACTIVE;
        DigitalOutput IS_METERING_ENABLED;
        AnalogOutput CURRENT_LEVEL_DB;
        AnalogOutput CURRENT_METER_DB;
        AnalogOutput CURRENT_LEVEL_PERCENT;
        AnalogOutput CURRENT_METER_PERCENT;
        AnalogOutput CURRENT_SOURCE;
        StringOutput GROUP_NAME;
        /// <summary>
        /// The three parameters are read once, in FunctionMain, and passed to Configure. A later
        /// change to their values does not reach the component unless Configure is called again.
        /// </summary>
        UShortParameter COMMAND_PROCESSOR_ID;
        UShortParameter PARAMETER_INDEX;
        UShortParameter STEP_SIZE_DB;
        /// <summary>
        /// Assigned in LogosSimplSharpInitialize. Handlers cast it to BaseInputOutputComponent,
        /// BaseInputOutputWithSourceComponent or BaseComponent, depending on where the called
        /// method is declared.
        /// </summary>
        private GroupComponent COMPONENT;

        private UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_GROUP_COMPONENT.SplusNVRAM _SplusNVRAM = null;
         
        /// <summary>
        /// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of a bool, which gives
        /// integer-style results.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() : base() {}
            public new void Close() { base.Close(); }
            public new int Reset() { return base.Reset() ? 1 : 0; }
            public new int Set() { return base.Set() ? 1 : 0; }
            public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
        
        /// <summary>
        /// Same wrapping for CMutex. WaitForMutex returns 1 when the base call returns true and 0
        /// otherwise.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() : base() {}
            public new void Close() { base.Close(); }
            public new void ReleaseMutex() { base.ReleaseMutex(); }
            public new int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        
        /// <summary>
        /// Returns 1 for a null reference and 0 for anything else, giving an integer result in
        /// place of a bool.
        /// </summary>
        public int IsNull( object obj )
        { 
            return (obj == null) ? 1 : 0;
        }
        
        /// <summary>
        /// The field is static, so one lock is shared by every instance of this class in the
        /// program. Callback subscriptions from different module instances therefore run one at a
        /// time.
        /// </summary>
        private static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        #endregion
        
        
        
        #region Functions

        /// <summary>
        /// Puts every output into a known starting state before any component callback can write to
        /// it. Digital flags and the level and meter analogs become 0, the source becomes 0xFFFF
        /// and the group name becomes empty.
        /// </summary>
        private void RESETOUTPUTS (  SplusExecutionContext __context__ ) 
            { 
            
            __context__.SourceCodeLine = 120;
            IS_INITIALIZED  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 121;
            IS_MUTED  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 122;
            IS_ACTIVE  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 123;
            IS_METERING_ENABLED  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 126;
            CURRENT_LEVEL_DB  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 127;
            CURRENT_METER_DB  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 128;
            CURRENT_LEVEL_PERCENT  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 129;
            CURRENT_METER_PERCENT  .Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 130;
            // 0xFFFF is the same bit pattern that ONSOURCECHANGE writes when the component reports
            // a source of -1, because casting short -1 to ushort gives 65535.
            CURRENT_SOURCE  .Value = (ushort) ( 0xFFFF ) ; 
            __context__.SourceCodeLine = 133;
            GROUP_NAME  .UpdateValue ( ""  ) ; 
            
            }
            
        /// <summary>
        /// Invoked by the component through OnInitializedChange and copies the reported payload
        /// straight onto IS_INITIALIZED. None of these callbacks has a catch block, so an exception
        /// still runs ObjectFinallyHandler and then propagates back to the code that raised the
        /// event.
        /// </summary>
        public void ONINITIALIZEDCHANGE ( object __sender__, UInt16EventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                // Callbacks coming from the component use SplusSimplSharpDelegateThreadStartCode,
                // while signal handlers use SplusThreadStartCode. Each start call here is paired
                // with ObjectFinallyHandler in the finally block.
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 140;
                IS_INITIALIZED  .Value = (ushort) ( ARGS.payload ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// Writes the reported group name to GROUP_NAME through UpdateValue. The empty string
        /// written by RESETOUTPUTS stays until the component raises this event.
        /// </summary>
        public void ONNAMECHANGE ( object __sender__, SerialEventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 145;
                GROUP_NAME  .UpdateValue ( ARGS.payload  ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// The payload is a signed 16-bit level and is cast to ushort for the analog output, which
        /// keeps the bit pattern. For example, -20 becomes 65536 - 20 = 65516, so downstream logic
        /// has to read the output as signed to get negative decibels back.
        /// </summary>
        public void ONLEVELDBCHANGE ( object __sender__, Int16EventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 150;
                CURRENT_LEVEL_DB  .Value = (ushort) ( ARGS.payload ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// Uses the same signed-to-unsigned cast as the level. A meter reading of -60 appears on
        /// CURRENT_METER_DB as 65476.
        /// </summary>
        public void ONMETERDBCHANGE ( object __sender__, Int16EventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 155;
                CURRENT_METER_DB  .Value = (ushort) ( ARGS.payload ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// The payload is already unsigned, so the cast does not change the value written to
        /// CURRENT_LEVEL_PERCENT.
        /// </summary>
        public void ONLEVELPERCENTCHANGE ( object __sender__, UInt16EventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 160;
                CURRENT_LEVEL_PERCENT  .Value = (ushort) ( ARGS.payload ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// Passes the unsigned meter percentage through unchanged.
        /// </summary>
        public void ONMETERPERCENTCHANGE ( object __sender__, UInt16EventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 165;
                CURRENT_METER_PERCENT  .Value = (ushort) ( ARGS.payload ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// Mirrors the component's mute state onto IS_MUTED. MUTE_ON, MUTE_OFF and MUTE_TOGGLE only
        /// send requests, so this callback is what actually updates the output.
        /// </summary>
        public void ONMUTECHANGE ( object __sender__, UInt16EventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 170;
                IS_MUTED  .Value = (ushort) ( ARGS.payload ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// The source is signed, so a negative value such as -1 appears as 65535, the same value
        /// RESETOUTPUTS writes at startup.
        /// </summary>
        public void ONSOURCECHANGE ( object __sender__, Int16EventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 175;
                CURRENT_SOURCE  .Value = (ushort) ( ARGS.payload ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// Reflects the component's active state on IS_ACTIVE after a SetActive or ToggleActive
        /// request.
        /// </summary>
        public void ONACTIVECHANGE ( object __sender__, UInt16EventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 180;
                IS_ACTIVE  .Value = (ushort) ( ARGS.payload ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// Reports whether metering is on, as the component sees it, which can differ from the
        /// current state of the ENABLE_METERING input.
        /// </summary>
        public void ONMETERINGENABLEDCHANGE ( object __sender__, UInt16EventArgs ARGS ) 
            { 
              GroupComponent ___sender___; ___sender___ = (GroupComponent) __sender__;
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 185;
                IS_METERING_ENABLED  .Value = (ushort) ( ARGS.payload ) ; 
                
            }
            finally
            {
                ObjectFinallyHandler();
            }
            
            }
            
        /// <summary>
        /// Starts a continuous ramp up on the push edge. The ramp keeps going until
        /// LEVEL_UP_OnRelease_1 calls RampLevelStop. Signal handlers catch exceptions into
        /// ObjectCatchHandler, so a failing call does not escape the handler.
        /// </summary>
        object LEVEL_UP_OnPush_0 ( Object __EventInfo__ )
        
            { 
            Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 194;
                
                    {
                    ((BaseInputOutputComponent)COMPONENT  ) .  RampLevelUp ( ) ; 
                    }
                
                
            }
            catch(Exception __e__)
            {
                ObjectCatchHandler(__e__);
            }
            finally
            {
                ObjectFinallyHandler(__SignalEventArg__);
            }
            return this;
            
        }
        
    /// <summary>
    /// The release edges of LEVEL_UP and LEVEL_DOWN both call the same RampLevelStop, so releasing
    /// either input stops whatever ramp is running.
    /// </summary>
    object LEVEL_UP_OnRelease_1 ( Object __EventInfo__ )
    
        { 
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            
            __context__.SourceCodeLine = 199;
            
                {
                ((BaseInputOutputComponent)COMPONENT  ) .  RampLevelStop ( ) ; 
                }
            
            
        }
        catch(Exception __e__)
        {
            ObjectCatchHandler(__e__);
        }
        finally
        {
            ObjectFinallyHandler(__SignalEventArg__);
        }
        return this;
        
    }
    
/// <summary>
/// Mirrors LEVEL_UP, ramping down on push until the release handler stops it.
/// </summary>
object LEVEL_DOWN_OnPush_2 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 204;
        
            {
            ((BaseInputOutputComponent)COMPONENT  ) .  RampLevelDown ( ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// Calls the shared stop, so a ramp started by LEVEL_UP also ends when LEVEL_DOWN is released.
/// </summary>
object LEVEL_DOWN_OnRelease_3 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 209;
        
            {
            ((BaseInputOutputComponent)COMPONENT  ) .  RampLevelStop ( ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// NEW_LEVEL_DB is read only when SET_NEW_LEVEL_DB is pushed. Changing the analog input by itself
/// does nothing until this digital input is pulsed.
/// </summary>
object SET_NEW_LEVEL_DB_OnPush_4 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        // The analog value is taken through ShortValue and cast to short, so a signed level set on
        // the input reaches SetLevelDb with its sign.
        __context__.SourceCodeLine = 214;
        
            {
            ((BaseInputOutputComponent)COMPONENT  ) .  SetLevelDb (  (short) ( NEW_LEVEL_DB  .ShortValue ) ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// Like the dB setter, this reads NEW_LEVEL_PERCENT only on the push edge and passes it as an
/// unsigned value.
/// </summary>
object SET_NEW_LEVEL_PERCENT_OnPush_5 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 219;
        
            {
            ((BaseInputOutputComponent)COMPONENT  ) .  SetLevelPercent (  (ushort) ( NEW_LEVEL_PERCENT  .UshortValue ) ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// MUTE_ON and MUTE_OFF pass fixed values of 1 and 0 to SetMute. IS_MUTED changes only when the
/// component answers through ONMUTECHANGE.
/// </summary>
object MUTE_ON_OnPush_6 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 224;
        
            {
            ((BaseInputOutputComponent)COMPONENT  ) .  SetMute ( (ushort) ( 1 ) ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// Sends SetMute(0), the opposite of MUTE_ON.
/// </summary>
object MUTE_OFF_OnPush_7 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 229;
        
            {
            ((BaseInputOutputComponent)COMPONENT  ) .  SetMute ( (ushort) ( 0 ) ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// Toggling is left to the component, so the new mute state comes from its own stored state and not
/// from IS_MUTED.
/// </summary>
object MUTE_TOGGLE_OnPush_8 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 234;
        
            {
            ((BaseInputOutputComponent)COMPONENT  ) .  ToggleMute ( ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// SetSource is reached through BaseInputOutputWithSourceComponent, not BaseInputOutputComponent.
/// NEW_SOURCE is read only at push time.
/// </summary>
object SET_NEW_SOURCE_OnPush_9 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 239;
        
            {
            ((BaseInputOutputWithSourceComponent)COMPONENT  ) .  SetSource (  (short) ( NEW_SOURCE  .ShortValue ) ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// SetActive is called on the GroupComponent type itself, with no cast to a base class.
/// </summary>
object ACTIVE_ON_OnPush_10 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 244;
        
            {
            COMPONENT . SetActive ( (ushort) ( 1 ) ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// Sends SetActive(0). The result shows up on IS_ACTIVE through ONACTIVECHANGE.
/// </summary>
object ACTIVE_OFF_OnPush_11 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 249;
        
            {
            COMPONENT . SetActive ( (ushort) ( 0 ) ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// The toggle is resolved inside the component from its own stored active state.
/// </summary>
object ACTIVE_TOGGLE_OnPush_12 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 254;
        
            {
            COMPONENT . ToggleActive ( ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// Poll is called through BaseComponent, the most general of the casts used in this class.
/// </summary>
object POLL_OnPush_13 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 259;
        
            {
            ((BaseComponent)COMPONENT  ) .  Poll ( ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// Metering follows the level of ENABLE_METERING: the push edge sends EnableMetering(1) and the
/// release edge sends EnableMetering(0). Metering is requested only while the input is held high.
/// </summary>
object ENABLE_METERING_OnPush_14 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 264;
        
            {
            ((BaseInputOutputComponent)COMPONENT  ) .  EnableMetering ( (ushort) ( 1 ) ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// Turns metering off as soon as ENABLE_METERING goes low.
/// </summary>
object ENABLE_METERING_OnRelease_15 ( Object __EventInfo__ )

    { 
    Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 269;
        
            {
            ((BaseInputOutputComponent)COMPONENT  ) .  EnableMetering ( (ushort) ( 0 ) ) ; 
            }
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
    
}

/// <summary>
/// Runs the startup sequence, in which the order of the steps matters. An exception at any step
/// goes to ObjectCatchHandler and skips every step after it, including Configure.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        
        __context__.SourceCodeLine = 278;
        // Blocks until initialization is complete, before any output is written or callback
        // subscribed.
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 279;
        // Clearing the outputs before subscribing means a value reported by a callback overwrites
        // the default, never the other way round.
        RESETOUTPUTS (  __context__  ) ; 
        __context__.SourceCodeLine = 281;
        // Each += runs between Enter and Leave, with Leave in a finally block, so the shared
        // static lock is released even if a subscription throws.
        g_criticalSection.Enter(); try { COMPONENT.OnInitializedChange  += new UInt16Callback(ONINITIALIZEDCHANGE); } finally { g_criticalSection.Leave(); }  
        __context__.SourceCodeLine = 282;
        g_criticalSection.Enter(); try { COMPONENT.OnNameChange  += new SerialCallback(ONNAMECHANGE); } finally { g_criticalSection.Leave(); }  
        __context__.SourceCodeLine = 283;
        g_criticalSection.Enter(); try { COMPONENT.OnLevelDbChange  += new Int16Callback(ONLEVELDBCHANGE); } finally { g_criticalSection.Leave(); }  
        __context__.SourceCodeLine = 284;
        g_criticalSection.Enter(); try { COMPONENT.OnMeterDbChange  += new Int16Callback(ONMETERDBCHANGE); } finally { g_criticalSection.Leave(); }  
        __context__.SourceCodeLine = 285;
        g_criticalSection.Enter(); try { COMPONENT.OnLevelPercentChange  += new UInt16Callback(ONLEVELPERCENTCHANGE); } finally { g_criticalSection.Leave(); }  
        __context__.SourceCodeLine = 286;
        g_criticalSection.Enter(); try { COMPONENT.OnMeterPercentChange  += new UInt16Callback(ONMETERPERCENTCHANGE); } finally { g_criticalSection.Leave(); }  
        __context__.SourceCodeLine = 287;
        g_criticalSection.Enter(); try { COMPONENT.OnMuteChange  += new UInt16Callback(ONMUTECHANGE); } finally { g_criticalSection.Leave(); }  
        __context__.SourceCodeLine = 288;
        // OnSourceChange, OnLevelDbChange and OnMeterDbChange use Int16Callback, while the other
        // numeric events use UInt16Callback, which matches the signed payloads handled above.
        g_criticalSection.Enter(); try { COMPONENT.OnSourceChange  += new Int16Callback(ONSOURCECHANGE); } finally { g_criticalSection.Leave(); }  
        __context__.SourceCodeLine = 289;
        g_criticalSection.Enter(); try { COMPONENT.OnActiveChange  += new UInt16Callback(ONACTIVECHANGE); } finally { g_criticalSection.Leave(); }  
        __context__.SourceCodeLine = 290;
        g_criticalSection.Enter(); try { COMPONENT.OnMeteringEnabledChange  += new UInt16Callback(ONMETERINGENABLEDCHANGE); } finally { g_criticalSection.Leave(); }  
        // Configure is called after every subscription, so any change event the component raises
        // once it is configured already has a handler. An event raised before its handler was
        // added would not reach the outputs.
        __context__.SourceCodeLine = 292;
        ((BaseInputOutputComponent)COMPONENT  ) .  Configure ( (ushort) ( COMMAND_PROCESSOR_ID  .Value ) , (ushort) ( PARAMETER_INDEX  .Value ) , (ushort) ( STEP_SIZE_DB  .Value ) ) ; 
        
        
    }
    catch(Exception __e__)
    {
        ObjectCatchHandler(__e__);
    }
    finally
    {
        ObjectFinallyHandler();
    }
    // Returns the argument it was given, unchanged.
    return __obj__;
    }
    
 /// <summary>
 /// Constructs each signal and registers it under the same index in its list, then attaches input
 /// handlers, then sets up NVRAM. The handlers are attached only after all the signals exist.
 /// </summary>
 public override void LogosSplusInitialize()
 {
    // Copies ResolveHostName from a SocketInfo built for this object into InitialParametersClass.
    SocketInfo __socketinfo__ = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
    _SplusNVRAM = new SplusNVRAM( this );
    
    LEVEL_UP = new DigitalInput( LEVEL_UP__DigitalInput__, this );
    m_DigitalInputList.Add( LEVEL_UP__DigitalInput__, LEVEL_UP );
    
    LEVEL_DOWN = new DigitalInput( LEVEL_DOWN__DigitalInput__, this );
    m_DigitalInputList.Add( LEVEL_DOWN__DigitalInput__, LEVEL_DOWN );
    
    SET_NEW_LEVEL_DB = new DigitalInput( SET_NEW_LEVEL_DB__DigitalInput__, this );
    m_DigitalInputList.Add( SET_NEW_LEVEL_DB__DigitalInput__, SET_NEW_LEVEL_DB );
    
    SET_NEW_LEVEL_PERCENT = new DigitalInput( SET_NEW_LEVEL_PERCENT__DigitalInput__, this );
    m_DigitalInputList.Add( SET_NEW_LEVEL_PERCENT__DigitalInput__, SET_NEW_LEVEL_PERCENT );
    
    SET_NEW_SOURCE = new DigitalInput( SET_NEW_SOURCE__DigitalInput__, this );
    m_DigitalInputList.Add( SET_NEW_SOURCE__DigitalInput__, SET_NEW_SOURCE );
    
    MUTE_ON = new DigitalInput( MUTE_ON__DigitalInput__, this );
    m_DigitalInputList.Add( MUTE_ON__DigitalInput__, MUTE_ON );
    
    MUTE_OFF = new DigitalInput( MUTE_OFF__DigitalInput__, this );
    m_DigitalInputList.Add( MUTE_OFF__DigitalInput__, MUTE_OFF );
    
    MUTE_TOGGLE = new DigitalInput( MUTE_TOGGLE__DigitalInput__, this );
    m_DigitalInputList.Add( MUTE_TOGGLE__DigitalInput__, MUTE_TOGGLE );
    
    ACTIVE_ON = new DigitalInput( ACTIVE_ON__DigitalInput__, this );
    m_DigitalInputList.Add( ACTIVE_ON__DigitalInput__, ACTIVE_ON );
    
    ACTIVE_OFF = new DigitalInput( ACTIVE_OFF__DigitalInput__, this );
    m_DigitalInputList.Add( ACTIVE_OFF__DigitalInput__, ACTIVE_OFF );
    
    ACTIVE_TOGGLE = new DigitalInput( ACTIVE_TOGGLE__DigitalInput__, this );
    m_DigitalInputList.Add( ACTIVE_TOGGLE__DigitalInput__, ACTIVE_TOGGLE );
    
    POLL = new DigitalInput( POLL__DigitalInput__, this );
    m_DigitalInputList.Add( POLL__DigitalInput__, POLL );
    
    ENABLE_METERING = new DigitalInput( ENABLE_METERING__DigitalInput__, this );
    m_DigitalInputList.Add( ENABLE_METERING__DigitalInput__, ENABLE_METERING );
    
    IS_INITIALIZED = new DigitalOutput( IS_INITIALIZED__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_INITIALIZED__DigitalOutput__, IS_INITIALIZED );
    
    IS_MUTED = new DigitalOutput( IS_MUTED__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_MUTED__DigitalOutput__, IS_MUTED );
    
    IS_ACTIVE = new DigitalOutput( IS_ACTIVE__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_ACTIVE__DigitalOutput__, IS_ACTIVE );
    
    IS_METERING_ENABLED = new DigitalOutput( IS_METERING_ENABLED__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_METERING_ENABLED__DigitalOutput__, IS_METERING_ENABLED );
    
    NEW_LEVEL_DB = new AnalogInput( NEW_LEVEL_DB__AnalogSerialInput__, this );
    m_AnalogInputList.Add( NEW_LEVEL_DB__AnalogSerialInput__, NEW_LEVEL_DB );
    
    NEW_LEVEL_PERCENT = new AnalogInput( NEW_LEVEL_PERCENT__AnalogSerialInput__, this );
    m_AnalogInputList.Add( NEW_LEVEL_PERCENT__AnalogSerialInput__, NEW_LEVEL_PERCENT );
    
    NEW_SOURCE = new AnalogInput( NEW_SOURCE__AnalogSerialInput__, this );
    m_AnalogInputList.Add( NEW_SOURCE__AnalogSerialInput__, NEW_SOURCE );
    
    CURRENT_LEVEL_DB = new AnalogOutput( CURRENT_LEVEL_DB__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( CURRENT_LEVEL_DB__AnalogSerialOutput__, CURRENT_LEVEL_DB );
    
    CURRENT_METER_DB = new AnalogOutput( CURRENT_METER_DB__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( CURRENT_METER_DB__AnalogSerialOutput__, CURRENT_METER_DB );
    
    CURRENT_LEVEL_PERCENT = new AnalogOutput( CURRENT_LEVEL_PERCENT__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( CURRENT_LEVEL_PERCENT__AnalogSerialOutput__, CURRENT_LEVEL_PERCENT );
    
    CURRENT_METER_PERCENT = new AnalogOutput( CURRENT_METER_PERCENT__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( CURRENT_METER_PERCENT__AnalogSerialOutput__, CURRENT_METER_PERCENT );
    
    CURRENT_SOURCE = new AnalogOutput( CURRENT_SOURCE__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( CURRENT_SOURCE__AnalogSerialOutput__, CURRENT_SOURCE );
    
    GROUP_NAME = new StringOutput( GROUP_NAME__AnalogSerialOutput__, this );
    m_StringOutputList.Add( GROUP_NAME__AnalogSerialOutput__, GROUP_NAME );
    
    COMMAND_PROCESSOR_ID = new UShortParameter( COMMAND_PROCESSOR_ID__Parameter__, this );
    m_ParameterList.Add( COMMAND_PROCESSOR_ID__Parameter__, COMMAND_PROCESSOR_ID );
    
    PARAMETER_INDEX = new UShortParameter( PARAMETER_INDEX__Parameter__, this );
    m_ParameterList.Add( PARAMETER_INDEX__Parameter__, PARAMETER_INDEX );
    
    STEP_SIZE_DB = new UShortParameter( STEP_SIZE_DB__Parameter__, this );
    m_ParameterList.Add( STEP_SIZE_DB__Parameter__, STEP_SIZE_DB );
    
    
    // Only LEVEL_UP, LEVEL_DOWN and ENABLE_METERING get release handlers. Every other input reacts
    // only to its push edge, so holding or releasing those inputs has no further effect.
    LEVEL_UP.OnDigitalPush.Add( new InputChangeHandlerWrapper( LEVEL_UP_OnPush_0, true ) );
    LEVEL_UP.OnDigitalRelease.Add( new InputChangeHandlerWrapper( LEVEL_UP_OnRelease_1, true ) );
    LEVEL_DOWN.OnDigitalPush.Add( new InputChangeHandlerWrapper( LEVEL_DOWN_OnPush_2, true ) );
    LEVEL_DOWN.OnDigitalRelease.Add( new InputChangeHandlerWrapper( LEVEL_DOWN_OnRelease_3, true ) );
    SET_NEW_LEVEL_DB.OnDigitalPush.Add( new InputChangeHandlerWrapper( SET_NEW_LEVEL_DB_OnPush_4, true ) );
    SET_NEW_LEVEL_PERCENT.OnDigitalPush.Add( new InputChangeHandlerWrapper( SET_NEW_LEVEL_PERCENT_OnPush_5, true ) );
    MUTE_ON.OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTE_ON_OnPush_6, true ) );
    MUTE_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTE_OFF_OnPush_7, true ) );
    MUTE_TOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTE_TOGGLE_OnPush_8, true ) );
    SET_NEW_SOURCE.OnDigitalPush.Add( new InputChangeHandlerWrapper( SET_NEW_SOURCE_OnPush_9, true ) );
    ACTIVE_ON.OnDigitalPush.Add( new InputChangeHandlerWrapper( ACTIVE_ON_OnPush_10, true ) );
    ACTIVE_OFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( ACTIVE_OFF_OnPush_11, true ) );
    ACTIVE_TOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( ACTIVE_TOGGLE_OnPush_12, true ) );
    POLL.OnDigitalPush.Add( new InputChangeHandlerWrapper( POLL_OnPush_13, true ) );
    ENABLE_METERING.OnDigitalPush.Add( new InputChangeHandlerWrapper( ENABLE_METERING_OnPush_14, true ) );
    ENABLE_METERING.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ENABLE_METERING_OnRelease_15, true ) );
        
    // The attribute list is populated after the signals are wired and before the structure is
    // assigned to NVRAM.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
 }
 
  /// <summary>
  /// Creates a new GroupComponent for each module instance, so instances never share component
  /// state. The static lock is the only thing they share.
  /// </summary>
  public override void LogosSimplSharpInitialize()
 {
    COMPONENT = new PelneTor.Atmosphere.GroupComponent();
    
    
 }
 
 /// <summary>
 /// Passes the instance name, reference ID and string encoding straight to the SplusObject base.
 /// </summary>
 public UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_GROUP_COMPONENT ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
 

 #endregion
 
}

}
