/*
 * Connects native list windows, repositories and services to managed objects by keeping strong
 * GCHandles inside native structures at fixed byte offsets. Each kind of root follows one
 * protocol: Create allocates an empty handle and writes it into the root's first four bytes, Set
 * swaps in the managed target, Get reads it back, and Free releases it and writes 0. Create must
 * therefore run before any Set or Get, and Free must run exactly once. Factory methods build
 * native repositories and task services with raw new and free that memory if construction throws.
 * The JPK report service builds its file repository and send view model on first request and
 * caches them in its handle slots, while enc tests a native file record against a managed filter.
 */
using System;
using Sage.PL.JPK.ApplicationLayer.Domain;
using Sage.PL.JPK.ApplicationLayer.Interface;
using Sage.PL.JPK.Infrastructure;
using Sage.PL.JPK.ViewLayer.Services;
using Sage.PL.JPK.ViewLayer.ViewModels;

internal partial class Module1 {
    /// <summary>
    /// Runs CMxWinFormsObj creation on the file list with the given parameter string and folds any
    /// nonzero result to 1, so callers see exactly 0 or 1 rather than the raw value.
    /// </summary>
    internal static unsafe int ejy(CPwfFileList* fileList, sbyte* pcszParams) {
        int result;
        if (CMxWinFormsObj_Create((CMxWinFormsObj*)fileList, pcszParams) != 0) {
            result = 1;
        } else {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Returns the delegate proxy held in the handle four bytes into delegateMap, creating one for
    /// pNativeTarget only when that handle has no target yet. Later calls return the first proxy
    /// even if a different pNativeTarget is passed. The handle at that offset must already exist
    /// through CreateFileListProxyRoot; a zeroed slot makes the handle conversion throw.
    /// </summary>
    internal static unsafe CPwfFileList.delegate_proxy_type ekh(msclr.delegate_map.@internal.delegate_proxy_factory* delegateMap, CPwfFileList* pNativeTarget) {
        // The proxy root sits at a fixed offset of four bytes inside the delegate map structure,
        // so this arithmetic depends on that layout.
        msclr.delegate_map.@internal.delegate_proxy_factory* proxyRoot = (msclr.delegate_map.@internal.delegate_proxy_factory*)((nint)delegateMap + 4);
        if (GetFileListProxyTarget((FileListProxyRoot*)proxyRoot) == null) {
            SetFileListProxyRoot((FileListProxyRoot*)proxyRoot, new CPwfFileList.delegate_proxy_type(pNativeTarget));
        }
        return GetFileListProxyTarget((FileListProxyRoot*)proxyRoot);
    }

    /// <summary>
    /// Allocates a Normal GCHandle with no target and writes its value as a 32-bit int into the
    /// root's first four bytes. The handle keeps any target set later alive for the garbage
    /// collector until FreeFileListProxyRoot runs, so every Create needs a matching Free. Returns
    /// the pointer it was given so native construction can chain the call.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe FileListProxyRoot* CreateFileListProxyRoot(FileListProxyRoot* root) {
        // GCHandle.Alloc with null gives a valid handle whose Target is null; Get calls on this
        // root return null until a Set stores an object.
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    /// <summary>
    /// Releases the handle stored in the root and writes 0 back, so the slot no longer holds the
    /// value of a freed handle. Running this twice, or on a root that was never created, converts 0
    /// to a GCHandle, which throws InvalidOperationException.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeFileListProxyRoot(FileListProxyRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Replaces the handle's target in place; the handle value in the root stays the same, so any
    /// code reading this root sees the new proxy and the previous target is no longer held by this
    /// handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe FileListProxyRoot* SetFileListProxyRoot(FileListProxyRoot* root, CPwfFileList.delegate_proxy_type target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    /// <summary>
    /// Casts the handle's target back to the proxy type and yields null while nothing has been set;
    /// ekh relies on that null both to decide whether to build a proxy and to return the stored
    /// one.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CPwfFileList.delegate_proxy_type GetFileListProxyTarget(FileListProxyRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (CPwfFileList.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Reads the same handle in the same way as GetFileListProxyTarget and so returns the same
    /// object.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe CPwfFileList.delegate_proxy_type GetFileListProxy(FileListProxyRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (CPwfFileList.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Returns the CMxWinFormsObj runtime class, used here as the base-class entry for the PWF task
    /// list.
    /// </summary>
    internal static unsafe CRuntimeClass* GetPwfTaskListBaseClass() {
        return CMxWinFormsObj_RuntimeClass();
    }

    /// <summary>
    /// Returns the CPwfTaskList class message map; the result depends only on the class, not on the
    /// instance passed.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetMessageMap(CPwfTaskList* taskList) {
        return CPwfTaskList_GetThisMessageMap();
    }

    /// <summary>
    /// Same 0/1 folding as ejy, applied to a task list: any nonzero result from
    /// CMxWinFormsObj_Create becomes 1.
    /// </summary>
    internal static unsafe int ekz(CPwfTaskList* taskList, sbyte* pcszParams) {
        int result;
        if (CMxWinFormsObj_Create((CMxWinFormsObj*)taskList, pcszParams) != 0) {
            result = 1;
        } else {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Unlocks the CSingleLock the holder wraps; the holder pointer is reinterpreted as the lock
    /// itself, so the lock has to sit at the very start of the holder.
    /// </summary>
    internal static unsafe void UnlockSingleLock(PwfTaskLockHolder* lockObject) {
        CSingleLock_Unlock((CSingleLock*)lockObject);
    }

    /// <summary>
    /// Builds a native task repository of 12 bytes over pBtbase. It returns null when the
    /// allocation yields null or when any exception escapes. If the constructor throws, the finally
    /// block deletes the raw memory before the outer catch swallows the exception, so the caller
    /// only ever sees a constructed repository or null.
    /// </summary>
    internal static unsafe CBtbaseRepository* CreatePwfTaskBtbaseRepository(CXBtbase* pBtbase) {
        try {
            PwfTaskBtbaseRepository* memory = (PwfTaskBtbaseRepository*)@new(12u);
            PwfTaskBtbaseRepository* repository;
            bool constructed = false;
            try {
                if (memory != null) {
                    *(int*)((nint)memory + 4) = 0;
                    repository = PwfTaskBtbaseRepository_ctor(memory, pBtbase);
                } else {
                    repository = null;
                }
                // Set only after the constructor has returned; if it throws, the flag stays false
                // and the finally block frees the memory.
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

    /// <summary>
    /// Destroys and frees the repository through the CBtbaseRepository deleting destructor; the
    /// pointer must not be used after this call.
    /// </summary>
    internal static unsafe void eli(CPwtBtbaseRepository* repository) {
        CBtbaseRepository_DeletingDtor((CBtbaseRepository*)repository);
    }

    /// <summary>
    /// Returns the managed task repository from the handle eight bytes into the native repository,
    /// or null while no repository has been stored there.
    /// </summary>
    internal static unsafe Sage.PL.PWF.Defs.IPwfTaskRepository elk(PwfTaskBtbaseRepository* repository) {
        return GetTaskRepository((TaskRepositoryRoot*)((nint)repository + 8));
    }

    /// <summary>
    /// Frees the handle holding the query's task record list at offset 12 and zeroes it; calling
    /// this twice on one query throws on the zeroed slot.
    /// </summary>
    internal static unsafe void elo(QPwfTaskStarted* query) {
        FreeTaskRecordsRoot((TaskRecordsRoot*)((nint)query + 12));
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe TaskRepositoryRoot* CreateTaskRepositoryRoot(TaskRepositoryRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeTaskRepositoryRoot(TaskRepositoryRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe TaskRepositoryRoot* SetTaskRepositoryRoot(TaskRepositoryRoot* root, Sage.PL.PWF.Defs.IPwfTaskRepository target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.PWF.Defs.IPwfTaskRepository GetTaskRepository(TaskRepositoryRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.PWF.Defs.IPwfTaskRepository)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe TaskRecordsRoot* CreateTaskRecordsRoot(TaskRecordsRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeTaskRecordsRoot(TaskRecordsRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe TaskRecordsRoot* SetTaskRecordsRoot(TaskRecordsRoot* root, System.Collections.Generic.IList<Sage.PL.PWF.Defs.PwfTaskRecord> target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.IList<Sage.PL.PWF.Defs.PwfTaskRecord> GetTaskRecords(TaskRecordsRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (System.Collections.Generic.IList<Sage.PL.PWF.Defs.PwfTaskRecord>)handle.Target;
    }

    /// <summary>
    /// Chooses between two task service implementations. When SynchronizacjaPwfTest returns
    /// nonzero, a 4-byte PwfTaskDummyService is built and baseService is not passed on; otherwise
    /// an 8-byte PwfTaskService wrapping baseService is built. Only the second path sits inside a
    /// catch that turns exceptions into null; on the first path an exception from the dummy
    /// constructor still frees its memory in the finally block and then reaches the caller.
    /// </summary>
    internal static unsafe IPwfTaskService* CreatePwfTaskService(IPwfService* baseService) {
        if (SynchronizacjaPwfTest() != 0) {
            PwfTaskDummyService* dummyMemory = (PwfTaskDummyService*)@new(4u);
            PwfTaskDummyService* dummyService;
            bool dummyConstructed = false;
            try {
                if (dummyMemory != null) {
                    dummyService = PwfTaskDummyService_ctor(dummyMemory);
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
        // From here on, any exception during allocation or construction ends in a null return
        // instead of reaching the caller.
        try {
            PwfTaskService* memory = (PwfTaskService*)@new(8u);
            PwfTaskService* service;
            bool constructed = false;
            try {
                if (memory != null) {
                    service = PwfTaskService_ctor(memory, baseService);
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

    /// <summary>
    /// Task event handler: forwards the change to the current control object when
    /// GetPwfControlObject returns one and does nothing when it returns null.
    /// </summary>
    internal static unsafe void emj(object sender, Sage.PL.PWF.ApplicationLayer.TasksManagement.PwfTaskEventArgs args) {
        CPwfControlObj* controlObject = GetPwfControlObject();
        if (controlObject != null) {
            CPwfControlObj_TasksChanged(controlObject);
        }
    }

    /// <summary>
    /// Reports as 1 or 0 whether the tasks manager has an active task in the current session. The
    /// manager lives in the handle four bytes into the service; when that handle has no target the
    /// method returns 0 instead of reading a property on null.
    /// </summary>
    internal static unsafe int emk(PwfTaskService* service) {
        PwfTaskService* managerRoot = (PwfTaskService*)((nint)service + 4);
        if (null != (object)GetTasksManagerTarget((TasksManagerRoot*)managerRoot)) {
            int exists;
            if (!GetTasksManager((TasksManagerRoot*)managerRoot).CurrenSessionActiveTaskExists) {
                exists = 0;
            } else {
                exists = 1;
            }
            return exists;
        }
        return 0;
    }

    /// <summary>
    /// Same shape as emk for faulted tasks: 1 when the current session has one, 0 when it has none
    /// or when no tasks manager is attached.
    /// </summary>
    internal static unsafe int eml(PwfTaskService* service) {
        PwfTaskService* managerRoot = (PwfTaskService*)((nint)service + 4);
        if (null != (object)GetTasksManagerTarget((TasksManagerRoot*)managerRoot)) {
            int exists;
            if (!GetTasksManager((TasksManagerRoot*)managerRoot).CurrenSessionFaultedTaskExists) {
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
    internal static unsafe TasksManagerRoot* CreateTasksManagerRoot(TasksManagerRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeTasksManagerRoot(TasksManagerRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe TasksManagerRoot* SetTasksManagerRoot(TasksManagerRoot* root, Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager GetTasksManagerTarget(TasksManagerRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager GetTasksManager(TasksManagerRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.PWF.ApplicationLayer.TasksManagement.TasksManager)handle.Target;
    }

    /// <summary>
    /// Unlocks the file lock holder's CSingleLock, with the same layout requirement as the task
    /// lock overload: the lock sits at the start of the holder.
    /// </summary>
    internal static unsafe void UnlockSingleLock(PwfFileLockHolder* lockObject) {
        CSingleLock_Unlock((CSingleLock*)lockObject);
    }

    /// <summary>
    /// Same construction pattern as CreatePwfTaskBtbaseRepository, for file records: 12 bytes, the
    /// int at offset 4 set to 0 first, memory freed if the constructor throws, and null on a null
    /// allocation or any exception.
    /// </summary>
    internal static unsafe CBtbaseRepository* CreatePwfFileBtbaseRepository(CXBtbase* pBtbase) {
        try {
            PwfFileBtbaseRepository* memory = (PwfFileBtbaseRepository*)@new(12u);
            PwfFileBtbaseRepository* repository;
            bool constructed = false;
            try {
                if (memory != null) {
                    *(int*)((nint)memory + 4) = 0;
                    repository = PwfFileBtbaseRepository_ctor(memory, pBtbase);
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

    /// <summary>
    /// Deletes the repository through the CBtbaseRepository deleting destructor; the pointer is
    /// invalid afterwards.
    /// </summary>
    internal static unsafe void emw(CPwfBtbaseRepository* repository) {
        CBtbaseRepository_DeletingDtor((CBtbaseRepository*)repository);
    }

    /// <summary>
    /// Returns the managed SD file repository from the handle eight bytes into the native
    /// repository, or null if none was set.
    /// </summary>
    internal static unsafe Sage.PL.PWF.Defs.ISdFileRepository emy(PwfFileBtbaseRepository* repository) {
        return GetSdFileRepository((SdFileRepositoryRoot*)((nint)repository + 8));
    }

    /// <summary>
    /// Frees the SdFileRecord list handle at offset 4 of a QPwfAll query and zeroes it.
    /// </summary>
    internal static unsafe void ena(QPwfAll* query) {
        FreeSdFileRecordsRoot((SdFileRecordsRoot*)((nint)query + 4));
    }

    /// <summary>
    /// Decides whether one native file record passes the managed filter, returning false at the
    /// first failing criterion and true when all pass or when the filter is null. A criterion is
    /// skipped when its filter value is at its unset level: null or empty strings, states and kinds
    /// of 0 or less, a card index of -2 or less, and dates equal to DateTime.MinValue or MaxValue.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool enc(QPwfAll* query, SPwfFile* file, Sage.PL.PWF.Defs.SDFileRecordFilter filter) {
        if ((object)filter == null) {
            return true;
        }
        // Strings are compared ordinally, so case and diacritics must match exactly; the document
        // number comes from the CSimpleStringT at offset 32 of the record.
        if (!string.IsNullOrEmpty(filter.CommonDocumentNumber) && string.CompareOrdinal(filter.CommonDocumentNumber, new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)file + 32)))) != 0) {
            return false;
        }
        // Native ints are cut to their low 16 bits before comparing: a stored value of 65539
        // becomes 3 and so matches a filter value of 3.
        if (filter.CommonInternalState > 0 && filter.CommonInternalState != (short)(*(int*)((nint)file + 20))) {
            return false;
        }
        if (filter.CommonState > 0 && filter.CommonState != (short)(*(int*)((nint)file + 16))) {
            return false;
        }
        // The card index test is active from -1 upward, so a filter value of -1 or 0 still
        // constrains the record; only -2 and lower switch it off.
        if (filter.CommonCardIndex > -2 && filter.CommonCardIndex != (short)(*(int*)((nint)file + 24))) {
            return false;
        }
        // The document kind is read as an unsigned 16-bit value at offset 40 and then
        // reinterpreted as short, so a stored 40000 becomes -25536 and can never equal a positive
        // filter value.
        if (filter.CommonDocumentKind > 0 && filter.CommonDocumentKind != (short)(*(ushort*)((nint)file + 40))) {
            return false;
        }
        // Contractor name and NIP come from the CSimpleStringT fields at offsets 92 and 96 and
        // follow the same exact, ordinal rule as the document number.
        if (!string.IsNullOrEmpty(filter.CommonContractorName) && string.CompareOrdinal(filter.CommonContractorName, new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)file + 92)))) != 0) {
            return false;
        }
        if (!string.IsNullOrEmpty(filter.CommonContractorNIP) && string.CompareOrdinal(filter.CommonContractorNIP, new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)file + 96)))) != 0) {
            return false;
        }
        // RecordFrom and RecordTo are cast to SdFileRecord and their properties read, so for any
        // non-null filter reaching this point both must be non-null SdFileRecord instances, even
        // when no date criterion is wanted.
        if (((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordFrom).DocumentDate > DateTime.MinValue) {
            DateTime dateTime = egr(*(FF_DATE*)((nint)file + 36));
            DateTime date = dateTime.Date;
            dateTime = ((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordFrom).DocumentDate;
            DateTime date2 = dateTime.Date;
            // Only calendar dates are compared and the bound is inclusive: a lower bound at 18:00
            // and a document stamped at 09:00 on the same day both reduce to that day, so the
            // record passes.
            if (date2 > date) {
                return false;
            }
        }
        // The upper bound works the same way from the other side: a record dated on the bound's
        // own day passes, one dated a day later fails.
        if (((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordTo).DocumentDate < DateTime.MaxValue) {
            DateTime dateTime = egr(*(FF_DATE*)((nint)file + 36));
            DateTime date = dateTime.Date;
            dateTime = ((Sage.PL.SDrive.Defs.SdFileRecord)filter.RecordTo).DocumentDate;
            DateTime date2 = dateTime.Date;
            if (date2 < date) {
                return false;
            }
        }
        // The creation date range reads the FF_DATE at offset 8 instead of offset 36, with the
        // same inclusive, date-only comparison.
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

    /// <summary>
    /// Frees the SdFileRecord list handle at offset 12 of a QPwfByState query and zeroes it.
    /// </summary>
    internal static unsafe void ene(QPwfByState* query) {
        FreeSdFileRecordsRoot((SdFileRecordsRoot*)((nint)query + 12));
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe SdFileRepositoryRoot* CreateSdFileRepositoryRoot(SdFileRepositoryRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeSdFileRepositoryRoot(SdFileRepositoryRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe SdFileRepositoryRoot* SetSdFileRepositoryRoot(SdFileRepositoryRoot* root, Sage.PL.PWF.Defs.ISdFileRepository target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.PWF.Defs.ISdFileRepository GetSdFileRepository(SdFileRepositoryRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.PWF.Defs.ISdFileRepository)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe SdFileRecordsRoot* CreateSdFileRecordsRoot(SdFileRecordsRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeSdFileRecordsRoot(SdFileRecordsRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe SdFileRecordsRoot* SetSdFileRecordsRoot(SdFileRecordsRoot* root, System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord> target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord> GetSdFileRecordsTarget(SdFileRecordsRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord>)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord> GetSdFileRecords(SdFileRecordsRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (System.Collections.Generic.IList<Sage.PL.SDrive.Defs.SdFileRecord>)handle.Target;
    }

    /// <summary>
    /// The tax report file list also uses the CMxWinFormsObj runtime class as its base-class entry.
    /// </summary>
    internal static unsafe CRuntimeClass* GetTaxReportFileListBaseClass() {
        return CMxWinFormsObj_RuntimeClass();
    }

    /// <summary>
    /// Returns the CTaxReportFileList class message map; the result depends only on the class.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetMessageMap(CTaxReportFileList* fileList) {
        return CTaxReportFileList_GetThisMessageMap();
    }

    /// <summary>
    /// Runs the CMxWinFormsObj destructor on the tax report file list through its base pointer.
    /// </summary>
    internal static unsafe void DestroyTaxReportFileList(CTaxReportFileList* fileList) {
        CMxWinFormsObj_dtor((CMxWinFormsObj*)fileList);
    }

    /// <summary>
    /// Returns 1 for every service passed in.
    /// </summary>
    internal static unsafe int eop(TaxDeclarationService* service) {
        return 1;
    }

    /// <summary>
    /// Returns 1 for every service passed in.
    /// </summary>
    internal static unsafe int epd(JpkReportService* service) {
        return 1;
    }

    /// <summary>
    /// Returns the send view model cached in the handle 12 bytes into the service, building it on
    /// first use. The build reads the JPK settings service at offset 4, creates a SendManager with
    /// a new AuthorizationDataProvider, gets the repository through epg, which may itself create
    /// and cache it at offset 16, and stores the new view model before reading it back, so later
    /// calls reuse that one instance.
    /// </summary>
    internal static unsafe SendJpkViewModel epf(JpkReportService* service) {
        JpkReportService* viewModelRoot = (JpkReportService*)((nint)service + 12);
        if ((object)GetSendJpkViewModelTarget((SendJpkViewModelRoot*)viewModelRoot) != null) {
            return GetSendJpkViewModelTarget((SendJpkViewModelRoot*)viewModelRoot);
        }
        JpkReportService* settingsRoot = (JpkReportService*)((nint)service + 4);
        JpkSettingsService jpkSettingsService = GetJpkSettingsService((JpkSettingsServiceRoot*)settingsRoot);
        IAuthorizationDataProvider authorizationDataProvider = new AuthorizationDataProvider();
        SendManager sendManager = new SendManager((IJpkSettingsService)jpkSettingsService, authorizationDataProvider);
        // The same settings service object reaches the SendManager, the view model and, through
        // epg, the repository, so all three share one configuration object.
        SetSendJpkViewModelRoot((SendJpkViewModelRoot*)viewModelRoot, new SendJpkViewModel((IJpkReportRepository)epg(service), sendManager, (IJpkSettingsService)jpkSettingsService, (ICanExecuteService)new CanExecuteService(), (IActivation)new Sage.PL.EDK.Activation.EdkActivation()));
        return GetSendJpkViewModelTarget((SendJpkViewModelRoot*)viewModelRoot);
    }

    /// <summary>
    /// Returns the JPK file repository cached at offset 16, creating it on the first call from the
    /// settings service at offset 4 and the client context returned by
    /// JpkReportService_GetClientContext, then reading it back from the slot.
    /// </summary>
    internal static unsafe JpkFileRepository epg(JpkReportService* service) {
        JpkReportService* repositoryRoot = (JpkReportService*)((nint)service + 16);
        if ((object)GetJpkFileRepository((JpkFileRepositoryRoot*)repositoryRoot) != null) {
            return GetJpkFileRepository((JpkFileRepositoryRoot*)repositoryRoot);
        }
        JpkFileRepository jpkFileRepository = new JpkFileRepository((IJpkSettingsService)GetJpkSettingsService((JpkSettingsServiceRoot*)((nint)service + 4)), JpkReportService_GetClientContext(service));
        SetJpkFileRepositoryRoot((JpkFileRepositoryRoot*)repositoryRoot, jpkFileRepository);
        return GetJpkFileRepository((JpkFileRepositoryRoot*)repositoryRoot);
    }

    /// <summary>
    /// Runs the view model's refresh command with a null parameter, but only when epf has already
    /// built the view model; this method never creates one.
    /// </summary>
    internal static unsafe void epi(JpkReportService* service) {
        JpkReportService* viewModelRoot = (JpkReportService*)((nint)service + 12);
        if ((object)GetSendJpkViewModelTarget((SendJpkViewModelRoot*)viewModelRoot) != null) {
            GetSendJpkViewModel((SendJpkViewModelRoot*)viewModelRoot).RefreshCommand.Execute((object)null);
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ClientContextRoot* CreateClientContextRoot(ClientContextRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeClientContextRoot(ClientContextRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ClientContextRoot* SetClientContextRoot(ClientContextRoot* root, ClientContext target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe ClientContext GetClientContext(ClientContextRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (ClientContext)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe DeclarationViewModelRoot* CreateDeclarationViewModelRoot(DeclarationViewModelRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeDeclarationViewModelRoot(DeclarationViewModelRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe DeclarationViewModelRoot* SetDeclarationViewModelRoot(DeclarationViewModelRoot* root, Sage.PL.EDK.UI.ViewModels.DeclarationViewModel target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.EDK.UI.ViewModels.DeclarationViewModel GetDeclarationViewModelTarget(DeclarationViewModelRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.EDK.UI.ViewModels.DeclarationViewModel)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.EDK.UI.ViewModels.DeclarationViewModel GetDeclarationViewModel(DeclarationViewModelRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.EDK.UI.ViewModels.DeclarationViewModel)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe JpkSettingsServiceRoot* CreateJpkSettingsServiceRoot(JpkSettingsServiceRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeJpkSettingsServiceRoot(JpkSettingsServiceRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe JpkSettingsServiceRoot* SetJpkSettingsServiceRoot(JpkSettingsServiceRoot* root, JpkSettingsService target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe JpkSettingsService GetJpkSettingsService(JpkSettingsServiceRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (JpkSettingsService)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe SendJpkViewModelRoot* CreateSendJpkViewModelRoot(SendJpkViewModelRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeSendJpkViewModelRoot(SendJpkViewModelRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe SendJpkViewModelRoot* SetSendJpkViewModelRoot(SendJpkViewModelRoot* root, SendJpkViewModel target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe SendJpkViewModel GetSendJpkViewModelTarget(SendJpkViewModelRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (SendJpkViewModel)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe SendJpkViewModel GetSendJpkViewModel(SendJpkViewModelRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (SendJpkViewModel)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe JpkFileRepositoryRoot* CreateJpkFileRepositoryRoot(JpkFileRepositoryRoot* root) {
        System.IntPtr handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)root = (int)handleValue.ToPointer();
        return root;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeJpkFileRepositoryRoot(JpkFileRepositoryRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe JpkFileRepositoryRoot* SetJpkFileRepositoryRoot(JpkFileRepositoryRoot* root, JpkFileRepository target) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = (object)target;
        return root;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe JpkFileRepository GetJpkFileRepository(JpkFileRepositoryRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (JpkFileRepository)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeDeclarationControlRoot(DeclarationControlRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        *(int*)root = 0;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.EDK.UI.Controls.DeclarationControl GetDeclarationControlTarget(DeclarationControlRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.EDK.UI.Controls.DeclarationControl)handle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.PL.EDK.UI.Controls.DeclarationControl GetDeclarationControl(DeclarationControlRoot* root) {
        nint handleValue = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        return (Sage.PL.EDK.UI.Controls.DeclarationControl)handle.Target;
    }
}
