// Stand-in for the licence/teacher server: runs the refusing listener on 127.0.0.1 until Enter.
//   dotnet run --project stubs/LicenceServer -- [port]
using System;

namespace LicenceServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: LicenceServer [port]");
                return 2;
            }
            using (var server = new RefusingListener(port))
            {
                server.logged += Console.WriteLine;
                Console.WriteLine("listening on 127.0.0.1:" + server.Port + ", refusing every licence (Enter stops)");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
