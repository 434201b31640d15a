/*
 * Binds one PUSH socket to each parsed endpoint and sends UTF-8 text messages in a loop, stopping
 * at the message limit or running forever. Texts rotate through altMessages, with "#nb#" replaced
 * by a running counter, and each send waits for the configured delay.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using CommandLine;
using ZeroMQ;

namespace Push
{
    internal class Program
    {
        static void Main(string[] args)
        {
            try
            {
                var options = new Options();
                var cli = new CommandLineParser(new CommandLineParserSettings(Console.Error));
                if (!cli.ParseArguments(args, options))
                {
                    Environment.Exit(1);
                }


                using (var context = ZmqContext.Create())
                {
                    using (var socket = context.CreateSocket(SocketType.PUSH))
                    {
                        foreach (var bindEndPoint in options.bindEndPoints)
                        {
                            socket.Bind(bindEndPoint);
                        }

                        long nb = 0;
                        for (var i = 0;;)
                        {
                            // Resetting before the increment restarts the count at 1 instead of
                            // overflowing.
                            if (nb == long.MaxValue)
                                nb = 0;
                            ++nb;
                            // A negative maxMessage means no limit; with 3, messages 1 to 3 go out
                            // and the loop breaks when nb reaches 4.
                            if (options.maxMessage >= 0 && nb > options.maxMessage)
                                break;
                            // Wraps back to the first text, so two texts alternate 0, 1, 0, 1.
                            if (i == options.altMessages.Count())
                                i = 0;
                            var message = options.altMessages[i++];
                            // "d2" pads to two digits: 7 becomes "07", 123 stays "123".
                            message = message.Replace("#nb#", nb.ToString("d2"));
                            Thread.Sleep(options.delay);
                            Console.WriteLine("Pushing: " + message);
                            socket.Send(message, Encoding.UTF8);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

}
