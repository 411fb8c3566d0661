/*
 * Checks reading records: the read box and its range checks, the request frame, how each record's
 * readings become text, and how a transfer handles a repeat request, a bad CRC, silence and a
 * wrong length. Readings holds 18 readings, each a triple of value, number of decimals and a unit
 * or sign code, grouped by quantity with phases 1 to 3 next to each other. ReadRequest builds the
 * frame the form must send. Row and GridRow flatten a Device or a grid row into its 20 column
 * strings.
 */
using System.Linq;
using System.Windows.Forms;
using RENMEMEX;
using Xunit;

public class ReadTests
{
    // U 230.5V.., I 1.234A.., F 50.00Hz.., P in W, kW, mW, S in VA, kVA, mVA, PF +, -, +
    static readonly int[] Readings = { 2305, 1, 2, 2306, 1, 2, 2307, 1, 2, 1234, 3, 2, 1235, 3, 2, 1236, 3, 2,
        5000, 2, 2, 5001, 2, 2, 5002, 2, 2, 2835, 1, 2, 2836, 1, 3, 2837, 1, 1,
        3001, 1, 2, 3002, 1, 3, 3003, 1, 1, 95, 2, 1, 96, 2, 2, 97, 2, 1 };

    static string[] Row(Device d) => new[] { d.Sno, d.Time, d.U1, d.I1, d.F1, d.P1, d.S1, d.PF1,
        d.U2, d.I2, d.F2, d.P2, d.S2, d.PF2, d.U3, d.I3, d.F3, d.P3, d.S3, d.PF3 };

    static string[] GridRow(Form1 form, int row) => Ui.Run(() =>
        Ui.Field<DataGridView>(form, "dataGridView1").Rows[row].Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray());

    static byte[] ReadRequest(int begin, int end)
    {
        // Only the low byte of each bound is placed, at indexes 5 and 8, so the helper serves only
        // bounds below 256, which is all the tests here use.
        byte[] request = { 0xAA, 0x0B, 0x33, 0, 0, (byte)begin, 0, 0, (byte)end, 0, 0x55 };
        // The CRC at index 9 covers the nine bytes before it, with one byte after it, as in every
        // frame here.
        request[9] = CRC_8.CRC8(request, 9);
        return request;
    }

    static void OpenReadBox(Form1 form, bool all)
    {
        Ui.Click(form, "GetDatebutton");
        // With All chosen, the form fills the range boxes with 1 and the total count, as the first
        // read test asserts.
        Ui.Run(() => Ui.Field<RadioButton>(form, all ? "radioButtonAll" : "radioButtonSegment").Checked = true);
    }

