/*
 * Covers separate runtime entry points, each test self-contained: white-list database setup in a
 * temporary folder, a settings repository read from a static setting, a short code calculation, a
 * cached report tool object, trace listeners, module unload, dictionary names, HRESULT mapping,
 * GUID comparison and delegate proxies. Static state in Module1 and CTracer is reset or disposed
 * within the test that changes it. Temporary paths carry a fresh Guid and are deleted at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using CLR_ContractorsSynchronizationService;
using DIAGNOSTICS;
using Sage.PL.InfrastructureLayer.BtLibBase;
using Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Enums;
using Xunit;

// White list, daily code, report tool, tracing, exit handlers, dictionaries, MFC helpers.
public unsafe class RuntimeTests
{
    [Fact]
    public void WhiteListDatabaseLocationTablesAndSearchParameters()
    {
        string folder = Path.Combine(Path.GetTempPath(), "AMFP-whitelist-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // A 4-byte record holding the folder path, used as the database location string.
        byte* location = Native.Record(4u);
        Native.Text(location, 0, folder);
        // Contractor id 42 sits at offset 0. The six texts follow at 4-byte steps, so i = 5 lands
        // at offset 24, filling the 28 bytes.
        byte* search = Native.Record(28u);
        *(int*)search = 42;
        string[] texts = { "5260001246", "012345678", "61109010140000071219812874", "Firma", "Warszawa", "2024-03-31" };
        for (int i = 0; i < texts.Length; i++)
            Native.Text(search, 4 + 4 * i, texts[i]);
        // The text at offset 8 is expected to read as 0 after the destructor runs.
        byte* status = Native.Record(12u);
        Native.Text(status, 8, "AKTYWNY");
        // FILE.DDF is pre-written. The setup below is expected to add the other files beside it
        // while leaving its contents unchanged.
        File.WriteAllText(Path.Combine(folder, "FILE.DDF"), "Kontrahenci;KONTRAH.BTR\nTaxPayerRegistry;TAXPAYER.BTR\n");

        Module1.SetDbLocation((ATL.CStringT*)location);
        Module1.PrepareTaxPayerRegistryDDFs();
        Module1.InstallTaxPayerRegistryTable();
        // The connection string is captured before ClearDbLocation, which is expected to reset it
        // to null.
        string connection = ConnectionSupplier.ConnectionString;
        Module1.ClearDbLocation();
        var p = Module1.ToSearchParams((WLSearchParams*)search);
        Module1.AccountWhitelistStatus_dtor((AccountWhitelistStatus*)status);

        Assert.Equal(folder, connection);
        Assert.Null(ConnectionSupplier.ConnectionString);
        // Names are sorted ordinally, so the comparison does not depend on the order
        // Directory.GetFiles returns.
        Assert.Equal(new[] { "FIELD.DDF", "FILE.DDF", "INDEX.DDF", "TAXPAYER.BTR" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        Assert.Equal("Kontrahenci;KONTRAH.BTR\nTaxPayerRegistry;TAXPAYER.BTR\n", File.ReadAllText(Path.Combine(folder, "FILE.DDF")));
        Assert.Equal((42, texts[0], texts[1], texts[2], texts[3], texts[4], texts[5]), (p.ContractorId, p.Nip, p.Regon, p.AccountNumber, p.Name, p.City, p.Date));
        Assert.Equal(0, *(int*)(status + 8));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void BankAccountVerificationComesFromTheProgramSetting()
    {
        var repository = new ContractorsSynchronizationSettingsRepository();
        // Setting 2 is expected to map to Block. The static is reset before the assertions, so a
        // failure cannot leave it set for other tests. Value 0 maps to None.
        Module1.bankAccountVerificationSetting = 2;
        var settings = repository.GetContractorsSynchronizationSettings();
        Module1.bankAccountVerificationSetting = 0;

        Assert.Equal(BankAccountVerification.Block, settings.BankAccountVerification);
        Assert.Equal(BankAccountVerification.None, repository.GetContractorsSynchronizationSettings().BankAccountVerification);
    }

    [Fact]
    public void DailyServiceCode()
    {
        // The code must be four uppercase hex digits, repeat for the same input, and differ
        // between "12345" and "54321".
        string code = Module1.CalculateSuper("12345");

        Assert.Matches("^[0-9A-F]{4}$", code);
        Assert.Equal(code, Module1.CalculateSuper("12345"));
        Assert.NotEqual(code, Module1.CalculateSuper("54321"));
    }

    [Fact]
    public void ReportToolComObjectMadeOnce()
    {
        CDxReportTool* tool = (CDxReportTool*)Module1.DxReportTool_CreateObject();

        // The first call creates the object and the second must return the same instance.
        object first = Module1.GetReportTool(tool);

        Assert.IsType<DxReportToolObject>(first);
        Assert.Same(first, Module1.GetReportTool(tool));
        Assert.True(Module1.DxReportTool_GetThisClass() != null);
    }

    [Fact]
    public void TraceMessagesGoToTheNamedListenersFile_UnknownListenerChangesNothing()
    {
        string path = Path.Combine(Path.GetTempPath(), "AMFP-trace-" + Guid.NewGuid().ToString("N") + ".log");
        string unknown = path + ".unknown";
        CTracer.Initialize("AMFP");

        // A listener name that is not known is expected to create no file at the given path.
        CTracer.m_Tracer.SetListener("Brak", unknown);
        CTracer.m_Tracer.SetListener("Default", path);
        CTracer.m_Tracer.TraceInfo("informacja");
        CTracer.m_Tracer.TraceWarning("ostrzeżenie");
        CTracer.m_Tracer.TraceError("błąd");
        CTracer.m_Tracer.TraceCritical("krytyczny");
        CTracer.m_Tracer.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 3, "szczegóły");
        // The trace file is read only after Dispose.
        CTracer.m_Tracer.Dispose();

        // Each line carries the "AMFP " prefix from Initialize, which Substring strips. The four
        // level calls log event id 0, while TraceEvent keeps its id 3.
        Assert.Equal(new[] { "Information: 0 : informacja", "Warning: 0 : ostrzeżenie", "Error: 0 : błąd", "Critical: 0 : krytyczny", "Verbose: 3 : szczegóły" },
            Array.ConvertAll(File.ReadAllLines(path), l => l.Substring("AMFP ".Length)));
        Assert.False(File.Exists(unknown));
        File.Delete(path);
    }

    [Fact]
    public void ExitHandlerReleasesTheTracer()
    {
        CTracer.Initialize("AMFP");
        Module1.RegisterAtExit();

        // Reflection calls the private SingletonDomainUnload on the uninitializer singleton,
        // standing in for domain unload, so the handlers added by RegisterAtExit run and clear the
        // tracer.
        typeof(RuntimeSupport.ModuleUninitializer).GetMethod("SingletonDomainUnload", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(RuntimeSupport.ModuleUninitializer._ModuleUninitializer, new object[] { AppDomain.CurrentDomain, EventArgs.Empty });

        Assert.Null(CTracer.m_Tracer);
    }

    [Fact]
    public void DictionaryNames()
    {
        var dictionaries = new CLR_DictionaryService.DictionaryRepository();

        Assert.Equal("JPK_V7 Atrybuty dokumentu", dictionaries.GetDictionaryName("atrybutyJPKV7"));
        // An unknown key yields an empty string rather than null or an exception.
        Assert.Equal("", dictionaries.GetDictionaryName("inny"));
    }

    [Fact]
    public void HResultsGuidsAndDelegateProxies()
    {
        // 0x8007000E must surface as OutOfMemoryException. Other failing codes such as 0x80004005
        // surface as COMException with the same ErrorCode.
        Assert.Throws<OutOfMemoryException>(() => Module1.ThrowHResult(unchecked((int)0x8007000E)));
        Assert.Equal(unchecked((int)0x80004005), Assert.Throws<COMException>(() => Module1.ThrowHResult(unchecked((int)0x80004005))).ErrorCode);
        Guid guid = Guid.NewGuid(), other = Guid.NewGuid();
        Assert.Equal((1, 0), (Module1.IsEqualGUID((_GUID*)&guid, (_GUID*)&guid), Module1.IsEqualGUID((_GUID*)&guid, (_GUID*)&other)));

        CChartListViewObj* view = (CChartListViewObj*)Module1.ChartListViewObj_CreateObject();
        // Two 8-byte records, each with its proxy root at offset 4, while the whole record is
        // passed as the factory.
        byte* factory = Native.Record(8u), map = Native.Record(8u);
        Module1.new_ppBinding_CS((DelegateProxyRoot*)(factory + 4));
        Module1.CreateFileListProxyRoot((FileListProxyRoot*)(map + 4));
        var proxy = Module1.GetBoundDelegate((msclr.delegate_map.@internal.delegate_proxy_factory*)factory, view);
        var fileListProxy = Module1.ekh((msclr.delegate_map.@internal.delegate_proxy_factory*)map, (CPwfFileList*)view);

        Assert.True(proxy.target == view);
        // Later calls with null return the proxy made on the first call, so the first binding is
        // kept.
        Assert.Same(proxy, Module1.GetBoundDelegate((msclr.delegate_map.@internal.delegate_proxy_factory*)factory, null));
        Assert.Same(fileListProxy, Module1.ekh((msclr.delegate_map.@internal.delegate_proxy_factory*)map, null));
    }
}
