using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Conversions shared by the messages and protocols: packed BCD, hex text, bit packing, frame
    /// lookup and accent removal.
    /// </summary>
    internal static class Util
    {
        #region BCD

        /// <summary>
        /// Reads packed BCD, most significant byte first: {0x12, 0x34} gives 1234. Parsers reverse
        /// the device's least-significant-first bytes before calling it. More than 9 digits
        /// overflow the uint.
        /// </summary>
        public static uint BCDtoInt32(byte[] bcd)
        {
            return (uint)BCDtoInt64(bcd);
        }

        /// <summary>
        /// Reads packed BCD, most significant byte first, as BCDtoInt32 does, for up to 19 digits.
        /// </summary>
        public static ulong BCDtoInt64(byte[] bcd)
        {
            ulong value = 0;
            foreach (byte b in bcd)
            {
                value = value * 100 + (ulong)((b >> 4) * 10 + (b & 0x0F));
            }
            return value;
        }

        /// <summary>
        /// Packs a non-negative number as BCD, least significant byte first, in as few bytes as it
        /// needs and at least one: 1234 gives {0x34, 0x12}, 99001234 gives {0x34, 0x12, 0x00, 0x99}
        /// and 0 gives {0x00}. Callers pick or reverse the bytes for the wire order they need.
        /// </summary>
        public static byte[] Int64ToBCD(long value)
        {
            List<byte> bcd = new List<byte>();
            do
            {
                int low = (int)(value % 10);
                value /= 10;
                int high = (int)(value % 10);
                value /= 10;
                bcd.Add((byte)((high << 4) | low));
            } while (value > 0);
            return bcd.ToArray();
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits, in order: {0x12, 0xAB} gives "12AB". For
        /// BCD bytes these are the decimal digits themselves.
        /// </summary>
        public static string BCDToData(byte[] data)
        {
            StringBuilder text = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
            {
                text.Append(b.ToString("X2"));
            }
            return text.ToString();
        }

        /// <summary>
        /// Inverse of BCDToData: every two hex digits become one byte, "12AB" gives {0x12, 0xAB}.
        /// An odd last digit fills the high half of a last byte, "123" gives {0x12, 0x30}.
        /// </summary>
        public static byte[] DataToBCD(string data)
        {
            if (data.Length % 2 != 0)
            {
                data += "0";
            }
            byte[] bytes = new byte[data.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(data.Substring(i * 2, 2), NumberStyles.HexNumber);
            }
            return bytes;
        }

        #endregion

        #region Frames

        /// <summary>
        /// Returns the first frame (byte[]) of the list whose byte at offset equals value, or null
        /// when none does. The protocols pass the offset of the function byte in the unescaped
        /// frame; the frames are still escaped, so an escape pair (0x10 and the byte after it)
        /// before that byte counts as one.
        /// </summary>
        public static byte[] FindByteIntoList(ArrayList list, byte value, int offset)
        {
            foreach (byte[] frame in list)
            {
                int index = 0;
                for (int i = 0; i < offset && index < frame.Length; i++)
                {
                    index += frame[index] == 0x10 ? 2 : 1;
                }
                if (index < frame.Length && frame[index] == value)
                {
                    return frame;
                }
            }
            return null;
        }

        /// <summary>
        /// Cuts a chunk read from the link for the non-PrintPoint families down to the bytes that
        /// were read: returns a new array holding the first length bytes of buffer and leaves
        /// length unchanged. Escapes are not removed here; each packet class's parser removes
        /// them.
        /// </summary>
        public static byte[] FormatPacket(byte[] buffer, ref int length)
        {
            byte[] packet = new byte[length];
            Array.Copy(buffer, packet, length);
            return packet;
        }

        #endregion

        #region Bits and text

        /// <summary>
        /// Packs eight flags into a byte, most significant bit first, so the call reads like the
        /// binary number: SwitchBits(false, false, false, false, true, false, false, false) gives
        /// 0x08.
        /// </summary>
        public static byte SwitchBits(bool b7, bool b6, bool b5, bool b4, bool b3, bool b2, bool b1, bool b0)
        {
            bool[] bits = { b0, b1, b2, b3, b4, b5, b6, b7 };
            byte value = 0;
            for (int i = 0; i < bits.Length; i++)
            {
                if (bits[i])
                {
                    value |= (byte)(1 << i);
                }
            }
            return value;
        }

        /// <summary>
        /// Removes accents: each accented letter becomes its plain letter ("Ação" gives "Acao").
        /// </summary>
        public static string TirarAcentos(string text)
        {
            StringBuilder plain = new StringBuilder(text.Length);
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    plain.Append(c);
                }
            }
            return plain.ToString().Normalize(NormalizationForm.FormC);
        }

        #endregion
    }
}
