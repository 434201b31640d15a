/*
 * Holds the subscriber's command-line settings: endpoints to connect to, subscription prefixes and
 * a delay in milliseconds. The CommandLine parser fills these fields from the option attributes,
 * and GetUsage builds the help text.
 */
using CommandLine;
using CommandLine.Text;

namespace Sub
{
    internal class Options
    {
        [Option("c", "connect", Required = false, HelpText = "Specify endpoint to connect (may be repeated)")]
        public string[] connectEndPoints = new[] { "tcp://localhost:5556" };

        [Option("s", "subscribe", Required = false, HelpText = "Specify subscription prefixes (none means all)")]
        public string[] subscriptionPrefixes;

        [Option("d", "delay", DefaultValue = 500, Required = false, HelpText = "Specify subscription delay in milliseconds")]
        public int delay = 500;

        [HelpOption]
        public string GetUsage()
        {
            var help = new HelpText();
            help.Heading = new HeadingInfo("Subscriber");
            help.AddOptions(this);
            help.AddPreOptionsLine("Usage: Sub -c tcp://localhost:5556");
            return help;
        }
    }
}
