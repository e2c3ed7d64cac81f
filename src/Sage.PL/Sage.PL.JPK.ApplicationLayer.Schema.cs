// Sage.PL.JPK.ApplicationLayer.Schema: the JPK schema rows that the converters fill.
using System;

namespace Sage.PL.JPK.ApplicationLayer.Schema
{
    /// <summary>
    /// Holds the name and NIP twice: directly, and again inside IdentyfikatorPodmiotu. The class
    /// copies nothing between the two, so whoever fills it must set both. IdentyfikatorPodmiotu and
    /// AdresPodmiotu stay null until they are assigned.
    /// </summary>
    public class JPKPodmiot
    {
        public TIdentyfikatorOsobyNiefizycznej IdentyfikatorPodmiotu { get; set; }
        public TAdresPolski AdresPodmiotu { get; set; }
        public string NIP { get; set; }
        public string PelnaNazwa { get; set; }
        public string Email { get; set; }
    }

    public class TIdentyfikatorOsobyNiefizycznej
    {
        public string PelnaNazwa { get; set; }
        public string NIP { get; set; }
    }

    /// <summary>
    /// Every part of the address is a plain string, KodPocztowy and NrDomu included, so no format
    /// or length is checked here; any part that is not set is null.
    /// </summary>
    public class TAdresPolski
    {
        public string KodKraju { get; set; }
        public string Wojewodztwo { get; set; }
        public string Powiat { get; set; }
        public string Gmina { get; set; }
        public string Ulica { get; set; }
        public string NrDomu { get; set; }
        public string NrLokalu { get; set; }
        public string Miejscowosc { get; set; }
        public string KodPocztowy { get; set; }
        public string Poczta { get; set; }
    }

    /// <summary>
    /// Both values are decimals, LiczbaZamowien included. If they are written through FormatValue,
    /// 3m gives "3" and 3.0m gives "3.0", because a decimal keeps its scale.
    /// </summary>
    public class JPKZamowienieCtrl
    {
        public decimal LiczbaZamowien { get; set; }
        public decimal WartoscZamowien { get; set; }
    }

    /// <summary>
    /// None of the four DateTime properties is nullable. One left unset holds DateTime.MinValue,
    /// which the yyyy-MM-dd format writes as 0001-01-01 rather than leaving the field out.
    /// </summary>
    public class JPKPZWartosc
    {
        public string NumerPZ { get; set; }
        public DateTime DataPZ { get; set; }
        public decimal WartoscPZ { get; set; }
        public DateTime DataOtrzymaniaPZ { get; set; }
        public string Dostawca { get; set; }
        public string NumerFaPZ { get; set; }
        public DateTime DataFaPZ { get; set; }
    }

    /// <summary>
    /// The row value is stored on its own. Nothing here computes WartoscPozycjiPZ from
    /// IloscPrzyjetaPZ and CenaJednPZ, so 2.5 × 4.00 = 10.000 holds only if whoever fills the row
    /// sets it that way.
    /// </summary>
    public class JPKPZWiersz
    {
        public string Numer2PZ { get; set; }
        public string KodTowaruPZ { get; set; }
        public string NazwaTowaruPZ { get; set; }
        public decimal IloscPrzyjetaPZ { get; set; }
        public string JednostkaMiaryPZ { get; set; }
        public decimal CenaJednPZ { get; set; }
        public decimal WartoscPozycjiPZ { get; set; }
    }

    /// <summary>
    /// Has the same shape as JPKPZWiersz with WZ suffixes but no shared base type, so code written
    /// for one of them cannot take the other.
    /// </summary>
    public class JPKWZWiersz
    {
        public string Numer2WZ { get; set; }
        public string KodTowaruWZ { get; set; }
        public string NazwaTowaruWZ { get; set; }
        public decimal IloscWydanaWZ { get; set; }
        public string JednostkaMiaryWZ { get; set; }
        public decimal CenaJednWZ { get; set; }
        public decimal WartoscPozycjiWZ { get; set; }
    }

