/*
 * Translates 8-bit character codes into 6-bit codes through a 256-entry table that the constructor
 * builds once. BuildTables gives every byte value an entry, either a code from 8 to 63 or the
 * marker 255. The conversion methods then only index into the table and reject the marker.
 */
using System;

namespace Lansano.Library.Component.Utils
{
    public class Ascii8BitTo6BitLookup
    {
        #region Properties

        public byte[] EightBitValue { get { return this.eightBitValue; } }
        public byte[] SixBitValue { get { return this.sixBitValue; } }
        #endregion
        #region ConstructorDestructor

        private byte[] eightBitValue = new byte[256];
        private byte[] sixBitValue = new byte[256];
        /// <summary>
        /// 255 marks a byte with no 6-bit code. It can't clash with a real entry, since none
        /// exceeds 63.
        /// </summary>
        private int nonConvertable = 255;

        public Ascii8BitTo6BitLookup()
        {
            this.BuildTables();
        }


        #endregion
        #region Methods
        #region Private

        /// <summary>
        /// The ranges are tested in order and the first match wins. For example, 'A' (65) falls in
        /// 65..91 and gets 65 - 32 = 33, and '(' (40) gets 40 - 32 = 8.
        /// </summary>
        private void BuildTables()
        {
            for (int i = 0; i < eightBitValue.Length; i++)
            {
                eightBitValue[i] = (byte)i;

                // From table 'ASCII 6bit Coding'

                if (i == 0) sixBitValue[i] = (byte)(i + 32);
                else if (i >= 1 && i <= 7) sixBitValue[i] = (byte)(i + 8);
                else if (i >= 36 && i <= 39) sixBitValue[i] = (byte)(i - 8);
                else if (i >= 40 && i <= 57) sixBitValue[i] = (byte)(i - 32);
                else if (i >= 65 && i <= 91) sixBitValue[i] = (byte)(i - 32);
                else if (i == 163) sixBitValue[i] = 60;
                else if (i == 93) sixBitValue[i] = 61;
                else if (i == 27) sixBitValue[i] = 62;
                else if (i == 127) sixBitValue[i] = 63;
                else
                {
                    sixBitValue[i] = (byte)nonConvertable;
                }
            }
        }

        #endregion
        #region Public

        /// <summary>
        /// This takes an int, so a value outside 0..255 throws IndexOutOfRangeException from the
        /// array index rather than returning false.
        /// </summary>
        public bool NotConvertable(int eightBitAsciiCode)
        {
            return sixBitValue[eightBitAsciiCode] == nonConvertable;
        }

        public byte Get6BitFrom8Bit(byte eightBitAsciiIndex)
        {
            if(sixBitValue[eightBitAsciiIndex] == nonConvertable)
            {
                throw new ArgumentException("The 8 bit character code " + eightBitAsciiIndex.ToString() + " does not have a translation in the 6 bit ascii table");
            }

            return sixBitValue[eightBitAsciiIndex];
            
        }

        /// <summary>
        /// Throws at the first byte with no code, so no partial result is returned. An empty input
        /// gives an empty array.
        /// </summary>
        public byte[] Get6BitFrom8Bit(byte[] eightBitAsciiIndex)
        {
            byte[] retVal = new byte[eightBitAsciiIndex.Length];

            for (int i = 0; i < eightBitAsciiIndex.Length; i++)
            {
                if (sixBitValue[eightBitAsciiIndex[i]] == nonConvertable)
                {
                    throw new ArgumentException("The 8 bit character code " + eightBitAsciiIndex[i].ToString() + " does not have a translation in the 6 bit ascii table");
                }

                retVal[i] = sixBitValue[eightBitAsciiIndex[i]];
            }

            return retVal;
        }

        #endregion
        #endregion
    }
}
