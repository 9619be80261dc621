/*
 * Base JSON-RPC reply. ToString serializes the runtime object, so subclass fields appear too.
 */
namespace PelneTor.Atmosphere {
	public abstract class Response {
		public string jsonrpc { get; set; }

		public Response() {
			this.jsonrpc = "2.0";
		}

		public override string ToString() {
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
	}
}
