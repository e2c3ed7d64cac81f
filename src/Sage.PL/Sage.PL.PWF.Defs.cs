// Sage.PL.PWF.Defs: the PWF (Sage Drive) repositories' interfaces and records.
using System;
using System.Collections.Generic;
using Sage.PL.SDrive.Defs;

namespace Sage.PL.PWF.Defs
{
    public interface IPwfConfigRepository
    {
        void RemoveRecord(int id);
        void RemoveRecordByCompanyId(int companyId);
    }

    public interface IPwfTaskRepository
    {
        void RemoveRecord(int id);
        /// <summary>
        /// TasksManager calls this overload with its session's company id, its session id, and
        /// state 1 or 3.
        /// </summary>
        bool ExistsRecord(int CompanyId, int SessionId, short State);
        bool ExistsRecord(int CompanyId, short State);
        /// <summary>
        /// The ByType overloads take the states as an array, and this one also takes an SdFileId.
        /// </summary>
        bool ExistsRecordByType(int CompanyId, short TypeTask, int SdFileId, short[] States);
        bool ExistsRecordByType(int CompanyId, short TypeTask, short[] States);
    }

    public interface ISdFileRepository
    {
        /// <summary>
        /// A null literal as the second argument does not compile, because both overloads accept
        /// it; pass a typed sequence to pick one.
        /// </summary>
        IEnumerable<SdFileRecord> GetRecords(int companyId, IEnumerable<int> Ids);
        IEnumerable<SdFileRecord> GetRecords(int companyId, IEnumerable<string> fileNames);
        void RemoveRecord(int id);
        void UpdateInternalState(int id, short internalState);
        void UpdateInternalStateByCompany(int companyId, short internalState);
    }

    public interface IImportedDocuments
    {
    }

    public class PwfConfigRecord
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public string Configuration { get; set; }
    }

    /// <summary>
    /// State is the short that TasksManager compares with 1 and 3. The record carries both an int
    /// Id and a Guid GuidId.
    /// </summary>
    public class PwfTaskRecord
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public short State { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public double Progress { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public int SessionId { get; set; }
        public string UserName { get; set; }
        public int SdFileId { get; set; }
        public Guid GuidId { get; set; }
        public short TypeTask { get; set; }
        public string TaskCode { get; set; }
    }

    // A filter of Sage Drive files; a new filter sets no condition.
    public class SDFileRecordFilter
    {
        public string CommonDocumentNumber { get; set; }
        public short CommonInternalState { get; set; }
        public short CommonState { get; set; }
        /// <summary>
        /// The default here is -2, while the other short conditions start at 0.
        /// </summary>
        public short CommonCardIndex { get; set; } = -2;
        public short CommonDocumentKind { get; set; }
        public string CommonContractorName { get; set; }
        public string CommonContractorNIP { get; set; }
        /// <summary>
        /// Each filter gets its own RecordFrom and RecordTo, spanning DateTime.MinValue to
        /// DateTime.MaxValue on DocumentDate and FileCreationDate. Changing one filter's bounds
        /// leaves other filters alone, and the other fields of both records stay at their defaults.
        /// </summary>
        public SdFileRecord RecordFrom { get; set; } = new SdFileRecord { DocumentDate = DateTime.MinValue, FileCreationDate = DateTime.MinValue };
        public SdFileRecord RecordTo { get; set; } = new SdFileRecord { DocumentDate = DateTime.MaxValue, FileCreationDate = DateTime.MaxValue };
    }

    public class ImportedDocument
    {
    }
}
