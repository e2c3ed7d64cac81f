// Stand-in for the native PWF / Sage Drive half of AMFP (MFC over Btrieve, not in the repository): its records,
// Btrieve repositories, services, list windows and the PWF control object; and for the Sage Drive client (Pwf,
// SecurityService, DocumentService), a server that can't be had: it keeps its state in memory.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Sage.PL.PWF.ApplicationLayer;
using Sage.PL.PWF.ApplicationLayer.TasksManagement;
using Sage.PL.PWF.Defs;
using Sage.PL.SDrive.Defs;

internal struct SPwfConfig { }
internal struct SPwfFile { }
internal struct SPwfTask { }
internal struct SPwfEdsParams { }
internal struct SDocumentFromPwf { }
internal struct CPwcBtbaseRepository { }
internal struct CPwtBtbaseRepository { }
internal struct CPwfBtbaseRepository { }
internal struct IPwfService { }
internal struct PwfService { }
internal struct IPwfFileService { }
internal struct PwfFileService { }
internal struct PwfFileDummyService { }
internal struct IPwfTaskService { }
internal struct PwfTaskService { }
internal struct PwfTaskDummyService { }
internal struct CPwfControlObj { }
internal struct QPwfAll { }
internal struct QPwfByState { }
internal struct QPwfTaskStarted { }
internal struct ReportHandle { }
internal struct ConfigRepositoryHandle { }
internal struct DocumentServiceHandle { }
internal struct PwfHandle { }
internal struct SecurityServiceHandle { }
internal struct FileListProxyRoot { }
internal struct TaskRepositoryRoot { }
internal struct TaskRecordsRoot { }
internal struct TasksManagerRoot { }
internal struct SdFileRepositoryRoot { }
internal struct SdFileRecordsRoot { }
internal struct ClientContextRoot { }
internal struct DeclarationViewModelRoot { }
internal struct JpkSettingsServiceRoot { }
internal struct SendJpkViewModelRoot { }
internal struct JpkFileRepositoryRoot { }
internal struct DeclarationControlRoot { }
internal struct TypeHandle { }
internal struct JpkLockHolder { }
internal struct PwfTaskLockHolder { }
internal struct PwfFileLockHolder { }
internal struct CTaxReportFileList { }
internal struct CPwfConfig { }
internal struct CDxReportPreview { }
internal struct CAmfDoc { }
public struct CDocumentsFromPwfRepository { }

internal unsafe struct CPwfFileList
{
    // msclr's delegate proxy: binds managed events to the native list window.
    internal class delegate_proxy_type
    {
        internal readonly CPwfFileList* target;

        public delegate_proxy_type(CPwfFileList* target)
        {
            this.target = target;
        }
    }
}

internal struct CPwfTaskList { }

internal struct _GUID
{
    public long Low;
    public long High;
}

internal enum NPwfInternalState : short
{
}

internal enum eFunActivityType
{
}

// The PWF configuration file's repository: +4 the CXBtbase, +8 the PwfConfigRepository root.
public unsafe struct PwfConfigBtbaseRepository
{
    private BtrieveFile File()
    {
        fixed (PwfConfigBtbaseRepository* self = &this)
            return BtrieveFile.Of((CXBtbase*)*(int*)((byte*)self + 4));
    }

    internal int RemoveRecord(uint id) => File().Delete(r => *(uint*)r == id);

    internal int RemoveRecordByCompanyId(uint companyId) => File().Delete(r => *(uint*)((byte*)r + 4) == companyId);
}

// The PWF task file's repository: +4 the CXBtbase, +8 the PwfTaskRepository root.
public unsafe struct PwfTaskBtbaseRepository
{
    private BtrieveFile File()
    {
        fixed (PwfTaskBtbaseRepository* self = &this)
            return BtrieveFile.Of((CXBtbase*)*(int*)((byte*)self + 4));
    }

    internal int RemoveRecord(uint id) => File().Delete(r => *(uint*)r == id);

    // sessionId 0: any session.
    internal int ExistsRecord(uint companyId, uint sessionId, ushort state)
    {
        return File().Find(r => *(uint*)((byte*)r + 4) == companyId && *(ushort*)((byte*)r + 8) == state
            && (sessionId == 0 || *(uint*)((byte*)r + 38) == sessionId)) != null ? 1 : 0;
    }

