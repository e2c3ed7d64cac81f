/*
 * Builds native records byte by byte with the Native helpers and checks how each converter maps
 * them to JPK row objects. Texts sit in 4-byte string slots, dates in 4-byte FF_DATE values and
 * amounts in 8-byte doubles, so each offset in a test must match the layout the converter reads.
 * Money amounts come back as decimals rounded to two places, with exact midpoints such as 100.125
 * going away from zero, while quantities keep every digit.
 */
using System;
using Xunit;

// JPK rows converted from native records.
public unsafe class JpkTests
{
    private static readonly DateTime March31 = new DateTime(2024, 3, 31), April2 = new DateTime(2024, 4, 2);

    [Fact]
    public void SubjectAndOrderControlRecordsBecomeJpkHeaderRows()
    {
        byte* record = Native.Record(56u);
        // There are fourteen text slots from offset 0, and the null at offset 8 shows that an
        // unset slot is tolerated. Name, NIP and e-mail come from 0, 4 and 12, and the address
        // starts at 16, with the street at 32 and the postal code at 48.
        string[] texts = { "Firma Sp. z o.o.", "5260001246", null, "biuro@firma.pl", "PL", "mazowieckie", "Warszawa", "Warszawa",
            "Marszałkowska", "10", "5", "Warszawa", "00-001", "Warszawa" };
        for (int i = 0; i < texts.Length; i++)
            Native.Text(record, 4 * i, texts[i]);
        byte* ctrl = Native.Record(20u);
        // The order count and value sit at 4 and 12, and 1500.255 comes back as 1500.26.
        Native.Amount(ctrl, 4, 3);
        Native.Amount(ctrl, 12, 1500.255);

        var podmiot = Module1.dmh(null, (SJpkPodmiot*)record);
        var zamowienia = Module1.dmk(null, (SJpkZamowienieCtrl*)ctrl);

        Assert.Equal(("Firma Sp. z o.o.", "5260001246", "biuro@firma.pl"), (podmiot.PelnaNazwa, podmiot.NIP, podmiot.Email));
        // The NIP is repeated in the subject's identifier.
        Assert.Equal(podmiot.NIP, podmiot.IdentyfikatorPodmiotu.NIP);
        var adres = podmiot.AdresPodmiotu;
        Assert.Equal(("PL", "mazowieckie", "Marszałkowska", "10", "5", "00-001", "Warszawa"),
            (adres.KodKraju, adres.Wojewodztwo, adres.Ulica, adres.NrDomu, adres.NrLokalu, adres.KodPocztowy, adres.Poczta));
        Assert.Equal((3m, 1500.26m), (zamowienia.LiczbaZamowien, zamowienia.WartoscZamowien));
    }

    /// <summary>
    /// One document layout feeds the PZ, RW and MM converters. The number is at 4, the date at 8,
    /// the value at 12, a second date at 20 and the supplier at 24. The invoice number and date are
    /// at 28 and 32, and two warehouse names at 36 and 40.
    /// </summary>
    private static byte* WarehouseDocument(string invoiceNumber)
    {
        byte* doc = Native.Record(44u);
        Native.Text(doc, 4, "MG/1");
        Native.Date(doc, 8, March31);
        Native.Amount(doc, 12, 100.125);
        Native.Date(doc, 20, April2);
        Native.Text(doc, 24, "Hurtownia");
        Native.Text(doc, 28, invoiceNumber);
        Native.Date(doc, 32, March31);
        Native.Text(doc, 36, "Magazyn A");
        Native.Text(doc, 40, "Magazyn B");
        return doc;
    }

