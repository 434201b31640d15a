// Stands in for the command-line parser library's attributes that mark options and the usage method.
using System;

namespace CommandLine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class OptionAttribute : Attribute
    {
        public OptionAttribute(string shortName, string longName)
        {
            ShortName = shortName;
            LongName = longName;
        }

        public string ShortName { get; }

        public string LongName { get; }

        public bool Required { get; set; }

        public object DefaultValue { get; set; }

        public string HelpText { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class HelpOptionAttribute : Attribute
    {
    }
}
