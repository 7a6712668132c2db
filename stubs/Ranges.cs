// Stand-in for the vendor's data-access range types (IRange, MinMaxRange, AsymmetricRange,
// RangeCollection, DataUnit, DataValueType); only the members that QuantUtils calls.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Unit of the values of a range.
    /// </summary>
    public enum DataUnit
    {
        /// <summary>Minutes.</summary>
        Minute
    }

    /// <summary>
    /// Type of the values of a range.
    /// </summary>
    public enum DataValueType
    {
        /// <summary>Double precision values.</summary>
        Double
    }

    /// <summary>
    /// A range of values from Start to End.
    /// </summary>
    public interface IRange
    {
        /// <summary>Lower limit.</summary>
        double Start { get; }

        /// <summary>Upper limit.</summary>
        double End { get; }

        /// <summary>Unit of the values.</summary>
        DataUnit DataUnit { get; set; }

        /// <summary>Type of the values.</summary>
        DataValueType DataValueType { get; set; }

        /// <summary>True when the range holds no value.</summary>
        bool IsEmpty();
    }

    /// <summary>
    /// A range given by its limits.
    /// </summary>
    public class MinMaxRange : IRange
    {
        private double m_min;
        private double m_max;
        private DataUnit m_dataUnit;
        private DataValueType m_dataValueType;

        /// <summary>
        /// Creates the range from min to max.
        /// </summary>
        public MinMaxRange(double min, double max)
        {
            m_min = min;
            m_max = max;
        }

        /// <summary>Lower limit.</summary>
        public double Start
        {
            get { return m_min; }
        }

        /// <summary>Upper limit.</summary>
        public double End
        {
            get { return m_max; }
        }

        /// <summary>Unit of the values.</summary>
        public DataUnit DataUnit
        {
            get { return m_dataUnit; }
            set { m_dataUnit = value; }
        }

        /// <summary>Type of the values.</summary>
        public DataValueType DataValueType
        {
            get { return m_dataValueType; }
            set { m_dataValueType = value; }
        }

        /// <summary>True when the upper limit lies below the lower one.</summary>
        public bool IsEmpty()
        {
            return m_max < m_min;
        }
    }

    /// <summary>
    /// A range given by its center and its widths below and above it.
    /// </summary>
    public class AsymmetricRange : MinMaxRange
    {
        private double m_center;

        /// <summary>
        /// Creates the range from center - leftWidth to center + rightWidth.
        /// </summary>
        public AsymmetricRange(double center, double leftWidth, double rightWidth)
            : base(center - leftWidth, center + rightWidth)
        {
            m_center = center;
        }

        /// <summary>Center of the range.</summary>
        public double Center
        {
            get { return m_center; }
        }
    }

    /// <summary>
    /// A list of ranges of one unit and value type.
    /// </summary>
    public class RangeCollection : List<IRange>
    {
        private DataUnit m_dataUnit;
        private DataValueType m_dataValueType;

        /// <summary>Unit of the values.</summary>
        public DataUnit DataUnit
        {
            get { return m_dataUnit; }
            set { m_dataUnit = value; }
        }

        /// <summary>Type of the values.</summary>
        public DataValueType DataValueType
        {
            get { return m_dataValueType; }
            set { m_dataValueType = value; }
        }
    }
}
