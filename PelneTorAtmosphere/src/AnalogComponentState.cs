/*
 * Holds one numeric device parameter as a nullable ushort, which stays null until the first value
 * arrives. OnComponentStateUpdate is raised only when a parsed value differs from the stored one.
 */
using System;

using ZENLETIX.SimplSharp.Library.IO.Utilities;

namespace PelneTor.Atmosphere
{
    public class AnalogComponentState : BaseComponentState<ushort?>
    {
        private UInt16Callback eOnComponentStateUpdate;
        public event UInt16Callback OnComponentStateUpdate
        {
            add { eOnComponentStateUpdate += value; }
            remove { eOnComponentStateUpdate -= value; }
        }

        #region Constructors
        public AnalogComponentState(ParameterMap parameter, TargetMap target, ushort index)
            : base(parameter, target, index)
        { }
        #endregion

        //---------------------------------------------------------------------
        #region Public Methods
        public override void UpdateState(string value)
        {
            try
            {
                // Text that is null, non-numeric or above 65535 makes Parse throw. The empty catch
                // then leaves the state unchanged and raises no event.
                ushort myValue = ushort.Parse(value);
                // A null state boxes to null, so the first valid value always counts as a change
                // and fires the event.
                if (!myValue.Equals(state))
                {
                    state = myValue;

                    // An exception thrown by a listener is also swallowed by the catch below.
                    if (eOnComponentStateUpdate != null) eOnComponentStateUpdate(this, new UInt16EventArgs(myValue));
                }
            }
            catch { }
        }
        #endregion
    }
}
