/*
 * Fixed set of format keys as objects, and Find maps a key string back to its instance or to
 * UNKNOWN.
 */
using System.Collections.Generic;

namespace PelneTor.Atmosphere {
	public sealed class FormatMap {
		/// <summary>
		/// Declared before the instances because static fields initialize in textual order and each
		/// constructor adds to this list.
		/// </summary>
		private static List<FormatMap> myList = new List<FormatMap>();

		public static readonly FormatMap UNKNOWN = new FormatMap("unknown");
		public static readonly FormatMap PERCENT = new FormatMap("pct");
		public static readonly FormatMap VALUE = new FormatMap("val");
		public static readonly FormatMap STRING = new FormatMap("str");

		public string cmd { get; set; }

		private FormatMap(string cmd) {
			this.cmd = cmd;
			myList.Add(this);
		}

		public static FormatMap Find(string cmd) {
			FormatMap found = myList.Find(x => x.cmd == cmd);
			return found != null ? found : UNKNOWN;
		}
	}
}
