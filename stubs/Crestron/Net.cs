// Stand-in for the Crestron SDK's HTTP and HTTPS client requests: the maker's web classes derive
// from them and call only the parameterless constructor.
namespace Crestron.SimplSharp.Net.Http
{
    public class HttpClientRequest
    {
        public HttpClientRequest() { }
    }
}

namespace Crestron.SimplSharp.Net.Https
{
    public class HttpsClientRequest
    {
        public HttpsClientRequest() { }
    }
}
