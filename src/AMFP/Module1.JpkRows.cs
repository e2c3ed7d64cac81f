/*
 * Builds managed JPK report objects from native records. Each method takes a pointer to one native
 * record, reads its fields at fixed byte offsets and returns a newly allocated domain object. Text
 * fields are CSimpleStringT values: their buffer comes from CSimpleStringT_GetString and is copied
 * into a managed string. Money and quantity fields are doubles passed through ROUND and turned
 * into decimal, and FF_DATE fields go through djj. The methods share no state and can run in any
 * order, but each one depends on its offsets matching the native struct exactly, so any change to
 * a native struct must be repeated here. The revenue and expense book row is the only one whose
 * totals are computed rather than read.
 */
using System;
using Sage.PL.JPK.ApplicationLayer.Schema;
using Sage.PL.JPK.ApplicationLayer.Domain;

    internal partial class Module1
    {
        /// <summary>
        /// Reads the entity record. The full name is at offset 0, the NIP at 4 and the e-mail at
        /// 12, and the nine address strings run from 16 to 52 in 4-byte steps. The 4 bytes at
        /// offset 8 are not read.
        /// </summary>
        internal static unsafe JPKPodmiot dmh(JpkPodmiotConverter* e, SJpkPodmiot* source)
        {
            JPKPodmiot podmiot = new JPKPodmiot();
            podmiot.IdentyfikatorPodmiotu = new TIdentyfikatorOsobyNiefizycznej();
            // Building a string from the returned pointer copies the characters, so the managed
            // value stays valid after the native record goes away. A null pointer gives an empty
            // string, not null.
            podmiot.IdentyfikatorPodmiotu.PelnaNazwa = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)source));
            podmiot.IdentyfikatorPodmiotu.NIP = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            podmiot.AdresPodmiotu = new TAdresPolski();
            podmiot.AdresPodmiotu.KodKraju = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 16)));
            podmiot.AdresPodmiotu.Wojewodztwo = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 20)));
            podmiot.AdresPodmiotu.Powiat = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 24)));
            podmiot.AdresPodmiotu.Gmina = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 28)));
            podmiot.AdresPodmiotu.Ulica = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 32)));
            podmiot.AdresPodmiotu.NrDomu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 36)));
            podmiot.AdresPodmiotu.NrLokalu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 40)));
            podmiot.AdresPodmiotu.Miejscowosc = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 44)));
            podmiot.AdresPodmiotu.KodPocztowy = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 48)));
            // The top-level NIP and PelnaNazwa reuse the strings already stored in
            // IdentyfikatorPodmiotu, so both places hold the same text without reading the record
            // twice.
            podmiot.NIP = podmiot.IdentyfikatorPodmiotu.NIP;
            podmiot.PelnaNazwa = podmiot.IdentyfikatorPodmiotu.PelnaNazwa;
            podmiot.Email = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            // Poczta is at offset 52, after KodPocztowy at 48, and closes the run of address
            // strings.
            podmiot.AdresPodmiotu.Poczta = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 52)));
            return podmiot;
        }

        /// <summary>
        /// Reads two doubles: the order count at offset 4 and the order value at 12. Both are given
        /// 2 by ROUND and stored as decimal. Offset 0 is not read, and the count is kept as a
        /// decimal rather than an integer.
        /// </summary>
        internal static unsafe JPKZamowienieCtrl dmk(JpkZamowienieCtrlConverter* e, SJpkZamowienieCtrl* source)
        {
            JPKZamowienieCtrl ctrl = new JPKZamowienieCtrl();
            decimal wartoscZamowien;
            // The second argument to ROUND is 2 here, as for every amount in this file. Only the
            // warehouse line quantities use 6.
            decimal liczbaZamowien = new decimal(ROUND(*(double*)((byte*)source + 4), 2));
            ctrl.LiczbaZamowien = liczbaZamowien;
            wartoscZamowien = new decimal(ROUND(*(double*)((byte*)source + 12), 2));
            ctrl.WartoscZamowien = wartoscZamowien;
            return ctrl;
        }

        /// <summary>
        /// Reads a goods-received header: number at 4, document date at 8, value double at 12,
        /// receipt date at 20 and supplier at 24. An optional invoice number and date follow at 28
        /// and 32, and that pair is copied only when the number string is non-empty.
        /// </summary>
        internal static unsafe JPKPZWartosc dmn(JpkMagPzConverter* e, SJpkDowodMagazynowy* source)
        {
            JPKPZWartosc wartosc = new JPKPZWartosc();
            wartosc.NumerPZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            SJpkDowodMagazynowy* numerFaPZ;
            DateTime dataFaPZ;
            DateTime dataOtrzymaniaPZ;
            decimal wartoscPZ;
            // The value double at 12 takes 8 bytes, which is why the second date starts at 20
            // rather than 16.
            DateTime dataPZ = djj(*(FF_DATE*)((byte*)source + 8));
            wartosc.DataPZ = dataPZ;
            wartoscPZ = new decimal(ROUND(*(double*)((byte*)source + 12), 2));
            wartosc.WartoscPZ = wartoscPZ;
            dataOtrzymaniaPZ = djj(*(FF_DATE*)((byte*)source + 20));
            wartosc.DataOtrzymaniaPZ = dataOtrzymaniaPZ;
            wartosc.Dostawca = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 24)));
            // The pointer is retyped only to carry the address of the invoice-number string. It is
            // cast back to CSimpleStringT both for the emptiness test and for the read.
            numerFaPZ = (SJpkDowodMagazynowy*)((byte*)source + 28);
            // If the invoice number is empty, neither NumerFaPZ nor DataFaPZ is assigned. Both
            // keep whatever a new JPKPZWartosc starts with, and the date at offset 32 is never
            // read.
            if (!CSimpleStringT_IsEmpty((ATL.CSimpleStringT*)numerFaPZ))
            {
                wartosc.NumerFaPZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)numerFaPZ));
                dataFaPZ = djj(*(FF_DATE*)((byte*)source + 32));
                wartosc.DataFaPZ = dataFaPZ;
            }
            return wartosc;
        }

        /// <summary>
        /// Reads a goods-received line: strings at 4, 8 and 12, quantity double at 16, unit string
        /// at 24, unit price at 28 and line value at 36. Offset 0 is not read. The WZ, RW and MM
        /// line readers below use the same layout, so a change to SJpkDowodMagazynowyWiersz affects
        /// all four.
        /// </summary>
        internal static unsafe JPKPZWiersz dmo(JpkMagPzWierszConverter* e, SJpkDowodMagazynowyWiersz* source)
        {
            JPKPZWiersz wiersz = new JPKPZWiersz();
            wiersz.Numer2PZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            wiersz.KodTowaruPZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            wiersz.NazwaTowaruPZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            decimal wartoscPozycji;
            decimal cenaJedn;
            // The quantity is the only kind of value in this file given 6 to ROUND where prices
            // and values get 2.
            decimal ilosc = new decimal(ROUND(*(double*)((byte*)source + 16), 6));
            wiersz.IloscPrzyjetaPZ = ilosc;
            wiersz.JednostkaMiaryPZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 24)));
            cenaJedn = new decimal(ROUND(*(double*)((byte*)source + 28), 2));
            wiersz.CenaJednPZ = cenaJedn;
            // The line value is read from the record, not computed as quantity times price. For
            // example, quantity 2.5 at price 10.00 is not compared with the stored value.
            wartoscPozycji = new decimal(ROUND(*(double*)((byte*)source + 36), 2));
            wiersz.WartoscPozycjiPZ = wartoscPozycji;
            return wiersz;
        }

        /// <summary>
        /// Same field layout as the goods-received line reader. The values go into the WZ
        /// properties, and the quantity is stored as IloscWydanaWZ.
        /// </summary>
        internal static unsafe JPKWZWiersz dmq(JpkMagWzWierszConverter* e, SJpkDowodMagazynowyWiersz* source)
        {
            JPKWZWiersz wiersz = new JPKWZWiersz();
            wiersz.Numer2WZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            wiersz.KodTowaruWZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            wiersz.NazwaTowaruWZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            decimal wartoscPozycji;
            decimal cenaJedn;
            decimal ilosc = new decimal(ROUND(*(double*)((byte*)source + 16), 6));
            wiersz.IloscWydanaWZ = ilosc;
            wiersz.JednostkaMiaryWZ = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 24)));
            cenaJedn = new decimal(ROUND(*(double*)((byte*)source + 28), 2));
            wiersz.CenaJednWZ = cenaJedn;
            wartoscPozycji = new decimal(ROUND(*(double*)((byte*)source + 36), 2));
            wiersz.WartoscPozycjiWZ = wartoscPozycji;
            return wiersz;
        }

        /// <summary>
        /// Reads the RW header with the same first offsets as the goods-received header: number at
        /// 4, date at 8, value at 12 and second date at 20. The source location string is at 36,
        /// and bytes 24 to 35 are not read here.
        /// </summary>
        internal static unsafe JPKRWWartosc dmr(JpkMagRwConverter* e, SJpkDowodMagazynowy* source)
        {
            JPKRWWartosc wartosc = new JPKRWWartosc();
            wartosc.NumerRW = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            DateTime dataWydania;
            decimal wartoscRW;
            DateTime dataRW = djj(*(FF_DATE*)((byte*)source + 8));
            wartosc.DataRW = dataRW;
            wartoscRW = new decimal(ROUND(*(double*)((byte*)source + 12), 2));
            wartosc.WartoscRW = wartoscRW;
            dataWydania = djj(*(FF_DATE*)((byte*)source + 20));
            wartosc.DataWydaniaRW = dataWydania;
            wartosc.SkadRW = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 36)));
            return wartosc;
        }

        /// <summary>
        /// Same line layout as the other warehouse line readers, mapped onto the RW properties.
        /// </summary>
        internal static unsafe JPKRWWiersz dms(JpkMagRwWierszConverter* e, SJpkDowodMagazynowyWiersz* source)
        {
            JPKRWWiersz wiersz = new JPKRWWiersz();
            wiersz.Numer2RW = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            wiersz.KodTowaruRW = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            wiersz.NazwaTowaruRW = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            decimal wartoscPozycji;
            decimal cenaJedn;
            decimal ilosc = new decimal(ROUND(*(double*)((byte*)source + 16), 6));
            wiersz.IloscWydanaRW = ilosc;
            wiersz.JednostkaMiaryRW = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 24)));
            cenaJedn = new decimal(ROUND(*(double*)((byte*)source + 28), 2));
            wiersz.CenaJednRW = cenaJedn;
            wartoscPozycji = new decimal(ROUND(*(double*)((byte*)source + 36), 2));
            wiersz.WartoscPozycjiRW = wartoscPozycji;
            return wiersz;
        }

        /// <summary>
        /// Reads the MM header like the RW header, adding the destination string at offset 40 after
        /// the source at 36.
        /// </summary>
        internal static unsafe JPKMMWartosc dmt(JpkMagMmConverter* e, SJpkDowodMagazynowy* source)
        {
            JPKMMWartosc wartosc = new JPKMMWartosc();
            wartosc.NumerMM = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            DateTime dataWydania;
            decimal wartoscMM;
            DateTime dataMM = djj(*(FF_DATE*)((byte*)source + 8));
            wartosc.DataMM = dataMM;
            wartoscMM = new decimal(ROUND(*(double*)((byte*)source + 12), 2));
            wartosc.WartoscMM = wartoscMM;
            dataWydania = djj(*(FF_DATE*)((byte*)source + 20));
            wartosc.DataWydaniaMM = dataWydania;
            wartosc.SkadMM = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 36)));
            wartosc.DokadMM = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 40)));
            return wartosc;
        }

        /// <summary>
        /// Same line layout as the other warehouse line readers, mapped onto the MM properties.
        /// </summary>
        internal static unsafe JPKMMWiersz dmu(JpkMagMmWierszConverter* e, SJpkDowodMagazynowyWiersz* source)
        {
            JPKMMWiersz wiersz = new JPKMMWiersz();
            wiersz.Numer2MM = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            wiersz.KodTowaruMM = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            wiersz.NazwaTowaruMM = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            decimal wartoscPozycji;
            decimal cenaJedn;
            decimal ilosc = new decimal(ROUND(*(double*)((byte*)source + 16), 6));
            wiersz.IloscWydanaMM = ilosc;
            wiersz.JednostkaMiaryMM = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 24)));
            cenaJedn = new decimal(ROUND(*(double*)((byte*)source + 28), 2));
            wiersz.CenaJednMM = cenaJedn;
            wartoscPozycji = new decimal(ROUND(*(double*)((byte*)source + 36), 2));
            wiersz.WartoscPozycjiMM = wartoscPozycji;
            return wiersz;
        }

        /// <summary>
        /// Reads an account balance row. Nine strings sit in 4-byte steps from offset 0 to 32, then
        /// eight doubles in 8-byte steps from 36 to 92. The doubles come in debit-then-credit
        /// pairs: opening balance, turnover, cumulative turnover and closing balance.
        /// </summary>
        internal static unsafe JPKZOiS dmv(JpkKrZOiSConverter* e, SJpkZOiS* source)
        {
            JPKZOiS zois = new JPKZOiS();
            zois.KodKonta = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)source));
            zois.OpisKonta = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            zois.TypKonta = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            zois.KodZespolu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            zois.OpisZespolu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 16)));
            zois.KodKategorii = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 20)));
            zois.OpisKategorii = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 24)));
            zois.KodPodkategorii = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 28)));
            zois.OpisPodkategorii = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 32)));
            decimal saldoMa;
            decimal saldoWinien;
            decimal obrotyMaNarast;
            decimal obrotyWinienNarast;
            decimal obrotyMa;
            decimal obrotyWinien;
            decimal bilansOtwarciaMa;
            // The double block starts at 36, right after the ninth string at 32. Each credit field
            // sits 8 bytes after its debit counterpart: 36 and 44, 52 and 60, 68 and 76, 84 and
            // 92.
            decimal bilansOtwarciaWinien = new decimal(ROUND(*(double*)((byte*)source + 36), 2));
            zois.BilansOtwarciaWinien = bilansOtwarciaWinien;
            bilansOtwarciaMa = new decimal(ROUND(*(double*)((byte*)source + 44), 2));
            zois.BilansOtwarciaMa = bilansOtwarciaMa;
            obrotyWinien = new decimal(ROUND(*(double*)((byte*)source + 52), 2));
            zois.ObrotyWinien = obrotyWinien;
            obrotyMa = new decimal(ROUND(*(double*)((byte*)source + 60), 2));
            zois.ObrotyMa = obrotyMa;
            obrotyWinienNarast = new decimal(ROUND(*(double*)((byte*)source + 68), 2));
            zois.ObrotyWinienNarast = obrotyWinienNarast;
            obrotyMaNarast = new decimal(ROUND(*(double*)((byte*)source + 76), 2));
            zois.ObrotyMaNarast = obrotyMaNarast;
            saldoWinien = new decimal(ROUND(*(double*)((byte*)source + 84), 2));
            zois.SaldoWinien = saldoWinien;
            saldoMa = new decimal(ROUND(*(double*)((byte*)source + 92), 2));
            zois.SaldoMa = saldoMa;
            return zois;
        }

        /// <summary>
        /// Reads a ledger entry whose debit and credit sides share one layout shifted by 28 bytes.
        /// Account code is at 4 and 32, amount at 8 and 36, currency amount at 16 and 44, currency
        /// code at 24 and 52, and description at 28 and 56. The entry number is at offset 0.
        /// </summary>
        internal static unsafe JPKKontoZapis dmw(JpkKrKontoZapisConverter* e, SJpkKontoZapis* source)
        {
            JPKKontoZapis zapis = new JPKKontoZapis();
            zapis.NrZapisu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)source));
            zapis.KodKontaWinien = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            zapis.KodWalutyWinien = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 24)));
            zapis.OpisZapisuWinien = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 28)));
            zapis.KodKontaMa = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 32)));
            zapis.KodWalutyMa = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 52)));
            zapis.OpisZapisuMa = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 56)));
            decimal kwotaMaWaluta;
            decimal kwotaMa;
            decimal kwotaWinienWaluta;
            // The amounts are assigned after all the strings, although their offsets lie between
            // the string fields. Offsets, not the order of these lines, tie each property to its
            // field.
            decimal kwotaWinien = new decimal(ROUND(*(double*)((byte*)source + 8), 2));
            zapis.KwotaWinien = kwotaWinien;
            kwotaWinienWaluta = new decimal(ROUND(*(double*)((byte*)source + 16), 2));
            zapis.KwotaWinienWaluta = kwotaWinienWaluta;
            kwotaMa = new decimal(ROUND(*(double*)((byte*)source + 36), 2));
            zapis.KwotaMa = kwotaMa;
            kwotaMaWaluta = new decimal(ROUND(*(double*)((byte*)source + 44), 2));
            zapis.KwotaMaWaluta = kwotaMaWaluta;
            return zapis;
        }

        /// <summary>
        /// Reads a journal row: four strings from 0 to 12, three FF_DATE values at 16, 20 and 24,
        /// operator code and description at 28 and 32, and the amount double at 36.
        /// </summary>
        internal static unsafe JPKDziennik dmx(JpkKrDziennikConverter* e, SJpkDziennik* source)
        {
            JPKDziennik dziennik = new JPKDziennik();
            dziennik.NrZapisuDziennika = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)source));
            dziennik.OpisDziennika = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            dziennik.NrDowoduKsiegowego = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            dziennik.RodzajDowodu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            decimal kwotaOperacji;
            DateTime dataKsiegowania;
            DateTime dataDowodu;
            // Each FF_DATE in these records takes 4 bytes, since the next field always begins 4
            // bytes later.
            DateTime dataOperacji = djj(*(FF_DATE*)((byte*)source + 16));
            dziennik.DataOperacji = dataOperacji;
            dataDowodu = djj(*(FF_DATE*)((byte*)source + 20));
            dziennik.DataDowodu = dataDowodu;
            dataKsiegowania = djj(*(FF_DATE*)((byte*)source + 24));
            dziennik.DataKsiegowania = dataKsiegowania;
            dziennik.KodOperatora = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 28)));
            dziennik.OpisOperacji = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 32)));
            kwotaOperacji = new decimal(ROUND(*(double*)((byte*)source + 36), 2));
            dziennik.DziennikKwotaOperacji = kwotaOperacji;
            return dziennik;
        }

        /// <summary>
        /// Reads a VAT sales row. Sale and issue dates are at 0 and 4, document number at 8,
        /// customer number at 12, customer name at 16 and address at 20. A run of doubles follows
        /// from 24 to 280 in 8-byte steps.
        /// </summary>
        internal static unsafe JPKSprzedazWiersz dmy(JpkVatSprzedazConverter* e, SJpkVatSprzedazWiersz* source)
        {
            JPKSprzedazWiersz wiersz = new JPKSprzedazWiersz();
            SJpkVatSprzedazWiersz* nazwaNabywcy;
            decimal vatPaliwaSilnikoweWnt;
            decimal vatSrodkiTransportuWnt;
            decimal vatZwrotZakupKas;
            decimal vatSpisZNatury;
            decimal vatZakupOo;
            decimal nettoZakupOo;
            decimal vatDostawaImport;
            decimal nettoDostawaImport;
            decimal nettoSprzedazOo;
            decimal vatImportUslugUe;
            decimal nettoImportUslugUe;
            decimal vatImportUslugNieUe;
            decimal nettoImportUslugNieUe;
            decimal vatUproszczona;
            decimal nettoUproszczona;
            decimal vatWnt;
            decimal nettoWnt;
            decimal nettoEksport;
            decimal nettoWdt;
            decimal vatPodstawowa;
            decimal nettoPodstawowa;
            decimal vatObnizona1;
            decimal nettoObnizona1;
            decimal vatObnizona2;
            decimal nettoObnizona2;
            decimal nettoZwrotPodrozy;
            decimal nettoZero;
            decimal nettoPozaUslugiUe;
            decimal nettoPoza;
            decimal nettoZwolniona;
            DateTime dataWystawienia;
            // The sales row begins with its two FF_DATE fields, while the purchase row below keeps
            // its dates at 16 and 20.
            DateTime dataSprzedazy = djj(*(FF_DATE*)source);
            wiersz.DataSprzedazy = dataSprzedazy;
            dataWystawienia = djj(*(FF_DATE*)((byte*)source + 4));
            wiersz.DataWystawienia = dataWystawienia;
            wiersz.NrDokumentu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            // The customer-name address is kept in a local typed as the record pointer and cast
            // back to CSimpleStringT when read. Its declared type only carries the address.
            nazwaNabywcy = (SJpkVatSprzedazWiersz*)((byte*)source + 16);
            wiersz.NazwaNabywcy = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)nazwaNabywcy));
            wiersz.NrKontrahenta = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            wiersz.NazwaNabywcy = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)nazwaNabywcy));
            wiersz.AdresNabywcy = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 20)));
            // The categories from 24 to 56 have only a net value. After that, net and VAT pairs
            // sit 8 bytes apart, e.g. NettoObnizona2 at 64 and VatObnizona2 at 72.
            nettoZwolniona = new decimal(ROUND(*(double*)((byte*)source + 24), 2));
            wiersz.NettoZwolniona = nettoZwolniona;
            nettoPoza = new decimal(ROUND(*(double*)((byte*)source + 32), 2));
            wiersz.NettoPoza = nettoPoza;
            nettoPozaUslugiUe = new decimal(ROUND(*(double*)((byte*)source + 40), 2));
            wiersz.NettoPozaUslugiUe = nettoPozaUslugiUe;
            nettoZero = new decimal(ROUND(*(double*)((byte*)source + 48), 2));
            wiersz.NettoZero = nettoZero;
            nettoZwrotPodrozy = new decimal(ROUND(*(double*)((byte*)source + 56), 2));
            wiersz.NettoZwrotPodrozy = nettoZwrotPodrozy;
            nettoObnizona2 = new decimal(ROUND(*(double*)((byte*)source + 64), 2));
            wiersz.NettoObnizona2 = nettoObnizona2;
            vatObnizona2 = new decimal(ROUND(*(double*)((byte*)source + 72), 2));
            wiersz.VatObnizona2 = vatObnizona2;
            // Reading resumes at 88 after VatObnizona2 at 72, leaving the 8 bytes at 80 unread.
            // The same skip happens at 104 after VatObnizona1 and at 128 after VatPodstawowa, so
            // this is not a walk over every slot.
            nettoObnizona1 = new decimal(ROUND(*(double*)((byte*)source + 88), 2));
            wiersz.NettoObnizona1 = nettoObnizona1;
            vatObnizona1 = new decimal(ROUND(*(double*)((byte*)source + 96), 2));
            wiersz.VatObnizona1 = vatObnizona1;
            nettoPodstawowa = new decimal(ROUND(*(double*)((byte*)source + 112), 2));
            wiersz.NettoPodstawowa = nettoPodstawowa;
            vatPodstawowa = new decimal(ROUND(*(double*)((byte*)source + 120), 2));
            wiersz.VatPodstawowa = vatPodstawowa;
            nettoWdt = new decimal(ROUND(*(double*)((byte*)source + 136), 2));
            wiersz.NettoWdt = nettoWdt;
            nettoEksport = new decimal(ROUND(*(double*)((byte*)source + 144), 2));
            wiersz.NettoEksport = nettoEksport;
            nettoWnt = new decimal(ROUND(*(double*)((byte*)source + 152), 2));
            wiersz.NettoWnt = nettoWnt;
            vatWnt = new decimal(ROUND(*(double*)((byte*)source + 160), 2));
            wiersz.VatWnt = vatWnt;
            nettoUproszczona = new decimal(ROUND(*(double*)((byte*)source + 168), 2));
            wiersz.NettoUproszczona = nettoUproszczona;
            vatUproszczona = new decimal(ROUND(*(double*)((byte*)source + 176), 2));
            wiersz.VatUproszczona = vatUproszczona;
            nettoImportUslugNieUe = new decimal(ROUND(*(double*)((byte*)source + 184), 2));
            wiersz.NettoImportUslugNieUe = nettoImportUslugNieUe;
            vatImportUslugNieUe = new decimal(ROUND(*(double*)((byte*)source + 192), 2));
            wiersz.VatImportUslugNieUe = vatImportUslugNieUe;
            nettoImportUslugUe = new decimal(ROUND(*(double*)((byte*)source + 200), 2));
            wiersz.NettoImportUslugUe = nettoImportUslugUe;
            vatImportUslugUe = new decimal(ROUND(*(double*)((byte*)source + 208), 2));
            wiersz.VatImportUslugUe = vatImportUslugUe;
            nettoSprzedazOo = new decimal(ROUND(*(double*)((byte*)source + 216), 2));
            wiersz.NettoSprzedazOo = nettoSprzedazOo;
            nettoDostawaImport = new decimal(ROUND(*(double*)((byte*)source + 224), 2));
            wiersz.NettoDostawaImport = nettoDostawaImport;
            vatDostawaImport = new decimal(ROUND(*(double*)((byte*)source + 232), 2));
            wiersz.VatDostawaImport = vatDostawaImport;
            nettoZakupOo = new decimal(ROUND(*(double*)((byte*)source + 240), 2));
            wiersz.NettoZakupOo = nettoZakupOo;
            vatZakupOo = new decimal(ROUND(*(double*)((byte*)source + 248), 2));
            wiersz.VatZakupOo = vatZakupOo;
            // The last four fields, from 256 to 280, hold VAT amounts with no matching net value.
            vatSpisZNatury = new decimal(ROUND(*(double*)((byte*)source + 256), 2));
            wiersz.VatSpisZNatury = vatSpisZNatury;
            vatZwrotZakupKas = new decimal(ROUND(*(double*)((byte*)source + 264), 2));
            wiersz.VatZwrotZakupKas = vatZwrotZakupKas;
            vatSrodkiTransportuWnt = new decimal(ROUND(*(double*)((byte*)source + 272), 2));
            wiersz.VatSrodkiTransportuWnt = vatSrodkiTransportuWnt;
            vatPaliwaSilnikoweWnt = new decimal(ROUND(*(double*)((byte*)source + 280), 2));
            wiersz.VatPaliwaSilnikoweWnt = vatPaliwaSilnikoweWnt;
            return wiersz;
        }

        /// <summary>
        /// Reads a VAT purchase row: supplier name at 0, address at 4, supplier id at 8, invoice
        /// number at 12, purchase and receipt dates at 16 and 20, then eight doubles from 24 to 80.
        /// Properties are assigned in a different order from the memory layout.
        /// </summary>
        internal static unsafe JPKZakupWiersz dmz(JpkVatZakupConverter* e, SJpkVatZakupWiersz* source)
        {
            JPKZakupWiersz wiersz = new JPKZakupWiersz();
            decimal korektaUlgaZleDlugi;
            decimal ulgaZleDlugi;
            decimal korektaTowaryUslugi;
            decimal korektaSrodkiTrwale;
            decimal vatTowaryUslugi;
            decimal nettoTowaryUslugi;
            decimal vatSrodkiTrwale;
            decimal nettoSrodkiTrwale;
            DateTime dataWplywuFaktury;
            DateTime dataZakupu = djj(*(FF_DATE*)((byte*)source + 16));
            wiersz.DataZakupu = dataZakupu;
            dataWplywuFaktury = djj(*(FF_DATE*)((byte*)source + 20));
            wiersz.DataWplywuFaktury = dataWplywuFaktury;
            wiersz.NrFaktury = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            wiersz.NrIdWystawcy = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            wiersz.NazwaWystawcy = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)source));
            wiersz.AdresWystawcy = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            // The doubles come in net/VAT pairs: fixed assets at 24 and 32, and goods and services
            // at 40 and 48. After them come the two corrections at 56 and 64, then the bad-debt
            // relief and its correction at 72 and 80.
            nettoSrodkiTrwale = new decimal(ROUND(*(double*)((byte*)source + 24), 2));
            wiersz.NettoSrodkiTrwale = nettoSrodkiTrwale;
            vatSrodkiTrwale = new decimal(ROUND(*(double*)((byte*)source + 32), 2));
            wiersz.VatSrodkiTrwale = vatSrodkiTrwale;
            nettoTowaryUslugi = new decimal(ROUND(*(double*)((byte*)source + 40), 2));
            wiersz.NettoTowaryUslugi = nettoTowaryUslugi;
            vatTowaryUslugi = new decimal(ROUND(*(double*)((byte*)source + 48), 2));
            wiersz.VatTowaryUslugi = vatTowaryUslugi;
            korektaSrodkiTrwale = new decimal(ROUND(*(double*)((byte*)source + 56), 2));
            wiersz.KorektaSrodkiTrwale = korektaSrodkiTrwale;
            korektaTowaryUslugi = new decimal(ROUND(*(double*)((byte*)source + 64), 2));
            wiersz.KorektaTowaryUslugi = korektaTowaryUslugi;
            ulgaZleDlugi = new decimal(ROUND(*(double*)((byte*)source + 72), 2));
            wiersz.UlgaZleDlugi = ulgaZleDlugi;
            korektaUlgaZleDlugi = new decimal(ROUND(*(double*)((byte*)source + 80), 2));
            wiersz.KorektaUlgaZleDlugi = korektaUlgaZleDlugi;
            return wiersz;
        }

        /// <summary>
        /// Reads a bank statement row: operation date at 0, counterparty name and description at 4
        /// and 8, and the amount double at 12.
        /// </summary>
        internal static unsafe JPKWyciagWiersz dna(JpkWbConverter* e, SJpkWyciagWiersz* source)
        {
            JPKWyciagWiersz wiersz = new JPKWyciagWiersz();
            decimal kwotaOperacji;
            DateTime dataOperacji = djj(*(FF_DATE*)source);
            wiersz.DataOperacji = dataOperacji;
            wiersz.NazwaPodmiotu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            wiersz.OpisOperacji = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            kwotaOperacji = new decimal(ROUND(*(double*)((byte*)source + 12), 2));
            wiersz.KwotaOperacji = kwotaOperacji;
            return wiersz;
        }

        /// <summary>
        /// Reads the single double at offset 0 into SaldoPoczatkowe. No other JPKSalda property is
        /// assigned here.
        /// </summary>
        internal static unsafe JPKSalda dnb(JpkWbSaldoConverter* e, SJpkSaldo* source)
        {
            JPKSalda salda = new JPKSalda();
            decimal saldoPoczatkowe = new decimal(ROUND(*(double*)source, 2));
            salda.SaldoPoczatkowe = saldoPoczatkowe;
            return salda;
        }

        /// <summary>
        /// Reads four consecutive doubles at 0, 8, 16 and 24: stocktaking value at the start and
        /// end of the year, cost of earning revenue, and income earned.
        /// </summary>
        internal static unsafe JPKPKPIRInfo dnc(JpkKpirInfoConverter* e, SJpkKpirInfo* source)
        {
            JPKPKPIRInfo info = new JPKPKPIRInfo();
            decimal osiagnietyDochod;
            decimal kosztyUzyskania;
            decimal spisKoniecRoku;
            decimal spisPoczatekRoku = new decimal(ROUND(*(double*)source, 2));
            info.SpisZNaturyPoczatekRoku = spisPoczatekRoku;
            spisKoniecRoku = new decimal(ROUND(*(double*)((byte*)source + 8), 2));
            info.SpisZNaturyKoniecRoku = spisKoniecRoku;
            kosztyUzyskania = new decimal(ROUND(*(double*)((byte*)source + 16), 2));
            info.KosztyUzyskania = kosztyUzyskania;
            osiagnietyDochod = new decimal(ROUND(*(double*)((byte*)source + 24), 2));
            info.OsiagnietyDochod = osiagnietyDochod;
            return info;
        }

        /// <summary>
        /// Reads a stocktaking entry: an FF_DATE at offset 0 and the value double right after it at
        /// 4.
        /// </summary>
        internal static unsafe JPKPKPIRSpis dnd(JpkKpirSpisConverter* e, SJpkKpirSpis* source)
        {
            JPKPKPIRSpis spis = new JPKPKPIRSpis();
            decimal wartoscSpisu;
            DateTime dataSpisu = djj(*(FF_DATE*)source);
            spis.DataSpisu = dataSpisu;
            wartoscSpisu = new decimal(ROUND(*(double*)((byte*)source + 4), 2));
            spis.WartoscSpisu = wartoscSpisu;
            return spis;
        }

        /// <summary>
        /// Reads a revenue and expense book row: date at 0, four strings from 4 to 16, amount
        /// doubles in 8-byte steps from 20 to 76, then two strings at 84 and 88. The two totals are
        /// not stored in the record; they are computed from their parts.
        /// </summary>
        internal static unsafe JPKPKPIRWiersz dne(JpkKpirConverter* e, SJpkKpirWiersz* source)
        {
            JPKPKPIRWiersz wiersz = new JPKPKPIRWiersz();
            decimal wartoscKosztu;
            decimal wydatkiPoleWolne;
            decimal wydatkiPozostale;
            decimal wydatkiWynagrodzenia;
            decimal kosztyUboczneZakupu;
            decimal zakupTowaryHandlowe;
            decimal przychodPozostale;
            decimal przychodTowaryUslugi;
            decimal przychodRazem;
            decimal wydatkiRazem;
            DateTime dataZdarzenia = djj(*(FF_DATE*)source);
            wiersz.DataZdarzenia = dataZdarzenia;
            wiersz.NrDowodu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            wiersz.KontrahentFirma = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            wiersz.KontrahentAdres = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            wiersz.OpisZdarzenia = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 16)));
            przychodTowaryUslugi = new decimal(ROUND(*(double*)((byte*)source + 20), 2));
            wiersz.PrzychodTowaryUslugi = przychodTowaryUslugi;
            przychodPozostale = new decimal(ROUND(*(double*)((byte*)source + 28), 2));
            wiersz.PrzychodPozostale = przychodPozostale;
            // PrzychodRazem is summed in decimal from the two values already converted, e.g.
            // 1200.10 + 35.50 gives 1235.60. It reads both parts back from the row, so it must
            // come after they are assigned.
            przychodRazem = wiersz.PrzychodTowaryUslugi + wiersz.PrzychodPozostale;
            wiersz.PrzychodRazem = przychodRazem;
            zakupTowaryHandlowe = new decimal(ROUND(*(double*)((byte*)source + 36), 2));
            wiersz.ZakupTowaryHandlowe = zakupTowaryHandlowe;
            kosztyUboczneZakupu = new decimal(ROUND(*(double*)((byte*)source + 44), 2));
            wiersz.KosztyUboczneZakupu = kosztyUboczneZakupu;
            wydatkiWynagrodzenia = new decimal(ROUND(*(double*)((byte*)source + 52), 2));
            wiersz.WydatkiWynagrodzenia = wydatkiWynagrodzenia;
            wydatkiPozostale = new decimal(ROUND(*(double*)((byte*)source + 60), 2));
            wiersz.WydatkiPozostale = wydatkiPozostale;
            // WydatkiRazem adds only wages (offset 52) and other expenses (offset 60). Goods
            // purchases at 36 and incidental purchase costs at 44 are not part of this total.
            wydatkiRazem = wiersz.WydatkiWynagrodzenia + wiersz.WydatkiPozostale;
            wiersz.WydatkiRazem = wydatkiRazem;
            // The free-field expense at 68 and the cost value at 76 are not part of either total.
            wydatkiPoleWolne = new decimal(ROUND(*(double*)((byte*)source + 68), 2));
            wiersz.WydatkiPoleWolne = wydatkiPoleWolne;
            wartoscKosztu = new decimal(ROUND(*(double*)((byte*)source + 76), 2));
            wiersz.WartoscKosztu = wartoscKosztu;
            wiersz.OpisKosztu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 84)));
            wiersz.Uwagi = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 88)));
            return wiersz;
        }

        /// <summary>
        /// Reads a flat-rate revenue row: entry, revenue and receipt dates at 0, 4 and 8, the
        /// document number at 12, then one amount for each rate.
        /// </summary>
        internal static unsafe JPKEWPWiersz dnf(JpkEwpConverter* e, SJpkEwpWiersz* source)
        {
            JPKEWPWiersz wiersz = new JPKEWPWiersz();
            decimal kwotaStawki3;
            decimal kwotaStawki5;
            decimal kwotaStawki8;
            decimal kwotaStawki10;
            decimal kwotaStawki125;
            decimal kwotaStawki15;
            decimal kwotaStawki17;
            decimal kwotaStawki20;
            DateTime dataOtrzymaniaPrzychodu;
            DateTime dataPrzychodu;
            DateTime dataWpisu = djj(*(FF_DATE*)source);
            wiersz.DataWpisu = dataWpisu;
            dataPrzychodu = djj(*(FF_DATE*)((byte*)source + 4));
            wiersz.DataPrzychodu = dataPrzychodu;
            dataOtrzymaniaPrzychodu = djj(*(FF_DATE*)((byte*)source + 8));
            wiersz.DataOtrzymaniaPrzychodu = dataOtrzymaniaPrzychodu;
            wiersz.NrDowodu = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            // The rate amounts are at 16, 24, 32, 48, 64, 72, 80 and 88. The slots at 40 and 56
            // are not read, so the rate fields are not evenly spaced.
            kwotaStawki20 = new decimal(ROUND(*(double*)((byte*)source + 16), 2));
            wiersz.KwotaStawki20 = kwotaStawki20;
            kwotaStawki17 = new decimal(ROUND(*(double*)((byte*)source + 24), 2));
            wiersz.KwotaStawki17 = kwotaStawki17;
            kwotaStawki15 = new decimal(ROUND(*(double*)((byte*)source + 32), 2));
            wiersz.KwotaStawki15 = kwotaStawki15;
            kwotaStawki125 = new decimal(ROUND(*(double*)((byte*)source + 48), 2));
            wiersz.KwotaStawki125 = kwotaStawki125;
            kwotaStawki10 = new decimal(ROUND(*(double*)((byte*)source + 64), 2));
            wiersz.KwotaStawki10 = kwotaStawki10;
            kwotaStawki8 = new decimal(ROUND(*(double*)((byte*)source + 72), 2));
            wiersz.KwotaStawki8 = kwotaStawki8;
            kwotaStawki5 = new decimal(ROUND(*(double*)((byte*)source + 80), 2));
            wiersz.KwotaStawki5 = kwotaStawki5;
            kwotaStawki3 = new decimal(ROUND(*(double*)((byte*)source + 88), 2));
            wiersz.KwotaStawki3 = kwotaStawki3;
            return wiersz;
        }

        /// <summary>
        /// Reads a report record packed without alignment. After the 2-byte purpose at 28, the
        /// strings start at 30 and 34 and the creation date at 38.
        /// </summary>
        internal static unsafe JpkReportRecord dng(JpkRecordConverter* e, SJpkRaport* source)
        {
            JpkReportRecord record = new JpkReportRecord();
            // Id is the raw 4-byte integer at offset 0, read directly rather than through a
            // string.
            record.Id = *((int*)source);
            record.FileName = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 4)));
            record.FilePath = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 8)));
            record.FormCode = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 12)));
            record.Module = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 16)));
            DateTime createdDate;
            DateTime toDate;
            DateTime fromDate = djj(*(FF_DATE*)((byte*)source + 20));
            record.FromDate = fromDate;
            toDate = djj(*(FF_DATE*)((byte*)source + 24));
            record.ToDate = toDate;
            // The 2-byte unsigned field is reinterpreted as signed before it becomes the enum.
            // Values up to 32767 pass unchanged, while 65535 becomes -1.
            record.SubmittingPurpose = (JpkSubmittingPurpose)(short)(*((ushort*)((byte*)source + 28)));
            record.TaxPayerName = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 30)));
            record.TaxPayerNip = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 34)));
            createdDate = djj(*(FF_DATE*)((byte*)source + 38));
            record.CreatedDate = createdDate;
            return record;
        }

        /// <summary>
        /// Reads a report status record: id at 0, state integer at 4, sent date at 12, reference
        /// number at 16, code at 20, and description and details at 22 and 26. Bytes 8 to 11 are
        /// not read.
        /// </summary>
        internal static unsafe JpkReportState dnh(JpkStatusConverter* e, SJpkStatus* source)
        {
            JpkReportState state = new JpkReportState();
            DateTime sentDate;
            state.Id = *((int*)source);
            // Only the low 16 bits of the integer survive the cast to short, e.g. 0x00010002
            // becomes 2. That value is then taken as JpkStatus.
            state.InternalState = (JpkStatus)(short)(*((int*)((byte*)source + 4)));
            sentDate = djj(*(FF_DATE*)((byte*)source + 12));
            // SentDate always gets a value and is never null, because the DateTime that djj
            // returns is wrapped in the nullable.
            System.Nullable<DateTime> sentDateValue = sentDate;
            state.SentDate = sentDateValue;
            state.ReferenceNumber = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 16)));
            // Code is a 2-byte unsigned field reinterpreted as signed, so 40000 becomes -25536.
            state.Code = (short)(*((ushort*)((byte*)source + 20)));
            state.Description = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 22)));
            state.Details = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)source + 26)));
            return state;
        }
    }
