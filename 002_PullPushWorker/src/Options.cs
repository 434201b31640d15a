/*
 * Carries the worker's command-line settings: where to pull messages, where to push results, the
 * tag that wraps each pulled message and the pause before each push; fields keep their
 * initializers when an option is absent.
 */
using CommandLine;
using CommandLine.Text;

namespace PullPushWorker
{
	internal class Options
	{
		[Option("i", "pull", DefaultValue = "tcp://localhost:5557", Required = false, HelpText = "Specify endpoint to pull messages from")]
		public string pullEndPoint = "tcp://localhost:5557";

		[Option("o", "push", DefaultValue = "tcp://localhost:5558", Required = false, HelpText = "Specify endpoint to push messages to")]
		public string pushEndPoint = "tcp://localhost:5558";

		/// <summary>
		/// With tag "[#msg#]", pulling x pushes on [x], as the tests check.
		/// </summary>
		[Option("t", "tag", Required = true, HelpText = "Specify message tag, #msg# becomes the pulled message")]
		public string rcvdMessageTag;

		[Option("d", "delay", DefaultValue = 500, Required = false, HelpText = "Specify delay before each push in milliseconds")]
		public int delay = 500;

		[HelpOption]
		public string GetUsage()
		{
			var help = new HelpText();
			help.Heading = new HeadingInfo("PullPushWorker");
			help.AddOptions(this);
			help.AddPreOptionsLine("Usage: PullPushWorker -t \"[#msg#]\"");
			return help;
		}
	}
}
