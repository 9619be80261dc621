using Crestron.SimplSharp;
using Crestron.SimplSharp.Net.Http;

namespace ZENLETIX.SimplSharp.Library.Web.Http
{
    /// <summary>
    /// A http.
    /// </summary>
    public class HttpRequest : HttpClientRequest
    {
        /// <summary>
        /// Content starts as an empty string, so reading it before any set gives "" rather than
        /// null. The setter has no null check, so assigning null stores null.
        /// </summary>
        public HttpRequest()
            : base()
        {
            this.Content = string.Empty;
        }

        string _Content;
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                _Content = value;
            }
        }

        /// <summary>
        /// Holds any caller object by reference; this class never reads or changes it.
        /// </summary>
        object _UserState;
        /// <summary>
        /// Gets or sets the user state.
        /// </summary>
        /// <value>
        /// The user state.
        /// </value>
        public object UserState
        {
            get
            {
                return _UserState;
            }
            set
            {
                _UserState = value;
            }
        }
    }
}
