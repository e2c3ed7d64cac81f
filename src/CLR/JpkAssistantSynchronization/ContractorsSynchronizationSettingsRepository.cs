/*
 * Builds contractor synchronization settings from a Module1 call whose integer result is cast
 * directly to BankAccountVerification, so the enum's numeric values decide how each returned
 * number is read. Saving is empty, so settings passed to it are not persisted.
 */
using Sage.PL.Symfonia.TaxPayerRegistrySynchronization.DTO;
using Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Interfaces;
using Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Enums;


namespace CLR_ContractorsSynchronizationService
{
	class ContractorsSynchronizationSettingsRepository : IContractorsSynchronizationSettingsRepository
	{
		public virtual ContractorsSynchronizationSettings GetContractorsSynchronizationSettings()
		{
            ContractorsSynchronizationSettings settings = new ContractorsSynchronizationSettings();
            int get = (int)Module1.SprawdzanieRachunkuBankowegoKontrahentaKAS();
            settings.BankAccountVerification = (BankAccountVerification)get;

            return settings;
		}

        public virtual void SaveContractorsSynchronizationSettings(ContractorsSynchronizationSettings settings)
        {
        }
	}
}
