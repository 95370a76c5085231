// A stand-in for Steam Community: starts SteamServer on the prefix given as the first argument
// and runs until it is stopped.
using System;
using System.Threading;

namespace SteamStub
{
    public static class Program
    {
        public static void Main(string[] _args)
        {
            string prefix = _args.Length > 0 ? _args[0] : "http://127.0.0.1:5000/";
            new SteamServer().Start(prefix);
            Console.WriteLine("Steam Community stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
