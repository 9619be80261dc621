/*
 * Defines a closed set of named parameter values. Each one registers itself in a static list when
 * created, so Find can map a reply's text back to the shared instance.
 */
using System.Collections.Generic;

namespace PelneTor.Atmosphere
{
	public sealed class ParameterMap
	{
		/// <summary>
		/// Must stay declared above the static instances: static fields initialize in text order,
		/// and each constructor adds to this list.
		/// </summary>
		private static List<ParameterMap> myList = new List<ParameterMap>();

		public string cmd { get; set; }

		private ParameterMap(string cmd)
		{
			this.cmd = cmd;

			myList.Add(this);
		}

		/// <summary>
		/// Exact, case-sensitive match on cmd, so "Gain" gives GAIN while "gain" gives UNKNOWN.
		/// </summary>
		public static ParameterMap Find(string cmd)
		{
			if (myList.Exists(x => x.cmd == cmd))
				return myList.Find(x => x.cmd == cmd);
			else
				return UNKNOWN;
		}

		public static readonly ParameterMap UNKNOWN = new ParameterMap("unknown");

		public static readonly ParameterMap GAIN = new ParameterMap("Gain");

		public static readonly ParameterMap METER = new ParameterMap("Meter");

		public static readonly ParameterMap MUTE = new ParameterMap("Mute");

		public static readonly ParameterMap NAME = new ParameterMap("Name");

		public static readonly ParameterMap SOURCE = new ParameterMap("Source");

		public static readonly ParameterMap COMBINE = new ParameterMap("Combine");

		public static readonly ParameterMap PLAY = new ParameterMap("PlayMessage");

		public static readonly ParameterMap GROUPED = new ParameterMap("Grouped");

		public static readonly ParameterMap ACTIVE = new ParameterMap("Active");
	}
}
