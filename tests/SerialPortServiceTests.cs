using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RENMEMEX;
using Xunit;

public class SerialPortServiceTests
{
    static readonly byte[] Count = FarEnd.Frame(0x22, 0x00, 0x00, 0x05);
    static readonly byte[] Stop = FarEnd.Frame(0x44, 0x00, 0x00, 0x00);

    [Fact]
    public void Frames_AreCutWholeFromTheByteStream()
    {
        using (var meter = new FarEnd())
        {
            var frames = new List<byte[]>();
            var service = Ui.Run(() =>
            {
                var made = new SerialPortService();
                made.DataReceived += (sender, frame) => frames.Add(frame);
                return made;
            });
            try
            {
                service.Connect(meter.Port);

                // split over two writes
                meter.Write(Count.Take(3).ToArray());
                Thread.Sleep(200);
                meter.Write(Count.Skip(3).ToArray());
                Ui.WaitFor(() => frames.Count == 1);
                Assert.Equal(Count, frames[0]);

                // bytes before 0xBB are dropped
                meter.Write(new byte[] { 0x00, 0x12, 0x55 }.Concat(Count).ToArray());
                Ui.WaitFor(() => frames.Count == 2);
                Assert.Equal(Count, frames[1]);

                // BB 08 then two whole frames, and nothing after them: the first try ends in 05, not
                // 55, so only its 0xBB goes and both frames behind it are found at once
                meter.Write(new byte[] { 0xBB, 0x08 }.Concat(Count).Concat(Stop).ToArray());
                Ui.WaitFor(() => frames.Count == 4);
                Assert.Equal(Count, frames[2]);
                Assert.Equal(Stop, frames[3]);

                // two frames in one write
                meter.Write(Count.Concat(Stop).ToArray());
                Ui.WaitFor(() => frames.Count == 6);
                Assert.Equal(Count, frames[4]);
                Assert.Equal(Stop, frames[5]);

                // a length below the smallest frame (here 0) is a false start too, not an error
                meter.Write(new byte[] { 0xBB, 0x00 }.Concat(Count).ToArray());
                Ui.WaitFor(() => frames.Count == 7);
                Assert.Equal(Count, frames[6]);
            }
            finally
            {
                service.Dispose();
            }
        }
    }

    [Fact]
    public void SendHexData_WhileNotConnected_ReportsAndSendsNothing()
    {
        using (var meter = new FarEnd())
        {
            var errors = new List<string>();
            var service = Ui.Run(() =>
            {
                var made = new SerialPortService();
                made.ErrorOccurred += (sender, error) => errors.Add(error);
                return made;
            });
            service.Connect(meter.Port);
            service.Disconnect();

            service.SendHexData(new byte[] { 0xAA, 0x08, 0x22, 0x00, 0x00, 0x00, 0xDA, 0x55 });
            Ui.WaitFor(() => errors.Count == 1);
            Assert.Equal("未连接到串口设备", Ui.Run(() => errors[0]));
            Assert.Throws<TimeoutException>(() => meter.ReadFrame(500));
        }
    }
}
