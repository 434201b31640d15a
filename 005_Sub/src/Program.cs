/*
 * Runs a ZeroMQ subscriber. It parses options, then opens a context and a SUB socket. It sets
 * subscriptions before connecting to each endpoint, then loops forever: sleep, receive one UTF-8
 * message, print it. Any exception ends the run and only its message is printed.
 */
using System;
using System.Linq;
using System.Text;
using CommandLine;
using ZeroMQ;

namespace Sub
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                // Parse the command line
                var options = new Options();
                var parser = new CommandLineParser(new CommandLineParserSettings(Console.Error));
                // Parse errors are written to Console.Error, and the process exits with code 1.
                if (parser.ParseArguments(args, options) == false)
                {
                    Environment.Exit(1);
                }

                using (var context = ZmqContext.Create())
                {
                    using (var socket = context.CreateSocket(SocketType.SUB))
                    {
                        // Process any prefixes
                        if (options.subscriptionPrefixes == null || options.subscriptionPrefixes.Count() == 0)
                        {
                            // With no prefixes, every message passes the filter.
                            socket.SubscribeAll();
                        }
                        else
                        {
                            foreach (var subscriptionPrefix in options.subscriptionPrefixes)
                            {
                                // Prefixes are matched as UTF-8 bytes against the start of each
                                // message, so "A" accepts "ABC".
                                socket.Subscribe(Encoding.UTF8.GetBytes(subscriptionPrefix));
                            }
                        }

                        // Connect to sockets
                        foreach (var connectEndPoint in options.connectEndPoints)
                        {
                            socket.Connect(connectEndPoint);
                        }

                        // The loop never exits, so the using blocks dispose only when an exception
                        // is thrown.
                        while (true)
                        {
                            // The sleep runs before every receive, so with 500 ms at most about
                            // two messages a second are read.
                            System.Threading.Thread.Sleep(options.delay);
                            var message = socket.Receive(Encoding.UTF8);
                            Console.WriteLine("Received: " + message);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }
    }
}