    /// <summary>
    /// DataRW and DataWydaniaRW are separate dates with no order kept between them, and WartoscRW
    /// is stored apart from any row values.
    /// </summary>
    public class JPKRWWartosc
    {
        public string NumerRW { get; set; }
        public DateTime DataRW { get; set; }
        public decimal WartoscRW { get; set; }
        public DateTime DataWydaniaRW { get; set; }
        public string SkadRW { get; set; }
    }

    /// <summary>
    /// Like the PZ and WZ rows, WartoscPozycjiRW is set directly rather than derived from
    /// IloscWydanaRW and CenaJednRW.
    /// </summary>
    public class JPKRWWiersz
    {
        public string Numer2RW { get; set; }
        public string KodTowaruRW { get; set; }
        public string NazwaTowaruRW { get; set; }
        public decimal IloscWydanaRW { get; set; }
        public string JednostkaMiaryRW { get; set; }
        public decimal CenaJednRW { get; set; }
        public decimal WartoscPozycjiRW { get; set; }
    }

    /// <summary>
    /// Unlike JPKRWWartosc, this holds both SkadMM and DokadMM, each a free string that nothing
    /// here checks.
    /// </summary>
    public class JPKMMWartosc
    {
        public string NumerMM { get; set; }
        public DateTime DataMM { get; set; }
        public decimal WartoscMM { get; set; }
        public DateTime DataWydaniaMM { get; set; }
        public string SkadMM { get; set; }
        public string DokadMM { get; set; }
    }

    /// <summary>
    /// A separate type with MM suffixes; nothing ties WartoscPozycjiMM to IloscWydanaMM times
    /// CenaJednMM.
    /// </summary>
    public class JPKMMWiersz
    {
        public string Numer2MM { get; set; }
        public string KodTowaruMM { get; set; }
        public string NazwaTowaruMM { get; set; }
        public decimal IloscWydanaMM { get; set; }
        public string JednostkaMiaryMM { get; set; }
        public decimal CenaJednMM { get; set; }
        public decimal WartoscPozycjiMM { get; set; }
    }

    /// <summary>
    /// Each amount is a Winien/Ma pair of decimals. Nothing here derives SaldoWinien or SaldoMa
    /// from the opening and turnover values, so the caller must keep them consistent. Each code and
    /// its description (Konta, Zespolu, Kategorii, Podkategorii) are separate strings, so the two
    /// can disagree.
    /// </summary>
    public class JPKZOiS
    {
        public string KodKonta { get; set; }
        public string OpisKonta { get; set; }
        public string TypKonta { get; set; }
        public string KodZespolu { get; set; }
        public string OpisZespolu { get; set; }
        public string KodKategorii { get; set; }
        public string OpisKategorii { get; set; }
        public string KodPodkategorii { get; set; }
        public string OpisPodkategorii { get; set; }
        public decimal BilansOtwarciaWinien { get; set; }
        public decimal BilansOtwarciaMa { get; set; }
        public decimal ObrotyWinien { get; set; }
        public decimal ObrotyMa { get; set; }
        public decimal ObrotyWinienNarast { get; set; }
        public decimal ObrotyMaNarast { get; set; }
        public decimal SaldoWinien { get; set; }
        public decimal SaldoMa { get; set; }
    }

    /// <summary>
    /// Base and foreign-currency amounts are separate decimals beside free-text currency codes. No
    /// rate is held, so KwotaWinienWaluta is not derived from KwotaWinien, and KwotaMaWaluta is not
    /// derived from KwotaMa.
    /// </summary>
    public class JPKKontoZapis
    {
        public string NrZapisu { get; set; }
        public string KodKontaWinien { get; set; }
        public string KodWalutyWinien { get; set; }
        public string OpisZapisuWinien { get; set; }
        public string KodKontaMa { get; set; }
        public string KodWalutyMa { get; set; }
        public string OpisZapisuMa { get; set; }
        public decimal KwotaWinien { get; set; }
        public decimal KwotaWinienWaluta { get; set; }
        public decimal KwotaMa { get; set; }
        public decimal KwotaMaWaluta { get; set; }
    }

