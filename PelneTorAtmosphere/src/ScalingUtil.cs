/*
 * Maps a value linearly between a signed and an unsigned range using int arithmetic; for example,
 * 50 in 0..100 mapped to 0..65535 gives 50*65535/100 = 32767.
 */
namespace PelneTor.Atmosphere {
	public static class ScalingUtil {
		public static ushort Scale(this short valueToScale, short inMin, short inMax, ushort outMin, ushort outMax) {
			// inMax must differ from inMin or the division throws; the result is truncated.
			return (ushort)(((valueToScale - inMin) * (outMax - outMin)) / (inMax - inMin) + outMin);
		}

		public static short Scale(this ushort valueToScale, ushort inMin, ushort inMax, short outMin, short outMax) {
			return (short)(((valueToScale - inMin) * (outMax - outMin)) / (inMax - inMin) + outMin);
		}
	}
}