    [Fact]
    public void Read_ShowsEveryRecordDecodedAndEndsOnTheStopFrame()
    {
        using (var meter = new FarEnd())
        {
            var form = Ui.NewForm();
            try
            {
                Ui.Connect(form, meter, 8430, 3);
                OpenReadBox(form, true);
                Assert.True(Ui.Run(() => Ui.Field<GroupBox>(form, "ReadgroupBox").Visible));
                Assert.Equal("1", Ui.Text(form, "textBoxBegin"));
                Assert.Equal("3", Ui.Text(form, "textBoxEnd"));
                Ui.Click(form, "buttonIsGet");
                Assert.Equal(ReadRequest(1, 3), meter.ReadFrame());
                // Read stays disabled for the whole transfer and only comes back with the stop
                // frame.
                Assert.False(Ui.Run(() => Ui.Field<Button>(form, "GetDatebutton").Enabled));

                for (int sno = 1; sno <= 3; sno++)
                    meter.Write(FarEnd.Record(sno, Readings));
                Ui.WaitFor(() => Ui.Text(form, "ReceiveNum") == "3");
                // Row 1 is sno 2. Worked through: 2305 with one decimal is 230.5V, 1234 with three
                // is 1.234A, 2836 with unit code 3 is 283.6kW, and PF 96 with two decimals and
                // code 2 is -0.96.
                Assert.Equal(new[] { "2", "2025-03-04 05:06:07", "230.5V", "1.234A", "50.00Hz", "283.5W", "300.1VA", "+0.95",
                    "230.6V", "1.235A", "50.01Hz", "283.6kW", "300.2kVA", "-0.96",
                    "230.7V", "1.236A", "50.02Hz", "283.7mW", "300.3mVA", "+0.97" }, GridRow(form, 1));
                Assert.Equal(3, Ui.Run(() => Ui.Field<DataGridView>(form, "dataGridView1").Rows.Count));
                Assert.Equal("Total pages: 1", Ui.Text(form, "label2"));
                // Three of three records received puts the progress bar at 100.
                Assert.Equal(100, Ui.Run(() => Ui.Field<ProgressBar>(form, "progressBarTabel").Value));

                // Frame 0x44 ends the transfer and re-enables the controls that were locked during
                // it.
                meter.Write(FarEnd.Frame(0x44, 0, 0, 0));
                Ui.WaitFor(() => Ui.Field<Button>(form, "GetDatebutton").Enabled);
                Assert.True(Ui.Run(() => new[] { "btnConnect", "TotalRefresh", "BtnExportData", "ProPageBtn", "NextPageBtn", "textBoxPage" }
                    .All(name => Ui.Field<Control>(form, name).Enabled)));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }

    [Fact]
    public void Records_AreDecodedByTheirCodesAndTheMeterType()
    {
        var form = Ui.NewForm();
        try
        {
            var readings = (int[])Readings.Clone();
            readings[0] = 9999; readings[1] = 0;                       // U1 9999 V, no decimals: overloaded
            readings[3] = 9999;                                        // U2 999.9 V is a value
            readings[9] = 9999; readings[10] = 0;                      // I1 overloaded
            readings[23] = 9;                                          // F2 with an unknown code: no unit
            readings[27] = 100; readings[28] = 0; readings[29] = 3;    // P1 100 kW
            readings[45] = 100; readings[47] = 2;                      // PF1 -1.00
            // _devices holds the decoded records in the order they arrive, which Row reads back.
            var devices = Ui.Field<System.Collections.Generic.List<Device>>(form, "_devices");
            Ui.Run(() =>
            {
                form.dataGroupEnd = 2;
                form.device_type = 8430;
                // The sno 0x01002C reads as 65580, in the same byte order as the count.
                Ui.Receive(form, FarEnd.Record(0x01002C, readings));
                form.device_type = 8400;
                // Switching to 8400 between the records shows that the type in force when a frame
                // arrives decides how many phases are decoded.
                Ui.Receive(form, FarEnd.Record(7, Readings));
            });

            // 9999 with no decimals shows as OL for U1 and I1, while 9999 with one decimal is
            // 999.9V. P1 100 with no decimals and code 3 gives 100kW, and the unknown code on F2
            // drops only the unit.
            Assert.Equal(new[] { "65580", "2025-03-04 05:06:07", "OL", "OL", "50.00Hz", "100kW", "300.1VA", "-1.00",
                "999.9V", "1.235A", "50.01", "283.6kW", "300.2kVA", "-0.96",
                "230.7V", "1.236A", "50.02Hz", "283.7mW", "300.3mVA", "+0.97" }, Row(devices[0]));
            // A type 8400 record fills phase 1 and leaves the phase 2 and 3 columns empty.
            Assert.Equal(new[] { "7", "2025-03-04 05:06:07", "230.5V", "1.234A", "50.00Hz", "283.5W", "300.1VA", "+0.95",
                "", "", "", "", "", "", "", "", "", "", "", "" }, Row(devices[1]));
        }
        finally
        {
            Ui.Close(form);
        }
    }

    [Fact]
    public void Read_ChecksTheRangeBeforeAskingTheMeter()
    {
        using (var meter = new FarEnd())
        {
            var form = Ui.NewForm();
            try
            {
                Ui.Connect(form, meter, 8400, 130);
                OpenReadBox(form, false);
                // Typing goes through Ui.Post because a change to a box can itself raise a message
                // box.
                void Type(string box, string text) => Ui.Post(() => Ui.Field<TextBox>(form, box).Text = text);

                Type("textBoxBegin", "");
                Ui.Post(() => Ui.Click(form, "buttonIsGet"));
                Assert.Equal("Please enter a valid number.", Ui.Answer(DialogResult.OK));
                Type("textBoxBegin", "x");
                // No click is needed here: the message comes from typing, so the begin box is
                // checked as its text changes.
                Assert.Equal("Please enter a valid number.", Ui.Answer(DialogResult.OK));
                Type("textBoxBegin", "0");
                Assert.Equal("The smallest value is 1", Ui.Answer(DialogResult.OK));
                // After the message, a begin of 0 is replaced by 1 in the box.
                Assert.Equal("1", Ui.Text(form, "textBoxBegin"));

                Type("textBoxBegin", "5");
                Type("textBoxEnd", "3");
                Ui.Post(() => Ui.Click(form, "buttonIsGet"));
                // A begin above the end gets the same message as text that is not a number.
                Assert.Equal("Please enter a valid number.", Ui.Answer(DialogResult.OK));
                Type("textBoxEnd", "131");
                Ui.Post(() => Ui.Click(form, "buttonIsGet"));
                Assert.Equal("The value may not exceed the total: 130", Ui.Answer(DialogResult.OK));
                // No request reaches the meter while the range is refused.
                Assert.Throws<System.TimeoutException>(() => meter.ReadFrame(300));

                Type("textBoxEnd", "130");
                Ui.Click(form, "buttonIsGet");
                // Bounds 5 and 130 pass, since 130 equals the total.
                Assert.Equal(ReadRequest(5, 130), meter.ReadFrame());
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }

    [Fact]
    public void Transfer_AsksAgainAfterSleepAndReportsBadFramesAndSilence()
    {
        using (var meter = new FarEnd())
        {
            var form = Ui.NewForm();
            try
            {
                Ui.Connect(form, meter, 8430, 5);
                OpenReadBox(form, true);
                Ui.Click(form, "buttonIsGet");
                Assert.Equal(ReadRequest(1, 5), meter.ReadFrame());

                meter.Write(FarEnd.Frame(0x33, 0, 0, 0));
                // A 0x33 frame from the meter during the read makes the form send the same request
                // again.
                Assert.Equal(ReadRequest(1, 5), meter.ReadFrame());

                var bad = FarEnd.Record(1, Readings);
                // The second-to-last byte is the CRC, so flipping it spoils only the check.
                bad[bad.Length - 2] ^= 0xFF;
                meter.Write(bad);
                Assert.Equal("CRC check failed.", Ui.Answer(DialogResult.OK));
                meter.Write(FarEnd.Record(2, Readings));
                // The refused record is not counted, so the one accepted record gives 1.
                Ui.WaitFor(() => Ui.Text(form, "ReceiveNum") == "1");

                // 3 s without a frame mid-transfer ends it
                Assert.Equal("No data from the meter in time; the transfer stopped.", Ui.Answer(DialogResult.OK, 6000));
                // After the timeout, both Read and Connect are usable again.
                Assert.True(Ui.Run(() => Ui.Field<Button>(form, "GetDatebutton").Enabled && Ui.Field<Button>(form, "btnConnect").Enabled));

                // the port cuts frames by their length byte, so only a frame handed on as it is can disagree
                var stop = FarEnd.Frame(0x44, 0, 0, 0, 0);
                // The length byte is set to 0x08 while the frame holds five fields, so it no
                // longer matches the frame. The CRC is then recomputed over every byte before it,
                // so only the length is wrong.
                stop[1] = 0x08;
                stop[stop.Length - 2] = CRC_8.CRC8(stop, stop.Length - 2);
                // Ui.Receive hands the frame straight to the form, past the port's own framing, so
                // the form's length check is what refuses it.
                Ui.Post(() => Ui.Receive(form, stop));
                Assert.Equal("Data length error.", Ui.Answer(DialogResult.OK));
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