    /// <summary>
    /// DataOperacji, DataDowodu and DataKsiegowania are set independently, and each defaults to
    /// DateTime.MinValue. DziennikKwotaOperacji is a single decimal with no Winien/Ma split.
    /// </summary>
    public class JPKDziennik
    {
        public string NrZapisuDziennika { get; set; }
        public string OpisDziennika { get; set; }
        public string NrDowoduKsiegowego { get; set; }
        public string RodzajDowodu { get; set; }
        public DateTime DataOperacji { get; set; }
        public DateTime DataDowodu { get; set; }
        public DateTime DataKsiegowania { get; set; }
        public string KodOperatora { get; set; }
        public string OpisOperacji { get; set; }
        public decimal DziennikKwotaOperacji { get; set; }
    }

    /// <summary>
    /// Each Netto amount and its matching Vat amount are separate decimals that nothing here ties
    /// together. Some entries have only a Netto property and no Vat property at all. Any amount
    /// left unset is 0.
    /// </summary>
    public class JPKSprzedazWiersz
    {
        public DateTime DataSprzedazy { get; set; }
        public DateTime DataWystawienia { get; set; }
        public string NrDokumentu { get; set; }
        public string NazwaNabywcy { get; set; }
        public string NrKontrahenta { get; set; }
        public string AdresNabywcy { get; set; }
        public decimal NettoZwolniona { get; set; }
        public decimal NettoPoza { get; set; }
        public decimal NettoPozaUslugiUe { get; set; }
        public decimal NettoZero { get; set; }
        public decimal NettoZwrotPodrozy { get; set; }
        public decimal NettoObnizona2 { get; set; }
        public decimal VatObnizona2 { get; set; }
        public decimal NettoObnizona1 { get; set; }
        public decimal VatObnizona1 { get; set; }
        public decimal NettoPodstawowa { get; set; }
        public decimal VatPodstawowa { get; set; }
        public decimal NettoWdt { get; set; }
        public decimal NettoEksport { get; set; }
        public decimal NettoWnt { get; set; }
        public decimal VatWnt { get; set; }
        public decimal NettoUproszczona { get; set; }
        public decimal VatUproszczona { get; set; }
        public decimal NettoImportUslugNieUe { get; set; }
        public decimal VatImportUslugNieUe { get; set; }
        public decimal NettoImportUslugUe { get; set; }
        public decimal VatImportUslugUe { get; set; }
        public decimal NettoSprzedazOo { get; set; }
        public decimal NettoDostawaImport { get; set; }
        public decimal VatDostawaImport { get; set; }
        public decimal NettoZakupOo { get; set; }
        public decimal VatZakupOo { get; set; }
        public decimal VatSpisZNatury { get; set; }
        public decimal VatZwrotZakupKas { get; set; }
        public decimal VatSrodkiTransportuWnt { get; set; }
        public decimal VatPaliwaSilnikoweWnt { get; set; }
    }

    /// <summary>
    /// NrIdWystawcy is a string, so leading zeros or letters are kept exactly as given. The Korekta
    /// and Ulga amounts are plain decimals whose sign nothing here limits.
    /// </summary>
    public class JPKZakupWiersz
    {
        public DateTime DataZakupu { get; set; }
        public DateTime DataWplywuFaktury { get; set; }
        public string NrFaktury { get; set; }
        public string NrIdWystawcy { get; set; }
        public string NazwaWystawcy { get; set; }
        public string AdresWystawcy { get; set; }
        public decimal NettoSrodkiTrwale { get; set; }
        public decimal VatSrodkiTrwale { get; set; }
        public decimal NettoTowaryUslugi { get; set; }
        public decimal VatTowaryUslugi { get; set; }
        public decimal KorektaSrodkiTrwale { get; set; }
        public decimal KorektaTowaryUslugi { get; set; }
        public decimal UlgaZleDlugi { get; set; }
        public decimal KorektaUlgaZleDlugi { get; set; }
    }

