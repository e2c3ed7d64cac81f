// Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Interfaces
using Sage.PL.Symfonia.TaxPayerRegistrySynchronization.DTO;

namespace Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Interfaces
{
    /// <summary>
    /// Loads and stores the contractor synchronization settings as one whole object; where they are
    /// kept is left to each implementation.
    /// </summary>
    public interface IContractorsSynchronizationSettingsRepository
    {
        ContractorsSynchronizationSettings GetContractorsSynchronizationSettings();
        void SaveContractorsSynchronizationSettings(ContractorsSynchronizationSettings settings);
    }
}