    [Fact]
    public void WarehouseDocumentsAndTheirRows()
    {
        byte* doc = WarehouseDocument("FV/9/2024");
        byte* row = Native.Record(44u);
        Native.Text(row, 4, "MG/1");
        Native.Text(row, 8, "T-01");
        Native.Text(row, 12, "Towar");
        Native.Amount(row, 16, 1.234567);
        Native.Text(row, 24, "szt");
        Native.Amount(row, 28, 1.234567);
        Native.Amount(row, 36, -0.125);

        // PZ takes the invoice fields. RW reads the second date as its issue date and the first
        // warehouse as its source, and MM reads both warehouses as source and target.
        var pz = Module1.dmn(null, (SJpkDowodMagazynowy*)doc);
        var rw = Module1.dmr(null, (SJpkDowodMagazynowy*)doc);
        var mm = Module1.dmt(null, (SJpkDowodMagazynowy*)doc);
        // The row layout is: document number at 4, code 8, name 12, quantity 16, unit 24, price 28
        // and value 36. The quantity 1.234567 is kept whole, the price rounds to 1.23 and the
        // value -0.125 to -0.13.
        var pzRow = Module1.dmo(null, (SJpkDowodMagazynowyWiersz*)row);
        var wzRow = Module1.dmq(null, (SJpkDowodMagazynowyWiersz*)row);
        var rwRow = Module1.dms(null, (SJpkDowodMagazynowyWiersz*)row);
        var mmRow = Module1.dmu(null, (SJpkDowodMagazynowyWiersz*)row);

        Assert.Equal(("MG/1", March31, 100.13m, April2, "Hurtownia", "FV/9/2024", March31),
            (pz.NumerPZ, pz.DataPZ, pz.WartoscPZ, pz.DataOtrzymaniaPZ, pz.Dostawca, pz.NumerFaPZ, pz.DataFaPZ));
        Assert.Equal(("MG/1", 100.13m, April2, "Magazyn A"), (rw.NumerRW, rw.WartoscRW, rw.DataWydaniaRW, rw.SkadRW));
        Assert.Equal(("Magazyn A", "Magazyn B", 100.13m), (mm.SkadMM, mm.DokadMM, mm.WartoscMM));
        Assert.Equal(("T-01", "Towar", 1.234567m, "szt", 1.23m, -0.13m),
            (pzRow.KodTowaruPZ, pzRow.NazwaTowaruPZ, pzRow.IloscPrzyjetaPZ, pzRow.JednostkaMiaryPZ, pzRow.CenaJednPZ, pzRow.WartoscPozycjiPZ));
        Assert.Equal((1.234567m, 1.23m, -0.13m), (wzRow.IloscWydanaWZ, wzRow.CenaJednWZ, wzRow.WartoscPozycjiWZ));
        Assert.Equal((1.234567m, 1.23m, -0.13m), (rwRow.IloscWydanaRW, rwRow.CenaJednRW, rwRow.WartoscPozycjiRW));
        Assert.Equal(("MG/1", 1.234567m, -0.13m), (mmRow.Numer2MM, mmRow.IloscWydanaMM, mmRow.WartoscPozycjiMM));
    }

    [Fact]
    public void ReceiptWithoutInvoiceNumberLeavesInvoiceFieldsUnset()
    {
        // Without an invoice number the invoice date at 32 is skipped too, although the record
        // holds one. The supplier is still read.
        var pz = Module1.dmn(null, (SJpkDowodMagazynowy*)WarehouseDocument(null));

        Assert.Null(pz.NumerFaPZ);
        Assert.Equal(default(DateTime), pz.DataFaPZ);
        Assert.Equal("Hurtownia", pz.Dostawca);
    }

