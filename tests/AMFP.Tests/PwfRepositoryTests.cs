/*
 * Tests the PWF repositories over record files opened with BtrieveFile. Each repository is created
 * on a file and its managed interface fetched. Queries and removals then run against the records,
 * and a destroy call releases the repository. Converters map native structs at fixed offsets to
 * managed records, with unwritten dates becoming PwfConversionSettings.MinDate. Query objects free
 * their list roots by zeroing them, and a record filter and the status-code check are covered as
 * well.
 */
using System;
using System.Linq;
using Sage.PL.PWF.ApplicationLayer;
using Sage.PL.PWF.Defs;
using Sage.PL.SDrive.Defs;
using Xunit;

// PWF configuration, task and Sage Drive file records in Btrieve files.
public unsafe class PwfRepositoryTests
{
    private static readonly DateTime March31 = new DateTime(2024, 3, 31);

    private static CXBtbase* ConfigFile(params (int id, int company)[] records)
    {
        // Fills a file of 20-byte config records, with the id at 0, the company at 4 and the
        // configuration text at 16.
        CXBtbase* file = BtrieveFile.Open(20u);
        foreach (var (id, company) in records)
        {
            byte* record = Native.Record(20u);
            *(int*)record = id;
            *(int*)(record + 4) = company;
            Native.Text(record, 16, "<config id=\"" + id + "\"/>");
            BtrieveFile.Of(file).Insert(record);
        }
        return file;
    }

    /// <summary>
    /// Returns the ids in file order, read from the first int of each record.
    /// </summary>
    private static int[] Ids(CXBtbase* file) => BtrieveFile.Of(file).Records.Select(r => *(int*)r).ToArray();

    [Fact]
    public void ConfigRecordsRemovedByIdAndByCompany()
    {
        CXBtbase* file = ConfigFile((1, 5), (2, 5), (3, 6), (4, 5));
        CBtbaseRepository* repository = Module1.CreatePwfConfigBtbaseRepository(file);
        IPwfConfigRepository configs = Module1.GetConfigRepository((PwfConfigBtbaseRepository*)repository);

        configs.RemoveRecord(2);
        Assert.Equal(new[] { 1, 3, 4 }, Ids(file));
        // Removing an id that is not there leaves the file unchanged and does not throw.
        configs.RemoveRecord(99);
        Assert.Equal(new[] { 1, 3, 4 }, Ids(file));
        // Removing by company drops ids 1 and 4, the rest of company 5.
        configs.RemoveRecordByCompanyId(5);
        Assert.Equal(new[] { 3 }, Ids(file));
        Module1.DestroyPwcBtbaseRepository((CPwcBtbaseRepository*)repository);
    }

    [Fact]
    public void ConfigRecordConversion_ZeroDateIsMinDate()
    {
        byte* record = Native.Record(20u);
        // The record is initialised before its fields are written. The update date is never set,
        // so it converts to MinDate.
        Module1.InitializePwfConfigRecord((SPwfConfig*)record);
        *(int*)record = 8;
        *(int*)(record + 4) = 5;
        Native.Date(record, 8, March31);
        Native.Text(record, 16, "<config/>");
        var target = new PwfConfigRecord { CompanyId = 5 };

        PwfConfigRecord config = Module1.ToPwfConfigRecord((SPwfConfig*)record);
        // CopyRecordKeys fills the id and both dates of an existing record.
        Module1.CopyRecordKeys((SPwfConfig*)record, target);
        Module1.DestroyPwfConfigRecord((SPwfConfig*)record);

        Assert.Equal((8, 5, March31, PwfConversionSettings.MinDate, "<config/>"), (config.Id, config.CompanyId, config.CreationDate, config.UpdateDate, config.Configuration));
        Assert.Equal((8, March31, PwfConversionSettings.MinDate), (target.Id, target.CreationDate, target.UpdateDate));
        // Destroying the record zeroes its configuration text slot at 16.
        Assert.Equal(0, *(int*)(record + 16));
    }

    /// <summary>
    /// Task layout: id at 0, company at 4, state at 8, session at 38, file id at 46 and type at 50.
    /// </summary>
    private static byte* TaskRecord(int id, int company, short state, int session, int sdFile, short type)
    {
        byte* record = Native.Record(72u);
        *(int*)record = id;
        *(int*)(record + 4) = company;
        *(short*)(record + 8) = state;
        *(int*)(record + 38) = session;
        *(int*)(record + 46) = sdFile;
        *(short*)(record + 50) = type;
        return record;
    }

