/*
 * Checks that CommandLineParser fills an options object from switches, aliases and bare
 * parameters, rejects unknown or badly valued input with a CommandLineException, and writes a help
 * listing. Options declares one member per case: the "" switch takes bare parameters, Verbose has
 * an alias, Count needs a value, Mode takes an optional value under two aliases, and Secret is
 * hidden.
 */
using System;
using System.IO;
using Agilent.MassSpectrometry.DataAnalysis.Quantitative.CommandLineParse;
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class CommandLineTests
    {
        public class Options
        {
            [CommandLineSwitch("", "Sample folders")]
            public string[] Folders;

            [CommandLineSwitch("verbose", "Verbose output")]
            [CommandLineSwitchAlias("v")]
            public bool Verbose;

            [CommandLineSwitch("count", "Number of scans", ParameterName = "n",
                ParameterType = CommandLineParameterType.HasParameter)]
            public int Count;

            [CommandLineSwitch("rate", "Rate")]
            public double Rate;

            [CommandLineSwitch("secret", "Not listed", Hidden = true)]
            public string Secret;

            [CommandLineSwitch("mode", "Scan mode", ParameterName = "mode",
                ParameterType = CommandLineParameterType.HasParameter | CommandLineParameterType.ParameterIsOptional |
                                CommandLineParameterType.Optional)]
            [CommandLineSwitchAlias("m")]
            [CommandLineSwitchAlias("md")]
            public ScanType Mode { get; set; }
        }

        public class NoBareParameters
        {
            [CommandLineSwitch("verbose", "Verbose output")]
            public bool Verbose;
        }

        [Fact]
        public void SwitchesValuesAliasesAndBareParametersLandInTheOptions()
        {
            Options options = new Options();
            // /V matches the alias v regardless of case, and "-" works like "/". Only the first
            // "=" splits, so Secret gets "x=y", and both bare parameters fill the Folders array in
            // order.
            new CommandLineParser().Parse(
                new string[] { "a.d", "/V", "-count=3", "/md=ProductIon", "/rate=0.5", "/secret=x=y", "b.d" }, options);

            Assert.Equal(new string[] { "a.d", "b.d" }, options.Folders);
            Assert.True(options.Verbose);
            Assert.Equal(3, options.Count);
            Assert.Equal(ScanType.ProductIon, options.Mode);
            Assert.Equal(0.5, options.Rate);
            Assert.Equal("x=y", options.Secret);
        }

        [Fact]
        public void UnknownSwitchOrParameterThrowsWithTheResourceMessage()
        {
            CommandLineException ex = Assert.Throws<CommandLineException>(
                () => new CommandLineParser().Parse(new string[] { "/nosuch" }, new Options()));
            Assert.Equal("Unknown command line switch: nosuch", ex.Message);

            // NoBareParameters has no "" switch, so the bare a.d is rejected.
            ex = Assert.Throws<CommandLineException>(
                () => new CommandLineParser().Parse(new string[] { "a.d" }, new NoBareParameters()));
            Assert.Equal("Unknown command line parameter: a.d", ex.Message);
        }

        [Theory]
        [InlineData("/count")]
        [InlineData("/count=many")]
        [InlineData("/mode=NoSuchMode")]
        [InlineData("/count=1", "/count=2")]
        public void BadSwitchValueThrowsNamingTheSwitch(params string[] args)
        {
            CommandLineException ex = Assert.Throws<CommandLineException>(
                () => new CommandLineParser().Parse(args, new Options()));
            // Each row fails in Notify: /count lacks its needed value, "many" and "NoSuchMode" do
            // not convert, and a second /count breaks the one-value rule. Every message holds "/"
            // plus the key, and the assertion looks for the first five characters of args[0], such
            // as "/coun" or "/mode".
            Assert.Contains(args[0].Substring(0, 5), ex.Message);
        }

        [Fact]
        public void OptionalParameterMayBeLeftOut()
        {
            Options options = new Options();
            options.Mode = ScanType.Ms1Scan;
            // Mode's parameter is optional, so /m alone passes. Its type is not bool, so Notify
            // sets nothing and the preset Ms1Scan stays.
            new CommandLineParser().Parse(new string[] { "/m" }, options);
            Assert.Equal(ScanType.Ms1Scan, options.Mode);
        }

        [Fact]
        public void HelpListsVisibleSwitchesWithParametersAndShortForms()
        {
            StringWriter writer = new StringWriter();
            new CommandLineParser().DisplayOptionDescriptions(typeof(Options), null, writer, 80);
            string[] lines = writer.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // Six switches give four lines because Secret is hidden and the "" switch is not
            // listed. Descriptions start after the longest name, "/mode=[<mode>]", plus two
            // spaces.
            Assert.Equal(4, lines.Length);
            Assert.Contains("/verbose        Verbose output (short form: /v)", lines);
            Assert.Contains("/count=<n>      Number of scans", lines);
            Assert.Contains("/rate           Rate", lines);
            Assert.Contains("/mode=[<mode>]  Scan mode (short form: /m,/md)", lines);
        }
    }
}
