// Stand-in for the native JPK half of AMFP (MFC, not in the repository): its records, converter objects and services,
// laid out at the byte offsets that Module1 reads. Pointers and GCHandle roots are 4-byte fields.
using System;
using Sage.PL.JPK.ApplicationLayer.Domain;
using Sage.PL.JPK.ApplicationLayer.Services;
using Sage.PL.JPK.Infrastructure;

internal struct SJpkPodmiot { }
internal struct SJpkZamowienieCtrl { }
internal struct SJpkDowodMagazynowy { }
internal struct SJpkDowodMagazynowyWiersz { }
internal struct SJpkZOiS { }
internal struct SJpkKontoZapis { }
internal struct SJpkDziennik { }
internal struct SJpkVatSprzedazWiersz { }
internal struct SJpkVatZakupWiersz { }
internal struct SJpkWyciagWiersz { }
internal struct SJpkSaldo { }
internal struct SJpkKpirInfo { }
internal struct SJpkKpirSpis { }
internal struct SJpkKpirWiersz { }
internal struct SJpkEwpWiersz { }
internal struct SJpkRaport { }
internal struct SJpkStatus { }
internal struct SJpkV7SprzedazWiersz { }
internal struct SJpkV7ZakupWiersz { }
internal struct JpkEwpConverter { }
internal struct JpkKpirConverter { }
internal struct JpkKpirInfoConverter { }
internal struct JpkKpirSpisConverter { }
internal struct JpkKrDziennikConverter { }
internal struct JpkKrKontoZapisConverter { }
internal struct JpkKrZOiSConverter { }
internal struct JpkMagMmConverter { }
internal struct JpkMagMmWierszConverter { }
internal struct JpkMagPzConverter { }
internal struct JpkMagPzWierszConverter { }
internal struct JpkMagRwConverter { }
internal struct JpkMagRwWierszConverter { }
internal struct JpkMagWzWierszConverter { }
internal struct JpkPodmiotConverter { }
internal struct JpkRecordConverter { }
internal struct JpkStatusConverter { }
internal struct JpkV7SprzedazConverter { }
internal struct JpkV7ZakupConverter { }
internal struct JpkVatSprzedazConverter { }
internal struct JpkVatZakupConverter { }
internal struct JpkWbConverter { }
internal struct JpkWbSaldoConverter { }
internal struct JpkZamowienieCtrlConverter { }
internal struct JpkContainer { }
internal struct JpkService { }
internal struct JpkNullService { }
internal struct IStrRO { }
internal struct QJpkAll { }
internal struct ExportDataContainerRoot { }
internal struct ReportRepositoryRoot { }
internal struct ReportRecordsRoot { }
internal struct ExportServiceRoot { }
internal struct ParametersAttendantRoot { }
internal struct ParametersUIServiceRoot { }
internal struct UIElementRoot { }
internal struct JpkBtbaseRepository { }
internal struct CJpkBtbaseRepository { }
internal struct JpkReportService { }
internal struct TaxDeclarationService { }

// FF_DATE: the program's date field.
internal struct FF_DATE
{
    public sbyte day;
    public sbyte month;
    public short year;
}

internal enum NJpkRaport
{
}

internal unsafe partial class Module1
{
    // FF_DATE -> DateTime; an all-zero date is DateTime.MinValue.
    internal static DateTime djj(FF_DATE date)
    {
        if (date.day == 0 && date.month == 0 && date.year == 0)
            return DateTime.MinValue;
        return new DateTime(date.year, date.month, date.day);
    }

    internal static double ROUND(double value, int digits) => Math.Round(value, digits, MidpointRounding.AwayFromZero);

    // JpkContainer::JpkContainer: +4 the ExportDataContainer root.
    internal static JpkContainer* JpkContainer_ctor(JpkContainer* container)
    {
        CreateExportDataContainerRoot((ExportDataContainerRoot*)((byte*)container + 4));
        SetExportDataContainerRoot((ExportDataContainerRoot*)((byte*)container + 4), new ExportDataContainer());
        return container;
    }

    // JpkService::JpkService: +4 the export service over the container's data, +8 the parameters attendant,
    // +12 the parameters window service.
    internal static JpkService* JpkService_ctor(JpkService* service, JpkContainer* container)
    {
        CreateExportServiceRoot((ExportServiceRoot*)((byte*)service + 4));
        SetExportServiceRoot((ExportServiceRoot*)((byte*)service + 4), new ExportJpkToXmlService(GetExportDataContainer((ExportDataContainerRoot*)((byte*)container + 4))));
        CreateParametersAttendantRoot((ParametersAttendantRoot*)((byte*)service + 8));
        SetParametersAttendantRoot((ParametersAttendantRoot*)((byte*)service + 8), new JpkParametersAttendant());
        CreateParametersUIServiceRoot((ParametersUIServiceRoot*)((byte*)service + 12));
        SetParametersUIServiceRoot((ParametersUIServiceRoot*)((byte*)service + 12), new Sage.PL.JPK.ViewLayer.Services.JpkParametersWindowService());
        return service;
    }

    // JpkBtbaseRepository::JpkBtbaseRepository: +4 the file, +8 the report repository root.
    internal static JpkBtbaseRepository* JpkBtbaseRepository_ctor(JpkBtbaseRepository* repository, CXBtbase* btbase)
    {
        *(int*)((byte*)repository + 4) = (int)btbase;
        CreateReportRepositoryRoot((ReportRepositoryRoot*)((byte*)repository + 8));
        return repository;
    }

    // JpkReportService::JpkReportService: +4 the settings, +8 the client context; +12 the view model and +16 the
    // file repository stay empty until epf / epg.
    internal static JpkReportService* JpkReportService_ctor(JpkReportService* service, string jpkDirectory)
    {
        CreateJpkSettingsServiceRoot((JpkSettingsServiceRoot*)((byte*)service + 4));
        SetJpkSettingsServiceRoot((JpkSettingsServiceRoot*)((byte*)service + 4), new JpkSettingsService(jpkDirectory));
        CreateClientContextRoot((ClientContextRoot*)((byte*)service + 8));
        SetClientContextRoot((ClientContextRoot*)((byte*)service + 8), new ClientContext());
        CreateSendJpkViewModelRoot((SendJpkViewModelRoot*)((byte*)service + 12));
        CreateJpkFileRepositoryRoot((JpkFileRepositoryRoot*)((byte*)service + 16));
        return service;
    }

    internal static ClientContext JpkReportService_GetClientContext(JpkReportService* service) => GetClientContext((ClientContextRoot*)((byte*)service + 8));
}
