using Crestron.SimplSharp;

namespace ZENLETIX.SimplSharp.Library.Web.Common
{
    /// <summary>
    /// A http response.
    /// </summary>
    public class HttpResponse
    {
        /// <summary>
        /// There is no constructor, so a new response has Success false and Code 0 until they are
        /// set. An untouched response therefore reads as a failure.
        /// </summary>
        bool _Success;
        /// <summary>
        /// Gets or sets a value indicating whether the success.
        /// </summary>
        /// <value>
        /// true if success, false if not.
        /// </value>
        public bool Success 
        { 
            get 
            {
                return _Success;
            }
            set
            {
                _Success = value;
            }
        }
        
        /// <summary>
        /// Code has no range check and is not tied to Success; each must be set on its own.
        /// </summary>
        int _Code;
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public int Code 
        {
            get
            {
                return _Code;
            }
            set
            {
                _Code = value;
            }
        }

        /// <summary>
        /// Unlike the request Content, Data and ErrorMessage start as null, not empty.
        /// </summary>
        string _Data;
        /// <summary>
        /// Gets or sets information describing the data.
        /// </summary>
        /// <value>
        /// Information describing the data.
        /// </value>
        public string Data 
        {
            get
            {
                return _Data;
            }
            set
            {
                _Data = value;
            }
        }

        string _ErrorMessage;
        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage 
        {
            get
            {
                return _ErrorMessage;
            }
            set
            {
                _ErrorMessage = value;
            }
        }

        /// <summary>
        /// Caller object held by reference and never read here.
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
