using System;
using Sage.PL.JPK.ApplicationLayer.Domain;
using Sage.PL.JPK.ApplicationLayer.Interface;
using Sage.PL.JPK.Infrastructure;
using Sage.PL.JPK.ViewLayer.Services;
using Sage.PL.JPK.ViewLayer.ViewModels;

internal partial class Module1 {
    internal static unsafe int ejy(CPwfFileList* fileList, sbyte* pcszParams) {
        int result;
        if (ecy((CMxWinFormsObj*)fileList, pcszParams) != 0) {
            result = 1;
        } else {
            result = 0;
        }
        return result;
    }

    internal static unsafe CPwfFileList.delegate_proxy_type ekh(msclr.delegate_map.@internal.mf* delegateMap, CPwfFileList* pNativeTarget) {
        msclr.delegate_map.@internal.mf* proxyRoot = (msclr.delegate_map.@internal.mf*)((nint)delegateMap + 4);
        if (ekm((mj*)proxyRoot) == null) {
            ekl((mj*)proxyRoot, new CPwfFileList.delegate_proxy_type(pNativeTarget));
        }
        return ekm((mj*)proxyRoot);
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mj* ekj(mj* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ekk(mj* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe mj* ekl(mj* root, CPwfFileList.delegate_proxy_type target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe CPwfFileList.delegate_proxy_type ekm(mj* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (CPwfFileList.delegate_proxy_type)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe CPwfFileList.delegate_proxy_type ekn(mj* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (CPwfFileList.delegate_proxy_type)handle.Target;
    }

    internal static unsafe CRuntimeClass* ekr() {
        return eco();
    }

    internal static unsafe AFX_MSGMAP* eku(CPwfTaskList* taskList) {
        return ekv();
    }

    internal static unsafe int ekz(CPwfTaskList* taskList, sbyte* pcszParams) {
        int result;
        if (ecy((CMxWinFormsObj*)taskList, pcszParams) != 0) {
            result = 1;
        } else {
            result = 0;
        }
        return result;
    }

    internal static unsafe void elf(mr* lockObject) {
        eyu((CSingleLock*)lockObject);
    }

    internal static unsafe CBtbaseRepository* CreatePwfTaskBtbaseRepository(CXBtbase* pBtbase) {
        try {
            PwfTaskBtbaseRepository* memory = (PwfTaskBtbaseRepository*)@new(12u);
            PwfTaskBtbaseRepository* repository;
            bool constructed = false;
            try {
                if (memory != null) {
                    *(int*)((nint)memory + 4) = 0;
                    repository = elg(memory, pBtbase);
                } else {
                    repository = null;
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*)memory);
                }
            }
            return (CBtbaseRepository*)repository;
        } catch (System.Exception) {
        }
        return null;
    }

    internal static unsafe void eli(CPwtBtbaseRepository* repository) {
        ezf((CBtbaseRepository*)repository);
    }

    internal static unsafe Sage.PL.PWF.Defs.IPwfTaskRepository elk(PwfTaskBtbaseRepository* repository) {
        return elt((ms*)((nint)repository + 8));
    }

    internal static unsafe void elo(QPwfTaskStarted* query) {
        elv((mt*)((nint)query + 12));
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ms* elq(ms* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void elr(ms* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ms* els(ms* root, Sage.PL.PWF.Defs.IPwfTaskRepository target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.PWF.Defs.IPwfTaskRepository elt(ms* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.PWF.Defs.IPwfTaskRepository)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mt* elu(mt* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void elv(mt* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe mt* elw(mt* root, System.Collections.Generic.IList<Sage.PL.PWF.Defs.PwfTaskRecord> target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.IList<Sage.PL.PWF.Defs.PwfTaskRecord> elx(mt* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (System.Collections.Generic.IList<Sage.PL.PWF.Defs.PwfTaskRecord>)handle.Target;
    }

    internal static unsafe IPwfTaskService* CreatePwfTaskService(IPwfService* baseService) {
        if (SynchronizacjaPwfTest() != 0) {
            PwfTaskDummyService* dummyMemory = (PwfTaskDummyService*)@new(4u);
            PwfTaskDummyService* dummyService;
            bool dummyConstructed = false;
            try {
                if (dummyMemory != null) {
                    dummyService = fdm(dummyMemory);
                } else {
                    dummyService = null;
                }
                dummyConstructed = true;
            } finally {
                if (!dummyConstructed) {
                    delete((void*)dummyMemory);
                }
            }
            return (IPwfTaskService*)dummyService;
        }
        try {
            PwfTaskService* memory = (PwfTaskService*)@new(8u);
            PwfTaskService* service;
            bool constructed = false;
            try {
                if (memory != null) {
                    service = eme(memory, baseService);
                } else {
                    service = null;
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*)memory);
                }
            }
            return (IPwfTaskService*)service;
        } catch (System.Exception) {
        }
        return null;
    }

    internal static unsafe void emj(object sender, Sage.PL.PWF.ApplicationLayer.TasksManagement.PwfTaskEventArgs args) {
        CPwfControlObj* controlObject = GetPwfControlObject();
        if (controlObject != null) {
            fdn(controlObject);
        }
    }

    internal static unsafe int emk(PwfTaskService* service) {
        PwfTaskService* managerRoot = (PwfTaskService*)((nint)service + 4);
        if (null != (object)emp((mv*)managerRoot)) {
            int exists;
            if (!emq((mv*)managerRoot).CurrenSessionActiveTaskExists) {
                exists = 0;
            } else {
                exists = 1;
            }
            return exists;
        }
        return 0;
    }

    internal static unsafe int eml(PwfTaskService* service) {
        PwfTaskService* managerRoot = (PwfTaskService*)((nint)service + 4);
        if (null != (object)emp((mv*)managerRoot)) {
            int exists;
            if (!emq((mv*)managerRoot).CurrenSessionFaultedTaskExists) {
                exists = 0;
            } else {
                exists = 1;
            }
            return exists;
        }
        return 0;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mv* emm(mv* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void emn(mv* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mv* emo(mv* root, Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager emp(mv* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager emq(mv* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager)handle.Target;
    }

    internal static unsafe void emt(mw* lockObject) {
        eyu((CSingleLock*)lockObject);
    }

    internal static unsafe CBtbaseRepository* CreatePwfFileBtbaseRepository(CXBtbase* pBtbase) {
        try {
            PwfFileBtbaseRepository* memory = (PwfFileBtbaseRepository*)@new(12u);
            PwfFileBtbaseRepository* repository;
            bool constructed = false;
            try {
                if (memory != null) {
                    *(int*)((nint)memory + 4) = 0;
                    repository = emu(memory, pBtbase);
                } else {
                    repository = null;
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*)memory);
                }
            }
            return (CBtbaseRepository*)repository;
        } catch (System.Exception) {
        }
        return null;
    }

    internal static unsafe void emw(CPwfBtbaseRepository* repository) {
        ezf((CBtbaseRepository*)repository);
    }

    internal static unsafe Sage.PL.PWF.Defs.ISdFileRepository emy(PwfFileBtbaseRepository* repository) {
        return enk((mx*)((nint)repository + 8));
    }

    internal static unsafe void ena(QPwfAll* query) {
        enm((my*)((nint)query + 4));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool enc(QPwfAll* query, SPwfFile* file, Sage.PL.PWF.Defs.SDFileRecordFilter filter) {
        if ((object)filter == null) {
            return true;
        }
        if (!string.IsNullOrEmpty(filter.CommonDocumentNumber) && string.CompareOrdinal(filter.CommonDocumentNumber, new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)file + 32)))) != 0) {
            return false;
        }
        if (filter.CommonInternalState > 0 && filter.CommonInternalState != (short)(*(int*)((nint)file + 20))) {
            return false;
        }
        if (filter.CommonState > 0 && filter.CommonState != (short)(*(int*)((nint)file + 16))) {
            return false;
        }
        if (filter.CommonCardIndex > -2 && filter.CommonCardIndex != (short)(*(int*)((nint)file + 24))) {
            return false;
        }
        if (filter.CommonDocumentKind > 0 && filter.CommonDocumentKind != (short)(*(ushort*)((nint)file + 40))) {
            return false;
        }
        if (!string.IsNullOrEmpty(filter.CommonContractorName) && string.CompareOrdinal(filter.CommonContractorName, new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)file + 92)))) != 0) {
            return false;
        }
        if (!string.IsNullOrEmpty(filter.CommonContractorNIP) && string.CompareOrdinal(filter.CommonContractorNIP, new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)file + 96)))) != 0) {
            return false;
        }
        if (((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordFrom).DocumentDate > DateTime.MinValue) {
            DateTime dateTime = egr(*(FF_DATE*)((nint)file + 36));
            DateTime date = dateTime.Date;
            dateTime = ((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordFrom).DocumentDate;
            DateTime date2 = dateTime.Date;
            if (date2 > date) {
                return false;
            }
        }
        if (((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordTo).DocumentDate < DateTime.MaxValue) {
            DateTime dateTime = egr(*(FF_DATE*)((nint)file + 36));
            DateTime date = dateTime.Date;
            dateTime = ((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordTo).DocumentDate;
            DateTime date2 = dateTime.Date;
            if (date2 < date) {
                return false;
            }
        }
        if (((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordFrom).FileCreationDate > DateTime.MinValue) {
            DateTime dateTime = egr(*(FF_DATE*)((nint)file + 8));
            DateTime date = dateTime.Date;
            dateTime = ((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordFrom).FileCreationDate;
            DateTime date2 = dateTime.Date;
            if (date2 > date) {
                return false;
            }
        }
        if (((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordTo).FileCreationDate < DateTime.MaxValue) {
            DateTime dateTime = egr(*(FF_DATE*)((nint)file + 8));
            DateTime date = dateTime.Date;
            dateTime = ((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordTo).FileCreationDate;
            DateTime date2 = dateTime.Date;
            if (date2 < date) {
                return false;
            }
        }
        return true;
    }

    internal static unsafe void ene(QPwfByState* query) {
        enm((my*)((nint)query + 12));
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe mx* enh(mx* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void eni(mx* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe mx* enj(mx* root, Sage.PL.PWF.Defs.ISdFileRepository target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.PWF.Defs.ISdFileRepository enk(mx* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.PWF.Defs.ISdFileRepository)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe my* enl(my* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void enm(my* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe my* enn(my* root, System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord> target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord> eno(my* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord>)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord> enp(my* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord>)handle.Target;
    }

    internal static unsafe CRuntimeClass* eod() {
        return eco();
    }

    internal static unsafe AFX_MSGMAP* eog(CTaxReportFileList* fileList) {
        return eoh();
    }

    internal static unsafe void eoj(CTaxReportFileList* fileList) {
        ecx((CMxWinFormsObj*)fileList);
    }

    internal static unsafe int eop(TaxDeclarationService* service) {
        return 1;
    }

    internal static unsafe int epd(JpkReportService* service) {
        return 1;
    }

    internal static unsafe SendJpkViewModel epf(JpkReportService* service) {
        JpkReportService* viewModelRoot = (JpkReportService*)((nint)service + 12);
        if ((object)eqf((nd*)viewModelRoot) != null) {
            return eqf((nd*)viewModelRoot);
        }
        JpkReportService* settingsRoot = (JpkReportService*)((nint)service + 4);
        JpkSettingsService jpkSettingsService = eqb((nc*)settingsRoot);
        IAuthorizationDataProvider authorizationDataProvider = new AuthorizationDataProvider();
        SendManager sendManager = new SendManager((IJpkSettingsService)jpkSettingsService, authorizationDataProvider);
        eqe((nd*)viewModelRoot, new SendJpkViewModel((IJpkReportRepository)epg(service), sendManager, (IJpkSettingsService)jpkSettingsService, (ICanExecuteService)new CanExecuteService(), (IActivation)new Sage.PL.EDK.Activation.EdkActivation()));
        return eqf((nd*)viewModelRoot);
    }

    internal static unsafe JpkFileRepository epg(JpkReportService* service) {
        JpkReportService* repositoryRoot = (JpkReportService*)((nint)service + 16);
        if ((object)eqk((ne*)repositoryRoot) != null) {
            return eqk((ne*)repositoryRoot);
        }
        JpkFileRepository jpkFileRepository = new JpkFileRepository((IJpkSettingsService)eqb((nc*)((nint)service + 4)), epe(service));
        eqj((ne*)repositoryRoot, jpkFileRepository);
        return eqk((ne*)repositoryRoot);
    }

    internal static unsafe void epi(JpkReportService* service) {
        JpkReportService* viewModelRoot = (JpkReportService*)((nint)service + 12);
        if ((object)eqf((nd*)viewModelRoot) != null) {
            eqg((nd*)viewModelRoot).RefreshCommand.Execute((object)null);
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe na* epp(na* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void epq(na* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe na* epr(na* root, ClientContext target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe ClientContext eps(na* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (ClientContext)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe nb* ept(nb* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void epu(nb* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe nb* epv(nb* root, Sage.PL.EDK.UI.ViewModels.DeclarationViewModel target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.EDK.UI.ViewModels.DeclarationViewModel epw(nb* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.EDK.UI.ViewModels.DeclarationViewModel)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.EDK.UI.ViewModels.DeclarationViewModel epx(nb* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.EDK.UI.ViewModels.DeclarationViewModel)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe nc* epy(nc* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void epz(nc* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe nc* eqa(nc* root, JpkSettingsService target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe JpkSettingsService eqb(nc* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (JpkSettingsService)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe nd* eqc(nd* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void eqd(nd* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe nd* eqe(nd* root, SendJpkViewModel target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe SendJpkViewModel eqf(nd* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (SendJpkViewModel)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe SendJpkViewModel eqg(nd* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (SendJpkViewModel)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ne* eqh(ne* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void eqi(ne* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ne* eqj(ne* root, JpkFileRepository target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe JpkFileRepository eqk(ne* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (JpkFileRepository)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void eql(nf* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.EDK.UI.Controls.DeclarationControl eqm(nf* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.EDK.UI.Controls.DeclarationControl)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.EDK.UI.Controls.DeclarationControl eqn(nf* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.EDK.UI.Controls.DeclarationControl)handle.Target;
    }
}
