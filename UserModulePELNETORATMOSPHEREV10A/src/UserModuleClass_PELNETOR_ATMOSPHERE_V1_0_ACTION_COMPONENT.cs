/*
 * Connects a SIMPL+ module's signals to a PelneTor.Atmosphere.ActionComponent.
 * LogosSplusInitialize builds and registers two digital inputs, one digital output, one string
 * output and three ushort parameters, and wires the push handlers. LogosSimplSharpInitialize
 * creates the component. FunctionMain then clears the outputs, subscribes to the component's
 * initialized and name events, and configures the component from the three parameters. After that,
 * pushes on TRIGGER_ACTION and POLL call into the component, and the component's events write back
 * to IS_INITIALIZED and ACTION_NAME.
 */
using System;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using Amib.Threading;
using PelneTor.Atmosphere;

namespace UserModule_PELNETOR_ATMOSPHERE_V1_0_ACTION_COMPONENT
{
    public class UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_ACTION_COMPONENT : SplusObject
    {
        /// <summary>
        /// Static, so it is shared by every instance of this module class; here it guards only the
        /// two event subscriptions in FunctionMain.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Indices count separately within each signal kind, so digital input 0 and digital output
        /// 0 do not clash; each constant is the key the signal is registered under in
        /// LogosSplusInitialize.
        /// </summary>
        const uint TRIGGER_ACTION__DigitalInput__ = 0;
        const uint POLL__DigitalInput__ = 1;
        const uint IS_INITIALIZED__DigitalOutput__ = 0;
        const uint ACTION_NAME__AnalogSerialOutput__ = 0;
        const uint COMMAND_PROCESSOR_ID__Parameter__ = 10;
        const uint PARAMETER_INDEX__Parameter__ = 11;
        const uint ACTION_TYPE__Parameter__ = 12;
        
        Crestron.Logos.SplusObjects.DigitalInput TRIGGER_ACTION;
        Crestron.Logos.SplusObjects.DigitalInput POLL;
        Crestron.Logos.SplusObjects.DigitalOutput IS_INITIALIZED;
        Crestron.Logos.SplusObjects.StringOutput ACTION_NAME;
        Crestron.Logos.SplusObjects.UShortParameter COMMAND_PROCESSOR_ID;
        Crestron.Logos.SplusObjects.UShortParameter PARAMETER_INDEX;
        Crestron.Logos.SplusObjects.UShortParameter ACTION_TYPE;
        /// <summary>
        /// Assigned in LogosSimplSharpInitialize and used without a null check by FunctionMain and
        /// both push handlers, so it must exist before any of them run.
        /// </summary>
        PelneTor.Atmosphere.ActionComponent COMPONENT;
        SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// Puts both outputs in a known state, digital low and an empty string, before any
        /// component event can drive them.
        /// </summary>
        private void RESETOUTPUTS(SplusExecutionContext __context__)
        { 
            
            __context__.SourceCodeLine = 113;
            IS_INITIALIZED.Value = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 116;
            ACTION_NAME  .UpdateValue ( ""  ) ; 
            
        }
        
