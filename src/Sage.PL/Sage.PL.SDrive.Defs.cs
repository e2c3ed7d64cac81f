// Sage.PL.SDrive.Defs: Sage Drive's file record, log and connection state.
using System;

namespace Sage.PL.SDrive.Defs
{
    /// <summary>
    /// Disconnected is the first member, with value 0, so an unassigned field of this type reads
    /// Disconnected.
    /// </summary>
    public enum StateSdConnection
    {
        Disconnected,
        Connected
    }

    public interface ILogRepository
    {
    }

    /// <summary>
    /// A plain mutable record. GetRecord builds one from the native record, and SDFileRecordFilter
    /// uses two of them as bounds. Netto and Brutto are set separately and never derived from each
    /// other here, and the same holds for Version and AcceptedVersion.
    /// </summary>
    public class SdFileRecord
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string DocumentNumber { get; set; }
        /// <summary>
        /// DocumentDate and FileCreationDate are the two fields that SDFileRecordFilter bounds with
        /// DateTime.MinValue and DateTime.MaxValue.
        /// </summary>
        public DateTime DocumentDate { get; set; }
        public short DocumentKind { get; set; }
        public bool HasElectronicForm { get; set; }
        public short State { get; set; }
        public short CardIndex { get; set; }
        public short InternalState { get; set; }
        public DateTime FileCreationDate { get; set; }
        public DateTime FileUpdateDate { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public DateTime SynchronizationDate { get; set; }
        public int CompanyId { get; set; }
        public int DocumentId { get; set; }
        public short DocumentType { get; set; }
        public Guid DocumentGuid { get; set; }
        public short Version { get; set; }
        public short AcceptedVersion { get; set; }
        public string RealName { get; set; }
        public string CustomLabels { get; set; }
        public string ContractorName { get; set; }
        public string ContractorNIP { get; set; }
        public decimal Netto { get; set; }
        public decimal Brutto { get; set; }
        public string EvidenceNumberFK { get; set; }
        public string EvidenceNumberExternal { get; set; }
        public string DocumentExternalLink { get; set; }
        public DateTime DocumentAqcuireDate { get; set; }
    }
}
