// The native half's part: lays out native records as AMFP does and calls the managed jobs.
using System;
using System.IO;
using Sage.PL.JPK.ApplicationLayer.Domain;

internal static unsafe class Program
{
    private static void Main()
    {
        // An SJpkPodmiot record (CStrings at 0..52) converted to JPKPodmiot.
        byte* subject = (byte*)Module1.@new(56u);
        // The null third entry goes through SetString without allocating, so that field stays 0
        // and reads back as an empty string.
        string[] texts = { "Biuro Rachunkowe Sp. z o.o.", "5260001246", null, "biuro@example.pl", "PL", "mazowieckie",
            "Warszawa", "Warszawa", "Marszałkowska", "10", "5", "Warszawa", "00-001", "Warszawa" };
        for (int i = 0; i < texts.Length; i++)
            Module1.SetString((ATL.CSimpleStringT*)(subject + 4 * i), texts[i]);
        var podmiot = Module1.dmh(null, (SJpkPodmiot*)subject);
        Console.WriteLine($"Podmiot: {podmiot.PelnaNazwa}, NIP {podmiot.NIP}, {podmiot.Email}, " +
            $"{podmiot.AdresPodmiotu.Ulica} {podmiot.AdresPodmiotu.NrDomu}/{podmiot.AdresPodmiotu.NrLokalu}, " +
            $"{podmiot.AdresPodmiotu.KodPocztowy} {podmiot.AdresPodmiotu.Miejscowosc}");

        // A record of three fields, exported without the parameters window.
        JpkContainer* container = Module1.JpkContainer_ctor((JpkContainer*)Module1.@new(8u));
        Module1.SetFieldValue(container, Ansi("NrDokumentu"), Ansi("FV/1/2024"));
        Module1.SetFieldValue(container, Ansi("Kwota"), 1234.5);
        // FF_DATE is two sbytes and a short, 4 bytes in all.
        FF_DATE* date = (FF_DATE*)Module1.@new(4u);
        *date = new FF_DATE { day = 31, month = 3, year = 2024 };
        Module1.SetFieldValue(container, Ansi("DataWystawienia"), date);
        Module1.SetLastField(container);
        // The service is built after the container because JpkService_ctor reads the container's
        // root at +4; its three roots at +4, +8 and +12 need 16 bytes.
        JpkService* service = Module1.JpkService_ctor((JpkService*)Module1.@new(16u), container);
        string path = Module1.ExportJpkToXmlFileWithoutParamsWindow(service,
            new JpkExportParams { FilePath = Path.Combine(Path.GetTempPath(), "AMFP-JPK.xml") });
        Console.WriteLine("Plik: " + path);
        Console.WriteLine(File.ReadAllText(path));
        Module1.DestroyJpkContainer(container);

        // A Btrieve file of two SPwfFile records, read back by file names.
        CXBtbase* file = BtrieveFile.Open(132u);
        string[] names = { "faktura-1.pdf", "faktura-2.pdf" };
        for (int i = 0; i < names.Length; i++)
        {
            byte* record = (byte*)Module1.@new(132u);
            *(int*)record = i + 1;
            Module1.SetString((ATL.CSimpleStringT*)(record + 4), names[i]);
            Module1.SetString((ATL.CSimpleStringT*)(record + 32), "FV/" + (i + 1) + "/2024");
            *(int*)(record + 80) = 7;
            // Insert stores a byte copy, so the copy shares the CString buffers written into this
            // record.
            BtrieveFile.Of(file).Insert(record);
        }
        CBtbaseRepository* repository = Module1.CreatePwfFileBtbaseRepository(file);
        foreach (var sdFile in Module1.emy((PwfFileBtbaseRepository*)repository).GetRecords(7, new[] { "faktura-2.pdf", "brak.pdf", "faktura-1.pdf" }))
            Console.WriteLine($"Plik {sdFile.Id}: {sdFile.FileName}, dokument {sdFile.DocumentNumber}, firma {sdFile.CompanyId}");
        Module1.emw((CPwfBtbaseRepository*)repository);
    }

    /// <summary>
    /// Each char is cast to sbyte, which keeps only its low 8 bits, so the text must use one-byte
    /// characters, as the field names here do.
    /// </summary>
    private static sbyte* Ansi(string text)
    {
        sbyte* buffer = (sbyte*)Module1.@new((uint)text.Length + 1u);
        for (int i = 0; i < text.Length; i++)
            buffer[i] = (sbyte)text[i];
        buffer[text.Length] = 0;
        return buffer;
    }
}
