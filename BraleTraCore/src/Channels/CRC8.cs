/*
 * Computes a one-byte checksum over the first length bytes by rotating the running value left two
 * bits and XORing in each byte, then rotating once more.
 */
using System;

namespace BraleTra.Core.Channels {
    public class CRC8 {
        public static UInt16 ComputeChecksum(byte[] bytes, int length) {
            byte crc = 0;

            for (int i = 0; i < length; ++i) {
                crc = (byte) (((crc << 2) | (crc >> 6)) ^ bytes[i]);
            }

            // Example: for the single byte 1, the loop gives 0 rotated XOR 1 = 1, and this final
            // rotate returns 4.
            return (byte) ((crc << 2) | (crc >> 6));
        }
    }
}
