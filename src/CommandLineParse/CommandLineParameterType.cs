/*
 * Combinable bit flags for command-line parameters; each member uses its own bit, so values can be
 * OR-ed together.
 */
namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.CommandLineParse
{
    using System;

    [Flags]
    public enum CommandLineParameterType
    {
        HasParameter = 0x1,
        ParameterIsOptional = 0x2,
        AllowMultiple = 0x4,
        /// <summary>
        /// The value 0x8 is skipped, so this flag shares no bit with the three above.
        /// </summary>
        Optional = 0x10,
    }
}