    /// <summary>
    /// Tasks 1 and 2 are in company 5 with type 2, and task 2 is in state 3 with session 101. Task
    /// 3 is in company 6 with type 4 and state 1.
    /// </summary>
    private static CXBtbase* TaskFile()
    {
        CXBtbase* file = BtrieveFile.Open(72u);
        BtrieveFile.Of(file).Insert(TaskRecord(1, 5, 1, 100, 10, 2));
        BtrieveFile.Of(file).Insert(TaskRecord(2, 5, 3, 101, 11, 2));
        BtrieveFile.Of(file).Insert(TaskRecord(3, 6, 1, 100, 12, 4));
        return file;
    }

    [Fact]
    public void TaskRecordsFoundBySessionAndByType()
    {
        CXBtbase* file = TaskFile();
        CBtbaseRepository* repository = Module1.CreatePwfTaskBtbaseRepository(file);
        IPwfTaskRepository tasks = Module1.elk((PwfTaskBtbaseRepository*)repository);

        // Company, session and state must all match. Task 2 has session 101 but state 3, so the
        // second check fails.
        Assert.True(tasks.ExistsRecord(5, 100, 1));
        Assert.False(tasks.ExistsRecord(5, 101, 1));
        // The two-argument form matches company and state: company 5 has task 2 in state 3, and
        // company 6 has no task in that state.
        Assert.True(tasks.ExistsRecord(5, 3));
        Assert.False(tasks.ExistsRecord(6, 3));
        // These match by company, type and file id, then by a list of states. File 11 is task 2 in
        // state 3, so a list holding 3 matches. An empty list still finds task 1. File 12 belongs
        // to company 6, so the last call fails.
        Assert.True(tasks.ExistsRecordByType(5, 2, 11, new short[] { 1, 3 }));
        Assert.False(tasks.ExistsRecordByType(5, 2, 11, new short[] { 1, 2 }));
        Assert.True(tasks.ExistsRecordByType(5, 2, 10, new short[0]));
        Assert.False(tasks.ExistsRecordByType(5, 2, 12, null));
        // Without a file id, company 6 has a type-4 task in state 1 but no type-2 task.
        Assert.True(tasks.ExistsRecordByType(6, 4, new short[] { 1 }));
        Assert.False(tasks.ExistsRecordByType(6, 2, new short[0]));
        tasks.RemoveRecord(1);
        Assert.Equal(new[] { 2, 3 }, Ids(file));
        Module1.eli((CPwtBtbaseRepository*)repository);
    }

    [Fact]
    public void TaskRecordConversionAndStartedQuery()
    {
        // Description, start date, progress, update date, user, GUID and code go at 10, 14, 22,
        // 34, 42, 52 and 68. The end date is left unset and converts to MinDate.
        byte* record = TaskRecord(9, 5, 3, 100, 10, 2);
        Native.Text(record, 10, "Import");
        Native.Date(record, 14, March31);
        *(double*)(record + 22) = 0.75;
        Native.Date(record, 34, March31);
        Native.Text(record, 42, "Jan");
        Guid guid = Guid.NewGuid();
        *(Guid*)(record + 52) = guid;
        Native.Text(record, 68, "IMP");
        byte* query = Native.Record(16u);
        // The query's task list root sits at offset 12, and elo frees it by zeroing the slot.
        Module1.CreateTaskRecordsRoot((TaskRecordsRoot*)(query + 12));

        PwfTaskRecord task = Module1.ToPwfTaskRecord((SPwfTask*)record);
        Module1.elo((QPwfTaskStarted*)query);

        Assert.Equal((9, 5, (short)3, "Import", March31, 0.75, 100, "Jan", 10, guid, (short)2, "IMP"),
            (task.Id, task.CompanyId, task.State, task.Description, task.StartDate, task.Progress, task.SessionId, task.UserName, task.SdFileId, task.GuidId, task.TypeTask, task.TaskCode));
        Assert.Equal((PwfConversionSettings.MinDate, March31), (task.EndDate, task.UpdateDate));
        Assert.Equal(0, *(int*)(query + 12));
    }

    /// <summary>
    /// File layout: id at 0, name at 4, internal state at 20 and company at 80.
    /// </summary>
    private static byte* FileRecord(int id, int company, string name, short internalState)
    {
        byte* record = Native.Record(132u);
        *(int*)record = id;
        Native.Text(record, 4, name);
        *(int*)(record + 20) = internalState;
        *(int*)(record + 80) = company;
        return record;
    }

