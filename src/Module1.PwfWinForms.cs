/*
 * Connects native view, list and service objects to managed WinForms controls and service objects
 * by reading and writing raw pointer offsets. Native objects hold managed references as GCHandle
 * values kept in 32-bit slots: an Alloc method creates a handle with no target, Assign sets the
 * target, FromHandle or Dereference reads it back, and Free releases the handle and zeroes the
 * slot, so calls must follow that order. Marshalling methods copy packed native config, file and
 * task records into managed record objects at fixed byte offsets. The CopyRecordKeys overloads
 * copy only the id and timestamp fields. The rest are small container helpers and view handlers
 * that call the base handler before they touch the hosted control.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Sage.PL.PWF.ApplicationLayer;
using Sage.PL.PWF.Defs;
using Sage.PL.SDrive.Defs;
using Sage.PL.Sys.Forms.UI;

internal partial class Module1
{
    /// <summary>
    /// Reads the document pointer from the 32-bit slot at byte offset 116. CreateMxWinFormsView
    /// zeroes that slot before construction, so a view that has not been given a document yields
    /// null.
    /// </summary>
    internal static unsafe CAmfDoc* GetDocument(CMxWinFormsView* this_)
    {
        return (CAmfDoc*)(*(int*)((nint)this_ + 116L));
    }

    /// <summary>
    /// Returns the static message map for the view type; the instance pointer is not read.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetMessageMap(CMxWinFormsView* this_)
    {
        return CMxWinFormsView_GetThisMessageMap();
    }

    /// <summary>
    /// Allocates the 268-byte view, zeroes its embedded window parts and pointer slots, then runs
    /// the native constructor on that memory. A null allocation returns null instead of throwing.
    /// If the constructor throws, the unwind helper runs the deleting destructor on the partly
    /// built object and the exception is rethrown, so the caller never receives a half-built view.
    /// </summary>
    internal static unsafe CObject* CreateMxWinFormsView()
    {
        CMxWinFormsView* ptr = (CMxWinFormsView*)@new(268u);
        CMxWinFormsView* result;
        try
        {
            bool flag = ptr != null;
            if (flag)
            {
                // The view holds two window-shaped sub-objects, one at offset 0 and one at offset
                // 128, and both are zeroed the same way. The slots at 116, 248 and 256 are also
                // cleared, so the constructor starts from known values.
                InitializeWnd((CWnd*)ptr, 0u);
                *(int*)((nint)ptr + 116L) = 0;
                InitializeWnd((CWnd*)((nint)ptr + 128L), 0u);
                *(int*)((nint)ptr + 248L) = 0;
                *(int*)((nint)ptr + 256L) = 0;
                result = CMxWinFormsView_ctor(ptr);
            }
            else
            {
                result = null;
            }
        }
        catch
        {
            ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&CMxWinFormsView_DeletingDtor), (void*)ptr);
            throw;
        }
        return (CObject*)result;
    }

    /// <summary>
    /// Zeroes twelve 32-bit slots of a window object. These include the slot at offset 32, which
    /// PostWindowMessage passes to PostMessageA as the window handle. The second argument is not
    /// read.
    /// </summary>
    internal static unsafe void InitializeWnd(CWnd* this_, uint unused)
    {
        *(int*)((nint)this_ + 8L) = 0;
        *(int*)((nint)this_ + 28L) = 0;
        *(int*)((nint)this_ + 32L) = 0;
        *(int*)((nint)this_ + 40L) = 0;
        *(int*)((nint)this_ + 44L) = 0;
        *(int*)((nint)this_ + 80L) = 0;
        *(int*)((nint)this_ + 84L) = 0;
        *(int*)((nint)this_ + 92L) = 0;
        *(int*)((nint)this_ + 100L) = 0;
        *(int*)((nint)this_ + 104L) = 0;
        *(int*)((nint)this_ + 108L) = 0;
        *(int*)((nint)this_ + 112L) = 0;
    }

    /// <summary>
    /// The view reports the WinForms view class as its base runtime class.
    /// </summary>
    internal static unsafe CRuntimeClass* GetMxWinFormsViewBaseClass()
    {
        return CWinFormsView_RuntimeClass();
    }

    /// <summary>
    /// Lets the base WinForms view handle the resize first, then gets the hosted control through
    /// the control-site pointer at offset 236. If the site is null or the control is not a
    /// ScrollableControl, the handler ends there.
    /// </summary>
    internal static unsafe void OnMxWinFormsViewSize(CMxWinFormsView* this_, uint nType, int cx, int cy)
    {
        CWinFormsView_OnSize((Microsoft.VisualC.MFC.CWinFormsView*)this_, nType, cx, cy);
        ScrollableControl scrollableControl;
        Microsoft.VisualC.MFC.CWinFormsControlSite* site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)(*(int*)((nint)this_ + 236L));
        bool flag = site != null;
        Control control;
        if (flag)
        {
            control = getControl(site);
        }
        else
        {
            control = null;
        }
        bool flag2 = (scrollableControl = (control as ScrollableControl)) != null;
        if (flag2)
        {
            Rectangle displayRectangle = scrollableControl.DisplayRectangle;
            Size preferredSize = scrollableControl.PreferredSize;
            preferredSize.Width = displayRectangle.Width;
            Rectangle displayRectangle2 = scrollableControl.DisplayRectangle;
            Size preferredSize2 = scrollableControl.PreferredSize;
            preferredSize2.Height = displayRectangle2.Height;
        }
    }

    /// <summary>
    /// Calls the base activation handler, then, on activation (bActivate nonzero), gives keyboard
    /// focus to the hosted control, but only if the control exists and CanFocus is true.
    /// Deactivation leaves focus alone.
    /// </summary>
    internal static unsafe void OnMxWinFormsViewActivate(CMxWinFormsView* this_, int bActivate, CView* pActivateView, CView* pDeactiveView)
    {
        CView_OnActivateView((Microsoft.VisualC.MFC.CWinFormsView*)this_, bActivate, pActivateView, pDeactiveView);
        bool flag = bActivate != 0;
        if (flag)
        {
            Microsoft.VisualC.MFC.CWinFormsControlSite* site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)(*(int*)((nint)this_ + 236L));
            Control control;
            if (site != null)
            {
                control = getControl(site);
            }
            else
            {
                control = null;
            }
            bool flag2 = control != null && control.CanFocus;
            if (flag2)
            {
                control.Focus();
            }
        }
    }

    /// <summary>
    /// CMxWinFormsObj reports CViewControlObj as its base runtime class.
    /// </summary>
    internal static unsafe CRuntimeClass* GetMxWinFormsObjBaseClass()
    {
        return CViewControlObj_RuntimeClass();
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CMxWinFormsObj* this_)
    {
        return CMxWinFormsObj_GetThisMessageMap();
    }

    /// <summary>
    /// Destroys the object by running the CCObjIdle destructor on the same pointer, treating the
    /// view-control object as that type.
    /// </summary>
    internal static unsafe void DestroyViewControlObj(CViewControlObj* this_)
    {
        CCObjIdle_dtor((CCObjIdle*)this_);
    }

    /// <summary>
    /// Stores the attached flag in the 32-bit slot at offset 164. SetPwfConfigAttached filters
    /// config objects before they reach this.
    /// </summary>
    internal static unsafe void SetAttached(CMxWinFormsObj* this_, int bAttached)
    {
        *(int*)((nint)this_ + 164L) = bAttached;
    }

    /// <summary>
    /// After the base initial update, turns off scrolling on a hosted ScrollableControl. In
    /// WinForms, setting AutoScrollMinSize also turns AutoScroll on, so AutoScroll = false must be
    /// set after it or the control would be left scrolling.
    /// </summary>
    internal static unsafe void OnMxWinFormsViewFieldInitialUpdate(CMxWinFormsViewField* this_)
    {
        CWinFormsView_OnInitialUpdate((CMxWinFormsView*)this_);
        ScrollableControl scrollableControl;
        Microsoft.VisualC.MFC.CWinFormsControlSite* site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)(*(int*)((nint)this_ + 236L));
        bool flag = site != null;
        Control control;
        if (flag)
        {
            control = getControl(site);
        }
        else
        {
            control = null;
        }
        bool flag2 = (scrollableControl = (control as ScrollableControl)) != null;
        if (flag2)
        {
            Size autoScrollMinSize = new Size(0, 0);
            scrollableControl.AutoScrollMinSize = autoScrollMinSize;
            scrollableControl.AutoScroll = false;
        }
    }

    /// <summary>
    /// Releases the GCHandle whose value is stored in the slot and zeroes the slot, so that handle
    /// no longer keeps the Type alive. Converting a zero value back to a GCHandle throws
    /// InvalidOperationException, so this must not run twice on the same slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeTypeHandle(TypeHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Free();
        *(int*)this_ = 0;
    }

    /// <summary>
    /// Points an already allocated handle at the given Type. The slot must hold a live handle
    /// value, because the conversion throws on zero. Returns the same slot pointer so calls can be
    /// chained.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe TypeHandle* AssignTypeHandle(TypeHandle* this_, Type type)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Target = type;
        return this_;
    }

    /// <summary>
    /// The report preview, the config object and the file list report CMxWinFormsObj as their base
    /// runtime class.
    /// </summary>
    internal static unsafe CRuntimeClass* GetDxReportPreviewBaseClass()
    {
        return CMxWinFormsObj_RuntimeClass();
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CDxReportPreview* this_)
    {
        return CDxReportPreview_GetThisMessageMap();
    }

    /// <summary>
    /// Creates a normal GCHandle with no target and stores its value as a 32-bit int in the slot.
    /// This is the first step of the Alloc, Assign, read, Free order used by the report, config
    /// repository, document service, Pwf and security service handles.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ReportHandle* AllocReportHandle(ReportHandle* this_)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)this_ = (int)handle.ToPointer();
        return this_;
    }

    /// <summary>
    /// Frees the report handle and zeroes the slot. Any later read or Assign on this slot throws
    /// until a new Alloc.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeReportHandle(ReportHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Free();
        *(int*)this_ = 0;
    }

    /// <summary>
    /// Sets the report the existing handle refers to, while keeping the handle value in the slot
    /// unchanged.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ReportHandle* AssignReportHandle(ReportHandle* this_, DxReport report)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Target = report;
        return this_;
    }

    /// <summary>
    /// Returns the report the handle targets. A handle that has no target yet gives null, and a
    /// target of another type throws InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe DxReport ReportFromHandle(ReportHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        return (DxReport)handle.Target;
    }

    internal static unsafe CRuntimeClass* GetPwfConfigBaseClass()
    {
        return CMxWinFormsObj_RuntimeClass();
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CPwfConfig* this_)
    {
        return CPwfConfig_GetThisMessageMap();
    }

    /// <summary>
    /// Tears down the config object by running the CMxWinFormsObj destructor on it.
    /// </summary>
    internal static unsafe void DestroyPwfConfig(CPwfConfig* this_)
    {
        CMxWinFormsObj_dtor((CMxWinFormsObj*)this_);
    }

    /// <summary>
    /// Attaching (bAttached nonzero) is accepted only when the slot at offset 160 is zero or the
    /// object is already registered in the idle-object registry. Detaching is always passed on.
    /// Example: bAttached 1, slot 160 holding 5 and the object not registered leaves the flag at
    /// 164 unchanged.
    /// </summary>
    internal static unsafe void SetPwfConfigAttached(CPwfConfig* this_, int bAttached)
    {
        bool flag = bAttached == 0 || *(int*)((nint)this_ + 160L) == 0 || IsIdleObjectRegistered(IdleObjectRegistry(), (CViewControlObj*)this_) != 0;
        if (flag)
        {
            SetAttached((CMxWinFormsObj*)this_, bAttached);
        }
    }

    /// <summary>
    /// Puts a config record into its empty state. The id and company id are zeroed, the two 4-byte
    /// dates at offsets 8 and 12 are cleared as byte, byte, short, and the string at 16 is
    /// constructed. DestroyPwfConfigRecord undoes only that string, the one member constructed
    /// here.
    /// </summary>
    internal static unsafe SPwfConfig* InitializePwfConfigRecord(SPwfConfig* this_)
    {
        *(int*)this_ = 0;
        *(int*)((nint)this_ + 4L) = 0;
        FF_DATE* field_ = (FF_DATE*)((nint)this_ + 8L);
        *(sbyte*)field_ = 0;
        *(sbyte*)((nint)field_ + 1L) = 0;
        *(short*)((nint)field_ + 2L) = 0;
        FF_DATE* field_2 = (FF_DATE*)((nint)this_ + 12L);
        *(sbyte*)field_2 = 0;
        *(sbyte*)((nint)field_2 + 1L) = 0;
        *(short*)((nint)field_2 + 2L) = 0;
        CStringT_ctor((ATL.CStringT*)((nint)this_ + 16L));
        return this_;
    }

    internal static unsafe void DestroyPwfConfigRecord(SPwfConfig* this_)
    {
        CStringT_dtor((ATL.CStringT*)((nint)this_ + 16L));
    }

    /// <summary>
    /// Builds a 12-byte config repository over the given database object and returns it as its base
    /// type. The word at offset 4 is zeroed before the constructor runs. If construction fails, the
    /// inner handler frees the raw memory and rethrows, and the outer handler turns the exception
    /// into a null result, so callers check for null rather than catch.
    /// </summary>
    internal static unsafe CBtbaseRepository* CreatePwfConfigBtbaseRepository(CXBtbase* pBtbase)
    {
        CBtbaseRepository* result;
        try
        {
            PwfConfigBtbaseRepository* ptr = (PwfConfigBtbaseRepository*)@new(12u);
            PwfConfigBtbaseRepository* ptr2;
            try
            {
                bool flag = ptr != null;
                if (flag)
                {
                    *(int*)((nint)ptr + 4L) = 0;
                    ptr2 = PwfConfigBtbaseRepository_ctor(ptr, pBtbase);
                }
                else
                {
                    ptr2 = null;
                }
            }
            catch
            {
                delete((void*)ptr);
                throw;
            }
            result = (CBtbaseRepository*)ptr2;
        }
        catch (Exception)
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Uses the deleting destructor, so the repository is destroyed and its memory released in one
    /// call.
    /// </summary>
    internal static unsafe void DestroyPwcBtbaseRepository(CPwcBtbaseRepository* this_)
    {
        CBtbaseRepository_DeletingDtor((CBtbaseRepository*)this_);
    }

    /// <summary>
    /// The managed repository is reached through the handle at offset 8 of the native object. The
    /// result is null if that handle was allocated but never assigned.
    /// </summary>
    internal static unsafe IPwfConfigRepository GetConfigRepository(PwfConfigBtbaseRepository* this_)
    {
        return ConfigRepositoryFromHandle((ConfigRepositoryHandle*)((nint)this_ + 8L));
    }

    /// <summary>
    /// Allocates the empty handle for a config repository; AssignConfigRepositoryHandle must follow
    /// before ConfigRepositoryFromHandle returns anything but null.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ConfigRepositoryHandle* AllocConfigRepositoryHandle(ConfigRepositoryHandle* this_)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)this_ = (int)handle.ToPointer();
        return this_;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeConfigRepositoryHandle(ConfigRepositoryHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Free();
        *(int*)this_ = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ConfigRepositoryHandle* AssignConfigRepositoryHandle(ConfigRepositoryHandle* this_, IPwfConfigRepository repository)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Target = repository;
        return this_;
    }

    [SecuritySafeCritical]
    internal static unsafe IPwfConfigRepository ConfigRepositoryFromHandle(ConfigRepositoryHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        return (IPwfConfigRepository)handle.Target;
    }

    /// <summary>
    /// Returns error codes 0, 4 and 9 unchanged and turns any other code into a RepositoryException
    /// carrying that code. Example: 4 returns 4, while 3 throws.
    /// </summary>
    internal static int CheckRepositoryErrorCode(int errorCode)
    {
        bool flag = errorCode == 0 || errorCode == 4 || errorCode == 9;
        if (flag)
        {
            return errorCode;
        }
        throw new RepositoryException(errorCode);
    }

    /// <summary>
    /// Chooses the implementation by SynchronizacjaPwfTest. Nonzero gives a 12-byte dummy service
    /// that ignores baseService; zero gives the real service built over baseService. The two
    /// branches fail differently: a throwing dummy constructor frees the memory and the exception
    /// reaches the caller, while a throwing real constructor frees the memory and the outer handler
    /// turns it into a null result.
    /// </summary>
    internal static unsafe IPwfFileService* CreatePwfFileService(IPwfService* baseService)
    {
        bool flag = SynchronizacjaPwfTest() != 0;
        IPwfFileService* result;
        if (flag)
        {
            PwfFileDummyService* ptr = (PwfFileDummyService*)@new(12u);
            try
            {
                bool flag2 = ptr != null;
                PwfFileDummyService* ptr2;
                if (flag2)
                {
                    *(int*)((nint)ptr + 4L) = 0;
                    ptr2 = PwfFileDummyService_ctor(ptr);
                }
                else
                {
                    ptr2 = null;
                }
                result = (IPwfFileService*)ptr2;
            }
            catch
            {
                delete((void*)ptr);
                throw;
            }
        }
        else
        {
            try
            {
                PwfFileService* ptr3 = (PwfFileService*)@new(12u);
                try
                {
                    bool flag3 = ptr3 != null;
                    if (flag3)
                    {
                        result = (IPwfFileService*)PwfFileService_ctor(ptr3, baseService);
                    }
                    else
                    {
                        result = null;
                    }
                }
                catch
                {
                    delete((void*)ptr3);
                    throw;
                }
            }
            catch (Exception)
            {
                result = null;
            }
        }
        return result;
    }

    /// <summary>
    /// The document service handle sits at offset 4 of the file service. A handle with no target,
    /// or any exception from the service, yields 0, so 0 can also mean the count could not be read.
    /// The handle is read twice: once to test for null and once to make the call.
    /// </summary>
    internal static unsafe int GetFilesReadyToImportCount(PwfFileService* this_)
    {
        PwfFileService* ptr = (PwfFileService*)((nint)this_ + 4L);
        int result;
        try
        {
            bool flag = null != DocumentServiceFromHandle((DocumentServiceHandle*)ptr);
            if (flag)
            {
                result = DereferenceDocumentService((DocumentServiceHandle*)ptr).FilesReadyToImportCount();
            }
            else
            {
                result = 0;
            }
        }
        catch (Exception)
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Passes a files-changed notice to the global control object, or does nothing if there is
    /// none.
    /// </summary>
    internal static unsafe void NotifyPwfControlObject()
    {
        CPwfControlObj* pwfControlObject = GetPwfControlObject();
        bool flag = pwfControlObject != null;
        if (flag)
        {
            CPwfControlObj_FilesChanged(pwfControlObject);
        }
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe DocumentServiceHandle* AllocDocumentServiceHandle(DocumentServiceHandle* this_)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)this_ = (int)handle.ToPointer();
        return this_;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeDocumentServiceHandle(DocumentServiceHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Free();
        *(int*)this_ = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe DocumentServiceHandle* AssignDocumentServiceHandle(DocumentServiceHandle* this_, DocumentService service)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Target = service;
        return this_;
    }

    [SecuritySafeCritical]
    internal static unsafe DocumentService DocumentServiceFromHandle(DocumentServiceHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        return (DocumentService)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe DocumentService DereferenceDocumentService(DocumentServiceHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        return (DocumentService)handle.Target;
    }

    /// <summary>
    /// Appends a copy of *_Val to a vector of 4-byte string elements whose first three words are
    /// the begin, end and capacity-end pointers. If _Val points into the vector's own elements, its
    /// index is taken before growing, because the reserve may move the storage and leave _Val
    /// dangling; the source is then found again by that index. Example: begin 0x1000 and _Val
    /// 0x1008 give index 2, and if storage moves to 0x2000 the copy is taken from 0x2008.
    /// </summary>
    internal static unsafe void PushBackString(std.CStringVector* this_, ATL.CStringT* _Val)
    {
        uint last = (uint)(*(int*)((nint)this_ + 4L));
        bool flag = (nuint)(nint)_Val < last && (uint)(*(int*)this_) <= (nuint)(nint)_Val;
        if (flag)
        {
            nint num = ((nint)_Val - *(int*)this_) >> 2;
            // When end equals capacity-end there is no free slot, so room for one more element is
            // reserved first.
            bool flag2 = (int)last == *(int*)((nint)this_ + 8L);
            if (flag2)
            {
                CStringVector_Reserve(this_, 1u);
            }
            ATL.CStringT* ptr = (ATL.CStringT*)(num * 4 + *(int*)this_);
            ATL.CStringT* ptr2 = (ATL.CStringT*)(*(int*)((nint)this_ + 4L));
            ATL.CStringT* ptr3 = ptr2;
            try
            {
                bool flag3 = ptr2 == null;
                if (!flag3)
                {
                    // Copy-constructs the new string in place at the end pointer. End advances by
                    // one 4-byte element only after construction succeeds, so a throwing copy
                    // leaves the element count unchanged.
                    CStringT_ctor(ptr2, ptr);
                }
            }
            catch
            {
                delete((void*)ptr3, (void*)ptr2);
                throw;
            }
            *(int*)((nint)this_ + 4L) += 4;
        }
        else
        {
            bool flag4 = (int)last == *(int*)((nint)this_ + 8L);
            if (flag4)
            {
                CStringVector_Reserve(this_, 1u);
            }
            ATL.CStringT* ptr4 = (ATL.CStringT*)(*(int*)((nint)this_ + 4L));
            ATL.CStringT* ptr5 = ptr4;
            try
            {
                bool flag5 = ptr4 == null;
                if (!flag5)
                {
                    // Same in-place copy and advance as above, but copied straight from _Val,
                    // which does not lie inside the vector.
                    CStringT_ctor(ptr4, _Val);
                }
            }
            catch
            {
                delete((void*)ptr5, (void*)ptr4);
                throw;
            }
            *(int*)((nint)this_ + 4L) += 4;
        }
    }

    /// <summary>
    /// Copies a native config record into a managed PwfConfigRecord at the offsets that
    /// InitializePwfConfigRecord lays out. These are the id at 0, the company id at 4, the creation
    /// and update dates at 8 and 12, and the configuration text at 16, copied up to its first NUL
    /// character. Dates pass through egr.
    /// </summary>
    internal static unsafe PwfConfigRecord ToPwfConfigRecord(SPwfConfig* source)
    {
        return new PwfConfigRecord
        {
            Id = *(int*)((nint)source + 0L),
            CompanyId = *(int*)((nint)source + 4L),
            CreationDate = egr(*(FF_DATE*)((nint)source + 8L)),
            UpdateDate = egr(*(FF_DATE*)((nint)source + 12L)),
            Configuration = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 16L)))
        };
    }

    /// <summary>
    /// Refreshes only the id and the two timestamps from the native record, leaving the rest of
    /// target, including CompanyId and Configuration, unchanged.
    /// </summary>
    internal static unsafe void CopyRecordKeys(SPwfConfig* source, PwfConfigRecord target)
    {
        target.Id = *(int*)((nint)source + 0L);
        target.CreationDate = egr(*(FF_DATE*)((nint)source + 8L));
        target.UpdateDate = egr(*(FF_DATE*)((nint)source + 12L));
    }

    /// <summary>
    /// Maps a packed native file record onto a new SdFileRecord field by field. In an unchecked
    /// context, the 32-bit state, card index and internal state are narrowed to short by keeping
    /// the low 16 bits, so 70000 would become 4464. Strings are copied up to their first NUL
    /// character.
    /// </summary>
    internal static unsafe SdFileRecord ToSdFileRecord(SPwfFile* source)
    {
        SdFileRecord sdFileRecord = new SdFileRecord();
        sdFileRecord.Id = *(int*)((nint)source + 0L);
        sdFileRecord.FileName = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 4L)));
        sdFileRecord.DocumentNumber = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 32L)));
        sdFileRecord.DocumentDate = egr(*(FF_DATE*)((nint)source + 36L));
        sdFileRecord.DocumentKind = (short)(*(ushort*)((nint)source + 40L));
        // HasElectronicForm is true if any of the four bytes starting at offset 42 is nonzero.
        sdFileRecord.HasElectronicForm = (*(int*)((nint)source + 42L) != 0);
        sdFileRecord.State = (short)(*(int*)((nint)source + 16L));
        sdFileRecord.CardIndex = (short)(*(int*)((nint)source + 24L));
        sdFileRecord.InternalState = (short)(*(int*)((nint)source + 20L));
        // The record carries two pairs of dates: offsets 8 and 12 feed the file dates, and 46 and
        // 50 feed the record dates that CopyRecordKeys also reads.
        sdFileRecord.FileCreationDate = egr(*(FF_DATE*)((nint)source + 8L));
        sdFileRecord.FileUpdateDate = egr(*(FF_DATE*)((nint)source + 12L));
        sdFileRecord.CreationDate = egr(*(FF_DATE*)((nint)source + 46L));
        sdFileRecord.UpdateDate = egr(*(FF_DATE*)((nint)source + 50L));
        sdFileRecord.SynchronizationDate = egr(*(FF_DATE*)((nint)source + 54L));
        sdFileRecord.CompanyId = *(int*)((nint)source + 80L);
        sdFileRecord.DocumentId = *(int*)((nint)source + 76L);
        sdFileRecord.DocumentType = (short)(*(ushort*)((nint)source + 74L));
        sdFileRecord.DocumentGuid = ToGuid(*(_GUID*)((nint)source + 58L));
        sdFileRecord.Version = (short)(*(ushort*)((nint)source + 28L));
        sdFileRecord.AcceptedVersion = (short)(*(ushort*)((nint)source + 30L));
        sdFileRecord.RealName = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 84L)));
        sdFileRecord.CustomLabels = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 88L)));
        sdFileRecord.ContractorName = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 92L)));
        sdFileRecord.ContractorNIP = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 96L)));
        // Converting the doubles to decimal throws OverflowException for NaN, infinity or values
        // beyond decimal's range.
        sdFileRecord.Netto = (decimal)(*(double*)((nint)source + 100L));
        sdFileRecord.Brutto = (decimal)(*(double*)((nint)source + 108L));
        sdFileRecord.EvidenceNumberFK = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 116L)));
        sdFileRecord.EvidenceNumberExternal = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 120L)));
        sdFileRecord.DocumentExternalLink = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 124L)));
        sdFileRecord.DocumentAqcuireDate = egr(*(FF_DATE*)((nint)source + 128L));
        return sdFileRecord;
    }

    /// <summary>
    /// Refreshes only the id and the record timestamps at 46 and 50, the same offsets
    /// ToSdFileRecord uses for CreationDate and UpdateDate.
    /// </summary>
    internal static unsafe void CopyRecordKeys(SPwfFile* source, SdFileRecord target)
    {
        target.Id = *(int*)((nint)source + 0L);
        target.CreationDate = egr(*(FF_DATE*)((nint)source + 46L));
        target.UpdateDate = egr(*(FF_DATE*)((nint)source + 50L));
    }

    /// <summary>
    /// Reads a packed task record with 2-byte and 4-byte fields at unaligned offsets, such as the
    /// double progress at 22. TypeTask at offset 50 sits in memory before the GUID at 52, although
    /// it is assigned after it.
    /// </summary>
    internal static unsafe PwfTaskRecord ToPwfTaskRecord(SPwfTask* source)
    {
        return new PwfTaskRecord
        {
            Id = *(int*)((nint)source + 0L),
            CompanyId = *(int*)((nint)source + 4L),
            State = (short)(*(ushort*)((nint)source + 8L)),
            Description = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 10L))),
            StartDate = egr(*(FF_DATE*)((nint)source + 14L)),
            EndDate = egr(*(FF_DATE*)((nint)source + 18L)),
            Progress = *(double*)((nint)source + 22L),
            CreationDate = egr(*(FF_DATE*)((nint)source + 30L)),
            UpdateDate = egr(*(FF_DATE*)((nint)source + 34L)),
            SessionId = *(int*)((nint)source + 38L),
            UserName = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 42L))),
            SdFileId = *(int*)((nint)source + 46L),
            GuidId = ToGuid(*(_GUID*)((nint)source + 52L)),
            TypeTask = (short)(*(ushort*)((nint)source + 50L)),
            TaskCode = new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)source + 68L)))
        };
    }

    /// <summary>
    /// Refreshes only the id and the task timestamps at 30 and 34, leaving the other fields of
    /// target unchanged.
    /// </summary>
    internal static unsafe void CopyRecordKeys(SPwfTask* source, PwfTaskRecord target)
    {
        target.Id = *(int*)((nint)source + 0L);
        target.CreationDate = egr(*(FF_DATE*)((nint)source + 30L));
        target.UpdateDate = egr(*(FF_DATE*)((nint)source + 34L));
    }

    /// <summary>
    /// Posts the message to the window handle in slot 32 through PostMessageA and returns its
    /// result, which is nonzero when the message was queued and zero on failure.
    /// </summary>
    internal static unsafe int PostWindowMessage(CWnd* this_, uint message, uint wParam, int lParam)
    {
        return PostMessageA(*(int*)((nint)this_ + 32L), message, wParam, lParam);
    }

    /// <summary>
    /// The Pwf handle sits at offset 4 of the service object. A handle with no target gives null.
    /// </summary>
    internal static unsafe Pwf GetPwf(PwfService* this_)
    {
        return PwfFromHandle((PwfHandle*)((nint)this_ + 4L));
    }

    /// <summary>
    /// The state argument is not used; the global control object is told that the connection state
    /// changed.
    /// </summary>
    internal static unsafe void OnSdConnectionStateChanged(StateSdConnection state)
    {
        CPwfControlObj_ConnectionStateChanged(GetPwfControlObject());
    }

    /// <summary>
    /// The security service handle sits at offset 8. The result is 0 when the handle has no target;
    /// otherwise the service's answer is returned as 1 or 0.
    /// </summary>
    internal static unsafe int IsSdConfigured(PwfService* this_)
    {
        PwfService* ptr = (PwfService*)((nint)this_ + 8L);
        bool flag = null != SecurityServiceFromHandle((SecurityServiceHandle*)ptr);
        if (flag)
        {
            return DereferenceSecurityService((SecurityServiceHandle*)ptr).IsSdConfigured() ? 1 : 0;
        }
        return 0;
    }

    /// <summary>
    /// Same handle lookup and 0 fallback as IsSdConfigured, asking whether the user is logged in.
    /// </summary>
    internal static unsafe int IsLoggedIn(PwfService* this_)
    {
        PwfService* ptr = (PwfService*)((nint)this_ + 8L);
        bool flag = null != SecurityServiceFromHandle((SecurityServiceHandle*)ptr);
        if (flag)
        {
            return DereferenceSecurityService((SecurityServiceHandle*)ptr).IsLoggedIn() ? 1 : 0;
        }
        return 0;
    }

    /// <summary>
    /// Same handle lookup and 0 fallback as IsSdConfigured, asking whether initialisation was done.
    /// </summary>
    internal static unsafe int IsSdInitialised(PwfService* this_)
    {
        PwfService* ptr = (PwfService*)((nint)this_ + 8L);
        bool flag = null != SecurityServiceFromHandle((SecurityServiceHandle*)ptr);
        if (flag)
        {
            return DereferenceSecurityService((SecurityServiceHandle*)ptr).IsSdInitialised() ? 1 : 0;
        }
        return 0;
    }

    /// <summary>
    /// Returns the UseEDS setting of the Pwf object's configuration info as 1 or 0.
    /// </summary>
    internal static unsafe int UseEds(PwfService* this_)
    {
        return (DereferencePwf((PwfHandle*)((nint)this_ + 4L)).ConfigurationInfo.UseEDS ? 1 : 0);
    }

    /// <summary>
    /// Builds EdsCredentials from three consecutive strings at offsets 0, 4 and 8 of the params,
    /// passed in that order, and hands them to the Pwf object.
    /// </summary>
    internal static unsafe void SetEdsCredentials(PwfService* this_, SPwfEdsParams* @params)
    {
        DereferencePwf((PwfHandle*)((nint)this_ + 4L)).SetEdsCredentials(new EdsCredentials(new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)@params)), new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)@params + 4L))), new string((char*)CSimpleStringT_GetString((ATL.CSimpleStringT*)((nint)@params + 8L)))));
    }

    /// <summary>
    /// Sets the session parameters' extended-functionality flag to whether fck returns nonzero for
    /// activity type 5.
    /// </summary>
    internal static unsafe void UpdateSageDriveExtendedFunctionality(PwfService* this_)
    {
        SessionParameters sessionParameters = DereferencePwf((PwfHandle*)((nint)this_ + 4L)).SessionParameters;
        bool flag = fck((eFunActivityType)5) != 0;
        sessionParameters.SageDriveExtendedFunctionality = flag;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe PwfHandle* AllocPwfHandle(PwfHandle* this_)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)this_ = (int)handle.ToPointer();
        return this_;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreePwfHandle(PwfHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Free();
        *(int*)this_ = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe PwfHandle* AssignPwfHandle(PwfHandle* this_, Pwf pwf)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Target = pwf;
        return this_;
    }

    [SecuritySafeCritical]
    internal static unsafe Pwf PwfFromHandle(PwfHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        return (Pwf)handle.Target;
    }

    /// <summary>
    /// Reads the Pwf target the same way PwfFromHandle does; the callers in this code use it
    /// without a null check.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Pwf DereferencePwf(PwfHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        return (Pwf)handle.Target;
    }

    /// <summary>
    /// Allocates the empty security-service handle that the Is... queries above read at offset 8 of
    /// the service.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe SecurityServiceHandle* AllocSecurityServiceHandle(SecurityServiceHandle* this_)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)this_ = (int)handle.ToPointer();
        return this_;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeSecurityServiceHandle(SecurityServiceHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Free();
        *(int*)this_ = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe SecurityServiceHandle* AssignSecurityServiceHandle(SecurityServiceHandle* this_, SecurityService service)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        handle.Target = service;
        return this_;
    }

    [SecuritySafeCritical]
    internal static unsafe SecurityService SecurityServiceFromHandle(SecurityServiceHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        return (SecurityService)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe SecurityService DereferenceSecurityService(SecurityServiceHandle* this_)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)this_);
        return (SecurityService)handle.Target;
    }

    /// <summary>
    /// Destroys the vector by running TidyDocumentVector on it.
    /// </summary>
    internal static unsafe void DestroyDocumentVector(std.mc* this_)
    {
        TidyDocumentVector(this_);
    }

    /// <summary>
    /// Destroys the string at offset 4 of the value.
    /// </summary>
    internal static unsafe void DestroyDocumentVectorValue(std.mh* this_)
    {
        CStringT_dtor((ATL.CStringT*)((nint)this_ + 4L));
    }

    /// <summary>
    /// Frees the head node whose pointer is in the first word.
    /// </summary>
    internal static unsafe void FreeListHead(std.ly* this_)
    {
        delete((void*)(*(int*)this_));
    }

    /// <summary>
    /// Copies the head pointer into target and returns target.
    /// </summary>
    internal static unsafe std.mg* GetListHead(std.lx* this_, std.mg* target)
    {
        *(int*)target = *(int*)this_;
        return target;
    }

    /// <summary>
    /// Moves the storage from _Right: swaps the container bases, takes its three pointers, then
    /// zeroes _Right's pointers. TidyDocumentVector on _Right then sees a null begin, so the block
    /// is never freed twice.
    /// </summary>
    internal static unsafe void MoveDocumentVector(std.mc* this_, std.mc* _Right)
    {
        SwapContainerBase((std._Container_base0*)this_, (std._Container_base0*)_Right);
        *(int*)this_ = *(int*)_Right;
        *(int*)((nint)this_ + 4L) = *(int*)((nint)_Right + 4L);
        *(int*)((nint)this_ + 8L) = *(int*)((nint)_Right + 8L);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4L) = 0;
        *(int*)((nint)_Right + 8L) = 0;
    }

    /// <summary>
    /// When begin is nonzero, invalidates iterators, runs each element's destructor, frees the
    /// block and zeroes the three pointers, so a second call does nothing.
    /// </summary>
    internal static unsafe void TidyDocumentVector(std.mc* this_)
    {
        bool flag = *(int*)this_ != 0;
        if (flag)
        {
            OrphanAll((std._Container_base0*)this_);
            DestroyDocumentRange(this_, (SDocumentFromPwf*)(*(int*)this_), (SDocumentFromPwf*)(*(int*)((nint)this_ + 4L)));
            delete((void*)(*(int*)this_));
            *(int*)this_ = 0;
            *(int*)((nint)this_ + 4L) = 0;
            *(int*)((nint)this_ + 8L) = 0;
        }
    }

    /// <summary>
    /// Compares the stored node pointers; two iterators are equal exactly when they hold the same
    /// node.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NodePointersEqual(std.lw* this_, std.lw* _Right)
    {
        return *(int*)this_ == *(int*)_Right;
    }

    /// <summary>
    /// Clears both words, then stores the head node returned by BuyHeadNode in the first; the
    /// second word stays 0.
    /// </summary>
    internal static unsafe std.ly* InitializeListHead(std.ly* this_, std.mk* unused, std.ml* _Al)
    {
        *(int*)this_ = 0;
        *(int*)((nint)this_ + 4L) = 0;
        *(int*)this_ = (int)BuyHeadNode((std.ma*)this_);
        return this_;
    }

    internal static unsafe void FreeListNode(std.ma* this_, std.mm* _Pnode)
    {
        delete((void*)_Pnode);
    }

    /// <summary>
    /// Elements are 20 bytes apart. The destructor runs on each element from _First up to but not
    /// including _Last, so equal pointers destroy nothing.
    /// </summary>
    internal static unsafe void DestroyDocumentRange(std.mc* this_, SDocumentFromPwf* _First, SDocumentFromPwf* _Last)
    {
        for (SDocumentFromPwf* ptr = _First; ptr != _Last; ptr = (SDocumentFromPwf*)((nint)ptr + 20L))
        {
            SDocumentFromPwf_dtor(ptr);
        }
    }

    /// <summary>
    /// Frees a tree whose terminal node is marked by a nonzero byte at offset 13; that node itself
    /// is not freed. For each real node it recurses into the child at offset 8, destroys the string
    /// at offset 20 and frees the node, then continues in a loop with the link at offset 0, so
    /// recursion happens only along offset-8 links.
    /// </summary>
    internal static unsafe void EraseMapSubtree(std.lx* this_, std.mm* _Rootnode)
    {
        std.mm* node = _Rootnode;
        bool flag = *(sbyte*)((nint)_Rootnode + 13L) == 0;
        if (flag)
        {
            do
            {
                EraseMapSubtree(this_, (std.mm*)(*(int*)((nint)node + 8L)));
                node = (std.mm*)(*(int*)node);
                std.mm* value = (std.mm*)((nint)_Rootnode + 16L);
                CStringT_dtor((ATL.CStringT*)((nint)value + 4L));
                delete((void*)_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((nint)node + 13L) == 0);
        }
    }

    /// <summary>
    /// Stores only the node pointer; the list argument is not kept.
    /// </summary>
    internal static unsafe std.mi* InitializeMapIterator(std.mi* this_, std.mm* _Pnode, std.mb* _Plist)
    {
        *(int*)this_ = (int)_Pnode;
        return this_;
    }

    /// <summary>
    /// Allocates room for _Count 24-byte nodes. A count of 0 returns null without allocating, and a
    /// failed allocation goes to ThrowBadAlloc.
    /// </summary>
    internal static unsafe std.mm* AllocateMapNodes(uint _Count, std.mm* unusedNode)
    {
        void* ptr = null;
        bool failed = false;
        bool flag = _Count != 0u;
        if (flag)
        {
            // 178956970 is the largest count whose byte size fits in 32 bits: 178956970 × 24 =
            // 4294967280, while 178956971 would need 4294967304.
            bool flag2 = 178956970u < _Count;
            if (flag2)
            {
                failed = true;
            }
            else
            {
                ptr = @new(_Count * 24u);
                bool flag3 = ptr == null;
                if (flag3)
                {
                    failed = true;
                }
            }
        }
        if (failed)
        {
            ThrowBadAlloc();
            return null;
        }
        return (std.mm*)ptr;
    }

    /// <summary>
    /// Destroys the string in the node's value at offset 20, then frees the node itself.
    /// </summary>
    internal static unsafe void FreeMapNode(std.lx* this_, std.mm* _Newnode)
    {
        std.mm* value = (std.mm*)((nint)_Newnode + 16L);
        CStringT_dtor((ATL.CStringT*)((nint)value + 4L));
        delete((void*)_Newnode);
    }

    internal static unsafe CRuntimeClass* GetPwfFileListBaseClass()
    {
        return CMxWinFormsObj_RuntimeClass();
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CPwfFileList* this_)
    {
        return CPwfFileList_GetThisMessageMap();
    }
}
