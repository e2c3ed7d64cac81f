/*
 * Implements ILogRepository with empty methods: SaveException and SaveMessage discard their input,
 * so nothing logged through this class is stored, and Dispose holds no resources.
 */
using System;
using Sage.PL.SDrive.Defs;

public class PwfLogRepository : ILogRepository, IDisposable
{
    public PwfLogRepository()
        : base()
    {
    }

    public virtual void SaveException(Exception ex)
    {
    }

    public virtual void SaveMessage(string message)
    {
    }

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
