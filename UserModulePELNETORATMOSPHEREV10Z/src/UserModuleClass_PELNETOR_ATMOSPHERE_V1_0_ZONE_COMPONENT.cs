/*
 * Bridges a control-system module's signals to a PelneTor.Atmosphere ZoneComponent in both
 * directions. Pulsed and held digital inputs call ramp, level, mute, source, poll and metering
 * methods on the component, and analog inputs are read only at the moment of the matching pulse.
 * The component reports its state back through callbacks, and each callback copies its payload
 * onto the matching digital, analog or string output. LogosSplusInitialize creates the signals and
 * attaches the input handlers, and LogosSimplSharpInitialize creates COMPONENT. FunctionMain then
 * clears the outputs, subscribes the callbacks and configures the component from the three
 * parameters, and the only state shared across instances is the static critical section guarding
 * those subscriptions.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusObjects;

namespace UserModule_PELNETOR_ATMOSPHERE_V1_0_ZONE_COMPONENT
{
    public class UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_ZONE_COMPONENT : Crestron.Logos.SplusObjects.SplusObject
    {
        /// <summary>
        /// Being static, one lock is shared by every instance of this module class. FunctionMain
        /// takes it around each event subscription, so subscriptions made by several instances of
        /// this class never run at the same time.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Indexes of the ten digital inputs, 0 to 9. Each value is passed both to the DigitalInput
        /// constructor and as the key to m_DigitalInputList.Add in LogosSplusInitialize, so both
        /// places must use the same constant.
        /// </summary>
        const uint LEVEL_UP__DigitalInput__ = 0;
        const uint LEVEL_DOWN__DigitalInput__ = 1;
        const uint SET_NEW_LEVEL_DB__DigitalInput__ = 2;
        const uint SET_NEW_LEVEL_PERCENT__DigitalInput__ = 3;
        const uint SET_NEW_SOURCE__DigitalInput__ = 4;
        const uint MUTE_ON__DigitalInput__ = 5;
        const uint MUTE_OFF__DigitalInput__ = 6;
        const uint MUTE_TOGGLE__DigitalInput__ = 7;
        const uint POLL__DigitalInput__ = 8;
        const uint ENABLE_METERING__DigitalInput__ = 9;
        /// <summary>
        /// Analog inputs have their own numbering from 0, separate from the digital inputs. These
        /// three are read only inside push handlers, never when their value changes.
        /// </summary>
        const uint NEW_LEVEL_DB__AnalogSerialInput__ = 0;
        const uint NEW_LEVEL_PERCENT__AnalogSerialInput__ = 1;
        const uint NEW_SOURCE__AnalogSerialInput__ = 2;
        /// <summary>
        /// Digital outputs are numbered 0 to 3 and are written only by RESETOUTPUTS and by the
        /// component callbacks.
        /// </summary>
        const uint IS_INITIALIZED__DigitalOutput__ = 0;
        const uint IS_MUTED__DigitalOutput__ = 1;
        const uint IS_GROUPED__DigitalOutput__ = 2;
        const uint IS_METERING_ENABLED__DigitalOutput__ = 3;
        /// <summary>
        /// Analog outputs take 0 to 4, and the string output ZONE_NAME continues the same sequence
        /// with 5, yet it is registered in m_StringOutputList rather than m_AnalogOutputList.
        /// </summary>
        const uint CURRENT_LEVEL_DB__AnalogSerialOutput__ = 0;
        const uint CURRENT_METER_DB__AnalogSerialOutput__ = 1;
        const uint CURRENT_LEVEL_PERCENT__AnalogSerialOutput__ = 2;
        const uint CURRENT_METER_PERCENT__AnalogSerialOutput__ = 3;
        const uint CURRENT_SOURCE__AnalogSerialOutput__ = 4;
        const uint ZONE_NAME__AnalogSerialOutput__ = 5;
        /// <summary>
        /// Parameter indexes start at 10 rather than 0. Their values are read once, in
        /// FunctionMain, and passed to Configure in the order processor id, parameter index, step
        /// size.
        /// </summary>
        const uint COMMAND_PROCESSOR_ID__Parameter__ = 10;
        const uint PARAMETER_INDEX__Parameter__ = 11;
        const uint STEP_SIZE_DB__Parameter__ = 12;
        
        Crestron.Logos.SplusObjects.DigitalInput LEVEL_UP;
        Crestron.Logos.SplusObjects.DigitalInput LEVEL_DOWN;
        Crestron.Logos.SplusObjects.DigitalInput SET_NEW_LEVEL_DB;
        Crestron.Logos.SplusObjects.DigitalInput SET_NEW_LEVEL_PERCENT;
        Crestron.Logos.SplusObjects.DigitalInput SET_NEW_SOURCE;
        Crestron.Logos.SplusObjects.DigitalInput MUTE_ON;
        Crestron.Logos.SplusObjects.DigitalInput MUTE_OFF;
        Crestron.Logos.SplusObjects.DigitalInput MUTE_TOGGLE;
        Crestron.Logos.SplusObjects.DigitalInput POLL;
        Crestron.Logos.SplusObjects.DigitalInput ENABLE_METERING;
        Crestron.Logos.SplusObjects.AnalogInput NEW_LEVEL_DB;
        Crestron.Logos.SplusObjects.AnalogInput NEW_LEVEL_PERCENT;
        Crestron.Logos.SplusObjects.AnalogInput NEW_SOURCE;
        Crestron.Logos.SplusObjects.DigitalOutput IS_INITIALIZED;
        Crestron.Logos.SplusObjects.DigitalOutput IS_MUTED;
        Crestron.Logos.SplusObjects.DigitalOutput IS_GROUPED;
        Crestron.Logos.SplusObjects.DigitalOutput IS_METERING_ENABLED;
        Crestron.Logos.SplusObjects.AnalogOutput CURRENT_LEVEL_DB;
        Crestron.Logos.SplusObjects.AnalogOutput CURRENT_METER_DB;
        Crestron.Logos.SplusObjects.AnalogOutput CURRENT_LEVEL_PERCENT;
        Crestron.Logos.SplusObjects.AnalogOutput CURRENT_METER_PERCENT;
        Crestron.Logos.SplusObjects.AnalogOutput CURRENT_SOURCE;
        Crestron.Logos.SplusObjects.StringOutput ZONE_NAME;
        Crestron.Logos.SplusObjects.UShortParameter COMMAND_PROCESSOR_ID;
        Crestron.Logos.SplusObjects.UShortParameter PARAMETER_INDEX;
        Crestron.Logos.SplusObjects.UShortParameter STEP_SIZE_DB;
        /// <summary>
        /// The single component instance that every handler calls into, created in
        /// LogosSimplSharpInitialize. The casts to base types further down all address this same
        /// object.
        /// </summary>
        PelneTor.Atmosphere.ZoneComponent COMPONENT;
        /// <summary>
        /// Holds no fields. LogosSplusInitialize creates it, populates its attribute list and
        /// assigns it to NVRAM.
        /// </summary>
        SplusNVRAM _SplusNVRAM;
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
        
            public SplusNVRAM( SplusObject __caller__ )
                : base( __caller__ )
            {
            }
            
        }
        
        /// <summary>
        /// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of a bool. For example,
        /// Wait(200) returns 1 only when the event was signalled within 200 ms, and 0 on timeout.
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
        /// Applies the same integer conversion to CMutex, so WaitForMutex returns 1 when the mutex
        /// was acquired and 0 otherwise.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
     /// <summary>
     /// Puts every output into a known starting state: all digital outputs low, all level and meter
     /// analogs 0, the source analog 65535 and the zone name empty. FunctionMain runs this before
     /// subscribing the callbacks, so the reset can't overwrite a value a callback has already
     /// written.
     /// </summary>
     private void RESETOUTPUTS (  SplusExecutionContext __context__ ) 
        { 
        __context__.SourceCodeLine = 119;
        IS_INITIALIZED  .Value = (ushort) (0) ; 
        __context__.SourceCodeLine = 120;
        IS_MUTED  .Value = (ushort) (0) ; 
        __context__.SourceCodeLine = 121;
        IS_GROUPED  .Value = (ushort) (0) ; 
        __context__.SourceCodeLine = 122;
        IS_METERING_ENABLED  .Value = (ushort) (0) ; 
        __context__.SourceCodeLine = 125;
        CURRENT_LEVEL_DB  .Value = (ushort) (0) ; 
        __context__.SourceCodeLine = 126;
        CURRENT_METER_DB  .Value = (ushort) (0) ; 
        __context__.SourceCodeLine = 127;
        CURRENT_LEVEL_PERCENT  .Value = (ushort) (0) ; 
        __context__.SourceCodeLine = 128;
        CURRENT_METER_PERCENT  .Value = (ushort) (0) ; 
        __context__.SourceCodeLine = 129;
        // 65535 is the 16-bit pattern of -1, so a consumer that reads CURRENT_SOURCE as signed
        // sees -1. This is the same way ONSOURCECHANGE writes source numbers.
        CURRENT_SOURCE  .Value = (ushort) (65535) ; 
        __context__.SourceCodeLine = 132;
        // UpdateValue is the string-output write, and passing an empty string clears whatever name
        // the output held.
        ZONE_NAME  .UpdateValue ( ""  ) ; 
        
        }
        
    /// <summary>
    /// Component callback for the initialized state. It opens an execution context for a call that
    /// arrives from the component rather than from an input, writes the payload to IS_INITIALIZED,
    /// and calls ObjectFinallyHandler in finally even if the write throws. The other nine callbacks
    /// below have the same shape and differ only in argument type and the output written.
    /// </summary>
    public void ONINITIALIZEDCHANGE ( object __sender__ , PelneTor.Atmosphere.UInt16EventArgs  ARGS )
        {
        // Both casts only reinterpret references. A sender that isn't a ZoneComponent, or
        // arguments of another type, throw InvalidCastException here, before the try block is
        // entered.
        PelneTor.Atmosphere.UInt16EventArgs __st__ = (PelneTor.Atmosphere.UInt16EventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 139;
            // A payload of 0 drives the output low, and any nonzero value drives it high.
            IS_INITIALIZED  .Value = (ushort) ( __st__.payload ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    /// <summary>
    /// Copies the zone name reported by the component onto ZONE_NAME through UpdateValue, the
    /// string counterpart of setting Value on the other outputs.
    /// </summary>
    public void ONNAMECHANGE ( object __sender__ , PelneTor.Atmosphere.SerialEventArgs  ARGS )
        {
        PelneTor.Atmosphere.SerialEventArgs __st__ = (PelneTor.Atmosphere.SerialEventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 144;
            ZONE_NAME  .UpdateValue ( __st__.payload  ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    /// <summary>
    /// The dB level is cast to ushort, which keeps its 16-bit pattern. A signed payload of -20 is
    /// written as 65516, and a receiver that reads the output as signed gets -20 back.
    /// </summary>
    public void ONLEVELDBCHANGE ( object __sender__ , PelneTor.Atmosphere.Int16EventArgs  ARGS )
        {
        PelneTor.Atmosphere.Int16EventArgs __st__ = (PelneTor.Atmosphere.Int16EventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 149;
            CURRENT_LEVEL_DB  .Value = (ushort) ( __st__.payload ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    /// <summary>
    /// Applies the same bit-preserving cast as ONLEVELDBCHANGE to the meter reading, so a meter at
    /// -60 is written as 65476.
    /// </summary>
    public void ONMETERDBCHANGE ( object __sender__ , PelneTor.Atmosphere.Int16EventArgs  ARGS )
        {
        PelneTor.Atmosphere.Int16EventArgs __st__ = (PelneTor.Atmosphere.Int16EventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 154;
            CURRENT_METER_DB  .Value = (ushort) ( __st__.payload ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    /// <summary>
    /// The percent level is already unsigned, so the cast leaves the number as it is: a payload of
    /// 75 is written as 75. The percent meter callback below works the same way.
    /// </summary>
    public void ONLEVELPERCENTCHANGE ( object __sender__ , PelneTor.Atmosphere.UInt16EventArgs  ARGS )
        {
        PelneTor.Atmosphere.UInt16EventArgs __st__ = (PelneTor.Atmosphere.UInt16EventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 159;
            CURRENT_LEVEL_PERCENT  .Value = (ushort) ( __st__.payload ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    public void ONMETERPERCENTCHANGE ( object __sender__ , PelneTor.Atmosphere.UInt16EventArgs  ARGS )
        {
        PelneTor.Atmosphere.UInt16EventArgs __st__ = (PelneTor.Atmosphere.UInt16EventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 164;
            CURRENT_METER_PERCENT  .Value = (ushort) ( __st__.payload ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    /// <summary>
    /// IS_MUTED follows what the component reports, not the MUTE_ON, MUTE_OFF and MUTE_TOGGLE
    /// pushes directly. The output changes only when this callback fires.
    /// </summary>
    public void ONMUTECHANGE ( object __sender__ , PelneTor.Atmosphere.UInt16EventArgs  ARGS )
        {
        PelneTor.Atmosphere.UInt16EventArgs __st__ = (PelneTor.Atmosphere.UInt16EventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 169;
            IS_MUTED  .Value = (ushort) ( __st__.payload ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    /// <summary>
    /// The source number uses the same bit-preserving cast, so -1 becomes 65535, the same value
    /// RESETOUTPUTS starts with.
    /// </summary>
    public void ONSOURCECHANGE ( object __sender__ , PelneTor.Atmosphere.Int16EventArgs  ARGS )
        {
        PelneTor.Atmosphere.Int16EventArgs __st__ = (PelneTor.Atmosphere.Int16EventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 174;
            CURRENT_SOURCE  .Value = (ushort) ( __st__.payload ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    /// <summary>
    /// Shows the metering state the component reports back. ENABLE_METERING only requests a state,
    /// and this output is the one that reflects it.
    /// </summary>
    public void ONMETERINGENABLEDCHANGE ( object __sender__ , PelneTor.Atmosphere.UInt16EventArgs  ARGS )
        {
        PelneTor.Atmosphere.UInt16EventArgs __st__ = (PelneTor.Atmosphere.UInt16EventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 179;
            IS_METERING_ENABLED  .Value = (ushort) ( __st__.payload ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    /// <summary>
    /// The grouped state is set only by this callback and by RESETOUTPUTS, since no input on this
    /// module changes it. The event is subscribed on ZoneComponent itself rather than through a
    /// base type.
    /// </summary>
    public void ONGROUPEDCHANGE ( object __sender__ , PelneTor.Atmosphere.UInt16EventArgs  ARGS )
        {
        PelneTor.Atmosphere.UInt16EventArgs __st__ = (PelneTor.Atmosphere.UInt16EventArgs) ARGS;
        PelneTor.Atmosphere.ZoneComponent __component__ = (PelneTor.Atmosphere.ZoneComponent) __sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 184;
            IS_GROUPED  .Value = (ushort) ( __st__.payload ) ; 
            
            
        }
        finally
        {
            ObjectFinallyHandler();
            
        }
    }
    
    
    /// <summary>
    /// A push on LEVEL_UP starts an upward ramp, and the matching release handler stops it, so the
    /// ramp lasts as long as the input is held. An exception from the component goes to
    /// ObjectCatchHandler, and ObjectFinallyHandler always runs with the same event argument.
    /// </summary>
    object LEVEL_UP_OnPush_0 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 193;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).RampLevelUp ( ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// A release of LEVEL_UP calls RampLevelStop. LEVEL_DOWN's release calls the same method, so
    /// both releases go through one stop path.
    /// </summary>
    object LEVEL_UP_OnRelease_1 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 198;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).RampLevelStop ( ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// Mirrors LEVEL_UP_OnPush_0 for a downward ramp, which LEVEL_DOWN_OnRelease_3 ends.
    /// </summary>
    object LEVEL_DOWN_OnPush_2 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 203;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).RampLevelDown ( ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    object LEVEL_DOWN_OnRelease_3 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 208;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).RampLevelStop ( ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// Sends the value held on NEW_LEVEL_DB at the moment SET_NEW_LEVEL_DB goes high. Changing the
    /// analog alone sends nothing, so it must be set before the pulse. ShortValue reads the analog
    /// as signed, so an input of 65516 is sent as -20.
    /// </summary>
    object SET_NEW_LEVEL_DB_OnPush_4 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 213;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).SetLevelDb ( (short)( NEW_LEVEL_DB  .ShortValue ) ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// Reads the percent level at the pulse in the same way, but as unsigned through UshortValue,
    /// so 50 is sent as 50 with no range check here.
    /// </summary>
    object SET_NEW_LEVEL_PERCENT_OnPush_5 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 218;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).SetLevelPercent ( (ushort)( NEW_LEVEL_PERCENT  .UshortValue ) ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// MUTE_ON and MUTE_OFF send a fixed 1 or 0 to SetMute, while MUTE_TOGGLE leaves the new state
    /// to the component's ToggleMute. None of these handlers writes IS_MUTED itself.
    /// </summary>
    object MUTE_ON_OnPush_6 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 223;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).SetMute ( (ushort)( 1 ) ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    object MUTE_OFF_OnPush_7 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 228;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).SetMute ( (ushort)( 0 ) ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    object MUTE_TOGGLE_OnPush_8 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 233;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).ToggleMute ( ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// Source selection reads NEW_SOURCE as signed, so an input of 65535 is sent as -1. This is the
    /// only input handler that calls through the with-source base type.
    /// </summary>
    object SET_NEW_SOURCE_OnPush_9 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 238;
            ((PelneTor.Atmosphere.BaseInputOutputWithSourceComponent)COMPONENT).SetSource ( (short)( NEW_SOURCE  .ShortValue ) ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// Poll is called on BaseComponent. Any state the component reports in response arrives through
    /// the callbacks subscribed in FunctionMain, not through a return value.
    /// </summary>
    object POLL_OnPush_10 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 243;
            ((PelneTor.Atmosphere.BaseComponent)COMPONENT).Poll ( ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// ENABLE_METERING acts as a held input: push sends 1 and the release handler below sends 0, so
    /// metering is requested only while the input stays high.
    /// </summary>
    object ENABLE_METERING_OnPush_11 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 248;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).EnableMetering ( (ushort)( 1 ) ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// The release sends 0 and undoes the push, so a short pulse on ENABLE_METERING requests
    /// metering on and then straight back off.
    /// </summary>
    object ENABLE_METERING_OnRelease_12 ( Object __EventInfo__ )
    
        {
        Crestron.Logos.SplusObjects.SignalEventArgs __SignalEventArg__ = (Crestron.Logos.SplusObjects.SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 253;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).EnableMetering ( (ushort)( 0 ) ) ; 
            
        }
        catch (Exception __splus_exception__ ) { ObjectCatchHandler( __splus_exception__ ) ; }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
    
    /// <summary>
    /// Startup runs in this order: wait for initialization, clear the outputs, subscribe every
    /// component callback, then configure. Subscribing before Configure lets the outputs pick up
    /// any change the component reports once it is configured. An exception at any step skips the
    /// remaining steps and goes to ObjectCatchHandler, and the argument is returned unchanged.
    /// </summary>
    public override object FunctionMain (  object __obj__ )
    {
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            __context__.SourceCodeLine = 262;
            // Waits for the runtime's initialization to finish before any output is written or the
            // component is touched.
            WaitForInitializationComplete ( ) ; 
            __context__.SourceCodeLine = 263;
            // Runs before the subscriptions, so the zeroed outputs can only be changed afterwards
            // by real reports from the component.
            RESETOUTPUTS (  __context__  ) ; 
            __context__.SourceCodeLine = 265;
            // Each subscription takes the shared static lock and releases it in finally.
            // Subscriptions are additive, so a second run of FunctionMain on the same instance
            // would attach every callback twice.
            try { g_criticalSection.Enter();  ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).OnInitializedChange += new PelneTor.Atmosphere.UInt16Callback ( ONINITIALIZEDCHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            __context__.SourceCodeLine = 266;
            try { g_criticalSection.Enter();  ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).OnNameChange += new PelneTor.Atmosphere.SerialCallback ( ONNAMECHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            __context__.SourceCodeLine = 267;
            try { g_criticalSection.Enter();  ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).OnLevelDbChange += new PelneTor.Atmosphere.Int16Callback ( ONLEVELDBCHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            __context__.SourceCodeLine = 268;
            try { g_criticalSection.Enter();  ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).OnMeterDbChange += new PelneTor.Atmosphere.Int16Callback ( ONMETERDBCHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            __context__.SourceCodeLine = 269;
            try { g_criticalSection.Enter();  ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).OnLevelPercentChange += new PelneTor.Atmosphere.UInt16Callback ( ONLEVELPERCENTCHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            __context__.SourceCodeLine = 270;
            try { g_criticalSection.Enter();  ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).OnMeterPercentChange += new PelneTor.Atmosphere.UInt16Callback ( ONMETERPERCENTCHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            __context__.SourceCodeLine = 271;
            try { g_criticalSection.Enter();  ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).OnMuteChange += new PelneTor.Atmosphere.UInt16Callback ( ONMUTECHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            __context__.SourceCodeLine = 272;
            // OnSourceChange belongs to the with-source base type, and OnGroupedChange below is on
            // ZoneComponent itself. The other eight events are reached through
            // BaseInputOutputComponent.
            try { g_criticalSection.Enter();  ((PelneTor.Atmosphere.BaseInputOutputWithSourceComponent)COMPONENT).OnSourceChange += new PelneTor.Atmosphere.Int16Callback ( ONSOURCECHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            __context__.SourceCodeLine = 273;
            try { g_criticalSection.Enter();  ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).OnMeteringEnabledChange += new PelneTor.Atmosphere.UInt16Callback ( ONMETERINGENABLEDCHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            __context__.SourceCodeLine = 274;
            try { g_criticalSection.Enter();  COMPONENT.OnGroupedChange += new PelneTor.Atmosphere.UInt16Callback ( ONGROUPEDCHANGE ) ; }
                finally { g_criticalSection.Leave(); } 
            // Configure is called last and takes the three parameter values in order: processor
            // id, parameter index and step size in dB. A step size parameter of 3 is passed as 3
            // with no conversion.
            __context__.SourceCodeLine = 276;
            ((PelneTor.Atmosphere.BaseInputOutputComponent)COMPONENT).Configure ( (ushort)( COMMAND_PROCESSOR_ID  .Value) , (ushort)( PARAMETER_INDEX  .Value) , (ushort)( STEP_SIZE_DB  .Value) ) ; 
            
            
        }
        catch (Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler();  }
        return __obj__;
        
    }
    
    /// <summary>
    /// Builds every signal object, registers each in the list for its kind under its index
    /// constant, and attaches the input handlers. Nothing here touches COMPONENT, which is created
    /// in LogosSimplSharpInitialize.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        // The socket info object is used only to supply its ResolveHostName to
        // InitialParametersClass.
        SocketInfo __socketinfo__ = new SocketInfo( 1, this );
        InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
        _SplusNVRAM = new SplusNVRAM( this );
        
        // Each signal is constructed with its index constant and registered under that same
        // constant. The two must match for the signal to be found by its index.
        LEVEL_UP = new Crestron.Logos.SplusObjects.DigitalInput( LEVEL_UP__DigitalInput__, this );
        m_DigitalInputList.Add( LEVEL_UP__DigitalInput__, LEVEL_UP );
        
        LEVEL_DOWN = new Crestron.Logos.SplusObjects.DigitalInput( LEVEL_DOWN__DigitalInput__, this );
        m_DigitalInputList.Add( LEVEL_DOWN__DigitalInput__, LEVEL_DOWN );
        
        SET_NEW_LEVEL_DB = new Crestron.Logos.SplusObjects.DigitalInput( SET_NEW_LEVEL_DB__DigitalInput__, this );
        m_DigitalInputList.Add( SET_NEW_LEVEL_DB__DigitalInput__, SET_NEW_LEVEL_DB );
        
        SET_NEW_LEVEL_PERCENT = new Crestron.Logos.SplusObjects.DigitalInput( SET_NEW_LEVEL_PERCENT__DigitalInput__, this );
        m_DigitalInputList.Add( SET_NEW_LEVEL_PERCENT__DigitalInput__, SET_NEW_LEVEL_PERCENT );
        
        SET_NEW_SOURCE = new Crestron.Logos.SplusObjects.DigitalInput( SET_NEW_SOURCE__DigitalInput__, this );
        m_DigitalInputList.Add( SET_NEW_SOURCE__DigitalInput__, SET_NEW_SOURCE );
        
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
        
        IS_GROUPED = new Crestron.Logos.SplusObjects.DigitalOutput( IS_GROUPED__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_GROUPED__DigitalOutput__, IS_GROUPED );
        
        IS_METERING_ENABLED = new Crestron.Logos.SplusObjects.DigitalOutput( IS_METERING_ENABLED__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_METERING_ENABLED__DigitalOutput__, IS_METERING_ENABLED );
        
        // No change handlers are attached to the analog inputs. Their values are sampled only
        // inside the SET_NEW_LEVEL_DB, SET_NEW_LEVEL_PERCENT and SET_NEW_SOURCE push handlers.
        NEW_LEVEL_DB = new Crestron.Logos.SplusObjects.AnalogInput( NEW_LEVEL_DB__AnalogSerialInput__, this );
        m_AnalogInputList.Add( NEW_LEVEL_DB__AnalogSerialInput__, NEW_LEVEL_DB );
        
        NEW_LEVEL_PERCENT = new Crestron.Logos.SplusObjects.AnalogInput( NEW_LEVEL_PERCENT__AnalogSerialInput__, this );
        m_AnalogInputList.Add( NEW_LEVEL_PERCENT__AnalogSerialInput__, NEW_LEVEL_PERCENT );
        
        NEW_SOURCE = new Crestron.Logos.SplusObjects.AnalogInput( NEW_SOURCE__AnalogSerialInput__, this );
        m_AnalogInputList.Add( NEW_SOURCE__AnalogSerialInput__, NEW_SOURCE );
        
        CURRENT_LEVEL_DB = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_LEVEL_DB__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_LEVEL_DB__AnalogSerialOutput__, CURRENT_LEVEL_DB );
        
        CURRENT_METER_DB = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_METER_DB__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_METER_DB__AnalogSerialOutput__, CURRENT_METER_DB );
        
        CURRENT_LEVEL_PERCENT = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_LEVEL_PERCENT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_LEVEL_PERCENT__AnalogSerialOutput__, CURRENT_LEVEL_PERCENT );
        
        CURRENT_METER_PERCENT = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_METER_PERCENT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_METER_PERCENT__AnalogSerialOutput__, CURRENT_METER_PERCENT );
        
        CURRENT_SOURCE = new Crestron.Logos.SplusObjects.AnalogOutput( CURRENT_SOURCE__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( CURRENT_SOURCE__AnalogSerialOutput__, CURRENT_SOURCE );
        
        // ZONE_NAME is a StringOutput and goes into m_StringOutputList, although its index
        // constant continues the analog and serial output numbering.
        ZONE_NAME = new Crestron.Logos.SplusObjects.StringOutput( ZONE_NAME__AnalogSerialOutput__, this );
        m_StringOutputList.Add( ZONE_NAME__AnalogSerialOutput__, ZONE_NAME );
        
        // The three parameters are registered here but read only once, when FunctionMain passes
        // them to Configure.
        COMMAND_PROCESSOR_ID = new Crestron.Logos.SplusObjects.UShortParameter( COMMAND_PROCESSOR_ID__Parameter__, this );
        m_ParameterList.Add( COMMAND_PROCESSOR_ID__Parameter__, COMMAND_PROCESSOR_ID );
        
        PARAMETER_INDEX = new Crestron.Logos.SplusObjects.UShortParameter( PARAMETER_INDEX__Parameter__, this );
        m_ParameterList.Add( PARAMETER_INDEX__Parameter__, PARAMETER_INDEX );
        
        STEP_SIZE_DB = new Crestron.Logos.SplusObjects.UShortParameter( STEP_SIZE_DB__Parameter__, this );
        m_ParameterList.Add( STEP_SIZE_DB__Parameter__, STEP_SIZE_DB );
        
        
        // LEVEL_UP, LEVEL_DOWN and ENABLE_METERING get both push and release handlers. The other
        // seven inputs get only a push handler, so releasing them does nothing.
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
        POLL.OnDigitalPush.Add( new InputChangeHandlerWrapper( POLL_OnPush_10, true ) );
        ENABLE_METERING.OnDigitalPush.Add( new InputChangeHandlerWrapper( ENABLE_METERING_OnPush_11, true ) );
        ENABLE_METERING.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ENABLE_METERING_OnRelease_12, true ) );
        
        // The NVRAM structure is populated and assigned to NVRAM only after all signals and
        // handlers are registered.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// Creates the single ZoneComponent this instance drives. FunctionMain subscribes to and
    /// configures it, so it must exist before FunctionMain runs, otherwise the first cast there
    /// fails on a null reference.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        COMPONENT  = new PelneTor.Atmosphere.ZoneComponent();
        
    }
    
    /// <summary>
    /// Passes the instance name, reference id and string encoding straight to SplusObject, leaving
    /// all setup to the initialize methods.
    /// </summary>
    public UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_ZONE_COMPONENT ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    /// <summary>
    /// Returns 1 for a null reference and 0 otherwise, as an integer rather than a bool.
    /// </summary>
    public int IsNull ( object obj )
    {
        return (obj == null) ? 1 : 0;
    }
    
    
}

}