    [Fact]
    public void FileRecordsReadByIdsAndNames_StatesUpdated_RecordRemoved()
    {
        CXBtbase* file = BtrieveFile.Open(132u);
        BtrieveFile.Of(file).Insert(FileRecord(1, 5, "a.pdf", 0));
        BtrieveFile.Of(file).Insert(FileRecord(2, 5, "b.pdf", 0));
        BtrieveFile.Of(file).Insert(FileRecord(3, 6, "a.pdf", 0));
        CBtbaseRepository* repository = Module1.CreatePwfFileBtbaseRepository(file);
        ISdFileRepository files = Module1.emy((PwfFileBtbaseRepository*)repository);

        // A lookup by id returns records in the requested order and skips missing ids, and record
        // 3 comes back although its company is 6. A lookup by name matches only company 5, so
        // a.pdf gives record 1, not 3.
        Assert.Equal(new[] { 3, 1 }, files.GetRecords(5, new[] { 3, 7, 1 }).Select(f => f.Id));
        Assert.Equal(new[] { 2, 1 }, files.GetRecords(5, new[] { "b.pdf", "c.pdf", "a.pdf" }).Select(f => f.Id));
        files.UpdateInternalState(2, 4);
        // Updates one record by id, then every record of company 6, leaving record 1 at 0.
        files.UpdateInternalStateByCompany(6, 7);
        Assert.Equal(new short[] { 0, 4, 7 }, files.GetRecords(0, new[] { 1, 2, 3 }).Select(f => f.InternalState));
        files.RemoveRecord(1);
        // The second removal of the same id changes nothing and does not throw.
        files.RemoveRecord(1);
        Assert.Equal(new[] { 2, 3 }, Ids(file));
        Module1.emw((CPwfBtbaseRepository*)repository);
    }

    [Fact]
    public void FileRecordConversionReadsEveryField()
    {
        byte* record = FileRecord(4, 5, "fv.pdf", 2);
        // Every other field gets a value. Dates go at 8, 36, 54 and 128, texts at 32, 84, 92, 96,
        // 116 and 124, and net and gross doubles at 100 and 108. The electronic-form int at 42 is
        // set to 1.
        Native.Date(record, 8, March31);
        *(int*)(record + 16) = 1;
        *(int*)(record + 24) = 3;
        *(ushort*)(record + 28) = 2;
        *(ushort*)(record + 30) = 1;
        Native.Text(record, 32, "FV/4");
        Native.Date(record, 36, March31);
        *(ushort*)(record + 40) = 6;
        *(int*)(record + 42) = 1;
        Native.Date(record, 54, March31);
        Guid guid = Guid.NewGuid();
        *(Guid*)(record + 58) = guid;
        *(ushort*)(record + 74) = 9;
        *(int*)(record + 76) = 77;
        Native.Text(record, 84, "faktura.pdf");
        Native.Text(record, 92, "Kontrahent");
        Native.Text(record, 96, "5260001246");
        *(double*)(record + 100) = 100.5;
        *(double*)(record + 108) = 123.62;
        Native.Text(record, 116, "K/1");
        Native.Text(record, 124, "https://drive/4");
        Native.Date(record, 128, March31);
        var keys = new SdFileRecord();

        SdFileRecord sd = Module1.ToSdFileRecord((SPwfFile*)record);
        Module1.CopyRecordKeys((SPwfFile*)record, keys);

        Assert.Equal((4, "fv.pdf", March31, (short)1, (short)2, (short)3, (short)2, (short)1, "FV/4", March31, (short)6, true),
            (sd.Id, sd.FileName, sd.FileCreationDate, sd.State, sd.InternalState, sd.CardIndex, sd.Version, sd.AcceptedVersion, sd.DocumentNumber, sd.DocumentDate, sd.DocumentKind, sd.HasElectronicForm));
        // CreationDate is never written and converts to MinDate, and the unwritten external
        // evidence number reads as an empty string.
        Assert.Equal((PwfConversionSettings.MinDate, March31, guid, (short)9, 77, 5, "faktura.pdf", "Kontrahent", "5260001246", 100.5m, 123.62m),
            (sd.CreationDate, sd.SynchronizationDate, sd.DocumentGuid, sd.DocumentType, sd.DocumentId, sd.CompanyId, sd.RealName, sd.ContractorName, sd.ContractorNIP, sd.Netto, sd.Brutto));
        Assert.Equal(("K/1", "", "https://drive/4", March31), (sd.EvidenceNumberFK, sd.EvidenceNumberExternal, sd.DocumentExternalLink, sd.DocumentAqcuireDate));
        // The key copy fills the id and the creation date.
        Assert.Equal((4, PwfConversionSettings.MinDate), (keys.Id, keys.CreationDate));
    }

