// Stand-in for the native charts half of AMFP (the chart list and chart control objects, the program's tables of
// rows, the table-export proxy to the spreadsheet program, the program's settings and string table) and for the
// maker's chart windows (ChartsClientFacade, ChartListClientFacade) and COM report tool, which can't be had.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.PL.Charts;

internal struct IChartListProxy { }
internal struct IChartsProxy { }
internal struct CChartListProxy { }
internal struct CChartsProxy { }
internal struct CDxReportTool { }
internal struct CDxReportInfo { }
internal struct CTblExportProxy { }
internal struct CChartsControlObj { }
internal struct XRows { }
internal struct IXRow { }
internal struct IBIRow { }
internal struct CLcollTraversal { }
internal struct AccService { }
internal struct UserServiceRoot { }
internal struct StringMapRoot { }
internal struct FormListRoot { }
internal struct ChartListFacadeRoot { }
internal struct ChartsFacadeRoot { }
internal struct EventsHelperRoot { }
internal struct DelegateProxyRoot { }
internal struct ReportToolRoot { }

internal unsafe struct CChartListViewObj
{
    // msclr's delegate proxy: binds managed events to the native chart list view object.
    internal class delegate_proxy_type
    {
        internal readonly CChartListViewObj* target;

        public delegate_proxy_type(CChartListViewObj* target)
        {
            this.target = target;
        }
    }
}

namespace CLR_ContractorsSynchronizationService
{
    internal struct WLSearchParams { }
    internal struct AccountWhitelistStatus { }
}

namespace Sage.PL.Charts.ClientFacade
{
    // The chart list window: the rows' events go to the program.
    public class ChartListClientFacade
    {
        public static event EventHandler<ChartDataEventArgs> RowDeleted;
        public static event EventHandler<ChartDataEventArgs> RowUpdated;
        public static event Func<object, ChartDataEventArgs, SaveChartDataResult> RowDataRequested;

        public static Form ShowChartsList(IWin32Window owner, ChartListData data, AppSessionData appData, Icon icon)
        {
            Form window = new Form { Text = "Wykresy", Icon = icon, Tag = data };
            window.Show();
            return window;
        }

        public void DeleteRow(int id) => RowDeleted?.Invoke(this, new ChartDataEventArgs(id));

        public void UpdateRow(int id) => RowUpdated?.Invoke(this, new ChartDataEventArgs(id));

        public SaveChartDataResult GetRowData(int id) => RowDataRequested?.Invoke(this, new ChartDataEventArgs(id));
    }

    // The pivot grid with a chart: the data's first table in a grid.
    public class ChartsClientFacade
    {
        public static Form ShowPivotGridWithChart(IWin32Window owner, ChartData data, AppSessionData appData, Icon icon)
        {
            Form window = new Form { Text = "Wykres", Icon = icon };
            window.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = data.Data.Tables[0] });
            window.Show();
            return window;
        }
    }
}

// The report tool's COM object.
[ComVisible(true)]
public class DxReportToolObject
{
}

internal unsafe partial class Module1
{
    private static readonly ResourceManager chartStrings = new ResourceManager("Charts", typeof(Module1).Assembly);
    internal static int bankAccountVerificationSetting;
    internal static string spreadsheetFolder = Path.GetTempPath();
    internal static readonly HashSet<uint> chartRowsInUse = new HashSet<uint>();
    private static CChartsControlObj* chartsControlObject, chartListControlObject;

    // The program's setting: check a contractor's bank account against the KAS white list.
    internal static int SprawdzanieRachunkuBankowegoKontrahentaKAS() => bankAccountVerificationSetting;

    // The charts and chart-list control objects: +0 the error code, +4 its message id, +8 the last row id,
    // +12 1 when it was deleted, +16 the row events, +20 the chart table (XRows*).
    internal static CChartsControlObj* CreateChartsControlObjects()
    {
        chartListControlObject = (CChartsControlObj*)@new(24u);
        return chartsControlObject = (CChartsControlObj*)@new(24u);
    }

    internal static CChartsControlObj* GetChartsControlObject() => chartsControlObject;
    internal static CChartsControlObj* GetChartListControlObject() => chartListControlObject;

    internal static void ChartsExceptionHandler(CChartsControlObj* obj, int unused, int code, int messageId)
    {
        *(int*)obj = code;
        *(int*)((byte*)obj + 4) = messageId;
    }

    internal static void ModuleRowEvent(CChartsControlObj* obj, uint id, int deleted)
    {
        *(uint*)((byte*)obj + 8) = id;
        *(int*)((byte*)obj + 12) = deleted;
        (*(int*)((byte*)obj + 16))++;
    }

    // Non-zero while the program is writing the row.
    internal static int ModuleRowDataSetCanWrite(CChartsControlObj* obj, uint id) => chartRowsInUse.Contains(id) ? 1 : 0;

    internal static XRows* ModuleRowDataGetXcml(CChartsControlObj* obj) => (XRows*)*(int*)((byte*)obj + 20);

    internal static SaveChartDataResult MakeDataResult(uint messageId, int code)
    {
        SaveChartDataResult result = new SaveChartDataResult();
        result.SetError(chartStrings.GetString(messageId.ToString()), code);
        return result;
    }

    internal static SaveChartDataResult MakeDataResult(XRows* table, int code)
    {
        return new SaveChartDataResult { Data = ToDataSet(table), Code = code };
    }

