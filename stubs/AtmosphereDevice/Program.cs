// Console of the Atmosphere device stand-in:
//   dotnet run --project stubs/AtmosphereDevice -- [state.json] [address]
// It serves the table in state.json (the sample beside it by default) on the address (127.0.0.1
// by default). A line typed here, NAME VALUE, changes the state as the device itself would.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace AtmosphereDevice
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string path = (args.Length > 0) ? args[0] : Path.Combine(AppContext.BaseDirectory, "state.json");
            IPAddress address = (args.Length > 1) ? IPAddress.Parse(args[1]) : IPAddress.Loopback;

            Device device = new Device(Device.Load(path), Console.WriteLine);
            device.Start(address);
            Console.WriteLine("Atmosphere device stand-in on {0}, TCP {1}, meters to UDP {2}", address, Device.PORT, Device.METER_PORT);

            string line;
            while ((line = Console.ReadLine()) != null)
                Console.WriteLine(device.Apply(line));

            // Without a console it serves until it is stopped.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
