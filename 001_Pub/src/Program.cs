/*
 * Parses command-line options, binds a ZeroMQ PUB socket to every configured endpoint, then
 * publishes UTF-8 text in a loop, cycling through the alternative messages and replacing "#nb#"
 * with a running counter. Each send waits the configured delay. Any exception ends the run with
 * its message printed.
 */
namespace Pub
{
    using System;
    using System.Linq;
	using System.Threading;
    using System.Text;
	using CommandLine;
    using ZeroMQ;

    internal class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                var options = new Options();
                var parser = new CommandLineParser(new CommandLineParserSettings(Console.Error));

                if (!parser.ParseArguments(args, options)) Environment.Exit(1);
                using (var context = ZeroMQ.ZmqContext.Create())
                {
                    using (var publisher = context.CreateSocket(SocketType.PUB))
                    {
                        foreach (var bindPoint in options.bindEndPoints)
                            publisher.Bind(bindPoint);

						var j = 0;
						for (var i = 0L; true; )
						{
							// Wraps the counter before it overflows, so it restarts at 1.
							if (i == long.MaxValue) i = 0;
							i++;
							// A negative maximum means no limit. With a maximum of 3, messages 1
							// to 3 are sent and the loop breaks when i reaches 4.
							if (options.maxMessage >= 0 && i > options.maxMessage) break;
							if (j == options.altMessages.Count()) j = 0;
							// "d2" pads to at least two digits: 7 becomes "07", 123 stays "123".
							var text = options.altMessages[j++].Replace("#nb#", i.ToString("d2"));

							Thread.Sleep(options.delay);
							Console.WriteLine("Publishing: "+text);

							publisher.Send(text, Encoding.UTF8);
						}
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
