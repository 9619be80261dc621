using System;

namespace PelneTor.Atmosphere {
    public class ResponseCleaner {
        /// <summary>
        /// Keeps the span from the first "{" to the last "}". Returns null if either brace is
        /// missing or the last "}" comes before the first "{".
        /// </summary>
        public static string CleanResponse(string response) {
            int open = response.IndexOf("{");
            int close = response.LastIndexOf("}");

            if (open >= 0 && close > open) {
                return response.Substring(open, close - open + 1);
            }

            return null;
        }
	}
}