    /// <summary>
    /// KwotaOperacji is a single decimal, with no separate field for the direction of the
    /// operation.
    /// </summary>
    public class JPKWyciagWiersz
    {
        public DateTime DataOperacji { get; set; }
        public string NazwaPodmiotu { get; set; }
        public string OpisOperacji { get; set; }
        public decimal KwotaOperacji { get; set; }
    }

    /// <summary>
    /// Holds only the opening balance, SaldoPoczatkowe.
    /// </summary>
    public class JPKSalda
    {
        public decimal SaldoPoczatkowe { get; set; }
    }

    /// <summary>
    /// All four totals are set directly; OsiagnietyDochod is not computed here from KosztyUzyskania
    /// or the SpisZNatury values.
    /// </summary>
    public class JPKPKPIRInfo
    {
        public decimal SpisZNaturyPoczatekRoku { get; set; }
        public decimal SpisZNaturyKoniecRoku { get; set; }
        public decimal KosztyUzyskania { get; set; }
        public decimal OsiagnietyDochod { get; set; }
    }

    /// <summary>
    /// One dated entry: DataSpisu with its WartoscSpisu.
    /// </summary>
    public class JPKPKPIRSpis
    {
        public DateTime DataSpisu { get; set; }
        public decimal WartoscSpisu { get; set; }
    }

    /// <summary>
    /// PrzychodRazem and WydatkiRazem are stored, not summed. With PrzychodTowaryUslugi 100 and
    /// PrzychodPozostale 20, PrzychodRazem still holds whatever it was set to, or 0 if it was never
    /// set.
    /// </summary>
    public class JPKPKPIRWiersz
    {
        public DateTime DataZdarzenia { get; set; }
        public string NrDowodu { get; set; }
        public string KontrahentFirma { get; set; }
        public string KontrahentAdres { get; set; }
        public string OpisZdarzenia { get; set; }
        public decimal PrzychodTowaryUslugi { get; set; }
        public decimal PrzychodPozostale { get; set; }
        public decimal PrzychodRazem { get; set; }
        public decimal ZakupTowaryHandlowe { get; set; }
        public decimal KosztyUboczneZakupu { get; set; }
        public decimal WydatkiWynagrodzenia { get; set; }
        public decimal WydatkiPozostale { get; set; }
        public decimal WydatkiRazem { get; set; }
        public decimal WydatkiPoleWolne { get; set; }
        public decimal WartoscKosztu { get; set; }
        public string OpisKosztu { get; set; }
        public string Uwagi { get; set; }
    }

    /// <summary>
    /// Holds one decimal per KwotaStawki column, and nothing here limits a row to a single filled
    /// column. The three dates each default to DateTime.MinValue.
    /// </summary>
    public class JPKEWPWiersz
    {
        public DateTime DataWpisu { get; set; }
        public DateTime DataPrzychodu { get; set; }
        public DateTime DataOtrzymaniaPrzychodu { get; set; }
        public string NrDowodu { get; set; }
        public decimal KwotaStawki20 { get; set; }
        public decimal KwotaStawki17 { get; set; }
        public decimal KwotaStawki15 { get; set; }
        public decimal KwotaStawki125 { get; set; }
        public decimal KwotaStawki10 { get; set; }
        public decimal KwotaStawki8 { get; set; }
        public decimal KwotaStawki5 { get; set; }
        public decimal KwotaStawki3 { get; set; }
    }

