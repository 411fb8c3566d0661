/*
 * Checks the paging of the record grid, fifty rows to a page, and the Refresh button. The helpers
 * read the first Sno and the row count of dataGridView1, or type a page number into textBoxPage,
 * all on the UI thread through Ui.Run. Typing a number alone moves the grid to that page, with no
 * button pressed.
 */
using System.Windows.Forms;
using RENMEMEX;
using Xunit;

public class PageTests
{
    static string FirstSno(Form1 form) => Ui.Run(() => (string)Ui.Field<DataGridView>(form, "dataGridView1").Rows[0].Cells[0].Value);

    static int Rows(Form1 form) => Ui.Run(() => Ui.Field<DataGridView>(form, "dataGridView1").Rows.Count);

    static void Page(Form1 form, string text) => Ui.Run(() => Ui.Field<TextBox>(form, "textBoxPage").Text = text);

    [Fact]
    public void Pages_Hold50RecordsAndStopAtTheEnds()
    {
        var form = Ui.NewForm();
        try
        {
            Page(form, "1"); // as a read starts
            Ui.Run(() =>
            {
                form.device_type = 8400;
                form.dataGroupEnd = 120;
                for (int sno = 1; sno <= 120; sno++)
                    Ui.Receive(form, FarEnd.Record(sno, new int[54]));
            });
            // 120 records at 50 a page need 3 pages, and the last page holds records 101 to 120.
            Assert.Equal("Total pages: 3", Ui.Text(form, "label2"));
            Assert.Equal(50, Rows(form));
            Assert.Equal("1", FirstSno(form));

            Ui.Click(form, "NextPageBtn");
            Assert.Equal("51", FirstSno(form));
            Ui.Click(form, "NextPageBtn");
            // The third click on Next goes past the last page and leaves the page at 3.
            Ui.Click(form, "NextPageBtn");
            Assert.Equal("3", Ui.Text(form, "textBoxPage"));
            Assert.Equal("101", FirstSno(form));
            Assert.Equal(20, Rows(form));

            Ui.Click(form, "ProPageBtn");
            Ui.Click(form, "ProPageBtn");
            // Previous likewise stops at page 1, however many times it is clicked.
            Ui.Click(form, "ProPageBtn");
            Assert.Equal("1", Ui.Text(form, "textBoxPage"));
            Assert.Equal("1", FirstSno(form));

            // A page above the last is shown as the last page, and the box is rewritten to 3; a 0
            // is likewise rewritten to 1.
            Page(form, "9");
            Assert.Equal("3", Ui.Text(form, "textBoxPage"));
            Assert.Equal("101", FirstSno(form));
            Page(form, "0");
            Assert.Equal("1", Ui.Text(form, "textBoxPage"));
            Page(form, "2");
            Assert.Equal("51", FirstSno(form));
            // Text that is not a number puts the box back to the page already shown.
            Page(form, "x");
            Assert.Equal("2", Ui.Text(form, "textBoxPage"));
            Assert.Equal("51", FirstSno(form));
        }
        finally
        {
            Ui.Close(form);
        }
    }

    [Fact]
    public void Refresh_ClearsTheRowsAndAsksForTheCountAgain()
    {
        using (var meter = new FarEnd())
        {
            var form = Ui.NewForm();
            try
            {
                Ui.Connect(form, meter, 8400, 2);
                Ui.Read(form, meter, FarEnd.Record(1, new int[54]), FarEnd.Record(2, new int[54]));
                Assert.Equal(2, Rows(form));

                Ui.Click(form, "TotalRefresh");
                // Refresh empties the grid and the received count before the count request goes
                // out.
                Assert.Equal(0, Rows(form));
                Assert.Equal("", Ui.Text(form, "ReceiveNum"));
                // Index 2 of the request holds the command, 0x22, as in the connect handshake.
                Assert.Equal(0x22, meter.ReadFrame()[2]);
                meter.Write(FarEnd.Frame(0x22, 0x00, 0x00, 0x09));
                Ui.WaitFor(() => Ui.Text(form, "TotalNum") == "9");
                Assert.Equal(9, form.dataCount);
                // The new count of 9 also becomes the end of the read range.
                Assert.Equal(9, form.dataGroupEnd);
            }
            finally
            {
                Ui.Close(form);
            }
        }
    }
}
