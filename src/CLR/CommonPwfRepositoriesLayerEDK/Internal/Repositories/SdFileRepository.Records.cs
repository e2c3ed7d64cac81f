/*
 * Looks up one native file record, either by id or by company id and file name, and converts it
 * with Module1.ToSdFileRecord; when FindRecord returns null, the method returns null.
 */
using Sage.PL.SDrive.Defs;

public partial class SdFileRepository
{
    private unsafe SdFileRecord GetRecord(int id)
    {
        SPwfFile* record = repository->FindRecord((uint)id);
        return record != null ? Module1.ToSdFileRecord(record) : null;
    }

    private unsafe SdFileRecord GetRecord(int companyId, string fileName)
    {
        SPwfFile* record = repository->FindRecord((uint)companyId, fileName);
        return record != null ? Module1.ToSdFileRecord(record) : null;
    }
}
