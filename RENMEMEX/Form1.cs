/*
 * Reads a meter over a serial port: it opens a port, asks the meter for its type and record count,
 * downloads a chosen range of records, shows them 50 per page in a grid and exports them to an
 * Excel workbook. Requests are byte frames that start with 0xAA, end with 0x55 and carry a CRC8 in
 * the second-to-last byte. Replies that start with 0xBB are routed by their third byte in
 * OnSerialDataReceived. Connecting sends query 0x11, whose reply triggers count query 0x22; the
 * read dialog then sends 0x33 with a begin and end index, each record reply restarts a 3-second
 * watchdog, and a 0x44 reply ends the transfer. All received records collect in _devices, while
 * devicesData holds only the page bound to the grid; currentSelection and device_type mark a meter
 * that has answered, and WndProc clears them when the port disappears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using OfficeOpenXml;
using OfficeOpenXml.Table;
using OfficeOpenXml.Style;

namespace RENMEMEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Owns the port; its DataReceived, ErrorOccurred and ConnectionStatusChanged events are
        /// wired in the constructor.
        /// </summary>
        private SerialPortService _serialService;
        /// <summary>
        /// Every record of the current transfer in arrival order; the grid pages, the page count
        /// label and the Excel export all read from this list.
        /// </summary>
        private List<Device> _devices = new List<Device>();
        /// <summary>
        /// Windows message sent on device changes; WndProc reacts to it to refresh ports and to
        /// detect a vanished connection, with DBT_DEVICEARRIVAL as the wParam for a newly arrived
        /// device.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        private const int DBT_DEVNODES_CHANGED = 0x0007;
        /// <summary>
        /// Only the rows of the page on screen, at most 50; SetupDataBinding binds it to the grid,
        /// so adding to or clearing it updates the grid.
        /// </summary>
        private BindingList<Device> devicesData = new BindingList<Device>();
        /// <summary>
        /// dataCount is the meter's record count, and receivedCount counts records received in
        /// the current transfer.
        /// </summary>
        public int dataCount = 0;   //总采集数
        public int receivedCount = 0; //已接受数据条数
        /// <summary>
        /// The range is 1-based and inclusive; the count reply resets it to 1 and min(dataCount,
        /// 10000), the text-box handlers overwrite it as the user types, and GetData sends it as
        /// two 3-byte values.
        /// </summary>
        public int dataGroupBegin = 1;  //所读取的数据点起始
        public int dataGroupEnd = 10000;    //所读取的数据点终止
        /// <summary>
        /// Stays -1 until the meter answers the type query; the timer tick uses -1 to tell a failed
        /// connect from a stalled transfer, and 8400 versus other values picks 8 or 20 columns.
        /// </summary>
        public int device_type = -1;       //设备型号
        /// <summary>
        /// Name of the port on which the meter answered the type query, null when no meter is
        /// known.
        /// </summary>
        public string currentSelection = null; 

        /// <summary>
        /// Latest decoded record fields, written by the 0x33 branch of OnSerialDataReceived and
        /// read by the UI-thread lambda that builds a Device from them.
        /// </summary>
        public string sno = "";
        public string time = "";
        public string u1 = "";
        public string p1 = "";
        public string i1 = "";
        public string s1 = "";
        public string f1 = "";
        public string pf1 = "";
        public string u2 = "";
        public string p2 = "";
        public string i2 = "";
        public string s2 = "";
        public string f2 = "";
        public string pf2 = "";
        public string u3 = "";
        public string p3 = "";
        public string i3 = "";
        public string s3 = "";
        public string f3 = "";
        public string pf3 = "";
        /// <summary>
        /// Response watchdog: started when a request is sent and restarted on each record; if 3000
        /// ms pass without that, receiveData_Tick treats the meter as silent.
        /// </summary>
        private System.Windows.Forms.Timer _responseTimer = new System.Windows.Forms.Timer();   //定时器

        /// <summary>
        /// Last page text textBoxPage accepted; restored when the box holds something that is not
        /// an integer.
        /// </summary>
        private string _oldText = "1";  //表格当前页

        /// <summary>
        /// 构造函数
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            // Disconnects and disposes the service when the application exits.
            Application.ApplicationExit += OnApplicationExit;

            // 初始化串口服务
            _serialService = new SerialPortService();
            // The service must exist before InitializeUI runs, since RefreshPortList asks it for
            // port names.
            _serialService.DataReceived += OnSerialDataReceived;
            _serialService.ErrorOccurred += OnSerialError;
            _serialService.ConnectionStatusChanged += OnConnectionStatusChanged;

            // 初始化定时器，3秒无响应视为异常
            _responseTimer.Tick += new EventHandler(receiveData_Tick);
            _responseTimer.Interval = 3000; // 限定时间，单位毫秒
            _responseTimer.Enabled = false;

            // InitializeLanguage builds the page label from _devices, which is empty here and
            // gives zero pages; SetupDataBinding then swaps the designer's BindingSource for
            // devicesData.
            InitializeUI();
            InitializeLanguage();
            SetupDataBinding();
        }

        /// <summary>
        /// 3s 响应时间耗时，单位：ms(方便后期开发人员自行修改)
        /// </summary>
        private void receiveData_Tick(object sender, EventArgs e)
        {
            
            // Stopping first keeps the tick from firing again while the message box below is open.
            _responseTimer.Stop(); // 停止定时器

            // device_type still -1 means the type query got no reply, so the connect attempt is
            // abandoned and the port closed.
            if(device_type == -1)   //表未连接
            {
                _serialService.Disconnect();
                btnConnect.Enabled = true;
                MessageBox.Show( LanguageManager.GetString("Message_ConOutTime"));
                return;
            }
            // Otherwise a transfer stalled: the controls that ButtonIsGet_Click disabled come back
            // without a 0x44 reply, and the records already received stay in place.
            progressBarTabel.Value = 0;
            progressBarTabel.Visible = false;
            GetDatebutton.Enabled = true;

            btnConnect.Enabled = true;
            TotalRefresh.Enabled = true;
            BtnExportData.Enabled = true;
            ProPageBtn.Enabled = true;
            NextPageBtn.Enabled = true;
            textBoxPage.Enabled = true;
            MessageBox.Show(LanguageManager.GetString("Message_OutTime"));
        }



        private void OnApplicationExit(object sender, EventArgs e)
        {
            _serialService?.Disconnect();
            _serialService?.Dispose();
        }

        private void InitializeLanguage()
        {
            // The language follows the thread's current UI culture name; the page label is rebuilt
            // after the form texts, as a translated prefix plus ceil(records / 50).
            string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
            Console.WriteLine(cultureName);
            LanguageManager.SetLanguage(cultureName);
            LanguageManager.ApplyLanguageToForm(this);
            label2.Text = LanguageManager.GetString("tablePanel_label2_Text") + Math.Ceiling((_devices.Count) / 50.0f).ToString();
        }

        /// <summary>
        /// 配置UI界面
        /// </summary>
        private void InitializeUI()
        {
            // 刷新串口列表
            RefreshPortList();
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void SetupDataBinding()
        {
            // Replaces the designer's deviceBindingSource; the grid's columns still bind by
            // DataPropertyName to the Device properties.
            dataGridView1.DataSource = devicesData;

            // 添加选择变化事件（可选）
            dataGridView1.SelectionChanged += (s, e) => 
            {
                if (dataGridView1.CurrentRow != null)
                {
                    var device= dataGridView1.CurrentRow.DataBoundItem as Device;
                }
            };
        }
        /// <summary>
        /// 刷新找到的适配器
        /// </summary>
        private void RefreshPortList()
        {
            // The list is rebuilt from scratch on each refresh, so the selection is restored
            // below.
            comboBoxPorts.Items.Clear();
            string[] ports = _serialService.GetAvailablePorts();
            comboBoxPorts.Items.AddRange(ports); //tolist放入适配器列表

            // Keeps the previously connected port selected if it is still present. Otherwise the
            // first port is chosen. Either assignment raises ComboBoxPorts_SelectedIndexChanged.
            if (!string.IsNullOrEmpty(this.currentSelection) && comboBoxPorts.Items.Contains(this.currentSelection) )
            {
               comboBoxPorts.SelectedItem = this.currentSelection;
            }
            else if (comboBoxPorts.Items.Count > 0) //  非检测到设备断开连接，项目初始化将第一个COM口设为选中读取
            {
                comboBoxPorts.SelectedIndex = 0;
                Console.WriteLine(this.currentSelection);
            }
            
        }

        //刷新串口按钮
        private void btnRefreshPorts_Click(object sender, EventArgs e)
        {
            RefreshPortList();
        }

        //连接串口按钮
        private void BtnConnect_Click(object sender, EventArgs e)
        {
            // While connected, the button acts as disconnect; if the combo now shows a different
            // port, the user first confirms dropping the current connection.
            if (_serialService.IsConnected)
            {
            	 btnConnect.Enabled = false;
                if(comboBoxPorts.SelectedItem.ToString() != currentSelection)    //检测更改链接端口
                {
                    if (System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Mesage_ChangeConnect") + comboBoxPorts.SelectedItem.ToString(), LanguageManager.GetString("Notice_Title"),
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        _serialService.Disconnect();
                        btnConnect.Enabled = true;
                        GetDatebutton.Enabled = false;
                        TotalRefresh.Visible = false;
                        currentSelection = null;
                    }
                    else
                    {
                        // No keeps the connection: the button comes back and the meter stays known.
                        btnConnect.Enabled = true;
                        return;
                    }
                }
                else
                {
                    _serialService.Disconnect();
                    ConStatuLabel.Text = _serialService.IsConnected ? LanguageManager.GetString("panel2_ConStatuLabel_Connected") : LanguageManager.GetString("panel2_ConStatuLabel_Text");
                    btnConnect.Text = _serialService.IsConnected ? LanguageManager.GetString("btnConnect_No") : LanguageManager.GetString("panel2_btnConnect_Text");
                    btnConnect.Enabled = true;
                    GetDatebutton.Enabled = false;
                    TotalRefresh.Visible = false;
                    TotalNum.Text = "";
                   
                    currentSelection = null;
                }
                // Both disconnect branches reach here, so the timer tick and the language toggle
                // then treat the meter as unknown.
                device_type = -1;

            }
            else
            {
                // Not connected: a port must be selected before connecting.
                if (comboBoxPorts.SelectedItem == null)
                {
                    System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Error_PortEmpty"), LanguageManager.GetString("Notice_Title"),
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                btnConnect.Enabled = false;

                // Previous records, the page box and the counters are reset before a new meter is
                // queried.
                _devices.Clear();
                devicesData.Clear();
                ReceiveNum.Text = "";
                textBoxPage.Text = "1";
                _oldText = textBoxPage.Text;
                label2.Text = LanguageManager.GetString("tablePanel_label2_Text") + Math.Ceiling((_devices.Count) / 50.0f).ToString();
                TotalNum.Text = "";
                GetDatebutton.Enabled = false;
                
                try
                {
                    string portName = comboBoxPorts.SelectedItem.ToString();
                    // 初始化波特率
                    int baudRate = 256000;
                    // Opens the chosen port at 256000 baud, no parity, 8 data bits and one stop
                    // bit.
                    _serialService.Connect(portName, baudRate, Parity.None, 8, StopBits.One);
                   
                    // 发送串口服务
                    byte[] data = new byte[] {0xAA,0x08,0x11,0x00, 0x00,0x00,0x73, 0x55};
                    // The watchdog starts before the query goes out; if the type reply does not
                    // arrive within 3 s, receiveData_Tick closes the port.
                    _responseTimer.Start();
                    // The type query is 8 bytes: 0xAA, length 0x08, command 0x11, three zero
                    // bytes, then the CRC8 of the first six bytes at index 6, which replaces the
                    // 0x73 written there, and 0x55.
                    data[6] = CRC_8.CRC8(data, 6);
                    _serialService.SendHexData(data);

                }
                catch (Exception ex)
                {
                    // A failed Connect or send leaves the form disconnected with the button usable
                    // again.
                    btnConnect.Enabled = true;
                    System.Windows.Forms.MessageBox.Show(LanguageManager.GetString("Error_ConnectFail") + $": {ex.Message}", 
                        LanguageManager.GetString("Error_Title"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }


        //接收数据：  data 事件参数
        private void OnSerialDataReceived(object sender, byte[] deviceData)
        {
            // Each byte becomes a two-digit uppercase hex string, e.g. {0xBB, 0x08, 0x22} gives
            // "BB", "08", "22"; each field below is parsed back from these strings.
            string[] text = BitConverter.ToString(deviceData, 0, deviceData.Length).Split('-');
            Console.WriteLine(BitConverter.ToString(deviceData, 0, deviceData.Length));

            // Frames that do not start with 0xBB are ignored.
            if (text[0] == "BB") //数据接收成功时处理
            {

                // A frame that fails the CRC check is dropped after the message.
                if (!CRC_8.CheckCRC8(deviceData))  //CRC8校验
                {
                    System.Windows.Forms.MessageBox.Show(LanguageManager.GetString("Error_Check"));
                    return;
                }

                // text[1] is the frame's length byte, compared with the count of bytes received;
                // e.g. "56" is 86.
                if (text.Length != Convert.ToInt32(text[1], 16))   //不等long则长度错误
                {
                    System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Error_Data"));
                }

                switch (text[2])  //表示接受成功状态：11：设备类型，22：采集数，33：采集数据，44：停止传输
                {
                    case "11":

                        // The meter answered the type query, so the connect timeout no longer
                        // applies and the port shows as connected.
                        _responseTimer.Stop();   //查询成功，停止计时

                        ConStatuLabel.Text = _serialService.IsConnected ? LanguageManager.GetString("panel2_ConStatuLabel_Connected") : LanguageManager.GetString("panel2_ConStatuLabel_Text");
                        btnConnect.Text = _serialService.IsConnected ? LanguageManager.GetString("btnConnect_No") : LanguageManager.GetString("panel2_btnConnect_Text");
                        btnConnect.Enabled = true;

                        // A non-null currentSelection marks the port the meter answered on. WndProc
                        // and ComboBoxPorts_SelectedIndexChanged use it as the connected flag.
                        currentSelection = comboBoxPorts.SelectedItem.ToString();
                        // The type is bytes 3 and 4 big-endian, e.g. 0x20, 0xD0 gives 0x20D0 =
                        // 8400; record building and export compare it with 8400 and 8430.
                        device_type = Convert.ToInt32(text[3] + text[4], 16);
                        

                        // Follows up with count query 0x22, whose reply enables reading.
                        byte[] data = new byte[] { 0xAA, 0x08, 0x22, 0x00, 0x00, 0x00, 0x00, 0x55 };
                        data[6] = CRC_8.CRC8(data, 6);
                        _serialService.SendHexData(data);

                        break;

                    case "22":  //获取采集数时启动传输

                        // The record count is bytes 3 to 5 big-endian, e.g. 0x00, 0x01, 0x2C gives
                        // 300.
                        dataCount = Convert.ToInt32(text[3] + text[4] + text[5], 16);

                        // The default read range is 1 to the count, capped at 10000; e.g. 12345
                        // records give 1..10000 in the read dialog.
                        dataGroupBegin = 1;
                        if (dataCount > 10000)
                            dataGroupEnd = 10000;
                        else
                            dataGroupEnd = dataCount;
                        
                        TotalNum.Text = dataCount.ToString();

                        // Reading and count refresh become available only once a count has been
                        // received.
                        GetDatebutton.Enabled = true;
                        TotalRefresh.Visible = true;
                        
                        break;

                    case "33":  //读取数据

                        // Restarting on each record turns the 3 s timer into an inactivity limit:
                        // a transfer of any length times out only after 3 s without a frame.
                        _responseTimer.Stop();
                        _responseTimer.Start();
                        // A record frame is 86 bytes (length 0x56): sno in bytes 3-5, time in
                        // 6-11, then eighteen 4-byte fields from 12 to 83.
                        if (text[1] == "56")
                        {
                            sno = Convert.ToInt32((text[3] + text[4] + text[5]), 16).ToString();
                            // The time bytes are year offset from 2000, month, day, hour, minute
                            // and second, each turned into decimal text.
                            time = getTimeStringByByte((Convert.ToInt32(text[6], 16) + 2000).ToString(), Convert.ToInt32(text[7], 16).ToString(), Convert.ToInt32(text[8], 16).ToString(), Convert.ToInt32(text[9], 16).ToString(), Convert.ToInt32(text[10], 16).ToString(), Convert.ToInt32(text[11], 16).ToString());
                            // Each field is a 16-bit big-endian raw value, a decimal-place count
                            // and a unit code: e.g. 0x08, 0xFC with 1 decimal gives 2300 / 10 =
                            // "230.0", followed by Utils.getUnit for the code in byte 15.
                            u1 = (Convert.ToInt32(text[12] + text[13], 16) / Math.Pow(10, Convert.ToInt32(text[14], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[14], 16))) + Utils.getUnit("U", text[15]);
                            i1 = (Convert.ToInt32(text[24] + text[25], 16) / Math.Pow(10, Convert.ToInt32(text[26], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[26], 16))) + Utils.getUnit("I", text[27]);
                            f1 = (Convert.ToInt32(text[36] + text[37], 16) / Math.Pow(10, Convert.ToInt32(text[38], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[38], 16))) + Utils.getUnit("F", text[39]);
                            p1 = (Convert.ToInt32(text[48] + text[49], 16) / Math.Pow(10, Convert.ToInt32(text[50], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[50], 16))) + Utils.getUnit("P", text[51]);
                            s1 = (Convert.ToInt32(text[60] + text[61], 16) / Math.Pow(10, Convert.ToInt32(text[62], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[62], 16))) + Utils.getUnit("S", text[63]);
                            // Power factor puts the getUnit text before the number instead of
                            // after it, using the code byte at 75.
                            pf1 = Utils.getUnit("PF", text[75]) + (Convert.ToInt32(text[72] + text[73], 16) / Math.Pow(10, Convert.ToInt32(text[74], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[74], 16)));

                            u2 = (Convert.ToInt32(text[16] + text[17], 16) / Math.Pow(10, Convert.ToInt32(text[18], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[18], 16))) + Utils.getUnit("U", text[19]);
                            i2 = (Convert.ToInt32(text[28] + text[29], 16) / Math.Pow(10, Convert.ToInt32(text[30], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[30], 16))) + Utils.getUnit("I", text[31]);
                            f2 = (Convert.ToInt32(text[40] + text[41], 16) / Math.Pow(10, Convert.ToInt32(text[42], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[42], 16))) + Utils.getUnit("F", text[43]);
                            p2 = (Convert.ToInt32(text[52] + text[53], 16) / Math.Pow(10, Convert.ToInt32(text[54], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[54], 16))) + Utils.getUnit("P", text[55]);
                            s2 = (Convert.ToInt32(text[64] + text[65], 16) / Math.Pow(10, Convert.ToInt32(text[66], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[66], 16))) + Utils.getUnit("S", text[67]);
                            pf2 = Utils.getUnit("PF", text[79]) + (Convert.ToInt32(text[76] + text[77], 16) / Math.Pow(10, Convert.ToInt32(text[78], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[78], 16)));


                            u3 = (Convert.ToInt32(text[20] + text[21], 16) / Math.Pow(10, Convert.ToInt32(text[22], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[22], 16))) + Utils.getUnit("U", text[23]);
                            i3 = (Convert.ToInt32(text[32] + text[33], 16) / Math.Pow(10, Convert.ToInt32(text[34], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[34], 16))) + Utils.getUnit("I", text[35]);
                            f3 = (Convert.ToInt32(text[44] + text[45], 16) / Math.Pow(10, Convert.ToInt32(text[46], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[46], 16))) + Utils.getUnit("F", text[47]);
                            p3 = (Convert.ToInt32(text[56] + text[57], 16) / Math.Pow(10, Convert.ToInt32(text[58], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[58], 16))) + Utils.getUnit("P", text[59]);
                            s3 = (Convert.ToInt32(text[68] + text[69], 16) / Math.Pow(10, Convert.ToInt32(text[70], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[70], 16))) + Utils.getUnit("S", text[71]);
                            pf3 = Utils.getUnit("PF", text[83]) + (Convert.ToInt32(text[80] + text[81], 16) / Math.Pow(10, Convert.ToInt32(text[82], 16))).ToString("F" + String.Format("{0}", Convert.ToInt32(text[82], 16)));


                            // The comparison is on the formatted text, so OL replaces a value only
                            // when its number text is 9999 with no decimals and its unit text is V
                            // or A.
                            u1 = (u1 == "9999V") ? "OL" : u1;
                            u2 = (u2 == "9999V") ? "OL" : u2;
                            u3 = (u3 == "9999V") ? "OL" : u3;
                            i1 = (i1 == "9999A") ? "OL" : i1;
                            i2 = (i2 == "9999A") ? "OL" : i2;
                            i3 = (i3 == "9999A") ? "OL" : i3;

                            // Invoke waits for the lambda, so the shared string fields are not
                            // overwritten by the next frame before the Device is built on the UI
                            // thread.
                            this.Invoke(new MethodInvoker(() =>
                            {
                                // 8400 fills only phase 1 and leaves the other twelve strings
                                // empty; 8430 fills all three phases.
                                if (device_type == 8400)
                                {
                                    _devices.Add(new Device(sno, time, u1, i1, f1, p1, s1, pf1, "", "", "", "", "", "", "", "", "", "", "", ""));
                                }
                                else if (device_type == 8430)
                                {
                                    _devices.Add(new Device(sno, time, u1, i1, f1, p1, s1, pf1, u2, i2, f2, p2, s2, pf2, u3, i3, f3, p3, s3, pf3));
                                }
                                // The first 50 records go straight into the bound list, so page 1
                                // fills while the transfer runs; later ones wait in _devices for
                                // paging.
                                if (receivedCount < 50)
                                    devicesData.Add(_devices[_devices.Count - 1]);
                                receivedCount++;
                                // Progress is the share of the requested range, rounded to two
                                // places and then scaled: 1 of 3 gives 0.33, then 33; 200 of 200
                                // gives 100.
                                progressBarTabel.Value = (int)(Math.Round(receivedCount / (double)(dataGroupEnd - dataGroupBegin + 1), 2) * 100);
                                ReceiveNum.Text = receivedCount.ToString();
                                label2.Text = LanguageManager.GetString("tablePanel_label2_Text") + Math.Ceiling((_devices.Count) / 50.0f).ToString();

                                // 隐藏进度条
                                if (receivedCount == (dataGroupEnd - dataGroupBegin + 1))
                                {
                                    progressBarTabel.Visible = false;
                                }

                            }));
                        }
                        else  //睡眠休眠状态传出的数据
                        {
                            // A short 8-byte 0x33 reply makes the form send the same range request
                            // again.
                            if (text[1] == "08")
                            {
                                GetData();
                            }
                        }

                        break;

                    case "44":  //停止传输

                        // 0x44 ends the transfer: the watchdog stops and the controls that
                        // ButtonIsGet_Click disabled come back.
                        _responseTimer.Stop();

                        GetDatebutton.Enabled = true;
                        btnConnect.Enabled = true;
                        TotalRefresh.Enabled = true;
                        BtnExportData.Enabled = true;
                        ProPageBtn.Enabled = true;
                        NextPageBtn.Enabled = true;
                        textBoxPage.Enabled = true;

                        break;
                }
            }
        }


        //接收数据失败时：串口错误
        private void OnSerialError(object sender, string errorMessage)
        {
        }

        /// <summary>
        /// 串口连接状态时
        /// </summary>
        private void OnConnectionStatusChanged(object sender, bool isConnected)
        {

        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Releases the service before the form closes; OnApplicationExit also disconnects and
            // disposes it.
            _serialService.Dispose();
            base.OnFormClosing(e);
        }
        //捕获监听串口号是否被占用
        protected override void WndProc(ref Message m)
        {
            // Base handling runs first, so each message is processed normally and device changes
            // are only observed.
            base.WndProc(ref m);

            if (m.Msg == WM_DEVICECHANGE)
            {
                // A newly arrived device refreshes the port list while no port is open.
                if ((int)m.WParam == DBT_DEVICEARRIVAL)
                {
                    if (!_serialService.IsConnected)
                    {
                        RefreshPortList();
                    }
                }
                // The service disconnected while currentSelection is still set means the connected
                // port vanished; if ports remain listed, the timer stops and the UI returns to the
                // disconnected state with a message.
                if (!_serialService.IsConnected && currentSelection != null && comboBoxPorts.Items.Count > 0 )
                {
                    _responseTimer.Stop();   //停止计时
                    _serialService.Disconnect();
                    ConStatuLabel.Text = LanguageManager.GetString("panel2_ConStatuLabel_Text");
                    btnConnect.Text = LanguageManager.GetString("panel2_btnConnect_Text");
                    btnConnect.Enabled = true;
                    // currentSelection is cleared before SelectedItem is set to null.
                    // ComboBoxPorts_SelectedIndexChanged then short-circuits before it calls
                    // ToString on a null item.
                    currentSelection = null;
                    comboBoxPorts.Text = "";
                    comboBoxPorts.SelectedItem = null;
                    TotalRefresh.Visible = false;
                    TotalNum.Text = "";
                    GetDatebutton.Enabled = false;
                    progressBarTabel.Value = 0;
                    progressBarTabel.Visible = false;
                    System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Message_Disconnect"));

                }
                 // The list is refreshed for each device-change message, removals included, after
                 // the reset above.
                 RefreshPortList();
               
            }
        }
        /// <summary>
        /// 格式化输出时间函数
        /// </summary>
        private string getTimeStringByByte(string YY, string MM, string DD, string hh, string mm, string ss)
        {
            // Any empty part yields null instead of a partial timestamp.
            if (string.IsNullOrEmpty(YY) || string.IsNullOrEmpty(MM) || string.IsNullOrEmpty(DD) || string.IsNullOrEmpty(hh) || string.IsNullOrEmpty(mm) || string.IsNullOrEmpty(ss))
            {
                return null;
            }
            // Single-digit parts get a leading zero, e.g. month "7" becomes "07" and second "5"
            // becomes "05".
            if (YY.Length == 1)
            {
                YY = "0" + YY;
            }
            if (MM.Length == 1)
            {
                MM = "0" + MM;
            }
            if (DD.Length == 1)
            {
                DD = "0" + DD;
            }
            if (hh.Length == 1)
            {
                hh = "0" + hh;
            }
            if (mm.Length == 1)
            {
                mm = "0" + mm;
            }
            if (ss.Length == 1)
            {
                ss = "0" + ss;
            }

            // The caller already adds 2000 and so passes four digits; this prefix applies only to
            // a shorter year.
            if (YY.Length < 4)
            {
                YY = "20" + YY;
            }

            // The result has the form YYYY-MM-DD hh:mm:ss.
            return YY + "-" + MM + "-" + DD + " " + hh + ":" + mm + ":" + ss;

        }

        private void ComboBoxPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            // The connected look shows only when the selected port is the one the meter answered
            // on; picking another port while connected shows the connect text, and
            // BtnConnect_Click then asks before switching.
            if (!string.IsNullOrEmpty( this.currentSelection) && this.currentSelection == comboBoxPorts.SelectedItem.ToString())
            {
                ConStatuLabel.Text = LanguageManager.GetString("panel2_ConStatuLabel_Connected");
                btnConnect.Text = LanguageManager.GetString("btnConnect_No");
            }
            else
            {
                ConStatuLabel.Text = LanguageManager.GetString("panel2_ConStatuLabel_Text");
                btnConnect.Text = LanguageManager.GetString("panel2_btnConnect_Text");
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
        }

        private void GetDatebutton_Click(object sender, EventArgs e)
        {
            // The dialog is withheld only when the port is closed and no count was received;
            // otherwise it opens prefilled with the current range.
            if (_serialService.IsConnected == false && dataCount == 0)
            {
                return;
            }

            ReadgroupBox.Visible = true;
            textBoxBegin.Text = dataGroupBegin.ToString();
            textBoxEnd.Text = dataGroupEnd.ToString();
        }

        private void ButtonNoGet_Click(object sender, EventArgs e)
        {
            ReadgroupBox.Visible = false;
        }

        private void ButtonIsGet_Click(object sender, EventArgs e)
        {
            // Validation reads dataGroupBegin and dataGroupEnd, which the text-box handlers set as
            // the user typed; text that failed to parse leaves the previous value in place.
            if (textBoxBegin.Text == "" || textBoxEnd.Text == "")
            {
                System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Error_Input"));
            }
            else
            {
                // The range must ascend and stay within dataCount; e.g. with 300 records, 50..400
                // is refused with the maximum 300 shown.
                if (dataGroupBegin > dataGroupEnd)
                {
                    System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Error_Input"), LanguageManager.GetString("Error_Title"), 
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else if (dataGroupBegin > dataCount || dataGroupEnd > dataCount)
                {
                    System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Message_Max") + dataCount.ToString(), LanguageManager.GetString("Error_Title"),
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    ReadgroupBox.Visible = false;
                    GetDatebutton.Enabled = false;
                    btnConnect.Enabled = false;
                    TotalRefresh.Enabled = false;
                    BtnExportData.Enabled = false;
                    ProPageBtn.Enabled = false;
                    NextPageBtn.Enabled = false;
                    textBoxPage.Enabled = false;
                    // Clearing here and resetting receivedCount keep the progress and page counts
                    // tied to this transfer only. Case "44" re-enables the controls disabled here.
                    _devices.Clear();
                    devicesData.Clear();
                    
                    ReceiveNum.Text = "";
                    label2.Text = LanguageManager.GetString("tablePanel_label2_Text") + Math.Ceiling((_devices.Count) / 50.0f).ToString();
                    textBoxPage.Text = "1";
                    _oldText = textBoxPage.Text;
                    progressBarTabel.Value = 0;
                    receivedCount = 0;
                    progressBarTabel.Visible = true;

                   

                    if (_serialService.IsConnected && dataCount > 0)
                    {
                        // All replaces the boxes with 1..dataCount, which the 10000 default does
                        // not cap; Segment sends the typed range.
                        if(radioButtonAll.Checked)
                        {
                            dataGroupBegin = 1;
                            dataGroupEnd = dataCount;
                            GetData();
                        }else if (radioButtonSegment.Checked)
                        {
                            GetData(); 
                        }
                        
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Message_Disconnect"));
                    }

                }
            }
        }
        void GetData()
        {
            // Starts the watchdog; each record reply restarts it.
            _responseTimer.Start();
            // Range request layout: 0xAA, length 0x0B, command 0x33, begin in bytes 3-5, end in
            // bytes 6-8, CRC8 at 9 and 0x55 at 10.
            byte[] data = new byte[] { 0xAA, 0x0B, 0x33, 0x00, 0x00,0x01,
            0x00, 0x00, 0x00, 0x00, 0x55 };

            // X6 gives six hex digits that are split into three big-endian bytes, e.g. 300 gives
            // "00012C", then 0x00, 0x01, 0x2C.
            string beginString = dataGroupBegin.ToString("X6");
            data[3] = Convert.ToByte(Convert.ToInt32(beginString.Substring(0, 2), 16));
            data[4] = Convert.ToByte(Convert.ToInt32(beginString.Substring(2, 2), 16));
            data[5] = Convert.ToByte(Convert.ToInt32(beginString.Substring(4, 2), 16));

            string endString = dataGroupEnd.ToString("X6");
            data[6] = Convert.ToByte(Convert.ToInt32(endString.Substring(0, 2), 16));
            data[7] = Convert.ToByte(Convert.ToInt32(endString.Substring(2, 2), 16));
            data[8] = Convert.ToByte(Convert.ToInt32(endString.Substring(4, 2), 16));
            // The CRC covers the first nine bytes.
            data[data.Length - 2] = CRC_8.CRC8(data, data.Length - 2);
            _serialService.SendHexData(data);
        }

        /// <summary>
        /// 获取数据点起始位置
        /// </summary>
        private void TextBoxBegin_TextChange(object sender, EventArgs e)
        {
            // Each text change is parsed, and a positive integer is stored at once, so the field
            // follows the box.
            if (Int32.TryParse(textBoxBegin.Text, out int number))  //string转int
            {
                // Zero or a negative value shows a message and puts back the last stored value,
                // which raises this handler again with a valid number.
                if (number <= 0)
                {
                    System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Message_Min") + "1", LanguageManager.GetString("Error_Title"), 
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    textBoxBegin.Text = dataGroupBegin.ToString();
                }
                else
                {
                    dataGroupBegin = number;
                }
            }
            else  //非数字提示
            {
                // Empty text passes silently so the box can be cleared while typing;
                // ButtonIsGet_Click rejects it.
                if (textBoxBegin.Text != "")
                {
                    System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Error_Input"), LanguageManager.GetString("Error_Title"),
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// 获取数据点结束位置
        /// </summary>
        private void TextBoxEnd_TextChange(object sender, EventArgs e)
        {
            // Same rules as the begin box, applied to dataGroupEnd.
            if (Int32.TryParse(textBoxEnd.Text, out int number))  //string转int
            {
                if (number <= 0)
                {
                    System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Message_Min") + "1", LanguageManager.GetString("Error_Title"),
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    textBoxEnd.Text = dataGroupEnd.ToString();
                }
                else
                {
                    dataGroupEnd = number;
                }
            }
            else   //非数字提示
            {
                if (textBoxEnd.Text != "")
                {
                    System.Windows.Forms.MessageBox.Show( LanguageManager.GetString("Error_Input"), LanguageManager.GetString("Error_Title"), 
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        private void BtnExportData_Click(object sender, EventArgs e)
        {
            // Nothing is exported when no records were received; the suggested file name carries
            // the current time to the second.
            if(_devices.Count != 0)
            {
                this.ExportToExcel(string.Format("form_{0:yyyyMMdd_HHmmss}", DateTime.Now));
            }
            
        }

        public void ExportToExcel(string FileName)
        {
            // 创建保存对话框   
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = LanguageManager.GetString("Message_ExportTitle");
            saveFileDialog.Filter = "Microsoft Office Excel(*.xls)|*.xls|Microsoft Office Excel(*.xlsx)|*.xlsx";
            saveFileDialog.FilterIndex = 2; // the package writes xlsx
            saveFileDialog.AddExtension = true;
            saveFileDialog.InitialDirectory = "C:\\MyFolder";
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = FileName;
            saveFileDialog.OverwritePrompt = true;
            // 显示保存对话框并检查用户是否选择了保存路径
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // 获取用户选择的保存路径
                    string localPath = saveFileDialog.FileName;
                    // 使用 FileInfo 的方式设置文件名
                    FileInfo newFile = new FileInfo(localPath);

                    // 创建 Excel 包
                    using (ExcelPackage Mypackage = new ExcelPackage(newFile))
                    {
                        // 清空所有工作表
                        foreach (var worksheet in Mypackage.Workbook.Worksheets.Select(ws => ws.Name).ToList())
                        {
                            // When the chosen file already exists the package opens it, so its
                            // sheets are deleted first and the workbook is left with only Sheet1.
                            Mypackage.Workbook.Worksheets.Delete(worksheet);
                        }

                        // 创建工作表
                        var worksheet_sheet1 = Mypackage.Workbook.Worksheets.Add("Sheet1");
                        // Rows are written in blocks of up to 50000 with one 2D array assignment
                        // each; e.g. 120000 records give blocks of 50000, 50000 and 20000 starting
                        // at sheet rows 2, 50002 and 100002.
                        const int batchSize = 50000; // 每次处理 50000 行数据
                        int currentRow = 2; // 从第二行开始写入数据
                        int totalRows = _devices.Count;

                        // 设置表头
                        int columnCount = device_type == 8400 ? 8 : 20;
                        // The header and the column count both come from device_type: 8400 gives 8
                        // columns, any other value 20.
                        string[] headers = GetHeaders(device_type);
                        for (int col = 0; col < headers.Length; col++)
                        {
                            worksheet_sheet1.Cells[1, col + 1].Value = headers[col];
                        }

                        // 分批写入数据
                        for (int offset = 0; offset < totalRows; offset += batchSize)
                        {
                            int batchRowCount = Math.Min(offset + batchSize, totalRows) - offset;
                            object[,] batchData = new object[batchRowCount, columnCount];

                            for (int i = 0; i < batchRowCount; i++)
                            {
                                var device = _devices[offset + i];
                                var rowData = GetRowValues(device, device_type);
                                for (int col = 0; col < columnCount; col++)
                                {
                                    // Null cells are written as DBNull.Value.
                                    batchData[i, col] = rowData[col] ?? DBNull.Value;
                                }
                            }

                            // 写入批次数据
                            worksheet_sheet1.Cells[currentRow, 1, currentRow + batchRowCount - 1, columnCount].Value = batchData;
                            currentRow += batchRowCount;

                            // 清理批次数据以释放内存
                            batchData = null;
                            // offset takes only multiples of batchSize, so a collection runs after
                            // each block.
                            if (offset % batchSize == 0) // 每处理 50000 行进行一次内存回收
                            {
                                GC.Collect();
                            }
                        }

                        // 自动调整列宽
                        worksheet_sheet1.Cells[1, 1, 1, columnCount].AutoFitColumns();
                        // Widths are fitted from the header row and the first data row only.
                        worksheet_sheet1.Cells[2, 1, 2, columnCount].AutoFitColumns();

                        // 保存表格
                        Mypackage.Save();
                    }

                    // After saving, the user may open the file with the platform's default
                    // handler; a failure to open is only written to the console.
                    if (MessageBox.Show(LanguageManager.GetString("Message_IsOpen"), 
                        LanguageManager.GetString("Notice_Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        try
                        {
                            // 打开 Excel 文件
                            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                            {
                                Process.Start(new ProcessStartInfo(localPath) { UseShellExecute = true });
                            }
                            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                            {
                                Process.Start("xdg-open", localPath);
                            }
                            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                            {
                                Process.Start("open", localPath);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"{LanguageManager.GetString("Message_OpenFail")}: {ex.Message}");
                        }
                    }
                    

                }
                catch (InvalidOperationException ex)
                {
                    // InvalidOperationException gets its own message; any other failure shows the
                    // exception text.
                    MessageBox.Show($"{LanguageManager.GetString("Message_fileOpen")}：{ex.Message}");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, LanguageManager.GetString("Notice_Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            } 
        }
        private string[] GetHeaders(int deviceType)
        {
            // The column order matches GetRowValues and the grid: phase 1 first, then phases 2 and
            // 3.
            if (deviceType == 8400)
            {
                return new[] { "Sno", "Time", "U1", "I1", "F1", "P1", "S1", "PF1" };
            }
            else // 8430
            {
                return new[] { "Sno", "Time", "U1", "I1", "F1", "P1", "S1", "PF1",
                      "U2", "I2", "F2", "P2", "S2", "PF2",
                      "U3", "I3", "F3", "P3", "S3", "PF3" };
            }
        }

        private object[] GetRowValues(Device device, int deviceType)
        {
            // Returns as many values as GetHeaders has names for the same type, which
            // ExportToExcel relies on when filling columnCount cells per row.
            if (deviceType == 8400)
            {
                return new object[]
                {
            device.Sno, device.Time, device.U1, device.I1, device.F1,
            device.P1, device.S1, device.PF1
                };
            }
            else // 8430
            {
                return new object[]
                {
            device.Sno, device.Time, device.U1, device.I1, device.F1,
            device.P1, device.S1, device.PF1, device.U2, device.I2,
            device.F2, device.P2, device.S2, device.PF2, device.U3,
            device.I3, device.F3, device.P3, device.S3, device.PF3
                };
            }
        }
        
        private void TotalRefresh_Click(object sender, EventArgs e)
        {
            // Clears the loaded records and asks the meter for its count again; the 0x22 reply
            // resets the range and the count label, and no watchdog is started for this query.
            if (_serialService.IsConnected && dataCount > 0)
            {
                ReceiveNum.Text = "";
                textBoxPage.Text = "1";
                _oldText = textBoxPage.Text;
                BtnExportData.Enabled = false;
                _devices.Clear();
                devicesData.Clear();
                label2.Text = LanguageManager.GetString("tablePanel_label2_Text") + Math.Ceiling((_devices.Count) / 50.0f).ToString();
                byte[] data = new byte[] { 0xAA, 0x08, 0x22, 0x00, 0x00, 0x00, 0x00, 0x55 };
                data[6] = CRC_8.CRC8(data, 6);
                _serialService.SendHexData(data);
            }

        }

        private void LanguageText_Click(object sender, EventArgs e)
        {
            // Switches between en-US and zh-CN based on the thread's UI culture name; any culture
            // other than en-US switches to en-US.
            string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
            if (cultureName == "en-US")
            {
                cultureName = "zh-CN";
            }
            else
            {
                cultureName = "en-US";
            }
            LanguageManager.SetLanguage(cultureName);
            LanguageManager.ApplyLanguageToForm(this);
            // Texts that depend on state are rebuilt after the form texts are applied, with
            // device_type choosing connected or disconnected wording.
            ConStatuLabel.Text = (device_type == -1) ? LanguageManager.GetString("panel2_ConStatuLabel_Text") : LanguageManager.GetString("panel2_ConStatuLabel_Connected");
            btnConnect.Text = (device_type == -1) ? LanguageManager.GetString("panel2_btnConnect_Text") : LanguageManager.GetString("btnConnect_No");
            label2.Text = LanguageManager.GetString("tablePanel_label2_Text") + Math.Ceiling((_devices.Count) / 50.0f).ToString();
        }

        private void textBoxPage_TextChanged(object sender, EventArgs e)
        {
            // Text that is not an integer, empty text included, reverts to _oldText.
            if(Int32.TryParse(textBoxPage.Text, out int result))
            {
                if (_devices.Count > 0)
                {
                    // Pages hold 50 records: 120 records give ceil(2.4) = 3 pages.
                    int maxPage = (int)Math.Ceiling((_devices.Count) / 50.0f);
                    if (result > 0 && result <= maxPage)
                    {
                        setRecordData(result);
                    }
                    else
                    {
                        // Out-of-range numbers are clamped to 1 or maxPage; setting Text raises
                        // this handler again, which then loads that page.
                        if(result <= 0)
                        {
                            textBoxPage.Text = "1";
                        }
                        if(result > maxPage)
                        {
                            textBoxPage.Text = maxPage.ToString();
                        }
                        _oldText = textBoxPage.Text;
                    }
                }
                else
                {
                    // With no records the box stays at 1.
                    textBoxPage.Text = "1";
                    _oldText = textBoxPage.Text;
                }    
            }
            else
            {
                textBoxPage.Text = _oldText;
            }
        }

        private void ProPageBtn_Click(object sender, EventArgs e)
        {
            if (Int32.TryParse(textBoxPage.Text, out int result))
            {
                // Previous moves only above page 1; setRecordData updates the box text.
                if (result > 1)
                {
                    if (_devices.Count > 0)
                    {
                        setRecordData(result - 1);
                    }
                }
            }
        }

        private void NextPageBtn_Click(object sender, EventArgs e)
        {
            if (Int32.TryParse(textBoxPage.Text, out int result))
            {
                int maxPage = (int)Math.Ceiling((_devices.Count) / 50.0f);
                // Next moves only below the last page; with no records maxPage is 0, so nothing
                // happens.
                if (result < maxPage)
                {
                    if (_devices.Count > 0)
                    {
                        setRecordData(result + 1);
                    }
                }
            }
        }
        private void setRecordData(int pageNo)
        {
            int size;
            // The last page holds the remainder: with 120 records, page 3 has 120 - 2 * 50 = 20
            // rows, and earlier pages hold 50.
            if (pageNo * 50 > _devices.Count)
            {
                size = (_devices.Count - ((pageNo - 1) * 50));
            }
            else
            {
                size = 50;
            }
            // Rebuilds the bound list from the page's slice of _devices and records the page
            // number as the accepted text.
            this.Invoke(new MethodInvoker(() => 
            {
                devicesData.Clear();
                int offset = (pageNo - 1) * 50;
                for (int i = 0; i < size; i++)
                {
                    devicesData.Add(_devices[offset + i]);
                }
                textBoxPage.Text = pageNo.ToString();
                _oldText = textBoxPage.Text;
            }));
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }

}
