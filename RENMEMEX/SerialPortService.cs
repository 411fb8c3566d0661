/*
 * Sends and receives raw bytes over a serial port and cuts the incoming stream into frames that
 * start with 0xBB, carry their total length in the second byte and end with 0x55. Connect opens
 * the port and hooks its events. Received bytes collect in a shared buffer under a lock on the
 * port's worker thread, and each complete frame is posted as its own DataReceived event. Errors
 * and connection changes are posted as well, so all three events run on the synchronization
 * context captured in the constructor. Disconnect, which Dispose also calls, unhooks, closes and
 * releases the port.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace RENMEMEX
{
    /// <summary>
    /// 提供线程安全的串口通信服务
    /// </summary>
    public class SerialPortService : IDisposable
    {
        private SerialPort _serialPort;
        /// <summary>
        /// Every event is raised by Post on this context, so the service has to be created on the
        /// thread that should handle its events, normally a form's UI thread. A thread with no
        /// context leaves this field null.
        /// </summary>
        private readonly SynchronizationContext _syncContext;
        private bool _disposed = false;
        /// <summary>
        /// Holds bytes that have arrived but do not yet form a whole frame. Each frame is removed
        /// from the front as soon as it is found.
        /// </summary>
        private readonly System.Collections.Generic.List<byte> _dataBuffer = new System.Collections.Generic.List<byte>();
        private readonly object _bufferLock = new object();
        /// <summary>
        /// This is 1 MiB (1024 × 1024 bytes). A read that would push the buffer past it clears the
        /// buffer and drops the new bytes as well.
        /// </summary>
        private const int BUFFER_MAX_SIZE = 1048576;

        public event EventHandler<byte[]> DataReceived;
        public event EventHandler<string> ErrorOccurred;
        public event EventHandler<bool> ConnectionStatusChanged;

        public SerialPortService()
        {
            // 捕获UI线程的同步上下文
            _syncContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// 获取系统中可用的串口列表
        /// </summary>
        public string[] GetAvailablePorts()
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// 检查串口是否已连接
        /// </summary>
        public bool IsConnected => _serialPort?.IsOpen == true;

        /// <summary>
        /// 连接到指定的串口
        /// </summary>
        public void Connect(string portName, int baudRate = 256000,
            Parity parity = Parity.None, int dataBits = 8, StopBits stopBits = StopBits.One)
        {
            lock (_bufferLock)
            {
                // The buffer is cleared first, so bytes left from an earlier session cannot join
                // the first frame of the new one.
                _dataBuffer.Clear();
            }
            if (IsConnected)
            {
                // 如果已经连接，先断开
                Disconnect();
            }

            try
            {
                // Writes block for at most 500 ms. A timeout surfaces as an exception, which
                // SendHexData reports through ErrorOccurred.
                _serialPort = new SerialPort(portName, baudRate, parity, dataBits, stopBits)
                {
                    Handshake = Handshake.None,
                    ReadTimeout = 500,
                    WriteTimeout = 500,
                    Encoding = System.Text.Encoding.UTF8
                };

                // The handlers are attached before Open, so no event from the newly opened port is
                // missed.
                _serialPort.DataReceived += OnDataReceived;
                _serialPort.ErrorReceived += OnErrorReceived;
                _serialPort.Open();

                // The status is posted, not raised, so handlers see it only once the context's
                // thread processes its queue.
                OnConnectionStatusChanged(true);
            }
            catch (Exception ex)
            {
                OnErrorOccurred($"连接失败: {ex.Message}");
                // When a port object exists, Disconnect releases it and posts
                // ConnectionStatusChanged(false) after the error message, and then the exception
                // still reaches the caller.
                Disconnect();
                throw;
            }
        }

        /// <summary>
        /// 断开当前串口连接
        /// </summary>
        public void Disconnect()
        {
            if (_serialPort == null)
                return;

            try
            {
                lock (_bufferLock)
                {
                    _dataBuffer.Clear();
                }
                // The handlers are removed before Close, so the port raises no further events into
                // this object.
                _serialPort.DataReceived -= OnDataReceived;
                _serialPort.ErrorReceived -= OnErrorReceived;

                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }

                _serialPort.Dispose();
                // Setting the field to null makes IsConnected read false and makes a second call
                // return at once.
                _serialPort = null;

                OnConnectionStatusChanged(false);
            }
            catch (Exception ex)
            {
                OnErrorOccurred($"断开连接失败: {ex.Message}");
            }
        }

        /// <summary>
        /// 发送十六进制数据到串口
        /// </summary>
        public void SendHexData(byte[] data)
        {
            if (!IsConnected)
            {
                OnErrorOccurred("未连接到串口设备");
                return;
            }

            try
            {
                // 发送数据
                Console.WriteLine(BitConverter.ToString(data));
                // The bytes are written exactly as given, with no framing added. A null array
                // fails in BitConverter.ToString and is reported through ErrorOccurred like any
                // other send failure.
                _serialPort.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                OnErrorOccurred($"发送十六进制数据失败: {ex.Message}");
            }
        }

        // 协议帧结构常量
        private const byte FRAME_BEGIN = 0xBB;     // 帧起始符
        private const byte FRAME_END = 0x55;       // 帧结束符
        /// <summary>
        /// The second byte counts the whole frame, both markers included, so BB 05 01 02 55 has
        /// length 5.
        /// </summary>
        private const int MIN_FRAME_SIZE = 4;     // 最小帧长:BB+L+C+55

        /// <summary>
        /// 串口数据接收事件处理
        /// </summary>
        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on a serial port worker thread. Every access to _dataBuffer holds _bufferLock.
            // The port is the sender, as Disconnect on the UI thread may null _serialPort meanwhile.
            SerialPort port = (SerialPort)sender;
            try
            {
                if (!port.IsOpen)
                {
                    return;
                }

                // 读取当前可用的所有数据
                int bytesToRead = port.BytesToRead;
                if (bytesToRead <= 0)
                {
                    return;
                }
                byte[] readBuffer = new byte[bytesToRead];
                // Read may return fewer bytes than BytesToRead reported, so the array is trimmed
                // and only the bytes actually read reach the buffer.
                int actualRead = port.Read(readBuffer, 0, readBuffer.Length);
                if (actualRead < readBuffer.Length)
                {
                    Array.Resize(ref readBuffer, actualRead);
                }
                lock (_bufferLock)
                {
                    // 追加新数据到缓冲区
                    // 缓冲区大小检查
                    if (_dataBuffer.Count + actualRead > BUFFER_MAX_SIZE)
                    {
                        _dataBuffer.Clear(); // 丢弃过大数据
                        throw new InvalidOperationException("接收缓冲区溢出，已清空缓冲区");
                    }
                    _dataBuffer.AddRange(readBuffer);
                    // 循环解析缓冲区中的所有完整帧
                    while (true)
                    {
                        byte[] completePacket; int totalLength;
                        int countBefore = _dataBuffer.Count;
                        // Loops so that several frames arriving in one read each raise their own
                        // event. A try that dropped bytes (a false start) is followed by another, so
                        // the frames behind it are not left waiting for the next read.
                        if (!TryGetCompletePacket(out completePacket, out totalLength))
                        {
                            // A buffer that shrank means junk or a false start was dropped, so
                            // another try may find a frame. An unchanged count means only more
                            // data can help.
                            if (_dataBuffer.Count < countBefore)
                                continue;
                            // 没有完整帧，退出解析循环等待更多数据
                            break;
                        }
                        // 成功获取完整帧
                        // completePacket is a copy, so the handler posted below, which runs later,
                        // does not see the buffer change.
                        // 从缓冲区移除已处理的数据
                        _dataBuffer.RemoveRange(0, totalLength);
                        // 在UI线程中触发事件
                        _syncContext.Post(_ => {
                            // Each frame gets its own posted call, so handlers receive frames in
                            // the order they arrived.
                            DataReceived?.Invoke(this, completePacket);
                        }, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // A port that Disconnect closed during this read is no receive error.
                if (!port.IsOpen)
                {
                    return;
                }
                // Apart from a closed port, any failure empties the buffer, because the bytes it
                // holds may no longer line up with a frame start.
                OnErrorOccurred($"接收数据错误: {ex.Message}");
                lock (_bufferLock)
                {
                    _dataBuffer.Clear();
                }
            }
        }

        /// <summary>
        /// 尝试从缓冲区提取完整帧
        /// </summary>
        /// <param name="packetData">输出参数：提取的帧数据（包括起始符和结束符）</param>
        /// <param name="packetLength">输出参数：帧的实际长度</param>
        /// <returns>如果成功提取完整帧返回true，否则返回false</returns>
        private bool TryGetCompletePacket(out byte[] packetData, out int packetLength)
        {
            // This must be called with _bufferLock held. It removes junk and false starts itself
            // but never the frame it returns; the caller removes packetLength bytes.
            packetData = null;
            packetLength = 0;

            // 如果缓冲区为空，直接返回
            if (_dataBuffer.Count == 0)
            {
                return false;
            }

            // 1. 查找帧起始符
            int startIndex = -1;
            for (int i = 0; i < _dataBuffer.Count; i++)
            {
                if (_dataBuffer[i] == FRAME_BEGIN)
                {
                    startIndex = i;
                    break;
                }
            }

            // 没找到起始符，清空缓冲区
            if (startIndex == -1)
            {
                // With no 0xBB anywhere, none of the held bytes can begin a frame.
                _dataBuffer.Clear();
                return false;
            }

            // 如果起始符前有多余数据，丢弃
            if (startIndex > 0)
            {
                _dataBuffer.RemoveRange(0, startIndex);
            }

            // 2. 检查是否有足够的数据来读取帧头
            if (_dataBuffer.Count < MIN_FRAME_SIZE)
            {
                // 数据不足，等待更多数据
                return false;
            }

            // 3. 提取帧长度标识 (L域)
            int frameLength = _dataBuffer[1];

            // 4. 检查是否收到了完整帧（根据长度标识）
            if (_dataBuffer.Count < frameLength)
            {
                // 数据不完整，等待更多数据
                return false;
            }

            // 5. 验证结束符
            int endIndex = frameLength - 1;

            // Only the leading 0xBB is dropped, so a later 0xBB can start the next try, which the
            // caller makes at once. A length below the smallest frame is such a false start too.
            if (frameLength < MIN_FRAME_SIZE || _dataBuffer[endIndex] != FRAME_END)
            {
                // 结束符不匹配，丢弃起始符继续查找
                _dataBuffer.RemoveAt(0);
                return false;
            }

            // 6. 成功获取完整帧
            packetData = new byte[frameLength];
            // The frame is copied out from the start marker through the end marker.
            _dataBuffer.CopyTo(0, packetData, 0, frameLength);
            packetLength = frameLength;

            return true;
        }

        /// <summary>
        /// 串口错误事件处理
        /// </summary>
        private void OnErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            string errorMessage;
            // Each SerialError kind maps to a fixed message, which goes out through the same
            // posted ErrorOccurred path as other failures.
            switch (e.EventType)
            {
                case SerialError.Frame:
                    errorMessage = "帧错误";
                    break;
                case SerialError.Overrun:
                    errorMessage = "超限错误";
                    break;
                case SerialError.RXOver:
                    errorMessage = "接收缓冲区溢出";
                    break;
                case SerialError.RXParity:
                    errorMessage = "奇偶校验错误";
                    break;
                case SerialError.TXFull:
                    errorMessage = "发送缓冲区满";
                    break;
                default:
                    errorMessage = "未知串口错误";
                    break;
            }

            OnErrorOccurred(errorMessage);
        }

        /// <summary>
        /// 触发错误事件（线程安全）
        /// </summary>
        private void OnErrorOccurred(string errorMessage)
        {
            _syncContext.Post(_ => {
                ErrorOccurred?.Invoke(this, errorMessage);
            }, null);
        }

        /// <summary>
        /// 触发连接状态变更事件（线程安全）
        /// </summary>
        private void OnConnectionStatusChanged(bool isConnected)
        {
            _syncContext.Post(_ => {
                ConnectionStatusChanged?.Invoke(this, isConnected);
            }, null);
        }

        #region IDisposable Pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Calls after the first do nothing.
            if (_disposed) return;

            if (disposing)
            {
                // The finalizer passes false, so only an explicit Dispose disconnects; the
                // finalizer merely marks the object disposed.
                Disconnect();
            }

            _disposed = true;
        }

        ~SerialPortService()
        {
            Dispose(false);
        }

        #endregion
    }
}
