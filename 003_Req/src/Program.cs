/*
 * Runs a ZeroMQ request client that parses command-line options, connects one REQ socket to every
 * given endpoint, then loops sending text messages and printing each reply. Messages cycle through
 * the alternative messages, with "#nb#" replaced by a running counter.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using CommandLine;
using CommandLine.Text;
using ZeroMQ;

namespace Req
{
   class Program
   {
      static void Main(string[] args)
      {
         Options options = new Options();
         CommandLineParser parser = new CommandLineParser(new CommandLineParserSettings(Console.Error));

         if (!parser.ParseArguments(args, options))
         {
            // The parser reports its errors on Console.Error, so the program only needs to exit
            // with status 1.
            Environment.Exit(1);
         }

         using (ZmqContext ctx = ZmqContext.Create())
         {
            using (ZmqSocket socket = ctx.CreateSocket(SocketType.REQ))
            {
               // connect endpoints
               foreach (string connectEndPoint in options.connectEndPoints)
               {
                  socket.Connect(connectEndPoint);
               }

               long count = 0;
               string message;
               string response;

               int index = 0;
               do
               {
                  if (count == long.MaxValue)
                  {
                     // already done max, reset
                     count = 0;
                  }

                  // add 1
                  count++;

                  // A negative maxMessage means no limit; with maxMessage 3, counts 1 to 3 are
                  // sent and count 4 ends the loop.
                  if (options.maxMessage >= 0 && count > options.maxMessage)
                  {
                     // done sending
                     break;
                  }

                  // Wraps back to the first alternative message after the last one.
                  if (index == options.altMessages.Count())
                  {
                     index = 0;
                  }

                  // "d2" pads to at least two digits: count 7 gives "07", while 123 stays "123".
                  message = options.altMessages[index++].Replace("#nb#", count.ToString("d2"));

                  Thread.Sleep(options.delay);
                  // send message
                  Console.WriteLine("Sending : " + message);
                  // A REQ socket must alternate send and receive, so the Receive below blocks for
                  // the reply before the next send.
                  socket.Send(message, Encoding.UTF8);

                  // received message
                  response = socket.Receive(Encoding.UTF8);

                  Console.WriteLine("Received: " + response + Environment.NewLine);
               }
               while (true);
            }
         }
      }
   }
}
