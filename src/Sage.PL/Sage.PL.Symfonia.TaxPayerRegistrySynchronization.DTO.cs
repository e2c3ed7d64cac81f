// Sage.PL.Symfonia.TaxPayerRegistrySynchronization.DTO: white-list settings and search parameters.
using Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Enums;

namespace Sage.PL.Symfonia.TaxPayerRegistrySynchronization.DTO
{
    /// <summary>
    /// Holds only the bank account verification setting, a BankAccountVerification value that can
    /// still be changed after construction.
    /// </summary>
    public class ContractorsSynchronizationSettings
    {
        public BankAccountVerification BankAccountVerification { get; set; }
    }

    public class SearchParams
    {
        /// <summary>
        /// Six string arguments come in a row, so swapping nip and regon, for example, still
        /// compiles. Date is a string as well, so its format is whatever the caller passes. The
        /// object cannot be changed after construction.
        /// </summary>
        public SearchParams(int contractorId, string nip, string regon, string accountNumber, string name, string city, string date)
        {
            ContractorId = contractorId;
            Nip = nip;
            Regon = regon;
            AccountNumber = accountNumber;
            Name = name;
            City = city;
            Date = date;
        }

        public int ContractorId { get; }
        public string Nip { get; }
        public string Regon { get; }
        public string AccountNumber { get; }
        public string Name { get; }
        public string City { get; }
        public string Date { get; }
    }
}
