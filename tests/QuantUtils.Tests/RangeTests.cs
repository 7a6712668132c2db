/*
 * Tests the range types: inclusive containment and overlap for int and double ranges, collections
 * of ranges, and DoubleSet's conversion to and from a RangeCollection.
 */
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class RangeTests
    {
        [Fact]
        public void RangesContainAndOverlap()
        {
            IntRange ints = new IntRange(2, 5);
            // Both ends count, so the range 2..5 holds 4 points.
            Assert.Equal(4, ints.NumberOfPoints);
            Assert.True(ints.Contains(5));
            Assert.False(ints.Contains(6));
            // Ranges that only touch, here at 2, count as overlapping.
            Assert.True(ints.Overlaps(new IntRange(0, 2)));
            Assert.True(ints.Overlaps(5, 9));
            Assert.False(ints.Overlaps(new IntRange(6, 9)));
            Assert.False(ints.Overlaps(0, 1));

            DoubleRange doubles = new DoubleRange(1.0, 3.0);
            Assert.Equal(2.0, doubles.Center);
            Assert.True(doubles.Contains(1.0));
            Assert.False(doubles.Contains(3.5));
            Assert.True(doubles.Overlaps(new DoubleRange(0.0, 1.0)));
            Assert.True(doubles.Overlaps(2.0, 9.0));
            // A gap of 0.1 after 3.0 is enough to make the ranges not overlap.
            Assert.False(doubles.Overlaps(new DoubleRange(3.1, 4.0)));
            Assert.False(doubles.Overlaps(-1.0, 0.5));

            DoubleRangeCollection collection = new DoubleRangeCollection();
            // An empty DoubleRangeCollection contains nothing, unlike an empty DoubleSet.
            Assert.False(collection.Contains(1.0));
            // A single value is stored as a one-point range.
            collection.Add(7.0);
            collection.Add(doubles);
            Assert.True(collection.Contains(7.0));
            Assert.True(collection.Contains(2.5));
            Assert.False(collection.Contains(5.0));
        }

        [Fact]
        public void EmptyDoubleSetHoldsEverythingAndRoundTripKeepsRanges()
        {
            DoubleSet set = new DoubleSet();
            // An empty DoubleSet means no restriction, so even −1e300 is contained.
            Assert.True(set.Contains(-1e300));

            set.Add(new DoubleRange(1.0, 2.0));
            set.Add(4.0);
            Assert.False(set.Contains(3.0));
            Assert.True(set.Contains(4.0));

            // Each stored range becomes one entry tagged with the given unit.
            RangeCollection ranges = set.ToRangeCollection(DataUnit.Minute, DataValueType.Double);
            Assert.Equal(2, ranges.Count);
            Assert.Equal(DataUnit.Minute, ranges[0].DataUnit);

            DoubleSet back = new DoubleSet(ranges);
            Assert.Equal(2, back.Count);
            Assert.Equal(1.0, back[0].Min);
            Assert.Equal(2.0, back[0].Max);
            Assert.Equal(4.0, back[1].Min);
            // The single value 4.0 comes back as a range whose Min and Max are both 4.0.
            Assert.Equal(4.0, back[1].Max);
        }
    }
}
