/*
 * Fixed set of state kinds, each with only an index and a command string, registered in a static
 * list at construction. Find is overloaded on ushort and on string, and both return UNKNOWN when
 * nothing matches.
 */
using System.Collections.Generic;

namespace PelneTor.Atmosphere
{
    // NOTE - You are not supposed to create other enum types for Method, Command, etc.  Use the class instead!
    public sealed class StateMap
    {
        /// <summary>
        /// Declared first so that it exists before the instances below add themselves to it.
        /// </summary>
        private static List<StateMap> myList = new List<StateMap>();

        // Enumeration
        public static readonly StateMap UNKNOWN = new StateMap(0, "unknown");
        public static readonly StateMap LOUD_NOISE = new StateMap(1, "LoudNoise");
        public static readonly StateMap GPO_STATE = new StateMap(2, "GpoState");

        public ushort index { get; set; }
        public string cmd { get; set; }

        private StateMap(ushort index, string cmd)
        {
            this.index = index;
            this.cmd = cmd;
            StateMap.myList.Add(this);
        }
        public static StateMap Find(ushort index)
        {
            StateMap rval = myList.Find(x => x.index == index);

            if (rval != null) return rval;
            else return UNKNOWN;
        }
        public static StateMap Find(string cmd)
        {
            // The comparison is exact, so "gpostate" returns UNKNOWN rather than GPO_STATE.
            StateMap rval = myList.Find(x => x.cmd == cmd);

            if (rval != null) return rval;
            else return UNKNOWN;
        }
    }
}
