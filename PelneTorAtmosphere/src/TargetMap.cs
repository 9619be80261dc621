/*
 * Fixed set of device target names used in commands and debug output, each registered in myList
 * when its static field is created. ActionComponent looks up its target by the action's name. A
 * name with no exact match, including one that differs only in case, yields UNKNOWN.
 */
using System.Collections.Generic;

namespace PelneTor.Atmosphere {
	public sealed class TargetMap {
		/// <summary>
		/// Kept ahead of the instances so the list exists when their constructors add to it.
		/// </summary>
		private static List<TargetMap> myList = new List<TargetMap>();

		public static readonly TargetMap UNKNOWN = new TargetMap("unknown");
		public static readonly TargetMap SOURCE = new TargetMap("Source");
		public static readonly TargetMap MIX = new TargetMap("Mix");
		public static readonly TargetMap ZONE = new TargetMap("Zone");
		public static readonly TargetMap GROUP = new TargetMap("Group");
		public static readonly TargetMap MESSAGE = new TargetMap("Message");
		public static readonly TargetMap SCENE = new TargetMap("Scene");
		public static readonly TargetMap ROUTINE = new TargetMap("Routine");
		public static readonly TargetMap GPO_PRESET = new TargetMap("GpoPreset");
		public static readonly TargetMap LOUD_NOISE = new TargetMap("LoudNoise");
		public static readonly TargetMap GPO_STATE = new TargetMap("GpoState");

		public string cmd { get; set; }

		private TargetMap(string cmd) {
			this.cmd = cmd;
			myList.Add(this);
		}

		/// <summary>
		/// The first registered instance with the given cmd wins.
		/// </summary>
		public static TargetMap Find(string cmd) {
			TargetMap found = myList.Find(x => x.cmd == cmd);
			return found != null ? found : UNKNOWN;
		}
	}
}
