/*
 * Checks the export button end to end: records are received, the save dialog is answered with a
 * temporary path, and the written workbook is read back with EPPlus. NewPath gives each test its
 * own file, which is deleted in finally. Cells fails unless the workbook holds exactly one sheet
 * named Sheet1.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using RENMEMEX;
using Xunit;

public class ExportTests
{
    static string NewPath() => Path.Combine(Path.GetTempPath(), "renmemex-test-" + Guid.NewGuid().ToString("N") + ".xlsx");

    static string[][] Cells(string path)
    {
        using (var package = new ExcelPackage(new FileInfo(path)))
        {
            Assert.Equal(new[] { "Sheet1" }, package.Workbook.Worksheets.Select(sheet => sheet.Name).ToArray());
            var sheet = package.Workbook.Worksheets["Sheet1"];
            // Rows and columns run to the end of the sheet's used range, so stray cells left from
            // an older file would show up as extra rows or columns.
            return Enumerable.Range(1, sheet.Dimension.End.Row)
                .Select(row => Enumerable.Range(1, sheet.Dimension.End.Column).Select(col => sheet.Cells[row, col].Text).ToArray())
                .ToArray();
        }
    }

    [Fact]
    public void Export_WritesTheHeaderAndEveryRecordRead()
    {
        string path = NewPath();
        using (var meter = new FarEnd())
        {
            var form = Ui.NewForm();
            try
            {
                Ui.Connect(form, meter, 8430, 55);
                // Each record carries 18 readings, each a value followed by the codes 1 and 2. For
                // sno 55 the first value is 5500, which with one decimal reads 550.0.
                Ui.Read(form, meter, Enumerable.Range(1, 55)
                    .Select(sno => FarEnd.Record(sno, Enumerable.Range(0, 18).SelectMany(i => new[] { sno * 100 + i, 1, 2 }).ToArray()))
                    .ToArray());

                Ui.Post(() => Ui.Click(form, "BtnExportData"));
                // a name typed without an extension takes the default type's, which is the content's
                Assert.StartsWith("form_" + DateTime.Now.ToString("yyyyMMdd"), Ui.Save(Path.ChangeExtension(path, null)));
                Assert.Equal("Export done. Open the file now?", Ui.Answer(DialogResult.No));

                var cells = Cells(path);
                Assert.Equal(new[] { "Sno", "Time", "U1", "I1", "F1", "P1", "S1", "PF1", "U2", "I2", "F2", "P2", "S2", "PF2",
                    "U3", "I3", "F3", "P3", "S3", "PF3" }, cells[0]);
                // One header row plus the 55 records.
                Assert.Equal(56, cells.Length);
                // Readings are grouped by quantity and then by phase, so U1 is reading 0 (5500),
                // U2 is reading 1 (5501) and I1 is reading 3 (5503). Code 2 in the last place
                // gives each PF a minus sign.
                Assert.Equal(new[] { "55", "2025-03-04 05:06:07", "550.0V", "550.3A", "550.6Hz", "550.9W", "551.2VA", "-551.5",
                    "550.1V", "550.4A", "550.7Hz", "551.0W", "551.3VA", "-551.6",
                    "550.2V", "550.5A", "550.8Hz", "551.1W", "551.4VA", "-551.7" }, cells[55]);
            }
            finally
            {
                Ui.Close(form);
                File.Delete(path);
            }
        }
    }

    [Fact]
    public void Export_Of8400_ReplacesTheSheetsOfAnExistingFile()
    {
        string path = NewPath();
        using (var old = new ExcelPackage(new FileInfo(path)))
        {
            old.Workbook.Worksheets.Add("Old").Cells[1, 1].Value = "old";
            old.Workbook.Worksheets.Add("Sheet1").Cells[5, 30].Value = "old";
            old.Save();
        }
        var form = Ui.NewForm();
        try
        {
            Ui.Run(() =>
            {
                // Setting device_type and feeding frames through Ui.Receive fills the form without
                // a port; the 0x44 frame ends the read as a meter would.
                form.device_type = 8400;
                Ui.Receive(form, FarEnd.Record(1, new int[54]));
                Ui.Receive(form, FarEnd.Record(2, new int[54]));
                Ui.Receive(form, FarEnd.Frame(0x44, 0, 0, 0));
            });
            Ui.Post(() => Ui.Click(form, "BtnExportData"));
            Ui.Save(path);
            Ui.Answer(DialogResult.OK); // Mono asks before it overwrites
            Ui.Answer(DialogResult.No);

            var cells = Cells(path);
            // For type 8400 only the six columns of the first phase are written.
            Assert.Equal(new[] { "Sno", "Time", "U1", "I1", "F1", "P1", "S1", "PF1" }, cells[0]);
            // All-zero readings come out as a plain 0 with no unit.
            Assert.Equal(new[] { "2", "2025-03-04 05:06:07", "0", "0", "0", "0", "0", "0" }, cells[2]);
            // Three rows, together with the single sheet checked in Cells, show that both old
            // sheets, including the cell in column 30, are gone.
            Assert.Equal(3, cells.Length);
        }
        finally
        {
            Ui.Close(form);
            File.Delete(path);
        }
    }
}