    /// <summary>
    /// Close to JPKSprzedazWiersz but a separate type. GTU and OznaczeniaProcedur are each a single
    /// string, not a list. KorektaPodstawyOpodt is the only bool, and FormatValue would write it as
    /// true or false.
    /// </summary>
    public class JpkV7SprzedazWiersz
    {
        public string KodKrajuNadaniaTIN { get; set; }
        public string NrKontrahenta { get; set; }
        public string NazwaKontrahenta { get; set; }
        public string DowodSprzedazy { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime DataSprzedazy { get; set; }
        public string TypDokumentu { get; set; }
        public string GTU { get; set; }
        public string OznaczeniaProcedur { get; set; }
        public bool KorektaPodstawyOpodt { get; set; }
        /// <summary>
        /// TerminPlatnosci and DataZaplaty are not nullable, so a missing date can only be shown as
        /// DateTime.MinValue, which yyyy-MM-dd writes as 0001-01-01.
        /// </summary>
        public DateTime TerminPlatnosci { get; set; }
        public DateTime DataZaplaty { get; set; }
        public decimal NettoZwolniona { get; set; }
        public decimal NettoPoza { get; set; }
        public decimal NettoUslugiUe { get; set; }
        public decimal NettoZero { get; set; }
        public decimal NettoZwrotPodrozy { get; set; }
        public decimal NettoObnizona2 { get; set; }
        public decimal VatObnizona2 { get; set; }
        public decimal NettoObnizona1 { get; set; }
        public decimal VatObnizona1 { get; set; }
        public decimal NettoPodstawowa { get; set; }
        public decimal VatPodstawowa { get; set; }
        public decimal NettoWdt { get; set; }
        public decimal NettoEksport { get; set; }
        public decimal NettoWnt { get; set; }
        public decimal VatWnt { get; set; }
        public decimal NettoUproszczona { get; set; }
        public decimal VatUproszczona { get; set; }
        public decimal NettoImportUslugNieUe { get; set; }
        public decimal VatImportUslugNieUe { get; set; }
        public decimal NettoImportUslugUe { get; set; }
        public decimal VatImportUslugUe { get; set; }
        public decimal NettoDostawaImport { get; set; }
        public decimal VatDostawaImport { get; set; }
        public decimal VatSpisZNatury { get; set; }
        public decimal VatZwrotZakupKas { get; set; }
        public decimal VatSrodkiTransportuWnt { get; set; }
        public decimal VatWntTermin { get; set; }
        public decimal SprzedazVAT_Marza { get; set; }
    }

    /// <summary>
    /// VatKorekta and VatKorekta2 are two independent decimals. Whoever fills the row sets them
    /// alongside VatKorektaSrodkiTrwale and VatKorektaTowaryUslugi, and nothing here adds them up.
    /// </summary>
    public class JpkV7ZakupWiersz
    {
        public string KodKrajuNadaniaTIN { get; set; }
        public string NrDostawcy { get; set; }
        public string NazwaDostawcy { get; set; }
        public string DowodZakupu { get; set; }
        public DateTime DataZakupu { get; set; }
        public DateTime DataWplywu { get; set; }
        public string DokumentZakupu { get; set; }
        public string OznaczeniaProcedur { get; set; }
        public decimal NettoSrodkiTrwale { get; set; }
        public decimal VatSrodkiTrwale { get; set; }
        public decimal NettoTowaryUslugi { get; set; }
        public decimal VatTowaryUslugi { get; set; }
        public decimal VatKorektaSrodkiTrwale { get; set; }
        public decimal VatKorektaTowaryUslugi { get; set; }
        public decimal VatKorekta { get; set; }
        public decimal VatKorekta2 { get; set; }
        public decimal ZakupVAT_Marza { get; set; }
    }

    /// <summary>
    /// One field of an export row, unchangeable once built. ExportJpkToXmlService uses Name as an
    /// element name, so it must be a valid XML name, and XmlWriter rejects a name containing a
    /// space. Value is formatted by its runtime type, and a null Value becomes an empty element.
    /// </summary>
    public class JpkFieldValue
    {
        /// <summary>
        /// Neither argument is checked, so a null name gets through until the writer uses it.
        /// </summary>
        public JpkFieldValue(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }
}
