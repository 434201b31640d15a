// Stands in for the command-line parser library's parser: fills the [Option] fields or writes the usage.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CommandLine
{
    public class CommandLineParserSettings
    {
        public CommandLineParserSettings(TextWriter helpWriter)
        {
            HelpWriter = helpWriter;
        }

        public TextWriter HelpWriter { get; }
    }

    public class CommandLineParser
    {
        private readonly CommandLineParserSettings settings;

        public CommandLineParser(CommandLineParserSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Sets each given option's field; -h, --help, an unknown option, a missing or wrong value,
        /// or a required option left out write the usage and return false.
        /// </summary>
        public bool ParseArguments(string[] args, object options)
        {
            var fields = options.GetType().GetFields().Where(f => f.IsDefined(typeof(OptionAttribute))).ToList();
            var given = new HashSet<FieldInfo>();
            for (var i = 0; i < args.Length; i++)
            {
                var arg = args[i];
                var field = fields.FirstOrDefault(f =>
                {
                    var option = f.GetCustomAttribute<OptionAttribute>();
                    return arg == "-" + option.ShortName || arg == "--" + option.LongName;
                });
                if (field == null || ++i == args.Length || !SetField(options, field, args[i], given.Add(field)))
                    return WriteUsage(options);
            }
            if (fields.Any(f => f.GetCustomAttribute<OptionAttribute>().Required && !given.Contains(f)))
                return WriteUsage(options);
            return true;
        }

        /// <summary>
        /// A string[] option adds the value, the first use replacing the field's initial value.
        /// </summary>
        private static bool SetField(object options, FieldInfo field, string text, bool first)
        {
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            var converter = TypeDescriptor.GetConverter(type);
            if (!converter.IsValid(text))
                return false;
            var value = converter.ConvertFromInvariantString(text);
            if (field.FieldType.IsArray)
                value = (first ? new string[0] : (string[])field.GetValue(options)).Append((string)value).ToArray();
            field.SetValue(options, value);
            return true;
        }

        private bool WriteUsage(object options)
        {
            var usage = options.GetType().GetMethods().FirstOrDefault(m => m.IsDefined(typeof(HelpOptionAttribute)));
            settings.HelpWriter.WriteLine(usage?.Invoke(options, null));
            return false;
        }
    }
}