    // A table of the program: +0 columns, +4 rows, +8 the column names (CStrings), +12 the rows (IXRow*, each
    // a row of CStrings, one a column).
    internal static XRows* MakeTable(string[] columns, params string[][] rows)
    {
        byte* table = (byte*)@new(16u);
        *(int*)table = columns.Length;
        *(int*)(table + 4) = rows.Length;
        *(int*)(table + 8) = (int)@new((uint)columns.Length * 4u + 4u);
        *(int*)(table + 12) = (int)@new((uint)rows.Length * 4u + 4u);
        for (int c = 0; c < columns.Length; c++)
            SetString((ATL.CSimpleStringT*)(*(int*)(table + 8) + c * 4), columns[c]);
        for (int r = 0; r < rows.Length; r++)
        {
            byte* row = (byte*)@new((uint)columns.Length * 4u + 4u);
            for (int c = 0; c < columns.Length; c++)
                SetString((ATL.CSimpleStringT*)(row + c * 4), rows[r][c]);
            ((int*)*(int*)(table + 12))[r] = (int)row;
        }
        return (XRows*)table;
    }

    internal static void release(IXRow* row)
    {
        delete(row);
    }

    private static DataSet ToDataSet(XRows* table)
    {
        byte* t = (byte*)table;
        DataTable data = new DataTable("Tabela");
        for (int c = 0; c < *(int*)t; c++)
            data.Columns.Add(new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)(*(int*)(t + 8) + c * 4))));
        for (int r = 0; r < *(int*)(t + 4); r++)
        {
            byte* row = (byte*)((int*)*(int*)(t + 12))[r];
            data.Rows.Add(Enumerable.Range(0, *(int*)t).Select(c => (object)new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)(row + c * 4)))).ToArray());
        }
        DataSet set = new DataSet();
        set.Tables.Add(data);
        return set;
    }

    // The table-export proxy: a table as a DataSet; with export set, also handed to the spreadsheet program.
    internal static CTblExportProxy* tblp_excel() => (CTblExportProxy*)StaticBlock();

    internal static DataSet getDataSet(CTblExportProxy* proxy, CObject* table, int export)
    {
        DataSet data = ToDataSet((XRows*)table);
        if (export != 0)
            SendToSpreadsheet(data);
        return data;
    }

    internal static DataSet getTraversalDataSet(CTblExportProxy* proxy, CObject* traversal, int export) => getDataSet(proxy, traversal, export);

    internal static void handleClick(CTblExportProxy* proxy, CObject* table, int flags) => SendToSpreadsheet(ToDataSet((XRows*)table));

    // The spreadsheet program: the data as a CSV file.
    internal static string SendToSpreadsheet(DataSet data)
    {
        DataTable table = data.Tables[0];
        string path = Path.Combine(spreadsheetFolder, "AMFP-" + Guid.NewGuid().ToString("N") + ".csv");
        List<string> lines = new List<string> { string.Join(";", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) };
        lines.AddRange(table.Rows.Cast<DataRow>().Select(r => string.Join(";", r.ItemArray)));
        File.WriteAllLines(path, lines);
        return path;
    }

    internal static void prepareDataSet(CChartsProxy* proxy, ref DataSet data)
    {
        if (data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count == 0)
            data = null;
    }

    internal static AppSessionData createChartsSessionData(bool dialog) => createProgramSessionData(dialog);

    internal static Icon readIconFromResources() => SystemIcons.Application;

    internal static CChartListProxy* ChartListProxy_ctor(CChartListProxy* proxy)
    {
        new_container((FormListRoot*)((byte*)proxy + 4));
        set_container((FormListRoot*)((byte*)proxy + 4), new List<Form>());
        new_proxy((ChartListFacadeRoot*)((byte*)proxy + 8));
        set_proxy((ChartListFacadeRoot*)((byte*)proxy + 8), new Sage.PL.Charts.ClientFacade.ChartListClientFacade());
        SubscribeChartListEvents();
        return proxy;
    }

    internal static CChartsProxy* ChartsProxy_ctor(CChartsProxy* proxy)
    {
        new_container((FormListRoot*)((byte*)proxy + 4));
        set_container((FormListRoot*)((byte*)proxy + 4), new List<Form>());
        new_proxy((ChartsFacadeRoot*)((byte*)proxy + 8));
        set_proxy((ChartsFacadeRoot*)((byte*)proxy + 8), new Sage.PL.Charts.ClientFacade.ChartsClientFacade());
        SubscribeChartListEvents();
        return proxy;
    }

    private static void SubscribeChartListEvents()
    {
        Sage.PL.Charts.ClientFacade.ChartListClientFacade.RowDeleted -= ModuleRowDelete;
        Sage.PL.Charts.ClientFacade.ChartListClientFacade.RowDeleted += ModuleRowDelete;
        Sage.PL.Charts.ClientFacade.ChartListClientFacade.RowUpdated -= ModuleRowUpdate;
        Sage.PL.Charts.ClientFacade.ChartListClientFacade.RowUpdated += ModuleRowUpdate;
        Sage.PL.Charts.ClientFacade.ChartListClientFacade.RowDataRequested -= ModuleRowDataGetter;
        Sage.PL.Charts.ClientFacade.ChartListClientFacade.RowDataRequested += ModuleRowDataGetter;
    }

    internal static CChartListViewObj* ChartListViewObj_ctor(CChartListViewObj* obj) => obj;

    internal static CDxReportTool* DxReportTool_ctor(CDxReportTool* tool)
    {
        new_tool((ReportToolRoot*)((byte*)tool + 104));
        return tool;
    }

    // The report tool's class factory and the COM object that it makes, as an IUnknown pointer.
    internal static void* GetFmFactory() => StaticBlock();

    internal static void* GetReportToolUnknown(void* factory) => (void*)Marshal.GetIUnknownForObject(new DxReportToolObject());
}