    [Fact]
    public void FileQueriesFreeTheirListRoots()
    {
        byte* all = Native.Record(8u), byState = Native.Record(16u);
        // Each query keeps its file list root at a different offset: 4 for all files and 12 for
        // the by-state query.
        Module1.CreateSdFileRecordsRoot((SdFileRecordsRoot*)(all + 4));
        Module1.CreateSdFileRecordsRoot((SdFileRecordsRoot*)(byState + 12));

        Module1.ena((QPwfAll*)all);
        Module1.ene((QPwfByState*)byState);

        Assert.Equal((0, 0), (*(int*)(all + 4), *(int*)(byState + 12)));
    }

    [Fact]
    public void FilterKeepsOnlyFilesThatMeetEveryCondition()
    {
        byte* record = FileRecord(1, 5, "fv.pdf", 2);
        *(int*)(record + 16) = 1;
        *(int*)(record + 24) = 0;
        Native.Text(record, 32, "FV/1");
        Native.Date(record, 36, March31);
        *(ushort*)(record + 40) = 6;
        Native.Text(record, 92, "Kontrahent");
        Native.Text(record, 96, "5260001246");
        Native.Date(record, 8, March31);
        SPwfFile* file = (SPwfFile*)record;
        DateTime before = March31.AddDays(-1), after = March31.AddDays(1);
        // The date bounds are inclusive, so a document dated March 31 passes both From and To set
        // to that day.
        var conditions = new (Action<SDFileRecordFilter> meets, Action<SDFileRecordFilter> fails)[]
        {
            (f => f.CommonDocumentNumber = "FV/1", f => f.CommonDocumentNumber = "FV/2"),
            (f => f.CommonInternalState = 2, f => f.CommonInternalState = 3),
            (f => f.CommonState = 1, f => f.CommonState = 2),
            (f => f.CommonCardIndex = 0, f => f.CommonCardIndex = -1),
            (f => f.CommonDocumentKind = 6, f => f.CommonDocumentKind = 7),
            (f => f.CommonContractorName = "Kontrahent", f => f.CommonContractorName = "Inny"),
            (f => f.CommonContractorNIP = "5260001246", f => f.CommonContractorNIP = "1111111111"),
            (f => f.RecordFrom.DocumentDate = March31, f => f.RecordFrom.DocumentDate = after),
            (f => f.RecordTo.DocumentDate = March31, f => f.RecordTo.DocumentDate = before),
            (f => f.RecordFrom.FileCreationDate = before, f => f.RecordFrom.FileCreationDate = after),
            (f => f.RecordTo.FileCreationDate = after, f => f.RecordTo.FileCreationDate = before),
        };

        // A null filter and a default filter both keep the file. Each pair below sets one
        // condition to a matching value and to a failing one.
        Assert.True(Module1.enc(null, file, null));
        Assert.True(Module1.enc(null, file, new SDFileRecordFilter()));
        foreach (var (meets, fails) in conditions)
        {
            var kept = new SDFileRecordFilter();
            var dropped = new SDFileRecordFilter();
            meets(kept);
            fails(dropped);
            Assert.True(Module1.enc(null, file, kept));
            Assert.False(Module1.enc(null, file, dropped));
        }
    }

    [Fact]
    public void StatusCodesZeroFourNinePass_OthersThrowWithTheCode()
    {
        foreach (int code in new[] { 0, 4, 9 })
        {
            // Codes 0, 4 and 9 come back unchanged without throwing, and the other codes tested
            // throw with the code attached.
            Assert.Equal(code, Module1.CheckRepositoryErrorCode(code));
            PwfRepositoryException.CheckCode(code);
        }
        Assert.Equal(5, Assert.Throws<RepositoryException>(() => Module1.CheckRepositoryErrorCode(5)).Code);
        Assert.Equal(80, Assert.Throws<PwfRepositoryException>(() => PwfRepositoryException.CheckCode(80)).Code);
    }
}
