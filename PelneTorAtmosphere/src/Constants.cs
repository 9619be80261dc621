/*
 * Shared constants: two timing values, the two message priorities, the -80..0 dB level range and a
 * 0..100 percent range.
 */
namespace PelneTor.Atmosphere
{
    public class Constants
    {
        public const int HEARTBEAT_TIME = 30000;
        public const int RESPONSE_TIME = 2000;

        public const int PRIORITY_COMMAND = 0;
        public const int PRIORITY_QUERY = 1;

        public const int MIN_LEVEL_DB = -80;
        public const int MAX_LEVEL_DB = 0;

        public const int MIN_LEVEL_PERCENT = 0;
        public const int MAX_LEVEL_PERCENT = 100;
    }
}
