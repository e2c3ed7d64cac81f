/*
 * Wraps a native PwfConfigBtbaseRepository pointer and forwards record removal, by id or by
 * company id, to it, passing each returned status code to PwfRepositoryException.CheckCode.
 * Dispose releases nothing, so the native object's lifetime stays with whoever passed the pointer.
 */
using System;
using Sage.PL.PWF.Defs;
using Sage.PL.PWF.ApplicationLayer;

public class PwfConfigRepository : Sage.PL.PWF.Defs.IPwfConfigRepository, IDisposable
{
    private unsafe PwfConfigBtbaseRepository* repository;

    public unsafe PwfConfigRepository(PwfConfigBtbaseRepository* repository) : base()
    {
        this.repository = repository;
    }

    #region IPwfConfigRepository Members

    #region RemoveRecord
    public virtual unsafe void RemoveRecord(int id)
    {
        // Casting to uint makes a negative id wrap, so -1 reaches native code as 4294967295.
        int num = repository->RemoveRecord((uint)id);
        PwfRepositoryException.CheckCode(num);
    }
    #endregion

    #region RemoveRecordByCompanyId
    public virtual unsafe void RemoveRecordByCompanyId(int companyId)
    {
        int num = repository->RemoveRecordByCompanyId((uint)companyId);
        PwfRepositoryException.CheckCode(num);
    }
    #endregion

    #endregion

    #region IDisposable Members
    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
