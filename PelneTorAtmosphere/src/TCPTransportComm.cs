/*
 * Carries JSON-RPC traffic over one TCP connection to a fixed port, ending each message with a
 * newline. Configure stores the listener and address, Connect creates the client and connects
 * asynchronously, and the connect callback starts a receive loop that re-arms itself after every
 * chunk. Received bytes collect in a buffer, and complete lines are cut out, cleaned, typed as
 * generic, error or standard responses and handed to the listener. Socket status changes are
 * reported to the listener as connected or not.
 */
using Crestron.SimplSharp.CrestronSockets;
using ZENLETIX.SimplSharp.Library.IO.Common;
using ZENLETIX.SimplSharp.Library.IO.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace PelneTor.Atmosphere
{
	public class TCPTransportComm : ITCPTransport
	{
		private const int PORT = 5321;
		private const int BUFFERSIZE = 2048;

		private IDebugger debugger;

		private ITCPTransportListener transportListener;
		private TCPClient client;
		private string ipAddress;
		/// <summary>
		/// Keeps partial lines between receive callbacks, so a message split across TCP chunks is
		/// joined before parsing.
		/// </summary>
		private ByteBuffer buffer;

		public TCPTransportComm(IDebugger debugger)
		{
			this.debugger = debugger;

			this.transportListener = null;
			this.client = null;
			this.ipAddress = string.Empty;
			this.buffer = new ByteBuffer();
		}

		private void Debug(string message)
		{
			if (this.debugger != null)
				this.debugger.Debug(string.Format("TCPTransportComm - {0}", message));
		}

		public void Configure(ITCPTransportListener transportListener, string ipAddress)
		{
			this.transportListener = transportListener;
			this.ipAddress = ipAddress;
		}

		public void Connect()
		{
			try
			{
				// An existing client, connected or not, blocks a new one, so Disconnect must null
				// it before Connect can build another. An empty address makes Connect do nothing.
				if (this.client != null)
					return;

				if (!string.IsNullOrEmpty(this.ipAddress))
				{
					this.client = new TCPClient(this.ipAddress, PORT, BUFFERSIZE);
					this.client.SocketStatusChange += new TCPClientSocketStatusChangeEventHandler(this.OnClientSocketStatusChange);
					this.client.ConnectToServerAsync(new TCPClientConnectCallback(this.OnClientConnectCallback));
				}
			}
			catch (Exception ex)
			{
				this.Debug(string.Format("Connect.Exception - {0}", ex.Message));
			}
		}

		public void Disconnect()
		{
			try
			{
				if (this.client != null)
				{
					this.client.DisconnectFromServer();
					this.client.Dispose();
					this.client = null;
				}
			}
			catch (Exception ex)
			{
				this.Debug(string.Format("Disconnect.Exception - {0}", ex.Message));
			}
		}

		public bool IsConnected()
		{
			if (this.client != null)
				return (this.client.ClientStatus == SocketStatus.SOCKET_STATUS_CONNECTED);

			return false;
		}

		public void SendMessage(Request message)
		{
			if (this.client != null)
			{
				// Newline-terminates each message to match the line framing used on the receive
				// side; nothing is sent while there is no client.
				byte[] bytes = StringUtil.toByteArray(string.Format("{0}\n", message.ToString()));

				this.client.SendData(bytes, bytes.Length);
			}
		}

		private void OnClientSocketStatusChange(TCPClient client, SocketStatus status)
		{
			try
			{
				if (this.transportListener != null)
				{
					switch (status)
					{
						// Only CONNECTED reports true. Every other listed status, including
						// in-progress ones such as DNS lookup or waiting, reports false, and any
						// status not listed reports nothing.
						case SocketStatus.SOCKET_STATUS_CONNECTED:
							this.transportListener.ConnectStatusChange(true);
							break;
						case SocketStatus.SOCKET_STATUS_NO_CONNECT:
						case SocketStatus.SOCKET_STATUS_WAITING:
						case SocketStatus.SOCKET_STATUS_CONNECT_FAILED:
						case SocketStatus.SOCKET_STATUS_BROKEN_REMOTELY:
						case SocketStatus.SOCKET_STATUS_BROKEN_LOCALLY:
						case SocketStatus.SOCKET_STATUS_DNS_LOOKUP:
						case SocketStatus.SOCKET_STATUS_DNS_FAILED:
						case SocketStatus.SOCKET_STATUS_DNS_RESOLVED:
						case SocketStatus.SOCKET_STATUS_LINK_LOST:
						case SocketStatus.SOCKET_STATUS_SOCKET_NOT_EXIST:
							this.transportListener.ConnectStatusChange(false);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				this.Debug(string.Format("OnClientSocketStatusChange.Exception - {0}", ex.Message));
			}
		}

		private void OnClientConnectCallback(TCPClient client)
		{
			try
			{
				// Starts the receive loop only once the connection exists; OnClientReceiveCallback
				// then re-arms it itself.
				if (this.client != null)
					this.client.ReceiveDataAsync(new TCPClientReceiveCallback(this.OnClientReceiveCallback));
			}
			catch (Exception ex)
			{
				this.Debug(string.Format("OnClientConnectCallback.Exception - {0}", ex.Message));
			}
		}

		private void OnClientReceiveCallback(TCPClient client, int bytesReceived)
		{
			// A zero-byte receive ends the loop without re-arming, since this return comes before
			// the try and so skips the finally block.
			if (bytesReceived == 0)
				return;

			try
			{
				try
				{
					this.buffer.Append(client.IncomingDataBuffer, bytesReceived);
					while (this.buffer.Length() > 0)
					{
						int idx = this.buffer.IndexOf("\n");
						if (idx < 0)
						{
							break;
						}

						// Example: the buffer "{a}\n{b" gives idx 3, so "{a}\n" is cut out and
						// "{b" waits for more bytes.
						ByteBuffer data = this.buffer.SubByteBuffer(0, idx + 1);
						this.buffer.Delete(0, idx + 1);

						string rawData = ResponseCleaner.CleanResponse(data.ToString());

						try
						{
							Response response = null;
							// Type is picked by the reply's own members, "result" before "error".
							JObject json = JObject.Parse(rawData);
							if (json["result"] != null)
								response = JsonConvert.DeserializeObject<GenericResponse>(rawData);
							else if (json["error"] != null)
								response = JsonConvert.DeserializeObject<ErrorResponse>(rawData);
							else
								response = JsonConvert.DeserializeObject<StandardResponse>(rawData);

							if (response != null)
							{
								if (this.transportListener != null)
									this.transportListener.TcpDataReceived(response);
							}
						}
						catch (Exception ex)
						{
							this.Debug(string.Format("Deserialize.Exception - {0}", ex.Message));
							// The bad line is already removed from the buffer, so parsing carries
							// on with the next line.
							continue;
						}
					}
				}
				catch (Exception ex)
				{
					this.Debug(string.Format("OnClientReceiveCallback.Exception - {0}", ex.Message));
				}
			}
			finally
			{
				//Re-Arm the event, unless Disconnect has dropped this client meanwhile
				if (client == this.client)
					client.ReceiveDataAsync(new TCPClientReceiveCallback(this.OnClientReceiveCallback));
			}
		}

		public void Dispose()
		{
			this.Disconnect();

			if (this.client != null)
				this.client.Dispose();
		}
	}
}