    [Fact]
    public void LedgerAccountEntryAndJournalRows()
    {
        // Nine text slots run from 0 to 32, then eight amounts from 36 in steps of 8, each worth i
        // + 0.125. Code, type and sub-category description are slots 0, 2 and 8. The last amount
        // is the closing credit, so 7.125 rounds to 7.13.
        byte* account = Native.Record(100u);
        for (int i = 0; i < 9; i++)
            Native.Text(account, 4 * i, "K" + i);
        for (int i = 0; i < 8; i++)
            Native.Amount(account, 36 + 8 * i, i + 0.125);
        // The debit side holds account, amount, currency amount, currency code and description at
        // 4, 8, 16, 24 and 28. The credit side repeats that pattern from 32.
        byte* entry = Native.Record(60u);
        Native.Text(entry, 0, "Z/1");
        Native.Text(entry, 4, "201");
        Native.Amount(entry, 8, 10);
        Native.Amount(entry, 16, 2.5);
        Native.Text(entry, 24, "EUR");
        Native.Text(entry, 28, "Zakup");
        Native.Text(entry, 32, "301");
        Native.Amount(entry, 36, 11);
        Native.Amount(entry, 44, 3.5);
        Native.Text(entry, 52, "PLN");
        Native.Text(entry, 56, "Sprzedaż");
        // Entry and document numbers sit at 0 and 8, the operation and posting dates at 16 and 24,
        // the operator code at 28 and the amount at 36.
        byte* journal = Native.Record(44u);
        Native.Text(journal, 0, "D/1");
        Native.Text(journal, 8, "FV/1");
        Native.Date(journal, 16, March31);
        Native.Date(journal, 24, April2);
        Native.Text(journal, 28, "ADM");
        Native.Amount(journal, 36, 99.99);

        var zois = Module1.dmv(null, (SJpkZOiS*)account);
        var zapis = Module1.dmw(null, (SJpkKontoZapis*)entry);
        var dziennik = Module1.dmx(null, (SJpkDziennik*)journal);

        Assert.Equal(("K0", "K2", "K8", 0.13m, 1.13m, 7.13m), (zois.KodKonta, zois.TypKonta, zois.OpisPodkategorii, zois.BilansOtwarciaWinien, zois.BilansOtwarciaMa, zois.SaldoMa));
        Assert.Equal(("201", 10m, 2.5m, "EUR", "301", 11m, 3.5m, "Sprzedaż"),
            (zapis.KodKontaWinien, zapis.KwotaWinien, zapis.KwotaWinienWaluta, zapis.KodWalutyWinien, zapis.KodKontaMa, zapis.KwotaMa, zapis.KwotaMaWaluta, zapis.OpisZapisuMa));
        Assert.Equal(("D/1", "FV/1", March31, April2, "ADM", 99.99m),
            (dziennik.NrZapisuDziennika, dziennik.NrDowoduKsiegowego, dziennik.DataOperacji, dziennik.DataKsiegowania, dziennik.KodOperatora, dziennik.DziennikKwotaOperacji));
    }

    [Fact]
    public void VatSaleAndPurchaseRows()
    {
        // Dates sit at 0 and 4, then document, contractor number, buyer name and address at 8 to
        // 20, with the standard-rate net and VAT at 112 and 120.
        byte* sale = Native.Record(288u);
        Native.Date(sale, 0, March31);
        Native.Date(sale, 4, April2);
        Native.Text(sale, 8, "FV/1");
        Native.Text(sale, 12, "5260001246");
        Native.Text(sale, 16, "Nabywca");
        Native.Text(sale, 20, "Adres");
        Native.Amount(sale, 112, 100);
        Native.Amount(sale, 120, 23);
        // The issuer is at 0, its id at 8, the invoice at 12 and the dates at 16 and 20, with net
        // and VAT at 40 and 48. The correction at 80 keeps its minus sign.
        byte* purchase = Native.Record(88u);
        Native.Text(purchase, 0, "Wystawca");
        Native.Text(purchase, 8, "1234567890");
        Native.Text(purchase, 12, "FZ/7");
        Native.Date(purchase, 16, March31);
        Native.Date(purchase, 20, April2);
        Native.Amount(purchase, 40, 200);
        Native.Amount(purchase, 48, 46);
        Native.Amount(purchase, 80, -5);

        var sprzedaz = Module1.dmy(null, (SJpkVatSprzedazWiersz*)sale);
        var zakup = Module1.dmz(null, (SJpkVatZakupWiersz*)purchase);

        Assert.Equal((March31, April2, "FV/1", "5260001246", "Nabywca", "Adres", 100m, 23m),
            (sprzedaz.DataSprzedazy, sprzedaz.DataWystawienia, sprzedaz.NrDokumentu, sprzedaz.NrKontrahenta, sprzedaz.NazwaNabywcy, sprzedaz.AdresNabywcy, sprzedaz.NettoPodstawowa, sprzedaz.VatPodstawowa));
        Assert.Equal(("Wystawca", "1234567890", "FZ/7", March31, April2, 200m, 46m, -5m),
            (zakup.NazwaWystawcy, zakup.NrIdWystawcy, zakup.NrFaktury, zakup.DataZakupu, zakup.DataWplywuFaktury, zakup.NettoTowaryUslugi, zakup.VatTowaryUslugi, zakup.KorektaUlgaZleDlugi));
    }

