/*
 * Carries the pusher's command-line settings: endpoints to bind, message templates, a message
 * limit and the pause before each message; absent options leave the initializers in place.
 */
using CommandLine;
using CommandLine.Text;

namespace Push
{
    internal class Options
    {
        [Option("b", "bind", Required = false, HelpText = "Specify endpoint to bind (may be repeated)")]
        public string[] bindEndPoints = new[] { "tcp://*:5557" };

        /// <summary>
        /// A number below 10 gets a leading zero: -m a#nb# -m b#nb# -n 3 yields a01, b02, a03 in
        /// the tests, after which Push exits with 0.
        /// </summary>
        [Option("m", "message", Required = true, HelpText = "Specify message template, #nb# becomes the message number (may be repeated)")]
        public string[] altMessages;

        [Option("n", "max", DefaultValue = -1, Required = false, HelpText = "Specify how many messages to push (negative means no limit)")]
        public long maxMessage = -1;

        [Option("d", "delay", DefaultValue = 500, Required = false, HelpText = "Specify delay before each message in milliseconds")]
        public int delay = 500;

        [HelpOption]
        public string GetUsage()
        {
            var help = new HelpText();
            help.Heading = new HeadingInfo("Pusher");
            help.AddOptions(this);
            help.AddPreOptionsLine("Usage: Push -m \"Hello #nb#\"");
            return help;
        }
    }
}
