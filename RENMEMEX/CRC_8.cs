namespace RENMEMEX
{
    /// <summary>
    /// CRC-8/MAXIM (x^8+x^5+x^4+1, reflected 0x8C, init 0x00, no final xor) of the meter's frames.
    /// The CRC sits before the closing 0x55 and covers every byte before it.
    /// </summary>
    public static class CRC_8
    {
        public static byte CRC8(byte[] data, int length)
        {
            byte crc = 0x00;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x01) != 0 ? (byte)((crc >> 1) ^ 0x8C) : (byte)(crc >> 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// 校验帧：倒数第二个字节为其前所有字节的CRC
        /// </summary>
        public static bool CheckCRC8(byte[] frame)
        {
            return CRC8(frame, frame.Length - 2) == frame[frame.Length - 2];
        }
    }
}
