/*
 * Checks that Utility.GetName returns the member name of a member-access lambda and rejects other
 * bodies and null, and that the Swap extension exchanges two items and throws on out-of-range
 * indices.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Xunit;

namespace ZENVAFEN.Core.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void GetNameReturnsTheMemberName()
        {
            List<int> list = new List<int>();

            // Both a closure over a local and a lambda over its own parameter have a member access
            // as body, so both yield the member name.
            Assert.Equal("Count", Utility.GetName(() => list.Count));
            Assert.Equal("Length", Utility.GetName((string text) => text.Length));
        }

        [Fact]
        public void GetNameRejectsNullAndOtherBodies()
        {
            Assert.Throws<ArgumentException>(() => Utility.GetName(() => 1 + 2));
            Assert.Throws<ArgumentException>(() => Utility.GetName((string text) => text.Trim()));
            // The casts choose which GetName overload receives the null.
            Assert.Throws<ArgumentNullException>(() => Utility.GetName((Expression<Func<int>>)null));
            Assert.Throws<ArgumentNullException>(() => Utility.GetName((Expression<Func<string, int>>)null));
        }

        [Fact]
        public void SwapExchangesTwoItemsAndLeavesTheListOnBadIndices()
        {
            List<string> list = new List<string> { "a", "b", "c" };

            list.Swap(0, 2);
            Assert.Equal(new[] { "c", "b", "a" }, list);

            // 3 equals Count and -1 is negative. The test expects IndexOutOfRangeException and,
            // below, an unchanged list, so no element may move before the failure.
            Assert.Throws<IndexOutOfRangeException>(() => list.Swap(1, 3));
            Assert.Throws<IndexOutOfRangeException>(() => list.Swap(-1, 0));
            Assert.Equal(new[] { "c", "b", "a" }, list);
        }
    }
}
