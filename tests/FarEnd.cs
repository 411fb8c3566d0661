using System;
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

    public FarEnd()
    {
        string name = "/tmp/renmemex-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Port = name + "-port";
        socat = Process.Start(new ProcessStartInfo("socat",
            $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={name}-meter") { UseShellExecute = false });
        for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(name + "-meter")); i++)
            Thread.Sleep(50);
        input = new FileStream(name + "-meter", FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
        output = new FileStream(name + "-meter", FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
    }

    /// <summary>The next request the program sent, whole (its length is byte [1]).</summary>
    public byte[] ReadFrame(int milliseconds = 5000)
    {
        var read = Task.Run(() =>
        {
            var head = ReadExactly(2);
            var frame = new byte[head[1]];
            head.CopyTo(frame, 0);
            ReadExactly(frame.Length - 2).CopyTo(frame, 2);
            return frame;
        });
        if (!read.Wait(milliseconds))
            throw new TimeoutException("no request from the program");
        return read.Result;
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

    public void Dispose()
    {
        if (!socat.HasExited)
            socat.Kill();
        socat.WaitForExit();
    }
}
