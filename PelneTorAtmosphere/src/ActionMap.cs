/*
 * Fixed set of action kinds, each with an index, a name and a command string. Each instance adds
 * itself to a shared static list when it is constructed. The three Find methods search that list
 * and return UNKNOWN when nothing matches.
 */
using System.Collections.Generic;

namespace PelneTor.Atmosphere
{
    // NOTE - You are not supposed to create other enum types for Method, Command, etc.  Use the class instead!
    public sealed class ActionMap
    {
        /// <summary>
        /// This list is declared above the instances so that it exists before their constructors
        /// add to it. Static initializers run in text order, so moving it below them would make the
        /// first Add hit a null list.
        /// </summary>
        private static List<ActionMap> myList = new List<ActionMap>();

        // Enumeration
        public static readonly ActionMap UNKNOWN = new ActionMap(0, "unknown", "unknown");
        public static readonly ActionMap MESSAGE = new ActionMap(1, "Message", "PlayMessage");
        public static readonly ActionMap ROUTINE = new ActionMap(2, "Routine", "RecallRoutine");
        public static readonly ActionMap SCENE = new ActionMap(3, "Scene", "RecallScene");
        public static readonly ActionMap GPO_PRESET = new ActionMap(4, "GpoPreset", "RecallGpoPreset");

        public ushort index { get; set; }
        public string name { get; set; }
        public string cmd { get; set; }

        /// <summary>
        /// The constructor is private, so the static fields above are the only instances.
        /// </summary>
        private ActionMap(ushort index, string name, string cmd)
        {
            this.index = index;
            this.name = name;
            this.cmd = cmd;
            ActionMap.myList.Add(this);
        }
        public static ActionMap Find(ushort index)
        {
            // List.Find returns the first match in registration order, compared exactly and
            // case-sensitively. Find(0) and Find(99) both return UNKNOWN: the first because
            // UNKNOWN has index 0, the second because nothing matches.
            ActionMap rval = myList.Find(x => x.index == index);

            if (rval != null) return rval;
            else return UNKNOWN;
        }
        public static ActionMap FindByName(string name)
        {
            ActionMap rval = myList.Find(x => x.name == name);

            if (rval != null) return rval;
            else return UNKNOWN;
        }
        public static ActionMap FindByCommand(string cmd)
        {
            ActionMap rval = myList.Find(x => x.cmd == cmd);

            if (rval != null) return rval;
            else return UNKNOWN;
        }
    }
}
