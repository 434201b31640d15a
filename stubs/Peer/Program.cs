// Stands in for the REP peer that answers Req and the PULL end that PullPushWorker pushes to.
using System;
using System.Text;
using ZeroMQ;

namespace Peer
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var mode = args.Length > 0 ? args[0] : "";
            if (mode != "rep" && mode != "pull")
            {
                Console.Error.WriteLine("Usage: Peer rep|pull [endpoint]");
                Environment.Exit(1);
            }

            using (var context = ZmqContext.Create())
            using (var socket = context.CreateSocket(mode == "rep" ? SocketType.REP : SocketType.PULL))
            {
                socket.Bind(args.Length > 1 ? args[1] : mode == "rep" ? "tcp://*:5555" : "tcp://*:5558");
                while (true)
                {
                    var text = socket.Receive(Encoding.UTF8);
                    if (mode == "pull")
                    {
                        Console.WriteLine("Pulled : " + text);
                        continue;
                    }
                    Console.WriteLine("Request: " + text);
                    socket.Send("Re: " + text, Encoding.UTF8);
                }
            }
        }
    }
}
