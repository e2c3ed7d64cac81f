// Stand-in for MFC (mfc140u), its WinForms bridge Microsoft.VisualC.MFC (afxwinforms.h), msclr and Win32 PostMessageA.
// Native objects are laid out at the byte offsets that the module reads; the host (the native half) sets them.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public struct CObject { }
internal struct CWnd { }
internal struct CView { }
internal struct CDC { }
internal struct CWinApp { }
internal struct CRuntimeClass { }
internal struct AFX_MSGMAP { }
internal struct AFX_EXCEPTION_LINK { }
internal struct CSingleLock { }
internal struct HWND__ { }
internal struct CControlObject { }
internal struct CCObjIdle { }
internal struct CViewControlObj { }
internal struct CMxWinFormsObj { }
internal struct CMxWinFormsView { }
internal struct CMxWinFormsViewField { }

namespace Microsoft.VisualC.MFC
{
    internal struct CWinFormsView { }
    internal struct CWinFormsControlSite { }
    internal struct ak { }

    // CWinFormsEventsHelper: the managed side of a hosted control's site.
    internal class CWinFormsEventsHelper
    {
        public Control m_pControl;
    }

    // CWin32Window: an IWin32Window over a native window handle.
    internal unsafe class CWin32Window : IWin32Window
    {
        private readonly HWND__* hwnd;

        public CWin32Window(HWND__* hwnd)
        {
            this.hwnd = hwnd;
        }

        public IntPtr Handle => (IntPtr)hwnd;
    }
}

namespace msclr.delegate_map.@internal
{
    internal struct delegate_proxy_factory { }
}

internal unsafe partial class Module1
{
    private static readonly Dictionary<string, IntPtr> staticBlocks = new Dictionary<string, IntPtr>();
    private static readonly HashSet<IntPtr> idleObjects = new HashSet<IntPtr>();
    internal static readonly List<(int hwnd, uint message, uint wParam, int lParam)> postedMessages = new List<(int, uint, uint, int)>();
    internal static CWnd* mainWindow;

    // A static block of the module (a CRuntimeClass, an AFX_MSGMAP, the module state), one per name.
    private static void* StaticBlock([CallerMemberName] string name = null)
    {
        lock (staticBlocks)
        {
            if (!staticBlocks.TryGetValue(name, out IntPtr block))
                staticBlocks[name] = block = (IntPtr)@new(32u);
            return (void*)block;
        }
    }

    internal static void* AfxGetModuleState() => StaticBlock();
    internal static CWnd* AfxGetMainWnd() => mainWindow;

    /// <summary>
    /// Real MFC throws a CMemoryException object here (and AfxThrowOleException a COleException,
    /// AfxThrowInvalidArgException a CInvalidArgException), which a C++ catch of those types takes;
    /// in this stub they come as the .NET OutOfMemoryException, COMException and ArgumentException
    /// instead.
    /// </summary>
    internal static void AfxThrowMemoryException() => throw new OutOfMemoryException();
    internal static void AfxThrowOleException(int hr) => throw new COMException(null, hr);
    internal static void AfxThrowInvalidArgException() => throw new ArgumentException();
    internal static void AfxTryCleanup() { }
    /// <summary>
    /// CSingleLock::Unlock releases the lock's synchronization object; this stub releases nothing
    /// and always reports success with 1.
    /// </summary>
    internal static int CSingleLock_Unlock(CSingleLock* singleLock) => 1;

    internal static CRuntimeClass* CMxWinFormsObj_RuntimeClass() => (CRuntimeClass*)StaticBlock();
    internal static CRuntimeClass* CWinFormsView_RuntimeClass() => (CRuntimeClass*)StaticBlock();
    internal static CRuntimeClass* CViewControlObj_RuntimeClass() => (CRuntimeClass*)StaticBlock();
    internal static CRuntimeClass* ChartListViewObj_RuntimeClass() => (CRuntimeClass*)StaticBlock();
    internal static CRuntimeClass* DxReportTool_RuntimeClass() => (CRuntimeClass*)StaticBlock();
    internal static AFX_MSGMAP* CMxWinFormsView_GetThisMessageMap() => (AFX_MSGMAP*)StaticBlock();
    internal static AFX_MSGMAP* CMxWinFormsObj_GetThisMessageMap() => (AFX_MSGMAP*)StaticBlock();
    internal static AFX_MSGMAP* CDxReportPreview_GetThisMessageMap() => (AFX_MSGMAP*)StaticBlock();
    internal static AFX_MSGMAP* CPwfConfig_GetThisMessageMap() => (AFX_MSGMAP*)StaticBlock();
    internal static AFX_MSGMAP* CPwfFileList_GetThisMessageMap() => (AFX_MSGMAP*)StaticBlock();
    internal static AFX_MSGMAP* CPwfTaskList_GetThisMessageMap() => (AFX_MSGMAP*)StaticBlock();
    internal static AFX_MSGMAP* CTaxReportFileList_GetThisMessageMap() => (AFX_MSGMAP*)StaticBlock();
    internal static AFX_MSGMAP* ChartListViewObj_GetThisMessageMap() => (AFX_MSGMAP*)StaticBlock();

