using System;
using System.IO;

namespace Example
{
    /// <summary>
    ///   dotnet run --project example -- example/program.txt   the program, driven from standard input
    ///   dotnet run --project example -- web                   the web request classes
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: Example PROGRAM_FILE | web");
                return 2;
            }

            if (args[0] == "web")
            {
                WebExample.Run(Console.WriteLine);
                return 0;
            }

            Host host = new Host(Console.WriteLine);
            host.Load(File.ReadAllLines(args[0]));

            string line;
            while ((line = Console.ReadLine()) != null)
                host.Execute(line);

            host.Stop();
            return 0;
        }
    }
}
