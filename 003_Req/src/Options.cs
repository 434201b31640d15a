/*
 * Carries the requester's command-line settings: endpoints to connect, request templates, a
 * request limit and the pause before each request; absent options keep their initializers, and
 * GetUsage builds the usage text.
 */
using CommandLine;
using CommandLine.Text;

namespace Req
{
   internal class Options
   {
      [Option("c", "connect", Required = false, HelpText = "Specify endpoint to connect (may be repeated)")]
      public string[] connectEndPoints = new[] { "tcp://localhost:5555" };

      /// <summary>
      /// Templates take turns: -m "Hello #nb#" -m "Bye #nb#" -n 2 sends Hello 01 then Bye 02 in the
      /// tests.
      /// </summary>
      [Option("m", "message", Required = true, HelpText = "Specify request template, #nb# becomes the request number (may be repeated)")]
      public string[] altMessages;

      [Option("n", "max", DefaultValue = -1, Required = false, HelpText = "Specify how many requests to send (negative means no limit)")]
      public long maxMessage = -1;

      [Option("d", "delay", DefaultValue = 500, Required = false, HelpText = "Specify delay before each request in milliseconds")]
      public int delay = 500;

      [HelpOption]
      public string GetUsage()
      {
         var help = new HelpText();
         help.Heading = new HeadingInfo("Requester");
         help.AddOptions(this);
         help.AddPreOptionsLine("Usage: Req -m \"Hello #nb#\"");
         return help;
      }
   }
}
