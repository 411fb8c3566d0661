/*
 * Checks CRC_8 against fixed values, and shows that CheckCRC8 accepts a frame with its CRC just
 * before the last byte and refuses one with a changed byte.
 */
using System.Text;
using RENMEMEX;
using Xunit;

public class CrcTests
{
    [Fact]
    public void CRC8_GivesTheKnownValues()
    {
        Assert.Equal(0xA1, CRC_8.CRC8(Encoding.ASCII.GetBytes("123456789"), 9));
        // The connect request's array literal holds the CRC of AA 08 11 00 00.
        Assert.Equal(0x73, CRC_8.CRC8(new byte[] { 0xAA, 0x08, 0x11, 0x00, 0x00, 0x00 }, 5));
    }

    [Fact]
    public void CheckCRC8_AcceptsAGoodFrameAndRefusesAChangedOne()
    {
        byte[] frame = { 0xBB, 0x08, 0x22, 0x00, 0x00, 0x78, 0x00, 0x55 };
        frame[6] = CRC_8.CRC8(frame, 6);
        Assert.True(CRC_8.CheckCRC8(frame));
        // Byte 5 lies inside the range the CRC above was computed over, so changing it must fail
        // the check.
        frame[5] = 0x79;
        Assert.False(CRC_8.CheckCRC8(frame));
    }
}