    [Fact]
    public void BankStatementRowAndOpeningBalance()
    {
        byte* row = Native.Record(20u);
        Native.Date(row, 0, March31);
        Native.Text(row, 4, "Kontrahent");
        Native.Text(row, 8, "Przelew");
        Native.Amount(row, 12, -1234.565);
        byte* balance = Native.Record(8u);
        Native.Amount(balance, 0, 5000.1);

        var wiersz = Module1.dna(null, (SJpkWyciagWiersz*)row);

        Assert.Equal((March31, "Kontrahent", "Przelew", -1234.57m), (wiersz.DataOperacji, wiersz.NazwaPodmiotu, wiersz.OpisOperacji, wiersz.KwotaOperacji));
        Assert.Equal(5000.1m, Module1.dnb(null, (SJpkSaldo*)balance).SaldoPoczatkowe);
    }

    [Fact]
    public void RevenueBookInfoStockTakingAndRowWithTotals()
    {
        // Four amounts run from offset 0 in steps of 8, worth 1000 to 4000, and map to the start
        // and end stock-take, costs, then income.
        byte* info = Native.Record(32u);
        for (int i = 0; i < 4; i++)
            Native.Amount(info, 8 * i, 1000 * (i + 1));
        byte* spis = Native.Record(12u);
        Native.Date(spis, 0, March31);
        Native.Amount(spis, 4, 750.5);
        // Revenue sits at 20 and 28 and expenses at 52 and 60. The totals are expected as the sum
        // of each pair: 100.1 + 20.2 = 120.3 and 300.3 + 40.4 = 340.7.
        byte* row = Native.Record(92u);
        Native.Date(row, 0, March31);
        Native.Text(row, 4, "FV/1");
        Native.Text(row, 8, "Firma");
        Native.Amount(row, 20, 100.1);
        Native.Amount(row, 28, 20.2);
        Native.Amount(row, 52, 300.3);
        Native.Amount(row, 60, 40.4);
        Native.Text(row, 88, "uwagi");

        var pkpirInfo = Module1.dnc(null, (SJpkKpirInfo*)info);
        var pkpirSpis = Module1.dnd(null, (SJpkKpirSpis*)spis);
        var wiersz = Module1.dne(null, (SJpkKpirWiersz*)row);

        Assert.Equal((1000m, 2000m, 3000m, 4000m), (pkpirInfo.SpisZNaturyPoczatekRoku, pkpirInfo.SpisZNaturyKoniecRoku, pkpirInfo.KosztyUzyskania, pkpirInfo.OsiagnietyDochod));
        Assert.Equal((March31, 750.5m), (pkpirSpis.DataSpisu, pkpirSpis.WartoscSpisu));
        Assert.Equal(("FV/1", "Firma", "uwagi"), (wiersz.NrDowodu, wiersz.KontrahentFirma, wiersz.Uwagi));
        Assert.Equal(120.3m, wiersz.PrzychodRazem);
        Assert.Equal(340.7m, wiersz.WydatkiRazem);
    }