    // CWinFormsView::CreateManagedControl as the native half does it: the control of the view's type, in the view's
    // window, held by a site stored at view +236; the type's handle at +240.
    internal static Control CreateViewControl(CMxWinFormsView* view, Type controlType)
    {
        *(int*)((byte*)view + 240) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        AssignTypeHandle((TypeHandle*)((byte*)view + 240), controlType);
        Control control = (Control)Activator.CreateInstance(controlType);
        // CreateManagedControl puts the control as a child in the view's own window; this stub
        // shows it in a new top-level Form instead, so the view's window never holds it.
        Form window = new Form();
        window.Controls.Add(control);
        window.Show();
        byte* site = (byte*)@new(244u);
        *(int*)(site + 240) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new Microsoft.VisualC.MFC.CWinFormsEventsHelper { m_pControl = control }));
        *(int*)((byte*)view + 236) = (int)site;
        return control;
    }

    // CMxWinFormsView::CMxWinFormsView
    internal static CMxWinFormsView* CMxWinFormsView_ctor(CMxWinFormsView* view) => view;

    // CMxWinFormsView's deleting destructor
    internal static void CMxWinFormsView_DeletingDtor(void* view)
    {
        byte* site = (byte*)*(int*)((byte*)view + 236);
        if (site != null)
        {
            GCHandle.FromIntPtr((IntPtr)(*(int*)(site + 240))).Free();
            delete(site);
            FreeTypeHandle((TypeHandle*)((byte*)view + 240));
        }
        delete(view);
    }

    // CWinFormsView::OnInitialUpdate
    internal static void CWinFormsView_OnInitialUpdate(CMxWinFormsView* view) { }

    // CWinFormsView::OnSize: the hosted control fills the view.
    internal static void CWinFormsView_OnSize(Microsoft.VisualC.MFC.CWinFormsView* view, uint nType, int cx, int cy)
    {
        Microsoft.VisualC.MFC.CWinFormsControlSite* site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)*(int*)((byte*)view + 236);
        if (site != null)
            getControl(site).Size = new System.Drawing.Size(cx, cy);
    }

    // CView::OnActivateView
    internal static void CView_OnActivateView(Microsoft.VisualC.MFC.CWinFormsView* view, int bActivate, CView* pActivateView, CView* pDeactiveView) { }

    // CMxWinFormsObj::~CMxWinFormsObj, CCObjIdle::~CCObjIdle
    internal static void CMxWinFormsObj_dtor(CMxWinFormsObj* obj) { }
    internal static void CCObjIdle_dtor(CCObjIdle* obj) { }

    // CMxWinFormsObj::Create: the object's window at +160; 1 on success.
    internal static int CMxWinFormsObj_Create(CMxWinFormsObj* obj, sbyte* pcszParams)
    {
        CWnd* wnd = (CWnd*)@new(116u);
        InitializeWnd(wnd, 0u);
        *(int*)((byte*)obj + 160) = (int)wnd;
        return 1;
    }

    // The idle-object registry: IsIdleObjectRegistered is non-zero when the object is registered.
    internal static void* IdleObjectRegistry() => StaticBlock();
    internal static int IsIdleObjectRegistered(void* registry, CViewControlObj* obj) => idleObjects.Contains((IntPtr)obj) ? 1 : 0;
    internal static void RegisterIdleObject(CViewControlObj* obj) => idleObjects.Add((IntPtr)obj);

    // CEdit::SetSel
    internal static void CEdit_SetSel(CWnd* edit) { }

    /// <summary>
    /// The real PostMessageA queues the message to the window and returns zero when that fails, for
    /// example for a handle that is not a window; this stub sends nothing, records the call in
    /// postedMessages and always returns 1.
    /// </summary>
    internal static int PostMessageA(int hwnd, uint msg, uint wParam, int lParam)
    {
        postedMessages.Add((hwnd, msg, wParam, lParam));
        return 1;
    }
}
