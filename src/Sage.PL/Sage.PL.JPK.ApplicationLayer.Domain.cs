// Sage.PL.JPK.ApplicationLayer.Domain: the JPK report register, export data and parameter events.
using System;
using System.Collections.Generic;
using Sage.PL.JPK.ApplicationLayer.Schema;

namespace Sage.PL.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// Numbering starts at 1, so a SubmittingPurpose that is never set holds 0, which matches no
    /// member.
    /// </summary>
    public enum JpkSubmittingPurpose : short
    {
        Zlozenie = 1,
        Korekta = 2
    }

    /// <summary>
    /// Utworzony is 0, so a new JpkReportState is in this state until InternalState is set.
    /// </summary>
    public enum JpkStatus : short
    {
        Utworzony = 0,
        Wyslany = 1,
        Przyjety = 2,
        Odrzucony = 3
    }

    /// <summary>
    /// JpkFileRepository fills only FileName, FilePath and CreatedDate; every other property keeps
    /// its default.
    /// </summary>
    public class JpkReportRecord
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string FormCode { get; set; }
        public string Module { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public JpkSubmittingPurpose SubmittingPurpose { get; set; }
        public string TaxPayerName { get; set; }
        public string TaxPayerNip { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class JpkReportState
    {
        public int Id { get; set; }
        public JpkStatus InternalState { get; set; }
        /// <summary>
        /// SentDate is nullable, unlike the other dates here, so it can be left as null.
        /// </summary>
        public DateTime? SentDate { get; set; }
        public string ReferenceNumber { get; set; }
        public short Code { get; set; }
        public string Description { get; set; }
        public string Details { get; set; }
    }

    // The rows of a JPK export: SetFieldValue adds a field to the current record, SetLastField closes it.
    public class ExportDataContainer
    {
        /// <summary>
        /// Holds the fields of the record being built. SetLastField replaces the list rather than
        /// clearing it, because Records keeps a reference to the old list.
        /// </summary>
        private List<JpkFieldValue> current = new List<JpkFieldValue>();

        public IList<IList<JpkFieldValue>> Records { get; } = new List<IList<JpkFieldValue>>();

        public void SetFieldValue(JpkFieldValue value)
        {
            current.Add(value);
        }

        /// <summary>
        /// Fields added after the last call never reach Records: adding a, adding b, calling
        /// SetLastField, then adding c leaves one record [a, b] with c waiting. A call with no
        /// fields added stores an empty record.
        /// </summary>
        public void SetLastField()
        {
            Records.Add(current);
            current = new List<JpkFieldValue>();
        }
    }

    public class JpkExportParams
    {
        public string FilePath { get; set; }
    }

    public class AnnounceAccountEventArgs : EventArgs
    {
        public string Account { get; set; }
    }

    public class SelectDeclarationEventArgs : EventArgs
    {
        public int DeclarationId { get; set; }
    }

    public class JpkSubjectData
    {
    }
}
