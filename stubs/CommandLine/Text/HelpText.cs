// Stands in for the command-line parser library's usage text: heading, pre-options lines, then one line per option.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CommandLine.Text
{
    public class HelpText
    {
        private readonly List<string> preOptionsLines = new List<string>();
        private readonly List<string> optionLines = new List<string>();

        public HeadingInfo Heading { get; set; }

        public void AddPreOptionsLine(string line)
        {
            preOptionsLines.Add(line);
        }

        public void AddOptions(object options)
        {
            foreach (var option in options.GetType().GetFields().Select(f => f.GetCustomAttribute<OptionAttribute>()).Where(o => o != null))
            {
                var required = option.Required ? " Required." : "";
                var defaultValue = option.DefaultValue != null ? " (Default: " + option.DefaultValue + ")" : "";
                optionLines.Add("  -" + option.ShortName + ", --" + option.LongName + "\t" + option.HelpText + required + defaultValue);
            }
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, new[] { Heading?.ToString() }.Concat(preOptionsLines).Concat(optionLines));
        }

        public static implicit operator string(HelpText helpText)
        {
            return helpText.ToString();
        }
    }

    public class HeadingInfo
    {
        private readonly string programName;

        public HeadingInfo(string programName)
        {
            this.programName = programName;
        }

        public override string ToString()
        {
            return programName;
        }
    }
}
