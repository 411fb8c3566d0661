using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using RENMEMEX;

/// <summary>
/// A pseudo-terminal pair made by socat: Port is the program's end; the test reads the requests and
/// answers as the meter on the other end.
/// </summary>
sealed class FarEnd : IDisposable
{
    readonly Process socat;
    readonly FileStream input, output;
    public readonly string Port;
    readonly string meterEnd;
    Task<byte[]> pending;

    public FarEnd()
    {
        string name = "/tmp/renmemex-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Port = name + "-port";
        meterEnd = name + "-meter";
        socat = Process.Start(new ProcessStartInfo("socat",
            $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={meterEnd}") { UseShellExecute = false });
        for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(meterEnd)); i++)
            Thread.Sleep(50);
        input = new FileStream(meterEnd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
        output = new FileStream(meterEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
    }

    /// <summary>The next request the program sent, whole (its length is byte [1]).</summary>
    public byte[] ReadFrame(int milliseconds = 5000)
    {
        // A read that timed out goes on, and the next call takes its frame.
        if (pending == null)
            pending = Task.Run(() =>
            {
                var head = ReadExactly(2);
                var frame = new byte[head[1]];
                head.CopyTo(frame, 0);
                ReadExactly(frame.Length - 2).CopyTo(frame, 2);
                return frame;
            });
        if (!pending.Wait(milliseconds))
            throw new TimeoutException("no request from the program");
        var read = pending.Result;
        pending = null;
        return read;
    }

    byte[] ReadExactly(int count)
    {
        var bytes = new byte[count];
        for (int done = 0; done < count;)
            done += input.Read(bytes, done, count - done);
        return bytes;
    }

    public void Write(params byte[] bytes)
    {
        output.Write(bytes, 0, bytes.Length);
        output.Flush();
    }

    /// <summary>A meter frame: BB, its length, the body, the CRC of all before it, 55.</summary>
    public static byte[] Frame(params byte[] body)
    {
        var frame = new byte[body.Length + 4];
        frame[0] = 0xBB;
        frame[1] = (byte)frame.Length;
        body.CopyTo(frame, 2);
        frame[frame.Length - 2] = CRC_8.CRC8(frame, frame.Length - 2);
        frame[frame.Length - 1] = 0x55;
        return frame;
    }

    /// <summary>
    /// A record frame taken on 2025-03-04 05:06:07; readings: 18 triples of raw value, decimals and
    /// unit code, in the frame's order U1 U2 U3 I1 I2 I3 F1 F2 F3 P1 P2 P3 S1 S2 S3 PF1 PF2 PF3.
    /// </summary>
    public static byte[] Record(int sno, params int[] readings)
    {
        var body = new List<byte> { 0x33, (byte)(sno >> 16), (byte)(sno >> 8), (byte)sno, 25, 3, 4, 5, 6, 7 };
        for (int i = 0; i < readings.Length; i += 3)
            body.AddRange(new[] { (byte)(readings[i] >> 8), (byte)readings[i], (byte)readings[i + 1], (byte)readings[i + 2] });
        return Frame(body.ToArray());
    }

    public void Dispose()
    {
        if (!socat.HasExited)
            socat.Kill();
        socat.WaitForExit();
        File.Delete(Port);
        File.Delete(meterEnd);
    }
}
