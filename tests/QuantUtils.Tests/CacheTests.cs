/*
 * Checks Cache eviction, key replacement, the capacity floor and Clear.
 */
using Xunit;

namespace Agilent.MassSpectrometry.DataAnalysis.Quantitative.Tests
{
    public class CacheTests
    {
        [Fact]
        public void LeastUsedEntryIsDroppedWhenFull()
        {
            Cache<string, string> cache = new Cache<string, string>(2);
            cache.Put("a", "A");
            cache.Put("b", "B");
            // Reading "a" makes "b" the least used entry, so putting "c" into the full two-entry
            // cache drops "b".
            Assert.Equal("A", cache.Get("a"));
            cache.Put("c", "C");

            Assert.Null(cache.Get("b"));
            Assert.Equal("A", cache.Get("a"));
            Assert.Equal("C", cache.Get("c"));
        }

        [Fact]
        public void PutReplacesAKeyAndClearEmpties()
        {
            Cache<int, string> cache = new Cache<int, string>(0);
            // A capacity of 0 is raised to MIN_CAPACITY.
            Assert.Equal(Cache<int, string>.MIN_CAPACITY, cache.Capacity);
            cache.Put(1, "one");
            // A second Put of key 1 replaces the value rather than adding an entry.
            cache.Put(1, "uno");
            Assert.Equal("uno", cache.Get(1));
            cache.Clear();
            Assert.Null(cache.Get(1));
        }
    }
}
