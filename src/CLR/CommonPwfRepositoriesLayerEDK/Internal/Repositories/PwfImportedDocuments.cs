/*
 * Holds a native CDocumentsFromPwfRepository pointer, set once by the constructor, behind the
 * IImportedDocuments interface.
 */
using Sage.PL.PWF.Defs;

public class PwfImportedDocuments : IImportedDocuments
{
    private unsafe CDocumentsFromPwfRepository* repositoryFromApp;

    public unsafe PwfImportedDocuments(CDocumentsFromPwfRepository* rep)
        : base()
    {
        this.repositoryFromApp = rep;
    }
}
