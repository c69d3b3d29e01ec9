/*
 * CRC-64 check of a message frame (CRC-64/ECMA-182: polynomial 0x42F0E1EBA9EA3693, start 0, no
 * reflection, no final xor). MsgHead.packTail sums the whole frame while its check field (bytes
 * 8..15) still holds the placeholder and writes the sum there; CheckCrc64 puts the placeholder back
 * and sums the frame again. The game server stand-in uses the same class.
 */
using System;

namespace Crc64
{
    public static class CRC64
    {
        /// <summary>
        /// The initial MsgHead.check_data, held in the check field while a frame is summed.
        /// </summary>
        public const ulong CHECK_INIT = 84787443331725349;
        const ulong POLY = 0x42F0E1EBA9EA3693;
        static readonly ulong[] table = makeTable();

        static ulong[] makeTable()
        {
            ulong[] t = new ulong[256];
            for (int i = 0; i < 256; i++)
            {
                ulong crc = (ulong)i << 56;
                for (int b = 0; b < 8; b++)
                {
                    crc = (crc & 0x8000000000000000) != 0 ? (crc << 1) ^ POLY : crc << 1;
                }
                t[i] = crc;
            }
            return t;
        }

        public static ulong Compute(byte[] data)
        {
            return compute(data, data.Length);
        }

        static ulong compute(byte[] data, int len)
        {
            ulong crc = 0;
            for (int i = 0; i < len; i++)
            {
                crc = table[(byte)(crc >> 56) ^ data[i]] ^ (crc << 8);
            }
            return crc;
        }

        /// <summary>
        /// The frame is data_len + 4 bytes from offset 0 (data may be a larger buffer).
        /// </summary>
        public static bool CheckCrc64(byte[] data)
        {
            if (data == null || data.Length < 16)
            {
                return false;
            }
            long len = (long)readBig(data, 0, 4) + 4;
            if (len < 16 || len > data.Length)
            {
                return false;
            }
            byte[] frame = new byte[len];
            Array.Copy(data, frame, len);
            ulong check = readBig(frame, 8, 8);
            for (int i = 0; i < 8; i++)
            {
                frame[8 + i] = (byte)(CHECK_INIT >> (56 - 8 * i));
            }
            return compute(frame, frame.Length) == check;
        }

        static ulong readBig(byte[] data, int pos, int count)
        {
            ulong v = 0;
            for (int i = 0; i < count; i++)
            {
                v = (v << 8) | data[pos + i];
            }
            return v;
        }
    }
}