    /// <summary>
    /// Raised from the component's side, so it starts its own execution context rather than reusing
    /// one from a signal event; a payload of 1 drives the output high and 0 drives it low.
    /// </summary>
    public void ONINITIALIZEDCHANGE ( object __sender__, PelneTor.Atmosphere.UInt16EventArgs ARGS )
    {
            ActionComponent __comp__ = (ActionComponent)__sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 123;
            IS_INITIALIZED.Value = (ushort) ( ARGS.payload ) ; 
            
            
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
    /// <summary>
    /// Mirrors the component's reported action name onto the string output so the program always
    /// shows the latest name.
    /// </summary>
    public void ONNAMECHANGE ( object __sender__, PelneTor.Atmosphere.SerialEventArgs ARGS )
    {
            ActionComponent __comp__ = (ActionComponent)__sender__;
        try
        {
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 128;
            ACTION_NAME  .UpdateValue ( ARGS.payload  ) ; 
            
            
        }
        finally { ObjectFinallyHandler(); }
        
    }
    
    /// <summary>
    /// Registered for push only, so a release of TRIGGER_ACTION does nothing; an exception thrown
    /// by TriggerAction is handed to ObjectCatchHandler instead of escaping the handler.
    /// </summary>
    object TRIGGER_ACTION_OnPush_0 ( Object __EventInfo__ )
    {
        SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__;
        try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__); 
        __context__.SourceCodeLine = 137;
        COMPONENT . TriggerAction ( ) ; 
        
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__eInfo__); }
        return this;
        
    }
    
    /// <summary>
    /// Same pattern as the trigger handler, but asks the component to poll; a push while the
    /// component is unconfigured still reaches Poll.
    /// </summary>
    object POLL_OnPush_1 ( Object __EventInfo__ )
    {
        SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__;
        try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__); 
        __context__.SourceCodeLine = 142;
        COMPONENT . Poll ( ) ; 
        
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__eInfo__); }
        return this;
        
    }
    
    /// <summary>
    /// Steps run in a required order: reset, subscribe, then configure. Subscribing before
    /// Configure means any initialized or name change raised during configuration already reaches
    /// the outputs; reversing them could lose those first updates.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            __context__.SourceCodeLine = 151;
            // The parameter values are read further down, so setup waits here until module
            // initialization has finished.
            WaitForInitializationComplete ( ) ; 
            __context__.SourceCodeLine = 152;
            RESETOUTPUTS (  __context__  ) ; 
            __context__.SourceCodeLine = 154;
            try { g_criticalSection.Enter(); COMPONENT.OnInitializedChange  += ONINITIALIZEDCHANGE; }
            finally { g_criticalSection.Leave(); }; 
            __context__.SourceCodeLine = 155;
            try { g_criticalSection.Enter(); COMPONENT.OnNameChange  += ONNAMECHANGE; }
            finally { g_criticalSection.Leave(); }; 
            __context__.SourceCodeLine = 157;
            // Arguments go in a fixed order: processor id, parameter index, then action type, each
            // taken from its ushort parameter.
            COMPONENT . Configure ( (ushort) ( COMMAND_PROCESSOR_ID  .Value ) , (ushort) ( PARAMETER_INDEX  .Value ) , (ushort) ( ACTION_TYPE  .Value ) ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
        return __obj__;
        }
        
    
    /// <summary>
    /// Every signal is created and added to its list before the push handlers are attached, so each
    /// handler only ever refers to a registered input.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        TRIGGER_ACTION = new Crestron.Logos.SplusObjects.DigitalInput( TRIGGER_ACTION__DigitalInput__, this );
        m_DigitalInputList.Add( TRIGGER_ACTION__DigitalInput__, TRIGGER_ACTION );
        
        POLL = new Crestron.Logos.SplusObjects.DigitalInput( POLL__DigitalInput__, this );
        m_DigitalInputList.Add( POLL__DigitalInput__, POLL );
        
        IS_INITIALIZED = new Crestron.Logos.SplusObjects.DigitalOutput( IS_INITIALIZED__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_INITIALIZED__DigitalOutput__, IS_INITIALIZED );
        
        ACTION_NAME = new Crestron.Logos.SplusObjects.StringOutput( ACTION_NAME__AnalogSerialOutput__, this );
        m_StringOutputList.Add( ACTION_NAME__AnalogSerialOutput__, ACTION_NAME );
        
        COMMAND_PROCESSOR_ID = new Crestron.Logos.SplusObjects.UShortParameter( COMMAND_PROCESSOR_ID__Parameter__, this );
        m_ParameterList.Add( COMMAND_PROCESSOR_ID__Parameter__, COMMAND_PROCESSOR_ID );
        
        PARAMETER_INDEX = new Crestron.Logos.SplusObjects.UShortParameter( PARAMETER_INDEX__Parameter__, this );
        m_ParameterList.Add( PARAMETER_INDEX__Parameter__, PARAMETER_INDEX );
        
        ACTION_TYPE = new Crestron.Logos.SplusObjects.UShortParameter( ACTION_TYPE__Parameter__, this );
        m_ParameterList.Add( ACTION_TYPE__Parameter__, ACTION_TYPE );
        
        
        TRIGGER_ACTION.OnDigitalPush.Add( new InputChangeHandlerWrapper( TRIGGER_ACTION_OnPush_0, true ) );
        POLL.OnDigitalPush.Add( new InputChangeHandlerWrapper( POLL_OnPush_1, true ) );
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
    }
    
    public override void LogosSimplSharpInitialize()
    {
        
        
        // A single component per module instance; it stays unconfigured until FunctionMain calls
        // Configure.
        COMPONENT  = new PelneTor.Atmosphere.ActionComponent();
        
        
    }
    
    public UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_ACTION_COMPONENT ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base ( __caller__ ) {}
        
    }
    
     /// <summary>
     /// Returns an integer flag, 1 for null and 0 otherwise, in place of a bool.
     /// </summary>
     public int IsNull( object obj )
    { 
        return (obj == null) ? 1 : 0;
    }
    
    
    /// <summary>
    /// Each wrapper turns the base bool result into 1 or 0; for example, Wait returns 0 when the
    /// timeout passes without the event being set.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        
        public void Close() 
        { 
            base.Close();
        }
        
        public int Reset() 
        { 
            return base.Reset() ? 1 : 0; 
        }
        
        public int Set() 
        { 
            return base.Set() ? 1 : 0; 
        }
        
        public int Wait( int timeOutInMs ) 
        { 
            return base.Wait( timeOutInMs ) ? 1 : 0; 
        }
        
    } 
    
    /// <summary>
    /// Same bool-to-int convention as the event wrapper: WaitForMutex yields 1 when the mutex is
    /// acquired.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        
        public void Close() 
        {
            base.Close();
        }
        
        public void ReleaseMutex() 
        {
            base.ReleaseMutex();
        }
        
        public int WaitForMutex() 
        { 
            return base.WaitForMutex() ? 1 : 0; 
        }
        
    } 
    }
}
