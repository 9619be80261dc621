/*
 * Fixed set of request method names, such as set, get and sub. Each instance registers itself in
 * myList when it is constructed, and Find maps a name back to its instance, giving UNKNOWN for no
 * match.
 */
using System.Collections.Generic;

namespace PelneTor.Atmosphere {
	public sealed class MethodMap {
		/// <summary>
		/// Must stay above the instances, since static fields initialize in order and the
		/// constructor adds to this list.
		/// </summary>
		private static List<MethodMap> myList = new List<MethodMap>();

		public static readonly MethodMap UNKNOWN = new MethodMap("unknown");
		public static readonly MethodMap SET = new MethodMap("set");
		public static readonly MethodMap GET = new MethodMap("get");
		public static readonly MethodMap BUMP = new MethodMap("bmp");
		public static readonly MethodMap UPDATE = new MethodMap("update");
		public static readonly MethodMap SUBSCRIBE = new MethodMap("sub");
		public static readonly MethodMap UNSUBSCRIBE = new MethodMap("unsub");
		public static readonly MethodMap GET_RESPONSE = new MethodMap("getResp");

		public string cmd { get; set; }

		private MethodMap(string cmd) {
			this.cmd = cmd;
			myList.Add(this);
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so "Get" returns UNKNOWN rather than GET.
		/// </summary>
		public static MethodMap Find(string cmd) {
			MethodMap found = myList.Find(x => x.cmd == cmd);
			return found != null ? found : UNKNOWN;
		}
	}
}
