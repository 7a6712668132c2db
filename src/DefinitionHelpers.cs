using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative
{
    /// <summary>
    /// Closed integer interval; both ends count. Nothing checks that min is at most max, and every
    /// member below assumes it.
    /// </summary>
    public class IntRange
    {
        private int m_min;
        private int m_max;

        public IntRange(int min, int max)
        {
            m_min = min;
            m_max = max;
        }

        public int Min
        {
            get { return m_min; }
        }

        public int Max
        {
            get { return m_max; }
        }

        /// <summary>
        /// Inclusive count: Min 3 and Max 7 give 5. A reversed range gives zero or less, and a span
        /// wider than int can hold wraps around in unchecked arithmetic.
        /// </summary>
        public int NumberOfPoints
        {
            get { return m_max - m_min + 1; }
        }

        /// <summary>
        /// Inclusive at both ends.
        /// </summary>
        public bool Contains(int value)
        {
            return value >= m_min && value <= m_max;
        }

        /// <summary>
        /// Tests whether another range (or the range specified by min/max) overlaps the current range.
        /// </summary>
        /// <param name="range">The range to test against.</param>
        /// <returns>Whether the two ranges overlap.</returns>
        public bool Overlaps(IntRange range)
        {
            // Touching ends count as overlap. With this range 10..20, 5..9 gives false, 5..10
            // true, 20..30 true and 21..30 false. A null range throws NullReferenceException.
            bool overlaps = false;
            if (range.m_min < m_min)
                overlaps = (range.m_max >= m_min);
            else
                overlaps = (range.m_min <= m_max);
            return overlaps;
        }

        /// <summary>
        /// Tests whether the specified range overlaps the current range.
        /// </summary>
        /// <param name="min">The lower limit of the range to test.</param>
        /// <param name="max">The upper limit of the range to test.</param>
        /// <returns>Whether the two ranges overlap.</returns>
        public bool Overlaps(int min, int max)
        {
            // Same test as the IntRange overload, taking the bounds directly; min must not exceed
            // max.
            bool overlaps = false;
            if (min < m_min)
                overlaps = (max >= m_min);
            else
                overlaps = (min <= m_max);
            return overlaps;
        }
    }

    /// <summary>
    /// Closed double interval with the same min-at-most-max assumption as IntRange. Its fields are
    /// set only by the constructors, so a stored instance cannot change later.
    /// </summary>
    public class DoubleRange
    {
        private double m_min;
        private double m_max;

        public DoubleRange(double min, double max)
        {
            m_min = min;
            m_max = max;
        }

        /// <summary>
        /// Start and End are copied as values, so later changes to the source are not seen. A null
        /// range throws NullReferenceException.
        /// </summary>
        public DoubleRange(IRange range)
        {
            m_min = range.Start;
            m_max = range.End;
        }

        public double Min
        {
            get { return m_min; }
        }

        public double Max
        {
            get { return m_max; }
        }

        /// <summary>
        /// Midpoint: 2..6 gives 2 + 0.5 * 4 = 4.
        /// </summary>
        public double Center
        {
            get { return m_min + 0.5 * Width; }
        }

        public double Width
        {
            get { return m_max - m_min; }
        }

        /// <summary>
        /// Inclusive at both ends. NaN is never contained because every comparison with NaN is
        /// false.
        /// </summary>
        public bool Contains(double value)
        {
            return value >= m_min && value <= m_max;
        }

        /// <summary>
        /// Tests whether another range (or the range specified by min/max) overlaps the current range.
        /// </summary>
        /// <param name="range">The range to test against.</param>
        /// <returns>Whether the two ranges overlap.</returns>
        public bool Overlaps(DoubleRange range)
        {
            // Touching ends overlap, as in IntRange. With 1.0..2.0, the range 2.0..3.0 overlaps
            // and 2.5..3.0 does not.
            bool overlaps = false;
            if (range.m_min < m_min)
                overlaps = (range.m_max >= m_min);
            else
                overlaps = (range.m_min <= m_max);
            return overlaps;
        }

        /// <summary>
        /// Tests whether the specified range overlaps the current range.
        /// </summary>
        /// <param name="min">The lower limit of the range to test.</param>
        /// <param name="max">The upper limit of the range to test.</param>
        /// <returns>Whether the two ranges overlap.</returns>
        public bool Overlaps(double min, double max)
        {
            bool overlaps = false;
            if (min < m_min)
                overlaps = (max >= m_min);
            else
                overlaps = (min <= m_max);
            return overlaps;
        }
    }

    /// <summary>
    /// Unordered list of ranges; nothing is merged, sorted or de-duplicated.
    /// </summary>
    public class DoubleRangeCollection
    {
        private List<DoubleRange> m_ranges;

        public DoubleRangeCollection()
        {
            m_ranges = new List<DoubleRange>();
        }

        public DoubleRangeCollection(int capacity)
        {
            m_ranges = new List<DoubleRange>(capacity);
        }


        public int Count
        {
            get { return m_ranges.Count; }
        }

        public bool IsEmpty
        {
            get { return m_ranges.Count == 0; }
        }

        /// <summary>
        /// A point is stored as a zero-width range, so it matches only that exact value.
        /// </summary>
        public void Add(double point)
        {
            m_ranges.Add(new DoubleRange(point, point));
        }

        public void Add(DoubleRange range)
        {
            m_ranges.Add(range);
        }

        /// <summary>
        /// An empty collection contains nothing and returns false, the opposite of
        /// DoubleSet.Contains. The scan is linear and stops at the first match.
        /// </summary>
        public bool Contains(double value)
        {
            bool inside = false;
            foreach (DoubleRange range in m_ranges)
            {
                if (range.Contains(value))
                {
                    inside = true;
                    break;
                }
            }
            return inside;
        }

        public DoubleRange this[int index]
        {
            get
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException from List.
                return m_ranges[index];
            }
        }
    }

    /// <summary>
    /// Provides a numeric DoubleSet class corrolary to the RangeCollection class.
    /// </summary>
    public class DoubleSet
    {
        /// <summary>
        /// The collection of DoubleRange objects representing potentially
        /// disjoint ranges in a single data dimension.
        /// </summary>
        private List<DoubleRange> ranges;

        /// <summary>
        /// Construct an empty DoubleSet object.
        /// </summary>
        public DoubleSet()
        {
            // An empty set stands for the whole dimension, so a new set matches every value.
            ranges = new List<DoubleRange>();
        }

        /// <summary>
        /// Construct a double range set from a RangeCollection object.
        /// </summary>
        /// <param name="rangeCollection">The RangeCollection to convert.</param>
        public DoubleSet(RangeCollection rangeCollection)
        {
            ranges = new List<DoubleRange>();
            // Each IRange is copied into a new DoubleRange. A null collection throws when
            // enumerated.
            foreach (IRange range in rangeCollection)
                ranges.Add(new DoubleRange(range));
        }

        /// <summary>
        /// Returns the number of distinct range objects in the DoubleSet object.
        /// </summary>
        public int Count
        {
            get { return ranges.Count; }
        }

        /// <summary>
        /// Tests whether the DoubleSet is empty. An empty set is equivalent
        /// to a set that spans the entire dimension of data.
        /// </summary>
        public bool IsEmpty
        {
            get { return ranges.Count == 0; }
        }

        /// <summary>
        /// Add an isolated point to the DoubleSet collection.
        /// </summary>
        /// <param name="point">The isolated point to add.</param>
        public void Add(double point)
        {
            ranges.Add(new DoubleRange(point, point));
        }

        /// <summary>
        /// Add a range of points to the DoubleSet collection.
        /// </summary>
        /// <param name="range">The range to add.</param>
        public void Add(DoubleRange range)
        {
            ranges.Add(range);
        }

        /// <summary>
        /// Tests whether a point lies inside any of the ranges in the DoubleSet.
        /// Because an empty DoubleSet spans the entire dimension of data, the
        /// value always tests true in that case.
        /// </summary>
        /// <param name="value">
        /// The value to test.
        /// </param>
        /// <returns>
        /// True if value falls within any of the DoubleSet range objects.
        /// False otherwise.
        /// </returns>
        public bool Contains(double value)
        {
            // Starts true so that an empty set matches every value; only a non-empty set can
            // reject one.
            bool inside = true;
            if (ranges.Count > 0)
            {
                inside = false;
                foreach (DoubleRange range in ranges)
                {
                    if (range.Contains(value))
                    {
                        inside = true;
                        break;
                    }
                }
            }
            return inside;
        }

        /// <summary>
        /// Property providing access to individual range objects within the DoubleSet object.
        /// This property is most useful when iterating over the set.
        /// </summary>
        public DoubleRange this[int index]
        {
            get
            {
                return ranges[index];
            }
        }

        /// <summary>
        /// Convert the DoubleSet collection to a common RangeCollection object.
        /// </summary>
        /// <param name="units">The units associated with the RangeCollection data members.</param>
        /// <param name="type">The value type associated with the RangeCollection data members.</param>
        /// <returns>The equivalent RangeCollection object.</returns>
        public RangeCollection ToRangeCollection(DataUnit units, DataValueType type)
        {
            // Units and value type are set on the collection and on every range in it. An empty
            // set yields an empty RangeCollection.
            RangeCollection set = new RangeCollection();
            set.DataUnit = units;
            set.DataValueType = type;
            foreach (DoubleRange range in ranges)
            {
                IRange tempRange = new MinMaxRange(range.Min, range.Max);
                tempRange.DataUnit = units;
                tempRange.DataValueType = type;
                set.Add(tempRange);
            }
            return set;
        }
    }
}
