/*
 * Adapts a native PwfTaskBtbaseRepository pointer to IPwfTaskRepository: removal passes the native
 * status code to PwfRepositoryException.CheckCode, while the existence checks turn the native
 * integer result into a bool, nonzero meaning found. The overloads that omit a session or file id
 * pass 0 in its place to the same native calls. Dispose frees nothing, so the pointer's owner
 * keeps the native object alive.
 */
using System;
using Sage.PL.PWF.ApplicationLayer;
using Sage.PL.PWF.Defs;

public class PwfTaskRepository : Sage.PL.PWF.Defs.IPwfTaskRepository, IDisposable
{
    private unsafe PwfTaskBtbaseRepository* repository;

    public unsafe PwfTaskRepository(PwfTaskBtbaseRepository* repository) : base()
    {
        this.repository = repository;
    }

    #region IPwfTaskRepository Members

    #region RemoveRecord
    public virtual unsafe void RemoveRecord(int id)
    {
        int num = repository->RemoveRecord((uint)id);
        PwfRepositoryException.CheckCode(num);
    }
    #endregion

    #region ExistsRecord
    public virtual unsafe bool ExistsRecord(int CompanyId, int SessionId, short State)
    {
        // Signed arguments are reinterpreted as unsigned before the native call, so a State of -1
        // arrives as 65535.
        bool bExists = repository->ExistsRecord((uint)CompanyId, (uint)SessionId, (ushort)State) != 0;
        return bExists;
    }
    #endregion

    #region ExistsRecord
    public virtual unsafe bool ExistsRecord(int CompanyId, short State)
    {
        // Passes 0 as the session id, the only difference from the three-argument overload.
        bool bExists = repository->ExistsRecord((uint)CompanyId, 0, (ushort)State) != 0;
        return bExists;
    }
    #endregion

    #region ExistsRecordByType
    public virtual unsafe bool ExistsRecordByType(int CompanyId, short TypeTask, int SdFileId, short[] States)
    {
        // A non-empty States array is checked one state at a time and returns true on the first
        // match; a null or empty array falls through to the state-less native query instead.
        if(States != null)
        {
            int i;
            int nCount = States.Length;

            if(nCount > 0)
            {
                for(i = 0; i < nCount; i++)
                {
                    if(repository->ExistsRecordByType((uint)CompanyId, (ushort)TypeTask, (uint)SdFileId, (ushort)States[i]) != 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        bool bExists = repository->ExistsRecordByType((uint)CompanyId, (ushort)TypeTask, (uint)SdFileId) != 0;
        return bExists;
    }
    #endregion

    #region ExistsRecordByType
    /// <summary>
    /// Same as the overload above, with 0 in place of the file id.
    /// </summary>
    public virtual unsafe bool ExistsRecordByType(int CompanyId, short TypeTask, short[] States)
    {
        if(States != null)
        {
            int i;
            int nCount = States.Length;

            if(nCount > 0)
            {
                for(i = 0; i < nCount; i++)
                {
                    if(repository->ExistsRecordByType((uint)CompanyId, (ushort)TypeTask, 0, (ushort)States[i]) != 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        bool bExists = repository->ExistsRecordByType((uint)CompanyId, (ushort)TypeTask, 0) != 0;
        return bExists;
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
