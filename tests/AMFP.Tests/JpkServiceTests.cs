/*
 * Tests the JPK services as the native half reaches them. Converters map report and status
 * records, and roots in native memory hold managed objects until a destroy or free call zeroes
 * them. Services keep their parts at fixed byte offsets. Export of a container filled field by
 * field, parameter events, date parsing and the send view's objects, each made once, are covered
 * too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Sage.PL.JPK.ApplicationLayer.Domain;
using Sage.PL.JPK.ApplicationLayer.Interface;
using Sage.PL.JPK.Infrastructure;
using Xunit;

// The JPK report register, export, parameters, dates and send view.
public unsafe class JpkServiceTests
{
    private static readonly DateTime March31 = new DateTime(2024, 3, 31);

    [Fact]
    public void ReportAndStatusRecords_ReportRecordsRootFreedByDestroyJpkAll()
    {
        // The report record has its id at 0, texts at 4, 12, 30 and 34, dates at 20, 24 and 38,
        // and a ushort at 28 where 2 maps to Korekta.
        byte* raport = Native.Record(42u);
        *(int*)raport = 12;
        Native.Text(raport, 4, "JPK_V7M.xml");
        Native.Text(raport, 12, "JPK_V7M");
        Native.Date(raport, 20, new DateTime(2024, 3, 1));
        Native.Date(raport, 24, March31);
        *(ushort*)(raport + 28) = 2;
        Native.Text(raport, 30, "Firma");
        Native.Text(raport, 34, "5260001246");
        Native.Date(raport, 38, March31);
        // The status record has its id at 0 and its internal state at 4, where 3 maps to
        // Odrzucony. The sent date is at 12, the reference at 16, the code at 20 and the details
        // at 26.
        byte* status = Native.Record(30u);
        *(int*)status = 12;
        *(int*)(status + 4) = 3;
        Native.Date(status, 12, March31);
        Native.Text(status, 16, "REF-1");
        *(ushort*)(status + 20) = 420;
        Native.Text(status, 26, "Błąd schematu");
        byte* query = Native.Record(4u);

        JpkReportRecord record = Module1.dng(null, (SJpkRaport*)raport);
        JpkReportState state = Module1.dnh(null, (SJpkStatus*)status);
        // The root must be created before a list is stored in it. It gives back the same record
        // instance, and DestroyJpkAll frees it and zeroes the first int.
        Module1.CreateReportRecordsRoot((ReportRecordsRoot*)query);
        Module1.SetReportRecordsRoot((ReportRecordsRoot*)query, new List<JpkReportRecord> { record });
        IList<JpkReportRecord> kept = Module1.GetReportRecords((ReportRecordsRoot*)query);
        Module1.DestroyJpkAll((QJpkAll*)query);

        Assert.Equal((12, "JPK_V7M.xml", "JPK_V7M", March31, JpkSubmittingPurpose.Korekta, "Firma", "5260001246", March31),
            (record.Id, record.FileName, record.FormCode, record.ToDate, record.SubmittingPurpose, record.TaxPayerName, record.TaxPayerNip, record.CreatedDate));
        Assert.Equal((12, JpkStatus.Odrzucony, (DateTime?)March31, "REF-1", (short)420, "Błąd schematu"),
            (state.Id, state.InternalState, state.SentDate, state.ReferenceNumber, state.Code, state.Details));
        Assert.Same(record, Assert.Single(kept));
        Assert.Equal(0, *(int*)query);
    }

    [Fact]
    public void ReportRepositoryRootKeepsTheRepository()
    {
        byte* root = Native.Record(4u);
        var repository = new JpkFileRepository(new JpkSettingsService(Path.GetTempPath()), new ClientContext());

        // The order is create, set, get, free. The same instance comes back, and freeing zeroes
        // the root's slot.
        Module1.CreateReportRepositoryRoot((ReportRepositoryRoot*)root);
        Module1.SetReportRepositoryRoot((ReportRepositoryRoot*)root, repository);

        Assert.Same(repository, Module1.GetReportRepository((ReportRepositoryRoot*)root));
        Module1.FreeReportRepositoryRoot((ReportRepositoryRoot*)root);
        Assert.Equal(0, *(int*)root);
    }

    [Fact]
    public void ContainerFilledByTheNativeHalfIsExportedWithoutTheParametersWindow()
    {
        JpkContainer* container = Module1.JpkContainer_ctor((JpkContainer*)Native.Record(8u));
        FF_DATE* date = (FF_DATE*)Native.Record(4u);
        *date = new FF_DATE { day = 31, month = 3, year = 2024 };
        // Fields go into the current record until SetLastField closes it, so two closes give two
        // XML records.
        Module1.SetFieldValue(container, Native.Ansi("Lp"), 1L);
        Module1.SetFieldValue(container, Native.Ansi("Kwota"), 123.45);
        Module1.SetFieldValue(container, Native.Ansi("Korekta"), true);
        Module1.SetLastField(container);
        Module1.SetFieldValue(container, Native.Ansi("Nazwa"), Native.Ansi("Towar"));
        Module1.SetFieldValue(container, Native.Ansi("Data"), date);
        Module1.SetLastField(container);
        JpkService* service = Module1.JpkService_ctor((JpkService*)Native.Record(16u), container);
        string path = Path.Combine(Path.GetTempPath(), "AMFP-export-" + Guid.NewGuid().ToString("N") + ".xml");

        // Export writes straight to the given path with ShowGui off on the export service at
        // offset 4, and returns the path written.
        string written = Module1.ExportJpkToXmlFileWithoutParamsWindow(service, new JpkExportParams { FilePath = path });

        Assert.Equal(path, written);
        Assert.False(Module1.GetExportService((ExportServiceRoot*)((byte*)service + 4)).ShowGui);
        var records = XDocument.Load(path).Root.Elements();
        // Values come out in XML form: 123.45 with a dot, true in lower case, and the date as
        // 2024-03-31 with no time.
        Assert.Collection(records,
            r => Assert.Equal(new[] { "Lp=1", "Kwota=123.45", "Korekta=true" }, Fields(r)),
            r => Assert.Equal(new[] { "Nazwa=Towar", "Data=2024-03-31" }, Fields(r)));
        // Destroying the container zeroes its slot at offset 4.
        Module1.DestroyJpkContainer(container);
        Assert.Equal(0, *(int*)((byte*)container + 4));
        File.Delete(path);
    }

    /// <summary>
    /// Flattens a record to name=value strings in element order.
    /// </summary>
    private static IEnumerable<string> Fields(XElement record)
    {
        foreach (XElement field in record.Elements())
            yield return field.Name.LocalName + "=" + field.Value;
    }

    [Fact]
    public void ParametersEventsAndParametersWindow()
    {
        JpkService* service = Module1.JpkService_ctor((JpkService*)Native.Record(16u), Module1.JpkContainer_ctor((JpkContainer*)Native.Record(8u)));
        // The attendant sits at offset 8 of the service, and UseDeclaration on the service raises
        // its DeclarationSelected event.
        JpkParametersAttendant attendant = Module1.GetParametersAttendant((ParametersAttendantRoot*)((byte*)service + 8));
        int declaration = 0;
        string account = null;
        attendant.DeclarationSelected += (s, e) => declaration = e.DeclarationId;
        attendant.AnnounceAccount += (s, e) => account = e.Account;

        Module1.UseDeclaration(service, 7);
        attendant.UseAccount("201-01");
        Module1.HideParamsWindow(service);

        Assert.Equal((7, "201-01"), (declaration, account));
        // The parameters window sits at offset 12, and HideParamsWindow leaves it not visible.
        var window = (Sage.PL.JPK.ViewLayer.Services.JpkParametersWindowService)Module1.GetParametersUIService((ParametersUIServiceRoot*)((byte*)service + 12));
        Assert.False(window.Visible);
    }

    [Theory]
    [InlineData("2024-03-31", true)]
    [InlineData("31.03.2024", true)]
    [InlineData("2024-03-31T10:00:00", true)]
    [InlineData("2024-03-31 10:00", true)]
    [InlineData("31/03/2024", false)]
    [InlineData("", false)]
    public void ParseJpkDate(string text, bool parses)
    {
        // Dashed and dotted forms, with or without a time, all give midnight of the day. A slash
        // date or an empty string gives DateTime.MinValue rather than throwing.
        Assert.Equal(parses ? March31 : DateTime.MinValue, Module1.ParseJpkDate(text));
    }

    [Fact]
    public void SendViewModelAndRepositoryAreMadeOnce_RefreshReadsTheJpkFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "AMFP-send-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        JpkReportService* service = Module1.JpkReportService_ctor((JpkReportService*)Native.Record(20u), folder);

        Module1.epi(service);
        // epi alone does not make the view model, so the slot at offset 12 stays null until epf
        // runs.
        Assert.Null(Module1.GetSendJpkViewModelTarget((SendJpkViewModelRoot*)((byte*)service + 12)));
        var viewModel = Module1.epf(service);
        File.WriteAllText(Path.Combine(folder, "JPK_V7M.xml"), "<JPK/>");
        // A second epi after a file appears refreshes the view model that epf made, so its Reports
        // list picks up the file.
        Module1.epi(service);

        // epf and epg return the same object on each call.
        Assert.Same(viewModel, Module1.epf(service));
        Assert.Same(Module1.epg(service), Module1.epg(service));
        Assert.Equal("JPK_V7M.xml", Assert.Single(viewModel.Reports).FileName);
        Assert.Equal((1, 1), (Module1.epd(service), Module1.eop(null)));
        Directory.Delete(folder, true);
    }
}