    [Fact]
    public void FlatRateTaxRecordRow()
    {
        // Three dates run from 0 and the record number is at 12. KwotaStawki20, KwotaStawki125 and
        // KwotaStawki3 come from 16, 48 and 88, and 3.333 rounds to 3.33.
        byte* row = Native.Record(96u);
        Native.Date(row, 0, March31);
        Native.Date(row, 4, April2);
        Native.Date(row, 8, March31);
        Native.Text(row, 12, "R/1");
        Native.Amount(row, 16, 20);
        Native.Amount(row, 48, 12.5);
        Native.Amount(row, 88, 3.333);

        var wiersz = Module1.dnf(null, (SJpkEwpWiersz*)row);

        Assert.Equal((March31, April2, "R/1", 20m, 12.5m, 3.33m),
            (wiersz.DataWpisu, wiersz.DataPrzychodu, wiersz.NrDowodu, wiersz.KwotaStawki20, wiersz.KwotaStawki125, wiersz.KwotaStawki3));
    }

    [Fact]
    public void V7SaleAndPurchaseRows_EmptyOptionalTextIsNull()
    {
        // The record is packed: the correction flag is one byte at 40, so the payment-term date
        // starts at the odd offset 41 and the amounts sit at 121 and 265. No country code is
        // written, so KodKrajuNadaniaTIN reads as null.
        byte* sale = Native.Record(276u);
        Native.Text(sale, 8, "MPP");
        Native.Text(sale, 12, "5260001246");
        Native.Text(sale, 16, "Nabywca");
        Native.Text(sale, 20, "FV/1");
        Native.Date(sale, 24, March31);
        Native.Text(sale, 32, "FP");
        Native.Text(sale, 36, "GTU_01");
        sale[40] = 1;
        Native.Date(sale, 41, April2);
        Native.Amount(sale, 121, 100);
        Native.Amount(sale, 265, 7.777);
        // The country code is at 4, the supplier name at 16, the receipt date at 28, VAT at 60 and
        // ZakupVAT_Marza at 100.
        byte* purchase = Native.Record(108u);
        Native.Text(purchase, 4, "DE");
        Native.Text(purchase, 16, "Dostawca");
        Native.Date(purchase, 28, April2);
        Native.Amount(purchase, 60, 46);
        Native.Amount(purchase, 100, 1.5);

        var sprzedaz = Module1.ToJpkV7SprzedazWiersz(null, (SJpkV7SprzedazWiersz*)sale);
        var zakup = Module1.ToJpkV7ZakupWiersz(null, (SJpkV7ZakupWiersz*)purchase);

        Assert.Null(sprzedaz.KodKrajuNadaniaTIN);
        Assert.Null(zakup.DokumentZakupu);
        Assert.Equal(("MPP", "Nabywca", "FV/1", March31, "FP", "GTU_01", true, April2, 100m, 7.78m),
            (sprzedaz.OznaczeniaProcedur, sprzedaz.NazwaKontrahenta, sprzedaz.DowodSprzedazy, sprzedaz.DataWystawienia, sprzedaz.TypDokumentu,
             sprzedaz.GTU, sprzedaz.KorektaPodstawyOpodt, sprzedaz.TerminPlatnosci, sprzedaz.NettoPodstawowa, sprzedaz.SprzedazVAT_Marza));
        Assert.Equal(("DE", "Dostawca", April2, 46m, 1.5m), (zakup.KodKrajuNadaniaTIN, zakup.NazwaDostawcy, zakup.DataWplywu, zakup.VatTowaryUslugi, zakup.ZakupVAT_Marza));
        // Unlike the optional fields above, an unset supplier number comes back as an empty
        // string, not null.
        Assert.Equal("", zakup.NrDostawcy);
    }
}
