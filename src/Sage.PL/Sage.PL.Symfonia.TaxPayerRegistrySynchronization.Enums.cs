// Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Enums
namespace Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Enums
{
    /// <summary>
    /// Explicit values 0, 1 and 2 fix how an int casts to each member.
    /// </summary>
    public enum BankAccountVerification
    {
        None = 0,
        Warn = 1,
        Block = 2
    }
}
