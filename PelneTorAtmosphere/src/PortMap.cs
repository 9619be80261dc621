/*
 * Fixed set of ports, each with an index, a name and a command string. Each instance adds itself
 * to a static list, and the Find methods return the first match in registration order, or UNKNOWN
 * when nothing matches.
 */
using System.Collections.Generic;

namespace PelneTor.Atmosphere
{
    // NOTE - You are not supposed to create other enum types for Method, Command, etc.  Use the class instead!
    public sealed class PortMap
    {
        /// <summary>
        /// Declared above the instances because static initializers run in text order, and each
        /// constructor adds to this list.
        /// </summary>
        private static List<PortMap> myList = new List<PortMap>();

        // Enumeration
        public static readonly PortMap UNKNOWN = new PortMap(0, "unknown", "unknown");
        public static readonly PortMap ANALOG_IN_1_4 = new PortMap(1, "Analog_In_1", "Analog_In_1-4");
        public static readonly PortMap AUDIO_NETWORK_IN_1_4 = new PortMap(2, "Audio_Network_In_1", "Audio_Network_In_1-4");
        /// <summary>
        /// This shares the name "Analog_In_1" with ANALOG_IN_1_4, so FindByName("Analog_In_1")
        /// returns ANALOG_IN_1_4. The command string tells the two apart.
        /// </summary>
        public static readonly PortMap ANALOG_IN_1_8 = new PortMap(3, "Analog_In_1", "Analog_In_1-8");

        public ushort index { get; set; }
        public string name { get; set; }
        public string cmd { get; set; }

        private PortMap(ushort index, string name, string cmd)
        {
            this.index = index;
            this.name = name;
            this.cmd = cmd;
            PortMap.myList.Add(this);
        }
        public static PortMap Find(ushort index)
        {
            PortMap rval = myList.Find(x => x.index == index);

            if (rval != null) return rval;
            else return UNKNOWN;
        }
        public static PortMap FindByName(string name)
        {
            // The name comparison is exact and case-sensitive, and the first registered match
            // wins.
            PortMap rval = myList.Find(x => x.name == name);

            if (rval != null) return rval;
            else return UNKNOWN;
        }
        public static PortMap FindByCommand(string cmd)
        {
            // "Analog_In_1-8" returns ANALOG_IN_1_8, while an unknown string returns UNKNOWN.
            PortMap rval = myList.Find(x => x.cmd == cmd);

            if (rval != null) return rval;
            else return UNKNOWN;
        }
    }
}
