using System;

namespace PelneTor.Atmosphere {
    public class ResponseCleaner {
        /// <summary>
        /// Keeps the span from the first "{" to the last "}". Returns null if either brace is
        /// missing.
        /// </summary>
        public static string CleanResponse(string response) {
            int open = -1;
            int close = -1;

            open = response.IndexOf("{");
            close = response.LastIndexOf("}");

            if (open >= 0 && close >= 0) {
                return response.Substring(open, close - open + 1);
            }

            return null;
        }
	}
}
