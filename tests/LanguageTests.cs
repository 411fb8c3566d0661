/*
 * Toggles the form's language with the LanguageText button and checks the text of each listed
 * control and of the window title, first in English, then in Chinese, then after switching back.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class LanguageTests
{
    static readonly string[] Controls = { "label3", "btnConnect", "ConStatuLabel", "GetDatebutton", "BtnExportData",
        "totalText", "ReceiveNumText", "TotalRefresh", "LanguageText", "ProPageBtn", "NextPageBtn", "label2",
        "ReadgroupBox", "radioButtonAll", "radioButtonSegment", "labelGroup", "labelAline", "buttonIsGet", "buttonNoGet" };

    [Fact]
    public void LanguageText_SwitchesEveryTextBothWays()
    {
        var form = Ui.NewForm();
        try
        {
            // The English texts are captured before the first switch, so the final assertion
            // compares against exactly what the form showed at the start.
            string[] english = Controls.Select(c => Ui.Text(form, c)).ToArray();
            Assert.Equal(new[] { "Port:", "Connect", "Not connected", "Read", "Export", "Total:", "Received:", "Refresh",
                "中文", "Previous", "Next", "Total pages: 0", "Read records", "All records", "Range", "From", "to",
                "Read", "Cancel" }, english);
            Assert.Equal("Power Meter Records", Ui.Run(() => form.Text));

            // The button's own text names the language it switches to, so it reads 中文 in English
            // mode and English in Chinese mode.
            Ui.Click(form, "LanguageText");
            string[] chinese = Controls.Select(c => Ui.Text(form, c)).ToArray();
            Assert.Equal(new[] { "串口：", "连接", "未连接", "读取数据", "导出数据", "总数：", "已接收：", "刷新",
                "English", "上一页", "下一页", "总页数：0", "读取数据", "全部数据", "按范围读取", "从", "至",
                "读取", "取消" }, chinese);
            Assert.Equal("功率计数据读取", Ui.Run(() => form.Text));

            Ui.Click(form, "LanguageText");
            Assert.Equal(english, Controls.Select(c => Ui.Text(form, c)).ToArray());
        }
        finally
        {
            Ui.Close(form);
        }
    }
}
