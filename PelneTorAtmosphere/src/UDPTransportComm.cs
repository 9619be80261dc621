/*
 * Listens for JSON notifications on a fixed UDP port and passes them to the listener as
 * StandardResponse objects; it never sends. A pacer lets one datagram through, then ignores
 * datagrams until a 400 ms timer sets allowMessage again. The lock serializes the receive
 * callback's use of that flag and the buffer. Each accepted datagram is scanned for spans from "{"
 * to "]}", and each span is parsed separately.
 */
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronSockets;
using ZENLETIX.SimplSharp.Library.IO.Common;
using ZENLETIX.SimplSharp.Library.IO.Utilities;
using Newtonsoft.Json;
using System;

namespace PelneTor.Atmosphere
{
	public class UDPTransportComm : IUDPTransport
	{
		private const int PORT = 3131;
		private const int BUFFERSIZE = 2048;

		private IDebugger debugger;

		private ITransportListener transportListener;
		private UDPServer client;
		private string ipAddress;
		private ByteBuffer buffer;
		private CTimer pacer;
		private bool allowMessage;
		private CCriticalSection @lock;

		public UDPTransportComm(IDebugger debugger)
		{
			this.debugger = debugger;

			this.transportListener = null;
			this.client = null;
			this.ipAddress = string.Empty;
			this.buffer = new ByteBuffer();

			this.pacer = null;
			this.allowMessage = true;
			this.@lock = new CCriticalSection();
		}

		private void Debug(string message)
		{
			if (this.debugger != null)
				this.debugger.Debug(string.Format("UDPTransportComm - {0}", message));
		}

		public void Configure(IUDPTransportListener transportListener, string ipAddress)
		{
			this.transportListener = transportListener;
			this.ipAddress = ipAddress;

			// Configure both builds the server and starts it, so no separate Start call is needed.
			this.client = new UDPServer(ipAddress, PORT, BUFFERSIZE);
			this.Start();
		}

		public void Start()
		{
			try
			{
				// Discards any partial text left in the buffer, so a Restart begins from an empty
				// buffer.
				this.buffer = new ByteBuffer();

				if (this.client != null)
				{
					this.client.EnableUDPServer();
					this.client.ReceiveDataAsync(new UDPServerReceiveCallback(this.OnClientReceiveCallback));
				}
			}
			catch (Exception ex)
			{
				this.Debug(string.Format("Start.Exception - {0}", ex.Message));
			}
		}

		public void Stop()
		{
			try
			{
				this.StopPacerTimer();
				// Reopening the gate on Stop lets the first datagram after the next Start through
				// without waiting for the timer that Stop just removed.
				this.allowMessage = true;
				if (this.client != null)
					this.client.DisableUDPServer();
			}
			catch (Exception ex)
			{
				this.Debug(string.Format("Stop.Exception - {0}", ex.Message));
			}
		}

		public void Restart()
		{
			this.Stop();
			this.Start();
		}

		public void SendMessage(Request msg)
		{
			//Don't send anything for UDP
		}

		private void OnClientReceiveCallback(UDPServer client, int bytesReceived)
		{
			if (bytesReceived == 0)
				return;

			try
			{
				try
				{
					this.@lock.Enter();

					// While the gate is closed the datagram is dropped, not buffered; the timer
					// restarts only for accepted datagrams.
					if (this.allowMessage)
					{
						this.allowMessage = false;
						this.RestartPacerTimer();

						this.buffer.Append(client.IncomingDataBuffer, bytesReceived);
						while (this.buffer.Length() > 0)
						{
							int start = this.buffer.IndexOf("{");
							int end = this.buffer.IndexOf("]}");

							// Needs a "{" before a later "]}". Example: "xx{...]}yy" gives start
							// 2, so the span is parsed and everything up to and including "]}" is
							// deleted, leaving "yy". A buffer with no closing "]}" waits for more
							// data.
							if (start >= 0 && end > start)
							{
								// SubByteBuffer takes a start and an end, so the message keeps its "]}".
								ByteBuffer data = this.buffer.SubByteBuffer(start, end + 2);
								this.buffer.Delete(0, end + 2);

								string rawData = ResponseCleaner.CleanResponse(data.ToString());

								try
								{
									Response response = JsonConvert.DeserializeObject<StandardResponse>(rawData);
									if (response != null)
									{
										// Only an IUDPTransportListener receives the data, because
										// the field is typed as the base listener interface.
										if (this.transportListener is IUDPTransportListener)
											((IUDPTransportListener)this.transportListener).UdpDataReceived(response);
									}
								}
								catch (Exception ex)
								{
									this.Debug(string.Format("Deserialize.Exception - {0}", ex.Message));
								}
							}
							else
							{
								break;
							}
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
				this.@lock.Leave();
				//Re-Arm the event
				this.client.ReceiveDataAsync(new UDPServerReceiveCallback(this.OnClientReceiveCallback));
			}
		}

		private void StartPacerTimer()
		{
			if (this.pacer == null)
				this.pacer = new CTimer(new CTimerCallbackFunction(this.PacerTimerEvent), 400);
		}

		private void StopPacerTimer()
		{
			if (this.pacer != null)
			{
				this.pacer.Stop();
				this.pacer.Dispose();
				this.pacer = null;
			}
		}

		private void RestartPacerTimer()
		{
			this.StopPacerTimer();
			this.StartPacerTimer();
		}

		private void PacerTimerEvent(object sender)
		{
			// Reopens the gate 400 ms after the last accepted datagram.
			this.allowMessage = true;
		}

		public void Dispose()
		{
			this.Stop();

			if (this.client != null)
				this.client.Dispose();
		}
	}
}
