using Xunit;

public unsafe class JpkTests
{
    [Fact]
    public void J1_SubjectRecordBecomesJpkPodmiot()
    {
        byte* record = (byte*)Module1.@new(56u);
        string[] texts = { "Firma Sp. z o.o.", "5260001246", null, "biuro@firma.pl", "PL", "mazowieckie", "Warszawa", "Warszawa",
            "Marszałkowska", "10", "5", "Warszawa", "00-001", "Warszawa" };
        for (int i = 0; i < texts.Length; i++)
            Module1.SetString((ATL.am*)(record + 4 * i), texts[i]);

        var podmiot = Module1.dmh(null, (SJpkPodmiot*)record);

        Assert.Equal("Firma Sp. z o.o.", podmiot.PelnaNazwa);
        Assert.Equal("5260001246", podmiot.NIP);
        Assert.Equal("biuro@firma.pl", podmiot.Email);
        Assert.Equal("Marszałkowska", podmiot.AdresPodmiotu.Ulica);
        Assert.Equal("00-001", podmiot.AdresPodmiotu.KodPocztowy);
        Assert.Equal("Warszawa", podmiot.AdresPodmiotu.Poczta);
    }
}
