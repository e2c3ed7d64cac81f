/*
 * Implements IImportedDocuments with nothing behind it: GetDocuments returns an empty sequence for
 * any filter, SynchronizeInDB does nothing, and Dispose only suppresses finalization.
 */
using System;
using System.Collections.Generic;
using Sage.PL.PWF.Defs;

public class ImportedDocuments : IImportedDocuments, IDisposable
{
    public ImportedDocuments()
        : base()
    {
    }

    #region IImportedDocuments Members

    public virtual IEnumerable<ImportedDocument> GetDocuments(SDFileRecordFilter filter)
    {
        return new ImportedDocument[]{};
    }

    public virtual void SynchronizeInDB()
    {
    }

    #endregion

    #region IDisposable Members

    protected virtual void Dispose(bool bDisposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
