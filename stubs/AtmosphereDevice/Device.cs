// Stand-in for the PelneTor Atmosphere audio processor: a table of parameters served as
// newline-ended JSON-RPC on TCP port 5321, with the subscribed meters sent a few times a second as
// datagrams to UDP port 3131 of each connected controller. Every value comes from the table it
// loads or from what was set since.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AtmosphereDevice
{
    public class Device
    {
        public const int PORT = 5321;
        public const int METER_PORT = 3131;
        private const int METER_INTERVAL = 250; //ms

        private readonly JObject state;
        private readonly Action<string> log;
        private readonly List<Connection> connections = new List<Connection>();
        private TcpListener listener;
        private Timer meterTimer;

        public Device(JObject state, Action<string> log)
        {
            this.state = state;
            this.log = log;
        }

        public static JObject Load(string path)
        {
            return JObject.Parse(File.ReadAllText(path));
        }

        public void Start(IPAddress address)
        {
            listener = new TcpListener(address, PORT);
            listener.Start();
            TcpListener accepting = listener;
            Task.Run(() => AcceptLoop(accepting));
            meterTimer = new Timer(SendMeters, null, METER_INTERVAL, METER_INTERVAL);
        }

        public void Stop()
        {
            if (meterTimer != null) meterTimer.Dispose();
            if (listener != null) listener.Stop();
            lock (connections)
            {
                foreach (Connection connection in connections)
                    connection.Close();
                connections.Clear();
            }
        }

        /// <summary>
        /// A console line, NAME VALUE, changes the state as the device itself would, and the
        /// controllers subscribed to NAME are told.
        /// </summary>
        public string Apply(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            if (parts.Length < 2)
                return "Usage: NAME VALUE";

            lock (state)
            {
                if (state[parts[0]] == null)
                    return "Unknown parameter " + parts[0];

                long number;
                double real;
                if (long.TryParse(parts[1], out number))
                    state[parts[0]] = number;
                else if (double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out real))
                    state[parts[0]] = real;
                else
                    state[parts[0]] = parts[1];
                Notify(parts[0], null);
                return string.Format("{0} = {1}", parts[0], state[parts[0]]);
            }
        }

        private async Task AcceptLoop(TcpListener accepting)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await accepting.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }

                Connection connection = new Connection(client);
                lock (connections)
                    connections.Add(connection);
                log("Controller connected: " + connection.Peer);
                _ = Task.Run(() => Serve(connection));
            }
        }

        private async Task Serve(Connection connection)
        {
            try
            {
                string line;
                while ((line = await connection.Reader.ReadLineAsync()) != null)
                {
                    if (line.Trim().Length > 0)
                        Handle(connection, line);
                }
            }
            catch (Exception)
            {
            }
            lock (connections)
                connections.Remove(connection);
            connection.Close();
            log("Controller disconnected: " + connection.Peer);
        }

        /// <summary>
        /// Each request line gets one reply line: getResp for get, update (or result when the
        /// request has an id) for set, bmp, sub and unsub, and error for anything else.
        /// </summary>
        private void Handle(Connection connection, string line)
        {
            JObject request;
            try
            {
                request = JObject.Parse(line);
            }
            catch (JsonException)
            {
                connection.Send(Error(-32700, "Parse error"));
                return;
            }

            string method = (string)request["method"];
            JObject p = request["params"] as JObject;
            JToken id = request["id"];
            string name = (p == null) ? null : (string)p["param"];
            JToken value = (p == null) ? null : (p["val"] ?? p["str"] ?? p["pct"]);

            lock (state)
            {
                if (name == null)
                {
                    connection.Send(Error(-32600, "Invalid request"));
                    return;
                }

                Match action = Regex.Match(name, @"^(?:Play(?<target>Message)|Recall(?<target>Scene|Routine|GpoPreset))_(?<index>\d+)$");
                if (method == "set" && action.Success)
                {
                    JToken title = state[string.Format("{0}Name_{1}", action.Groups["target"].Value, action.Groups["index"].Value)];
                    if (title == null)
                    {
                        connection.Send(Error(-32602, "Unknown parameter " + name));
                        return;
                    }

                    log(string.Format("{0} {1} {2}: {3}", name.StartsWith("Play") ? "Played" : "Recalled", action.Groups["target"].Value, action.Groups["index"].Value, title));
                    connection.Send(id != null ? Ok(id) : Update(Param(name, value, "val")));
                    return;
                }

                JToken current = state[name];
                if (current == null)
                {
                    connection.Send(Error(-32602, "Unknown parameter " + name));
                    return;
                }

                string format = (p["fmt"] != null) ? (string)p["fmt"] : DefaultFormat(current);
                switch (method)
                {
                    case "get":
                        connection.Send(Message("getResp", Param(name, current, format)));
                        break;
                    case "set":
                    case "bmp":
                        if (value == null || (method == "bmp" && !(IsNumber(current) && IsNumber(value))))
                        {
                            connection.Send(Error(-32602, "Invalid value for " + name));
                            return;
                        }
                        state[name] = (method == "set") ? value : Add(current, value);
                        connection.Send(id != null ? Ok(id) : Update(Param(name, state[name], connection.Format(name) ?? DefaultFormat(state[name]))));
                        Notify(name, id != null ? null : connection);
                        break;
                    case "sub":
                        connection.Subscribe(name, format);
                        connection.Send(id != null ? Ok(id) : Update(Param(name, current, format)));
                        break;
                    case "unsub":
                        connection.Unsubscribe(name);
                        connection.Send(id != null ? Ok(id) : Update(Param(name, current, format)));
                        break;
                    default:
                        connection.Send(Error(-32601, "Method not found: " + method));
                        break;
                }
            }
        }

        /// <summary>
        /// Sends an update for a changed parameter to every controller subscribed to it, but the
        /// one whose reply already was that update. Meters go by UDP only.
        /// </summary>
        private void Notify(string name, Connection except)
        {
            if (IsMeter(name))
                return;

            foreach (Connection connection in Connections())
            {
                string format = connection.Format(name);
                if (connection != except && format != null)
                    connection.Send(Update(Param(name, state[name], format)));
            }
        }

        private void SendMeters(object timerState)
        {
            foreach (Connection connection in Connections())
            {
                JObject[] meters;
                lock (state)
                    meters = connection.Subscriptions().Where(IsMeter).Select(name => Param(name, state[name], "val")).ToArray();

                if (meters.Length > 0)
                    connection.SendDatagram(Update(meters));
            }
        }

        private List<Connection> Connections()
        {
            lock (connections)
                return new List<Connection>(connections);
        }

        private static bool IsMeter(string name)
        {
            return name.Contains("Meter_");
        }

        private static bool IsNumber(JToken value)
        {
            return value.Type == JTokenType.Integer || value.Type == JTokenType.Float;
        }

        private static JToken Add(JToken current, JToken delta)
        {
            if (current.Type == JTokenType.Integer && delta.Type == JTokenType.Integer)
                return (long)current + (long)delta;
            return (double)current + (double)delta;
        }

        private static string DefaultFormat(JToken value)
        {
            return IsNumber(value) ? "val" : "str";
        }

        private static JObject Param(string name, JToken value, string format)
        {
            JObject param = new JObject();
            param["param"] = name;
            param[format] = (format == "str") ? new JValue(value.ToString()) : value.DeepClone();
            return param;
        }

        private static JObject Message(string method, params JObject[] parameters)
        {
            JObject message = new JObject();
            message["jsonrpc"] = "2.0";
            message["method"] = method;
            message["params"] = new JArray(parameters);
            return message;
        }

        private static JObject Update(params JObject[] parameters)
        {
            return Message("update", parameters);
        }

        private static JObject Ok(JToken id)
        {
            JObject message = new JObject();
            message["jsonrpc"] = "2.0";
            message["result"] = "OK";
            message["id"] = id;
            return message;
        }

        private static JObject Error(int code, string text)
        {
            JObject error = new JObject();
            error["code"] = code;
            error["message"] = text;
            JObject message = new JObject();
            message["jsonrpc"] = "2.0";
            message["error"] = error;
            return message;
        }

        private class Connection
        {
            private readonly TcpClient client;
            private readonly StreamWriter writer;
            private readonly UdpClient meters = new UdpClient();
            private readonly Dictionary<string, string> subscriptions = new Dictionary<string, string>();

            public Connection(TcpClient client)
            {
                this.client = client;
                NetworkStream stream = client.GetStream();
                Reader = new StreamReader(stream, Encoding.UTF8);
                writer = new StreamWriter(stream, new UTF8Encoding(false));
                Peer = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
            }

            public StreamReader Reader { get; private set; }

            public IPAddress Peer { get; private set; }

            public void Send(JObject message)
            {
                lock (writer)
                {
                    try
                    {
                        writer.Write(message.ToString(Formatting.None) + "\n");
                        writer.Flush();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            public void SendDatagram(JObject message)
            {
                byte[] data = Encoding.UTF8.GetBytes(message.ToString(Formatting.None));
                try
                {
                    meters.Send(data, data.Length, new IPEndPoint(Peer, METER_PORT));
                }
                catch (Exception)
                {
                }
            }

            public void Subscribe(string name, string format)
            {
                lock (subscriptions)
                    subscriptions[name] = format;
            }

            public void Unsubscribe(string name)
            {
                lock (subscriptions)
                    subscriptions.Remove(name);
            }

            /// <summary>
            /// The format a subscribed parameter is sent in, or null when it isn't subscribed.
            /// </summary>
            public string Format(string name)
            {
                string format;
                lock (subscriptions)
                    return subscriptions.TryGetValue(name, out format) ? format : null;
            }

            public List<string> Subscriptions()
            {
                lock (subscriptions)
                    return subscriptions.Keys.ToList();
            }

            public void Close()
            {
                client.Close();
                meters.Close();
            }
        }
    }
}
