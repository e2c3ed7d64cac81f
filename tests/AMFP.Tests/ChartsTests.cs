/*
 * Exercises the chart module through native objects: proxies hold a form list at byte offset 4 and
 * a list facade at offset 8, and most calls return 1 on success and 0 on failure. The control
 * objects, chartRowsInUse and spreadsheetFolder are static, so each test resets what it touches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.PL.Charts;
using Xunit;

// Chart list, pivot grid with chart, chart tables, text streams.
public unsafe class ChartsTests
{
    /// <summary>
    /// Reads the int at a byte offset of a native control object, for fields that have no managed
    /// accessor.
    /// </summary>
    private static int Field(CChartsControlObj* obj, int offset) => *(int*)((byte*)obj + offset);

    /// <summary>
    /// Rows are numbered from 1, so two rows give (201, 100,00) and (202, 200,00), and zero rows
    /// give a header only.
    /// </summary>
    private static XRows* Table(int rows) =>
        Module1.MakeTable(new[] { "Konto", "Kwota" }, Enumerable.Range(1, rows).Select(i => new[] { "20" + i, i + "00,00" }).ToArray());

    [Fact]
    public void ChartsListWindowKeptInTheProxy_FailureReported()
    {
        Module1.CreateChartsControlObjects();
        CChartListProxy* proxy = (CChartListProxy*)Module1.CreateChartListProxy();
        // CreateChartListProxy never set this record up, so ShowChartsList fails on it.
        CChartListProxy* broken = (CChartListProxy*)Native.Record(12u);

        Assert.Equal(1, Module1.ShowChartsList(proxy, Native.Ansi("<wykresy/>"), 0));
        Assert.Equal(0, Module1.ShowChartsList(broken, Native.Ansi("<wykresy/>"), 0));

        Form window = Assert.Single(Module1.container((FormListRoot*)((byte*)proxy + 4)));
        // The failed call leaves these values in the first two ints of the control object.
        Assert.Equal((-3011, 40217), (Field(Module1.GetChartsControlObject(), 0), Field(Module1.GetChartsControlObject(), 4)));
        window.Close();
    }

    [Fact]
    public void RowEventsReachTheChartListControlObject()
    {
        Module1.CreateChartsControlObjects();
        CChartListProxy* proxy = (CChartListProxy*)Module1.CreateChartListProxy();
        var facade = Module1.proxy((ChartListFacadeRoot*)((byte*)proxy + 8));
        CChartsControlObj* list = Module1.GetChartListControlObject();

        // Offset 8 takes the row, offset 12 is 1 for a delete and 0 for an update, and offset 16
        // counts the events.
        facade.DeleteRow(17);
        Assert.Equal((17, 1, 1), (Field(list, 8), Field(list, 12), Field(list, 16)));
        facade.UpdateRow(18);
        Assert.Equal((18, 0, 2), (Field(list, 8), Field(list, 12), Field(list, 16)));
    }

    [Fact]
    public void RowDataGetterAnswers()
    {
        CChartsControlObj* charts = Module1.CreateChartsControlObjects();
        var e = new ChartDataEventArgs(5);

        SaveChartDataResult noTable = Module1.ModuleRowDataGetter(null, e);
        *(int*)((byte*)charts + 20) = (int)Table(2);
        SaveChartDataResult withTable = Module1.ModuleRowDataGetter(null, e);
        // A row in use is refused with code 0 and no data, even though a table is present.
        // Clearing the static set stops it from blocking later calls.
        Module1.chartRowsInUse.Add(5);
        SaveChartDataResult inUse = Module1.ModuleRowDataGetter(null, e);
        Module1.chartRowsInUse.Clear();
        *(int*)((byte*)charts + 20) = (int)Module1.MakeTable(new[] { "Konto", "Konto" });
        SaveChartDataResult failed = Module1.ModuleRowDataGetter(null, e);

        Assert.Equal(("Brak danych wykresu.", 1), (noTable.ErrorMessage, noTable.Code));
        Assert.Equal(new object[] { "202", "200,00" }, withTable.Data.Tables[0].Rows[1].ItemArray);
        Assert.Equal((0, null), (inUse.Code, inUse.Data));
        Assert.StartsWith("Wiersz jest", inUse.ErrorMessage);
        Assert.Contains("Konto", failed.ErrorMessage);
        Assert.Equal(1, failed.Code);
    }

    [Fact]
    public void PivotGridShowsTheTraversalRows_CloseAllChartsClosesEveryWindow()
    {
        Module1.CreateChartsControlObjects();
        CChartsProxy* proxy = (CChartsProxy*)Module1.CreateChartsProxy();

        Assert.Equal(1, Module1.ShowPivotGridWithChart(proxy, Native.Ansi("<schemat/>"), (CLcollTraversal*)Table(3)));
        Assert.Equal(1, Module1.ShowPivotGridWithChart(proxy, Native.Ansi(""), (CLcollTraversal*)Table(1)));
        // A traversal with no rows opens no window. The call above shows that an empty schema
        // string still opens one.
        Assert.Equal(0, Module1.ShowPivotGridWithChart(proxy, Native.Ansi("<schemat/>"), (CLcollTraversal*)Table(0)));

        List<Form> windows = Module1.container((FormListRoot*)((byte*)proxy + 4));
        Assert.Equal(new[] { 3, 1 }, windows.Select(w => ((DataTable)w.Controls.OfType<DataGridView>().Single().DataSource).Rows.Count));
        Assert.Equal(1, Module1.CloseAllCharts(proxy));
        // CloseAllCharts disposes every window in the proxy's list.
        Assert.All(windows, w => Assert.True(w.IsDisposed));
    }

    [Fact]
    public void EmptyChartAndSendingToTheSpreadsheetProgram()
    {
        CChartsProxy* proxy = (CChartsProxy*)Module1.CreateChartsProxy();
        Module1.spreadsheetFolder = Path.Combine(Path.GetTempPath(), "AMFP-spreadsheet-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Module1.spreadsheetFolder);

        // IsChartEmpty writes no file. It returns 1 for a header-only table and 0 when rows are
        // present.
        Assert.Equal((1, 0), (Module1.IsChartEmpty(proxy, Table(0)), Module1.IsChartEmpty(proxy, Table(2))));
        Assert.Empty(Directory.GetFiles(Module1.spreadsheetFolder));
        Assert.Equal(1, Module1.SendToProgramExcel(proxy, Table(2)));
        Module1.SendToMicrosoftExcel(proxy, Table(1));

        // Sorting by length puts the one-row sheet first, whatever the file names are.
        string[] sheets = Directory.GetFiles(Module1.spreadsheetFolder).Select(File.ReadAllText).OrderBy(s => s.Length).ToArray();
        Assert.Equal(new[] { "Konto;Kwota\n201;100,00\n", "Konto;Kwota\n201;100,00\n202;200,00\n" }, sheets.Select(s => s.Replace("\r", "")));
        Directory.Delete(Module1.spreadsheetFolder, true);
    }

    [Fact]
    public void TextGoesToAStreamAndBack_EmptyTextGivesNoStream()
    {
        const string text = "Zażółć gęślą jaźń";

        // Polish diacritics survive the UTF-8 round trip. An empty string gives no stream, and a
        // null stream gives a null string.
        Assert.Equal(text, Module1.convertStreamToUtf8String(Module1.convertUtf8StringToStream(text)));
        Assert.Null(Module1.convertUtf8StringToStream(""));
        Assert.Null(Module1.convertStreamToUtf8String(null));
    }
}