    // sdFileId 0: any file.
    internal int ExistsRecordByType(uint companyId, ushort typeTask, uint sdFileId, ushort state)
    {
        return File().Find(r => IsOfType(r, companyId, typeTask, sdFileId) && *(ushort*)((byte*)r + 8) == state) != null ? 1 : 0;
    }

    internal int ExistsRecordByType(uint companyId, ushort typeTask, uint sdFileId)
    {
        return File().Find(r => IsOfType(r, companyId, typeTask, sdFileId)) != null ? 1 : 0;
    }

    private static bool IsOfType(IntPtr r, uint companyId, ushort typeTask, uint sdFileId)
    {
        return *(uint*)((byte*)r + 4) == companyId && *(ushort*)((byte*)r + 50) == typeTask
            && (sdFileId == 0 || *(uint*)((byte*)r + 46) == sdFileId);
    }
}

// The Sage Drive file register's repository: +4 the CXBtbase, +8 the SdFileRepository root.
public unsafe struct PwfFileBtbaseRepository
{
    private BtrieveFile File()
    {
        fixed (PwfFileBtbaseRepository* self = &this)
            return BtrieveFile.Of((CXBtbase*)*(int*)((byte*)self + 4));
    }

    internal int RemoveRecord(uint id) => File().Delete(r => *(uint*)r == id);

    internal int UpdateInternalState(uint id, NPwfInternalState state)
    {
        return File().Update(r => *(uint*)r == id, r => *(int*)((byte*)r + 20) = (int)state);
    }

    internal int UpdateInternalStateByCompany(uint companyId, NPwfInternalState state)
    {
        return File().Update(r => *(uint*)((byte*)r + 80) == companyId, r => *(int*)((byte*)r + 20) = (int)state);
    }

    internal SPwfFile* FindRecord(uint id) => (SPwfFile*)File().Find(r => *(uint*)r == id);

    internal SPwfFile* FindRecord(uint companyId, string fileName)
    {
        return (SPwfFile*)File().Find(r => *(uint*)((byte*)r + 80) == companyId
            && new string(Module1.CSimpleStringT_GetString((ATL.CSimpleStringT*)((byte*)r + 4))) == fileName);
    }
}

namespace Sage.PL.PWF.ApplicationLayer
{
    // The Sage Drive client: its configuration, session, task register, files waiting on the drive and connection.
    public class Pwf
    {
        public Pwf(IPwfTaskRepository taskRepository, SessionParameters sessionParameters)
        {
            TaskRepository = taskRepository;
            SessionParameters = sessionParameters;
        }

        public IPwfTaskRepository TaskRepository { get; }
        public SessionParameters SessionParameters { get; }
        public PwfConfigurationInfo ConfigurationInfo { get; } = new PwfConfigurationInfo();
        public EdsCredentials EdsCredentials { get; private set; }
        public List<string> FilesOnDrive { get; } = new List<string>();
        public bool LoggedIn { get; set; }
        public StateSdConnection ConnectionState { get; private set; }

        public event Action<StateSdConnection> ConnectionStateChanged;

        public void SetEdsCredentials(EdsCredentials credentials)
        {
            EdsCredentials = credentials;
        }

        public void SetConnectionState(StateSdConnection state)
        {
            ConnectionState = state;
            ConnectionStateChanged?.Invoke(state);
        }
    }

    public class PwfConfigurationInfo
    {
        public bool UseEDS { get; set; }
        public bool Configured { get; set; }
    }

    public class SecurityService
    {
        private readonly Pwf pwf;

        public SecurityService(Pwf pwf)
        {
            this.pwf = pwf;
        }

        public bool IsSdConfigured() => pwf.ConfigurationInfo.Configured;

        public bool IsLoggedIn() => pwf.LoggedIn;

        public bool IsSdInitialised() => pwf.ConnectionState == StateSdConnection.Connected;
    }

    public class DocumentService
    {
        private readonly Pwf pwf;

        public DocumentService(Pwf pwf)
        {
            this.pwf = pwf;
        }

        public int FilesReadyToImportCount() => pwf.FilesOnDrive.Count;
    }
}

internal unsafe partial class Module1
{
    internal static int pwfSynchronisationTest;
    private static CPwfControlObj* pwfControlObject;

    // The program's "PWF synchronisation test" setting.
    internal static int SynchronizacjaPwfTest() => pwfSynchronisationTest;

    // The licence's function-activation check: nothing is activated here.
    internal static int fck(eFunActivityType activity) => 0;

