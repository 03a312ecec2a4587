/*
 * Checks how Ascii8BitTo6BitLookup maps 8-bit codes to 6-bit codes, for single bytes and for
 * arrays. It also checks that an unconvertible character such as a space is flagged by
 * NotConvertable and rejected with ArgumentException. xUnit gives each test a new instance, so
 * each test gets a fresh lookup.
 */
using System;
using Lansano.Library.Component.Utils;
using Xunit;

namespace Lansano.Tests
{
    public class Ascii8BitTo6BitLookupTests
    {
        private readonly Ascii8BitTo6BitLookup m_lookup = new Ascii8BitTo6BitLookup();

        [Fact]
        public void SixBitCoding()
        {
            Assert.Equal((byte)33, m_lookup.Get6BitFrom8Bit((byte)'A'));
            // Arrays map element by element, so 'A' gives 33 and '0' gives 16.
            Assert.Equal(new byte[] { 33, 16 }, m_lookup.Get6BitFrom8Bit(new byte[] { (byte)'A', (byte)'0' }));
            Assert.False(m_lookup.NotConvertable('A'));
            Assert.True(m_lookup.NotConvertable(' '));
            Assert.Throws<ArgumentException>(() => m_lookup.Get6BitFrom8Bit((byte)' '));
            // One unconvertible byte anywhere in the array makes the whole call throw.
            Assert.Throws<ArgumentException>(() => m_lookup.Get6BitFrom8Bit(new byte[] { (byte)'A', (byte)' ' }));
        }

        /// <summary>
        /// One code from each of the table's ranges and single entries.
        /// </summary>
        [Theory]
        [InlineData(0, 32)]
        [InlineData(1, 9)]
        [InlineData(36, 28)]
        [InlineData(163, 60)]
        [InlineData(93, 61)]
        [InlineData(27, 62)]
        [InlineData(127, 63)]
        public void TableEntries(byte eightBitCode, byte sixBitCode)
        {
            // Each case pairs an 8-bit input with its expected 6-bit output; for example, 0 gives
            // 32 and 127 gives 63.
            Assert.Equal(sixBitCode, m_lookup.Get6BitFrom8Bit(eightBitCode));
        }
    }
}
