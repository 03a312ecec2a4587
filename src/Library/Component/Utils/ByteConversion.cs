/*
 * Converts between byte arrays, numbers and hex or character strings, and packs 14-character
 * station ids into 6-bit form. The numeric methods build on each other: GetBytes(long, int)
 * reverses GetBytes(long), and ToLong reads each half of eight bytes through ToInt. The string
 * parsers share one cleanup regex, and EncodedStationId takes its character codes from
 * Ascii8BitTo6BitLookup. Byte order differs from method to method.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;

namespace Lansano.Library.Component.Utils
{
    public static class ByteConversion
    {
        #region Methods
        #region Public

        /// <summary>
        /// Writes each byte as uppercase two-digit hex with a 0x prefix, separated by single
        /// spaces, so {0x41, 0x0F} gives "0x41 0x0F". The flag keeps the space off the first entry.
        /// An empty array gives "", and null gives a message text instead of throwing.
        /// </summary>
        public static string HexString(byte[] data)
        {
            string result = "";
            bool first = true; //set the flag

            if (data != null)
            {

                foreach (byte val in data)
                {
                    if (first == true)
                    {
                        result += "0x";
                        first = false; //clear the flag
                    }
                    else
                    {
                        result += " 0x";
                    }

                    result += val.ToString("X2");

                }
            }
            else
            {
                result = "No valid data recieved";
            }

            return result;
        }

        /// <summary>
        /// Writes each character's numeric code as lowercase hex plus a space, then trims the last
        /// space, so "AB" gives "41 42". A character above 0xFF yields more than two digits.
        /// </summary>
        public static string AsciiStringToHexString(string asciiString)
        {
            string sHex = string.Empty;

            foreach (char c in asciiString)
            {
                int value = Convert.ToInt32(c);

                // Convert the decimal value to a hexadecimal value in string form.
                sHex += string.Format("{0:x2} ", Convert.ToUInt32(value.ToString()));
            }

            return sHex.Trim();
        }
        /// <summary>
        /// Despite the name, this returns plain lowercase hex with no separators, e.g. {0x41, 0x0F}
        /// gives "410f": each byte is written with the format "x2".
        /// </summary>
        public static string HexToAsciiString(byte[] input)
        {
            string result = string.Empty;

            for (int i = 0; i <= input.GetUpperBound(0); i++)
            {
                int value = int.Parse(input[i].ToString());
                result += value.ToString("x2");
            }

            return result;
        }
        /// <summary>
        /// Gives uppercase hex padded to two digits with no 0x. With spaces set, a space follows
        /// every byte including the last, so {0x0A, 0xFF} gives "0A FF ".
        /// </summary>
        public static string HexStringNoX(byte[] data, bool spaces)
        {
            string hexString = "";

            if (data != null)
            {

                foreach (byte val in data)
                {
                    hexString += val.ToString("X").PadLeft(2, '0');
                    if (spaces)
                    {
                        hexString += " ";
                    }

                }
            }
            else
            {
                hexString = "No valid data recieved";
            }

            return hexString;
        }

        /// <summary>
        /// Unlike the array version, the digits are not padded, so 0x0A gives "0xA".
        /// </summary>
        public static string HexString(byte data)
        {
            string retVal = "";
            retVal += "0x";
            retVal += data.ToString("X");

            return retVal;
        }

        /// <summary>
        /// Commas, 0x or 0X and whitespace are removed first, so "0x1, 0x23" becomes "123". An odd
        /// count gets a leading "0" ("0123"), and each digit pair becomes a byte, giving {0x01,
        /// 0x23}. Any other non-hex character makes Convert.ToByte throw FormatException.
        /// </summary>
        public static byte[] HexStringToBytes(string hexString)
        {
            var regEx = new Regex(",|0x|0X|\\s");

            hexString = regEx.Replace(hexString, "");

            //check if odd then add a 0 in front
            if ((hexString.Length & 1) == 1)
            {
                hexString = "0" + hexString;
            }

            int numChars = hexString.Length;

            var bytes = new byte[numChars / 2];

            for (int i = 0; i < numChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);

            return bytes;
        }
        /// <summary>
        /// Uses the same cleanup as HexStringToBytes, but each single hex digit becomes its own
        /// byte. "ABC" becomes "0ABC" and then {0x00, 0x0A, 0x0B, 0x0C}, so odd-length padding adds
        /// a leading zero byte.
        /// </summary>
        public static byte[] StringToBytes(string hexString)
        {
            var regEx = new Regex(",|0x|0X|\\s");

            hexString = regEx.Replace(hexString, "");

            //check if odd then add a 0 in front
            if ((hexString.Length & 1) == 1)
            {
                hexString = "0" + hexString;
            }

            int numChars = hexString.Length;

            var bytes = new byte[numChars];

            for (int i = 0; i < numChars; i++)
                bytes[i] = Convert.ToByte(hexString.Substring(i, 1), 16);

            return bytes;
        }
        /// <summary>
        /// Each byte becomes the char with the same numeric code, with no text decoding, so 0xE9
        /// gives U+00E9.
        /// </summary>
        public static string ToString(byte[] data)
        {
            string retVal = "";

            for (int i = 0; i < data.Length; i++)
            {
                int val = data[i];
                char c = Convert.ToChar(val);
                retVal = retVal + c.ToString();
            }


            return retVal;
        }

        /// <summary>
        /// Encoding.ASCII replaces characters above 0x7F with '?' under its default fallback.
        /// </summary>
        public static byte[] GetBytes(string data)
        {
            Encoding ascii = Encoding.ASCII;
            byte[] retVal = ascii.GetBytes(data);

            return retVal;
        }
        /// <summary>
        /// Builds the shortest little-endian form. The low byte is always stored, then the value is
        /// shifted right by 8 and a byte is appended while the remaining value is nonzero. So
        /// 0x0102 gives {0x02, 0x01} and 0 gives {0x00}. Because the test is on the remaining
        /// value, inner zero bytes are kept: 0x010000 gives {0x00, 0x00, 0x01}.
        /// </summary>
        public static byte[] GetBytes(long data)
        {
            int byteCount = 1;
            byte[] retVal = new byte[byteCount];
            retVal[0] = (byte)data;
            do
            {
                data >>= 8;
                if (data != 0)
                {
                    byteCount++;
                    Array.Resize(ref retVal, byteCount);
                    retVal[byteCount - 1] = (byte)data;
                }
            }
            while (data > 0);
            return retVal;
        }
        /// <summary>
        /// Returns the value big-endian, left-padded with zeros, so 0x0102 with 4 gives {0x00,
        /// 0x00, 0x01, 0x02}. If the value needs at least numberOfBytes bytes, the unpadded array
        /// is returned, which can be longer than requested.
        /// </summary>
        public static byte[] GetBytes(long value, int numberOfBytes)
        {
            byte[] bytes = new byte[numberOfBytes];

            try
            {
                byte[] tempBytes = Reverse(GetBytes(value));
                if (tempBytes.Length < numberOfBytes)
                {
                    int i = bytes.Length - tempBytes.Length;
                    Array.Copy(tempBytes, 0, bytes, i, tempBytes.Length);
                }
                else
                {
                    bytes = tempBytes;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get bytes: " + ex.Message);
            }

            return bytes;
        }
        /// <summary>
        /// Returns a reversed copy and leaves the input unchanged.
        /// </summary>
        public static byte[] Reverse(byte[] dataIn)
        {
            byte[] reversedData = new byte[dataIn.Length];
            for (int i = 0; i < dataIn.Length; i++)
            {
                reversedData[reversedData.Length - 1 - i] = dataIn[i];
            }

            return reversedData;
        }

        public static byte[] JoinBytes(byte[] leadingData, byte[] trailingData)
        {
            byte[] combinedData = new byte[leadingData.Length + trailingData.Length];
            leadingData.CopyTo(combinedData, 0);
            trailingData.CopyTo(combinedData, leadingData.Length);

            return combinedData;
        }
        public static byte[] JoinBytes(byte[] leadingData, byte[] middleData, byte[] trailingData)
        {
            byte[] combinedData = new byte[leadingData.Length + middleData.Length + trailingData.Length];
            leadingData.CopyTo(combinedData, 0);
            middleData.CopyTo(combinedData, leadingData.Length);
            trailingData.CopyTo(combinedData, leadingData.Length + middleData.Length);

            return combinedData;
        }
        public static byte[] JoinBytes(byte[] leadingData, byte trailingData)
        {
            byte[] combinedData = new byte[leadingData.Length + 1];
            leadingData.CopyTo(combinedData, 0);
            combinedData[leadingData.Length] = trailingData;

            return combinedData;
        }

        /// <summary>
        /// Reads exactly eight bytes as a big-endian value; any other length returns 0 without
        /// error. Each half is reversed before ToInt, which on a little-endian machine reads
        /// data[0] as the low byte. So {0,0,0,1, 0,0,0,2} gives v1 = 1 and v2 = 2, and the result
        /// is 0x0000000100000002.
        /// </summary>
        public static long ToLong(byte[] data)
        {
            long val = 0;

            try
            {
                if (data.Length == 8)
                {
                    byte[] part1 = new byte[4];
                    Array.Copy(data, part1, 4);
                    byte[] part2 = new byte[4];
                    Array.Copy(data, 4, part2, 0, 4);

                    long v1 = ToInt(Reverse(part1)) & 0xffffffffL;
                    // Without the mask, a half of {0xFF, 0xFF, 0xFF, 0xFF}, which ToInt reads as
                    // -1, would widen to all 64 bits set, and the OR would overwrite the high
                    // word.
                    long v2 = ToInt(Reverse(part2)) & 0xffffffffL;

                    val = (v1 << 32) | v2;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to convert byte data to long: " + ex.Message);
            }


            return val;
        }
        /// <summary>
        /// The cleaned string must decode to exactly eight bytes (15 or 16 hex digits); otherwise
        /// the result is 0.
        /// </summary>
        public static long ToLong(string byteString) //hex string:  e.g. 0102030405060708 or 1 2 3 4 5 6 7 8
        {
            byte[] data = HexStringToBytes(byteString);
            return ToLong(data);
        }
        /// <summary>
        /// A single byte is returned unsigned. Two to four bytes are padded with trailing zeros and
        /// read by BitConverter.ToInt32, which on a little-endian machine makes {0x01, 0x02} give
        /// 0x0201 = 513. An empty array gives 0, and so does one longer than four bytes.
        /// </summary>
        public static int ToInt(byte[] data)
        {
            int returnVal = 0;

            if (data.Length == 1)
            {
                returnVal = data[0];
            }
            else if (data.Length <= 4)
            {
                int leftBytes = 4 - data.Length;
                if (leftBytes > 0)
                {
                    for (int i = 0; i < leftBytes; i++)
                    {
                        data = JoinBytes(data, 0x00);
                    }
                }

                returnVal = BitConverter.ToInt32(data, 0);
            }

            return returnVal;
        }
        /// <summary>
        /// Array.Reverse alters the caller's array in place. The bytes are therefore read
        /// big-endian on a little-endian machine: {0x01, 0x02} gives 0x0102 = 258. An empty array,
        /// or one longer than two bytes, gives 0 after still being reversed.
        /// </summary>
        public static short ToShort(byte[] data)
        {
            short returnVal = 0;
            Array.Reverse(data);

            if (data.Length == 1)
            {
                returnVal = data[0];
            }
            else if (data.Length <= 2)
            {
                int leftBytes = 2 - data.Length;
                if (leftBytes > 0)
                {
                    for (int i = 0; i < leftBytes; i++)
                    {
                        data = JoinBytes(data, 0x00);
                    }
                }

                returnVal = BitConverter.ToInt16(data, 0);
            }

            return returnVal;
        }

        /// <summary>
        /// Packs 14 ASCII characters into 11 bytes, since 2 + 12*6/8 = 11: the first two 6-bit codes
        /// fill two bytes, the other twelve go four codes to three bytes, so the loop runs 3 times.
        /// </summary>
        public static byte[] EncodedStationId(byte[] dataIn)
        {
            //This function only supports 6 bit base encoding

            int expectedStationIdLength = 14; //14 bytes
            if (dataIn.Length != expectedStationIdLength)
            {
                throw new System.ArgumentException("Incorrect station id length");
            }

            int sixtBitBlockSize = 6;
            int eigthBitBlockSize = 8;

            int startIgnoreableSize = 2;

            // Allocate for a byte modifiying the constituant 6 bit data blocks into a form compatible for 8 bit transmission
            int dataToModify = (dataIn.Length - startIgnoreableSize) * sixtBitBlockSize / eigthBitBlockSize;
            int newDataSize = startIgnoreableSize + dataToModify;

            byte[] outputData = new byte[newDataSize];
            byte[] working6BitLookup;
            Ascii8BitTo6BitLookup byteLookup = new Ascii8BitTo6BitLookup();

            // First convert the 8 bit ascii coded station if to 6 bit data

            try
            {
                // An unmapped character anywhere in the id aborts encoding with the lookup's
                // ArgumentException, before any output byte is written.
                working6BitLookup = byteLookup.Get6BitFrom8Bit(dataIn);
            }
            catch (ArgumentException ex)
            {
                throw ex;
            }

            // Then build modified the 6 bit data into 8 bit byte compatible data ready for transmit
            outputData[0] = (byte)(working6BitLookup[0] >> 2);
            // Byte 0 got the first code's top four bits. Here the byte cast keeps only that code's
            // low two bits at the top, with the second code filling the low six bits. For codes 33
            // and 34, byte 0 is 33 >> 2 = 8 and byte 1 is (1 << 6) | 34 = 0x62.
            outputData[1] = (byte)((working6BitLookup[0] << 6) | working6BitLookup[1]);

            // Now build the constituent parts with the required bit shifting and ORing
            for (int i = 0; i < dataToModify / 3; i++)
            {
                // Each pass maps four codes starting at 2 + 4i onto three bytes starting at 2 +
                // 3i. Pass 0 turns codes 2..5 into bytes 2..4, and pass 2 turns codes 10..13 into
                // bytes 8..10.
                int baseIndex0 = i * 3 + 2;
                int baseIndex1 = i * 3 + 3;
                int baseIndex2 = i * 3 + 4;
                int codeIndex = i * 4 + 2;

                // Base Bits: working6BitLookup[codeIndex]: 00aa aaaa
                // Base Bits: working6BitLookup[codeIndex + 1]: 00bb bbbb
                // Base Bits: working6BitLookup[codeIndex + 2]: 00cc cccc

                outputData[baseIndex0] = (byte)(working6BitLookup[codeIndex] << 2); // results in -> aaaa aa00
                outputData[baseIndex0] = (byte)(outputData[baseIndex0] | (byte)(working6BitLookup[codeIndex + 1] >> 4)); // results in -> aaaa aabb

                outputData[baseIndex1] = (byte)(working6BitLookup[codeIndex + 1] << 4); // results in -> bbbb 0000
                outputData[baseIndex1] = (byte)(outputData[baseIndex1] | (byte)(working6BitLookup[codeIndex + 2] >> 2)); // results in -> bbbb cccc

                outputData[baseIndex2] = (byte)(working6BitLookup[codeIndex + 2] << 6); // results in -> cc00 0000
                outputData[baseIndex2] = (byte)(outputData[baseIndex2] | working6BitLookup[codeIndex + 3]); // results in -> ccdd dddd
            }

            return outputData;
        }

        /// <summary>
        /// Despite the name, this swaps the two nibbles and keeps bit order within each, so 0x12
        /// gives 0x21 and 0xA5 gives 0x5A.
        /// </summary>
        public static byte SwapByteEndianness(byte currentEndianByte)
        {
            byte inverseEndianByte = 0x00;
            int inverseEndianByteIntermediate = 0;

            // Swap the nibble order first
            inverseEndianByteIntermediate = (currentEndianByte & 0x80) >> 4;
            inverseEndianByteIntermediate = inverseEndianByteIntermediate | ((currentEndianByte & 0x40) >> 4);
            inverseEndianByteIntermediate = inverseEndianByteIntermediate | ((currentEndianByte & 0x20) >> 4);
            inverseEndianByteIntermediate = inverseEndianByteIntermediate | ((currentEndianByte & 0x10) >> 4);
            inverseEndianByteIntermediate = inverseEndianByteIntermediate | ((currentEndianByte & 0x08) << 4);
            inverseEndianByteIntermediate = inverseEndianByteIntermediate | ((currentEndianByte & 0x04) << 4);
            inverseEndianByteIntermediate = inverseEndianByteIntermediate | ((currentEndianByte & 0x02) << 4);
            inverseEndianByteIntermediate = inverseEndianByteIntermediate | ((currentEndianByte & 0x01) << 4);

            inverseEndianByte = (byte)inverseEndianByteIntermediate;

            return inverseEndianByte;
        }

        /// <summary>
        /// Swaps the nibbles of each byte into a new array; the order of the bytes is unchanged.
        /// </summary>
        public static byte[] SwapByteArrayEndianness(byte[] currentEndianBytes)
        {
            byte[] inverseEndianBytes = new byte[currentEndianBytes.Length];

            int i = 0;

            foreach (byte currentEndianByte in currentEndianBytes)
            {
                inverseEndianBytes[i] = SwapByteEndianness(currentEndianByte);
                i++;
            }

            return inverseEndianBytes;

        }

        #endregion
        #endregion
    }
}
