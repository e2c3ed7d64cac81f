/*
 * Adapts a native PwfFileBtbaseRepository pointer to ISdFileRepository: removal and internal-state
 * updates forward to native calls and pass each status code to PwfRepositoryException.CheckCode.
 * Both GetRecords overloads build a list by calling GetRecord once per id or file name and
 * skipping null results, so missing entries shrink the result instead of failing it. Dispose frees
 * nothing.
 */
using System;
using System.Collections.Generic;
using Sage.PL.SDrive.Defs;
using Sage.PL.PWF.ApplicationLayer;
using Sage.PL.PWF.Defs;

public partial class SdFileRepository : Sage.PL.PWF.Defs.ISdFileRepository, IDisposable
{
    private unsafe PwfFileBtbaseRepository* repository;

    public unsafe SdFileRepository(PwfFileBtbaseRepository* repository) : base()
    {
        this.repository = repository;
    }

    #region ISdFileRepository Members

    #region GetRecords
    public virtual IEnumerable<SdFileRecord> GetRecords(int companyId, IEnumerable<int> Ids)
    {
        List<SdFileRecord> listRecords = new List<SdFileRecord>();

        // A null Ids throws from the foreach; an empty one yields an empty list.
        foreach(int id in Ids)
        {
            SdFileRecord sdFileRecord = GetRecord(id);
            if(sdFileRecord == null) continue;
            listRecords.Add(sdFileRecord);
        }

        return listRecords;
    }
    #endregion

    #region GetRecords
    public virtual IEnumerable<SdFileRecord> GetRecords(int companyId, IEnumerable<string> fileNames)
    {
        List<SdFileRecord> listRecords = new List<SdFileRecord>();

        foreach(string fileName in fileNames)
        {
            // GetRecord runs twice for each name that is found, once for the null test and once to
            // fetch the record that is added.
            if(GetRecord(companyId, fileName) == null) continue;
            listRecords.Add(GetRecord(companyId, fileName));
        }

        return listRecords;
    }
    #endregion

    #region RemoveRecord
    public virtual unsafe void RemoveRecord(int id)
    {
        int num = repository->RemoveRecord((uint)id);
        PwfRepositoryException.CheckCode(num);
    }
    #endregion

    #region UpdateInternalState
    public virtual unsafe void UpdateInternalState(int id, short internalState)
    {
        // The short is cast straight to NPwfInternalState; the cast does not check that the value
        // is one the enum defines.
        int num = repository->UpdateInternalState((uint)id, (NPwfInternalState)internalState);
        PwfRepositoryException.CheckCode(num);
    }
    #endregion

    #region UpdateInternalStateByCompany
    public virtual unsafe void UpdateInternalStateByCompany(int companyId, short internalState)
    {
        int num = repository->UpdateInternalStateByCompany((uint)companyId, (NPwfInternalState)internalState);
        PwfRepositoryException.CheckCode(num);
    }
    #endregion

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
