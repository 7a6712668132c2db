/*
 * Reads the command line into an Options object, then either prints help and stops, or prints
 * instrument, chromatography, operator and time-segment data for each sample folder given,
 * followed by every public static property of a fixed list of config types when /settings is set.
 * Main initializes AppConfiguration before parsing and releases it in a finally block, so cleanup
 * runs on every return path. It returns 1 on a command-line error and 0 otherwise.
 */
using System;
using System.Reflection;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry.DataAnalysis.Quantitative;
using Agilent.MassSpectrometry.DataAnalysis.Quantitative.CommandLineParse;

namespace QuantInfo
{
    /// <summary>
    /// The command line of QuantInfo.
    /// </summary>
    public class Options
    {
        /// <summary>Sample folders.</summary>
        [CommandLineSwitch("", "Sample folders")]
        public string[] Folders;

        /// <summary>Print the AppLogic settings.</summary>
        [CommandLineSwitch("settings", "Print the AppLogic settings")]
        public bool Settings;

        /// <summary>Print the help.</summary>
        [CommandLineSwitch("help", "Print this help")]
        [CommandLineSwitchAlias("?")]
        public bool Help;
    }

    /// <summary>
    /// Prints what QuantUtils reads of sample folders, and the AppLogic settings.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Types whose public static properties PrintSettings lists, in this order; adding a type
        /// here is enough to have its settings printed.
        /// </summary>
        private static readonly Type[] ConfigTypes =
        {
            typeof(CurveFitConfig), typeof(CustomConfig), typeof(DataAccessConfig), typeof(ErrorReportConfig),
            typeof(MethodSetupConfig), typeof(OutlierConfig), typeof(QuantitationConfig), typeof(SerialDilutionConfig)
        };

        /// <summary>
        /// QuantInfo [/settings] [/help] &lt;sample folder&gt; ...
        /// </summary>
        public static int Main(string[] args)
        {
            AppConfiguration.Initialize(Assembly.GetExecutingAssembly().Location);
            try
            {
                CommandLineParser parser = new CommandLineParser();
                Options options = new Options();
                try
                {
                    parser.Parse(args, options);
                }
                catch (CommandLineException ex)
                {
                    // On a parse error the message comes first, then the switch descriptions
                    // wrapped at width 80, and the exit code is 1.
                    Console.WriteLine(ex.Message);
                    parser.DisplayOptionDescriptions(typeof(Options), null, Console.Out, 80);
                    return 1;
                }

                // Help takes precedence: folders and /settings are ignored when it is set.
                if (options.Help)
                {
                    Console.WriteLine("QuantInfo [/settings] [/help] <sample folder> ...");
                    parser.DisplayOptionDescriptions(typeof(Options), null, Console.Out, 80);
                    return 0;
                }
                // Folders is null-checked because the parser may leave it unset.
                if (options.Folders != null)
                {
                    foreach (string folder in options.Folders)
                        PrintSample(folder);
                }
                if (options.Settings)
                    PrintSettings();
                return 0;
            }
            finally
            {
                // Runs after each return above, including the early ones for help and parse
                // errors.
                AppConfiguration.Cleanup(false);
            }
        }

        private static void PrintSample(string folder)
        {
            Console.WriteLine(folder);
            Console.WriteLine("  Instrument:     {0} {1}", ArcherUtil.ReadInstrumentType(folder), ArcherUtil.ReadInstrumentName(folder));
            Console.WriteLine("  Chromatography: {0}", ArcherUtil.GetChromatographyType(folder));
            Console.WriteLine("  Operator:       {0}", ArcherUtil.ReadOperatorName(folder));
            RangeCollection segments = ArcherUtil.ReadTimeSegments(folder);
            foreach (IRange segment in segments)
                Console.WriteLine("  Time segment:   {0} - {1} min", segment.Start, segment.End);
            // The full range is derived from the segments just read; when it comes back null the
            // line is skipped.
            IRange full = ArcherUtil.GetFullChromatographicRange(segments);
            if (full != null)
                Console.WriteLine("  Full range:     {0} - {1} min", full.Start, full.End);
        }

        private static void PrintSettings()
        {
            foreach (Type type in ConfigTypes)
            {
                // Static properties are read with a null target; instance properties are not
                // listed.
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Static))
                    Console.WriteLine("{0}.{1} = {2}", type.Name, property.Name, property.GetValue(null, null));
            }
        }
    }
}
