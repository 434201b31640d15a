/*
 * Parses command-line options, then connects a ZeroMQ PULL socket and a PUSH socket and repeatedly
 * receives a UTF-8 string, embeds it in a tag template, waits the configured delay and forwards
 * the result.
 */
using System;
using System.Text;
using System.Threading;
using CommandLine;
using CommandLine.Text;

namespace PullPushWorker
{
	class Program
	{
		static void Main(string[] args)
		{
			try
			{
				var options = new Options();

				var parser = new CommandLineParser(new CommandLineParserSettings(Console.Error));

				// On a failed parse, the program exits with code 1 before any socket is created.
				if (!parser.ParseArguments(args, options))
					Environment.Exit(1);

				Run(options);
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		static void Run(Options options)
		{
			using (var context = ZeroMQ.ZmqContext.Create())
			using (var inSocket = context.CreateSocket(ZeroMQ.SocketType.PULL))
			using (var outSocket = context.CreateSocket(ZeroMQ.SocketType.PUSH))
			{
				inSocket.Connect(options.pullEndPoint);
				outSocket.Connect(options.pushEndPoint);
				
				while (true)
				{
					var msg = inSocket.Receive(Encoding.UTF8);
					Console.WriteLine ("Pulled : " + msg);
					// Every "#msg#" in the tag becomes the received text, e.g. "got #msg#" with
					// "hi" gives "got hi".
					var newMsg = options.rcvdMessageTag.Replace("#msg#", msg);

					Thread.Sleep (options.delay);

					Console.WriteLine("Pushing: " + newMsg);

					outSocket.Send(newMsg, Encoding.UTF8);
				}
			}
		}
	}
}