    // As djj, but an all-zero date is PwfConversionSettings.MinDate.
    internal static DateTime egr(FF_DATE date)
    {
        DateTime value = djj(date);
        return value == DateTime.MinValue ? PwfConversionSettings.MinDate : value;
    }

    internal static Guid ToGuid(_GUID guid)
    {
        byte[] bytes = new byte[16];
        Marshal.Copy((IntPtr)(&guid), bytes, 0, 16);
        return new Guid(bytes);
    }

    internal static PwfConfigBtbaseRepository* PwfConfigBtbaseRepository_ctor(PwfConfigBtbaseRepository* repository, CXBtbase* btbase)
    {
        *(int*)((byte*)repository + 4) = (int)btbase;
        AllocConfigRepositoryHandle((ConfigRepositoryHandle*)((byte*)repository + 8));
        AssignConfigRepositoryHandle((ConfigRepositoryHandle*)((byte*)repository + 8), new PwfConfigRepository(repository));
        return repository;
    }

    internal static PwfTaskBtbaseRepository* PwfTaskBtbaseRepository_ctor(PwfTaskBtbaseRepository* repository, CXBtbase* btbase)
    {
        *(int*)((byte*)repository + 4) = (int)btbase;
        CreateTaskRepositoryRoot((TaskRepositoryRoot*)((byte*)repository + 8));
        SetTaskRepositoryRoot((TaskRepositoryRoot*)((byte*)repository + 8), new PwfTaskRepository(repository));
        return repository;
    }

    internal static PwfFileBtbaseRepository* PwfFileBtbaseRepository_ctor(PwfFileBtbaseRepository* repository, CXBtbase* btbase)
    {
        *(int*)((byte*)repository + 4) = (int)btbase;
        CreateSdFileRepositoryRoot((SdFileRepositoryRoot*)((byte*)repository + 8));
        SetSdFileRepositoryRoot((SdFileRepositoryRoot*)((byte*)repository + 8), new SdFileRepository(repository));
        return repository;
    }

    // PwfService::PwfService: +4 the Pwf, +8 its security service; connection changes go to the control object.
    internal static PwfService* PwfService_ctor(PwfService* service, Pwf pwf)
    {
        AllocPwfHandle((PwfHandle*)((byte*)service + 4));
        AssignPwfHandle((PwfHandle*)((byte*)service + 4), pwf);
        AllocSecurityServiceHandle((SecurityServiceHandle*)((byte*)service + 8));
        AssignSecurityServiceHandle((SecurityServiceHandle*)((byte*)service + 8), new SecurityService(pwf));
        pwf.ConnectionStateChanged += OnSdConnectionStateChanged;
        return service;
    }

    internal static PwfFileService* PwfFileService_ctor(PwfFileService* service, IPwfService* baseService)
    {
        AllocDocumentServiceHandle((DocumentServiceHandle*)((byte*)service + 4));
        AssignDocumentServiceHandle((DocumentServiceHandle*)((byte*)service + 4), new DocumentService(GetPwf((PwfService*)baseService)));
        return service;
    }

    internal static PwfFileDummyService* PwfFileDummyService_ctor(PwfFileDummyService* service) => service;

    internal static PwfTaskService* PwfTaskService_ctor(PwfTaskService* service, IPwfService* baseService)
    {
        Pwf pwf = GetPwf((PwfService*)baseService);
        TasksManager manager = new TasksManager(pwf.TaskRepository, pwf.SessionParameters);
        manager.TaskChanged += emj;
        CreateTasksManagerRoot((TasksManagerRoot*)((byte*)service + 4));
        SetTasksManagerRoot((TasksManagerRoot*)((byte*)service + 4), manager);
        return service;
    }

    internal static PwfTaskDummyService* PwfTaskDummyService_ctor(PwfTaskDummyService* service) => service;

    // The PWF control object: +0 files changed, +4 connection state changed, +8 tasks changed notices.
    internal static CPwfControlObj* CreatePwfControlObject() => pwfControlObject = (CPwfControlObj*)@new(12u);
    internal static CPwfControlObj* GetPwfControlObject() => pwfControlObject;
    internal static void CPwfControlObj_FilesChanged(CPwfControlObj* obj) => (*(int*)obj)++;
    internal static void CPwfControlObj_ConnectionStateChanged(CPwfControlObj* obj)
    {
        if (obj != null)
            (*(int*)((byte*)obj + 4))++;
    }
    internal static void CPwfControlObj_TasksChanged(CPwfControlObj* obj) => (*(int*)((byte*)obj + 8))++;
}
