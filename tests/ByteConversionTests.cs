/*
 * Pins down the static ByteConversion helpers with literal examples. They cover hex text in both
 * directions, text and numbers to bytes and back, reversing and joining arrays, nibble swapping
 * and station id encoding. One test shows that ToShort reverses the caller's array in place.
 */
using System;
using Lansano.Library.Component.Utils;
using Xunit;

namespace Lansano.Tests
{
    public class ByteConversionTests
    {
        #region Hex text

        [Fact]
        public void HexTextFromBytes()
        {
            Assert.Equal("0x0A 0xFF", ByteConversion.HexString(new byte[] { 0x0A, 0xFF }));
            // A single byte is printed without zero padding, so 0x05 gives "0x5", while the array
            // form pads to "0x0A".
            Assert.Equal("0x5", ByteConversion.HexString((byte)0x05));
            // A null array returns a message string instead of throwing.
            Assert.Equal("No valid data recieved", ByteConversion.HexString((byte[])null));
            // With true, each byte is followed by a space, including the last one; with false
            // there is no separator.
            Assert.Equal("0A FF ", ByteConversion.HexStringNoX(new byte[] { 0x0A, 0xFF }, true));
            Assert.Equal("0AFF", ByteConversion.HexStringNoX(new byte[] { 0x0A, 0xFF }, false));
            Assert.Equal("41 42", ByteConversion.AsciiStringToHexString("AB"));
            // Each byte becomes two lowercase hex digits with no prefix and no separator.
            Assert.Equal("410fc8", ByteConversion.HexToAsciiString(new byte[] { 0x41, 0x0F, 0xC8 }));
        }

        [Fact]
        public void BytesFromHexText()
        {
            // Commas, spaces and tabs are skipped, either case of the prefix is accepted, and hex
            // letters may be lowercase.
            Assert.Equal(new byte[] { 0x01, 0x02, 0xAB }, ByteConversion.HexStringToBytes("0x01, 0X02\tab"));
            // An odd number of digits is padded at the front, so "123" becomes 0x01, 0x23.
            Assert.Equal(new byte[] { 0x01, 0x23 }, ByteConversion.HexStringToBytes("123"));
            // Each hex digit becomes its own byte: "0x1" gives 0x00, 0x01 and "A2" gives 0x0A,
            // 0x02.
            Assert.Equal(new byte[] { 0x00, 0x01, 0x0A, 0x02 }, ByteConversion.StringToBytes("0x1, A2"));
            Assert.Throws<FormatException>(() => ByteConversion.HexStringToBytes("0G"));
            Assert.Throws<FormatException>(() => ByteConversion.StringToBytes("G"));
        }

        #endregion
        #region Text and numbers

        [Fact]
        public void TextAndBytes()
        {
            Assert.Equal(new byte[] { 0x41, 0x42 }, ByteConversion.GetBytes("AB"));
            Assert.Equal("AB", ByteConversion.ToString(new byte[] { 0x41, 0x42 }));
        }

        [Fact]
        public void NumbersToBytes()
        {
            // Without a length the result is little-endian with the fewest bytes, and zero still
            // gives one byte.
            Assert.Equal(new byte[] { 0x02, 0x01 }, ByteConversion.GetBytes(0x0102L));
            Assert.Equal(new byte[] { 0x00 }, ByteConversion.GetBytes(0L));
            // With a length the result is big-endian and zero-padded at the front.
            Assert.Equal(new byte[] { 0x00, 0x00, 0x01, 0x02 }, ByteConversion.GetBytes(0x0102L, 4));
            // A length shorter than the value needs does not cut off any bytes.
            Assert.Equal(new byte[] { 0x01, 0x02, 0x03 }, ByteConversion.GetBytes(0x010203L, 2));
        }

        [Fact]
        public void BytesToNumbers()
        {
            Assert.Equal(256L, ByteConversion.ToLong(new byte[] { 0, 0, 0, 0, 0, 0, 1, 0 }));
            // A byte of 0x80 inside the value does not make the result negative.
            Assert.Equal(0x0000000180000000L, ByteConversion.ToLong(new byte[] { 0, 0, 0, 1, 0x80, 0, 0, 0 }));
            Assert.Equal(0x0102030405060708L, ByteConversion.ToLong("01 02 03 04 05 06 07 08"));
            // Any length other than eight gives 0 instead of throwing.
            Assert.Equal(0L, ByteConversion.ToLong(new byte[7]));
            // ToInt reads little-endian, so {0x01, 0x02} gives 0x0201, and a five-byte input gives
            // 0.
            Assert.Equal(0x0201, ByteConversion.ToInt(new byte[] { 0x01, 0x02 }));
            Assert.Equal(0, ByteConversion.ToInt(new byte[5]));

            byte[] data = { 0x01, 0x02 };
            Assert.Equal((short)0x0102, ByteConversion.ToShort(data));
            // ToShort reversed the caller's array in place, leaving {0x02, 0x01}.
            Assert.Equal(new byte[] { 0x02, 0x01 }, data);
            Assert.Equal((short)0, ByteConversion.ToShort(new byte[3]));
        }

        #endregion
        #region Byte arrays

        [Fact]
        public void ReverseAndJoin()
        {
            Assert.Equal(new byte[] { 3, 2, 1 }, ByteConversion.Reverse(new byte[] { 1, 2, 3 }));
            Assert.Equal(new byte[] { 1, 2, 3 }, ByteConversion.JoinBytes(new byte[] { 1 }, new byte[] { 2, 3 }));
            Assert.Equal(new byte[] { 1, 2, 3 }, ByteConversion.JoinBytes(new byte[] { 1 }, new byte[] { 2 }, new byte[] { 3 }));
            Assert.Equal(new byte[] { 1, 2 }, ByteConversion.JoinBytes(new byte[] { 1 }, (byte)2));
        }

        [Fact]
        public void NibbleSwap()
        {
            // Swaps the high and low nibbles, so 0x1E becomes 0xE1; the array form swaps each
            // element and keeps their order.
            Assert.Equal((byte)0xE1, ByteConversion.SwapByteEndianness(0x1E));
            Assert.Equal(new byte[] { 0xE1, 0x1E }, ByteConversion.SwapByteArrayEndianness(new byte[] { 0x1E, 0xE1 }));
        }

        #endregion
        #region Station id

        [Fact]
        public void EncodedStationId()
        {
            // Fourteen characters encode to eleven bytes; thirteen characters, or any character
            // that cannot be converted, throws ArgumentException.
            Assert.Equal(new byte[] { 0x08, 0x62, 0x8E, 0x49, 0x66, 0x9E, 0x8A, 0x6A, 0xAE, 0xCB, 0x6E },
                         ByteConversion.EncodedStationId(ByteConversion.GetBytes("ABCDEFGHIJKLMN")));
            Assert.Throws<ArgumentException>(() => ByteConversion.EncodedStationId(ByteConversion.GetBytes("ABCDEFGHIJKLM")));
            Assert.Throws<ArgumentException>(() => ByteConversion.EncodedStationId(ByteConversion.GetBytes("ABCDEFGHIJKLM ")));
        }

        #endregion
    }
}
