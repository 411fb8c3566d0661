/*
 * Drives the main form against a FarEnd, a serial peer that reads the frames the form sends and
 * writes replies, to check the connect button. It covers the handshake order, the messages for a
 * missing port, a port that fails to open and a silent meter, and what a second click does while
 * connected. Each test builds the form with Ui.NewForm and closes it in finally, so a failed
 * assertion leaves no window or open port behind. Clicks that raise a message box go through
 * Ui.Post, and the box is then read and answered with Ui.Answer.
 */
using System.Windows.Forms;
using RENMEMEX;
using Xunit;

public class ConnectTests
{
    [Fact]
    public void Connect_AsksTheTypeThenTheCountAndShowsThem()
    {
        using (var meter = new FarEnd())
        {
            var form = Ui.NewForm();
            try
            {
                Ui.ChoosePort(form, meter.Port);
                Ui.Click(form, "btnConnect");
                // The form must ask for the meter type first. The CRC byte sits at index 6 and
                // covers the six bytes before it, so the expected frame is finished here rather
                // than written out whole.
                byte[] typeRequest = { 0xAA, 0x08, 0x11, 0x00, 0x00, 0x00, 0x00, 0x55 };
                typeRequest[6] = CRC_8.CRC8(typeRequest, 6);
                Assert.Equal(typeRequest, meter.ReadFrame());
                // The reply bytes 0x20 and 0xD0 give device_type 0x20D0, which is 8400, as
                // asserted at the end of the test.
                meter.Write(FarEnd.Frame(0x11, 0x20, 0xD0, 0x00));
                // The count request can only be read after the type reply is written, so reading
                // it here checks that the form asks in that order.
                byte[] countRequest = { 0xAA, 0x08, 0x22, 0x00, 0x00, 0x00, 0x00, 0x55 };
                countRequest[6] = CRC_8.CRC8(countRequest, 6);
                Assert.Equal(countRequest, meter.ReadFrame());
                // The three count bytes read as one number, high byte first: 0x01 * 65536 + 0x00 *
                // 256 + 0x2C = 65580.
                meter.Write(FarEnd.Frame(0x22, 0x01, 0x00, 0x2C));

                Ui.WaitFor(() => Ui.Text(form, "TotalNum") == "65580");
                Assert.Equal("Connected", Ui.Text(form, "ConStatuLabel"));
                Assert.Equal("Disconnect", Ui.Text(form, "btnConnect"));
                Assert.True(Ui.Run(() => Ui.Field<Button>(form, "GetDatebutton").Enabled));
                Assert.True(Ui.Run(() => Ui.Field<Button>(form, "TotalRefresh").Visible));
                Assert.Equal(8400, Ui.Field<int>(form, "device_type"));
                // With a count of 65580, the form keeps 10000 as dataGroupEnd, while in PageTests
                // a count of 9 gives 9.
                Assert.Equal(10000, Ui.Field<int>(form, "dataGroupEnd"));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }

    [Fact]
    public void Connect_ReportsNoPortAPortThatFailsAndAMeterThatDoesNotAnswer()
    {
        using (var silent = new FarEnd())
        {
            var form = Ui.NewForm();
            try
            {
                // Clearing the selection makes the click stop at the prompt before any port is
                // opened.
                Ui.Run(() => Ui.Field<ComboBox>(form, "comboBoxPorts").SelectedItem = null);
                Ui.Post(() => Ui.Click(form, "btnConnect"));
                Assert.Equal("Please choose a serial port.", Ui.Answer(DialogResult.OK));

                Ui.ChoosePort(form, "/tmp/renmemex-test-no-such-port");
                Ui.Post(() => Ui.Click(form, "btnConnect"));
                // The failure text carries the system's own error for the path, so the expected
                // wording depends on the platform the tests run on.
                Assert.Equal("Connection failed: /tmp/renmemex-test-no-such-port: No such file or directory", Ui.Answer(DialogResult.OK));
                Assert.True(Ui.Run(() => Ui.Field<Button>(form, "btnConnect").Enabled));

                Ui.ChoosePort(form, silent.Port);
                Ui.Click(form, "btnConnect");
                // While the form waits for the type reply, the connect button stays disabled,
                // which blocks a second attempt.
                Assert.False(Ui.Run(() => Ui.Field<Button>(form, "btnConnect").Enabled));
                // The answer is given a longer wait because this message only appears once the
                // form gives up on the silent meter.
                Assert.Equal("The meter did not answer in time; the port is closed.", Ui.Answer(DialogResult.OK, 6000));
                Assert.False(Ui.Run(() => Ui.Field<SerialPortService>(form, "_serialService").IsConnected));
                Assert.True(Ui.Run(() => Ui.Field<Button>(form, "btnConnect").Enabled));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }

    [Fact]
    public void ConnectAgain_DisconnectsOrAsksBeforeSwitchingPorts()
    {
        using (var meter = new FarEnd())
        using (var other = new FarEnd())
        {
            var form = Ui.NewForm();
            try
            {
                var service = Ui.Field<SerialPortService>(form, "_serialService");
                // Ui.Connect completes the handshake with type 8430 and a count of 5, so the form
                // starts out connected to meter.
                Ui.Connect(form, meter, 8430, 5);

                Ui.ChoosePort(form, other.Port);
                Ui.Post(() => Ui.Click(form, "btnConnect"));
                // Answering No keeps the current connection and leaves the meter type as it was.
                Assert.Equal("Disconnect and switch to port " + other.Port, Ui.Answer(DialogResult.No));
                Ui.WaitFor(() => Ui.Field<Button>(form, "btnConnect").Enabled);
                Assert.True(Ui.Run(() => service.IsConnected));
                Assert.Equal(8430, Ui.Field<int>(form, "device_type"));

                Ui.Post(() => Ui.Click(form, "btnConnect"));
                // Answering Yes drops the connection and resets device_type to -1, as asserted
                // after the wait.
                Ui.Answer(DialogResult.Yes);
                Ui.WaitFor(() => !service.IsConnected && Ui.Field<Button>(form, "btnConnect").Enabled);
                Assert.Equal(-1, Ui.Field<int>(form, "device_type"));

                Ui.Connect(form, meter, 8430, 5);
                // Clicking while connected, with the same port chosen, disconnects at once without
                // a prompt, so a plain Click is enough.
                Ui.Click(form, "btnConnect");
                Assert.False(Ui.Run(() => service.IsConnected));
                Assert.Equal("Not connected", Ui.Text(form, "ConStatuLabel"));
                Assert.Equal("Connect", Ui.Text(form, "btnConnect"));
                Assert.False(Ui.Run(() => Ui.Field<Button>(form, "GetDatebutton").Enabled));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
