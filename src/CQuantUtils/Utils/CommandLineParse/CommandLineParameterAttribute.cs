namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.CommandLineParse
{
    using System;

    [Flags]
    public enum CommandLineParameterType
    {
        HasParameter = 0x1,
        ParameterIsOptional = 0x2,
        AllowMultiple = 0x4,
        Boolean = 0x8,
        Optional = 0x10,
    }
}
