/*
 * Bridges the native host and the managed chart, pivot-grid, export and report code, and manages
 * native objects built by hand in raw memory. Native objects hold managed objects (form lists,
 * client facades, delegate proxies, report tools, string maps) through GCHandle slots. Each slot
 * needs a new_* call before any set_/get_ call and a destroy_* call to free it. Showing a chart
 * list or pivot grid converts the native XML and data to managed form, opens the window with the
 * host main window as owner, and adds the returned Form to the proxy's form list so CloseAllCharts
 * can close it later. Failures are reported through ChartsExceptionHandler and turned into 0/1 or
 * null results rather than passed to native callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;

using Sage.PL.Charts;
using Sage.PL.Charts.ClientFacade;
using Sage.PL.InfrastructureLayer.BtLibBase;
using Sage.PL.Symfonia.TaxPayerRegistrySynchronization.DTO;

internal unsafe partial class Module1
{
	internal static void delete(void* pMem, void* pPlace)
	{
	}

	/// <summary>
	/// That one HRESULT is raised as a memory exception. Every other value, success codes included,
	/// goes to AfxThrowOleException, so callers must check for failure before calling this.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	/// <summary>
	/// Wraps delete in a plain function pointer so the unwind helpers in the CreateObject factories
	/// can free a partly built object.
	/// </summary>
	internal static void DeleteMemory(void* p)
	{
		delete(p);
	}

	internal static void RegisterAtExit()
	{
		// Passes RunAtExit's address to _atexit_m so it runs when the module shuts down.
		_atexit_m((delegate*<void>)&RunAtExit);
	}

	#region ChartListHelper

	/// <summary>
	/// Allocates 12 bytes and runs the constructor in place. If the constructor throws, the finally
	/// block frees the raw memory, then the catch reports error 40218 and null is returned. A null
	/// allocation also yields null, with no report.
	/// </summary>
	internal static IChartListProxy* CreateChartListProxy()
	{
		try
		{
			CChartListProxy* pMem = (CChartListProxy*)@new(12u);
			CChartListProxy* pProxy;
			bool constructed = false;
			try
			{
				pProxy = pMem != null ? ChartListProxy_ctor(pMem) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete((void*)pMem);
				}
			}
			return (IChartListProxy*)pProxy;
		}
		catch (Exception)
		{
			ChartsExceptionHandler(GetChartsControlObject(), 0, -3011, 40218);
		}
		return null;
	}

	/// <summary>
	/// Returns 1 once the list window is shown and 0 after reporting error 40217. An empty sXml
	/// gives a null stream, since convertUtf8StringToStream returns null for zero bytes.
	/// </summary>
	internal static int ShowChartsList(CChartListProxy* self, sbyte* sXml, int isDialog)
	{
		try
		{
			MemoryStream data = convertUtf8StringToStream(new string(sXml));
			Icon icon = readIconFromResources();

			AppSessionData appData = createProgramSessionData(isDialog == 1);
			// Reads the facade handle stored at offset 8. The result is not used.
			proxy((ChartListFacadeRoot*)((byte*)self + 8));
			CWnd* pMainWnd = AfxGetMainWnd();
			// With no main window, the list gets a null owner handle. Otherwise the handle is read
			// from offset 32 of the CWnd.
			HWND__* hWndMain = pMainWnd != null ? *(HWND__**)((byte*)pMainWnd + 32) : null;
			// Keeping the returned Form in the list at offset 4 holds the open window in the
			// native object's form list.
			container((FormListRoot*)((byte*)self + 4)).Add(ChartListClientFacade.ShowChartsList(new CWin32Window(hWndMain), new ChartListData((DataSet)null, data), appData, icon));
		}
		catch (Exception)
		{
			ChartsExceptionHandler(GetChartsControlObject(), 0, -3011, 40217);
			return 0;
		}

		return 1;
	}

	internal static void ModuleRowDelete(object sender, ChartDataEventArgs e)
	{
		// The third argument is 1 for a delete and 0 for an update. Both handlers share
		// ModuleRowEvent.
		ModuleRowEvent(GetChartListControlObject(), (uint)e.ID, 1);
	}

	internal static void ModuleRowUpdate(object sender, ChartDataEventArgs e)
	{
		ModuleRowEvent(GetChartListControlObject(), (uint)e.ID, 0);
	}

	/// <summary>
	/// Builds the save result in three ways: a nonzero write check gives code 40224 with flag 0,
	/// found rows give them with flag 1, and no rows give code 40220 with flag 1. Any exception
	/// becomes an error result that carries its message.
	/// </summary>
	internal static SaveChartDataResult ModuleRowDataGetter(object sender, ChartDataEventArgs e)
	{
		try
		{
			if (ModuleRowDataSetCanWrite(GetChartsControlObject(), (uint)e.ID) != 0)
			{
				return MakeDataResult(40224u, 0);
			}

			XRows* pTblChart = ModuleRowDataGetXcml(GetChartsControlObject());
			if (pTblChart != null)
			{
				return MakeDataResult(pTblChart, 1);
			}
			return MakeDataResult(40220u, 1);
		}
		catch (Exception ex)
		{
			string sMessage = ex.Message;
			SaveChartDataResult res = new SaveChartDataResult();
			res.SetError(sMessage, 1);
			return res;
		}
	}

	internal static AppSessionData createProgramSessionData(bool dialog)
	{
		AppSessionData appData = new AppSessionData(false);
		appData.IsDialog = dialog;
		appData.WidocznyPrzyciskWykonajDlaZaznaczonych = false;
		return appData;
	}

	internal static void AnsiString_dtor(std.AnsiString* self)
	{
		AnsiString_Tidy(self, true, 0u);
	}
	#endregion

	#region ChartSupport
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static FormListRoot* new_container(FormListRoot* ppHandle)
	{
		// Allocates a handle with no target yet. Its value is stored as a 32-bit int in the native
		// slot, and every accessor below reads it back the same way.
		IntPtr newCollection = (IntPtr)GCHandle.Alloc(null);
		*(int*)ppHandle = (int)newCollection.ToPointer();
		return ppHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void destroy_container(FormListRoot* ppHandle)
	{
		// After Free the slot is zeroed, so any later get_ or set_ on it must first go through
		// new_container again.
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Free();
		*(int*)ppHandle = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static FormListRoot* set_container(FormListRoot* ppHandle, List<Form> list)
	{
		// retrieve
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		// Replaces the handle's target without freeing it. The earlier list is then only kept
		// alive by other references.
		GCHandle ptr = (GCHandle)pHandle;

		// set new nodes
		ptr.Target = list;
		return ppHandle;
	}

	[SecuritySafeCritical]
	internal static List<Form> get_container(FormListRoot* ppHandle)
	{
		// retrieve
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;

		// get data
		return (List<Form>)ptr.Target;
	}

	[SecuritySafeCritical]
	internal static List<Form> container(FormListRoot* ppHandle)
	{
		// retrieve
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;

		// get data
		return (List<Form>)ptr.Target;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static ChartListFacadeRoot* new_proxy(ChartListFacadeRoot* ppHandle)
	{
		IntPtr newCollection = (IntPtr)GCHandle.Alloc(null);
		*(int*)ppHandle = (int)newCollection.ToPointer();
		return ppHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void destroy_proxy(ChartListFacadeRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Free();
		*(int*)ppHandle = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static ChartListFacadeRoot* set_proxy(ChartListFacadeRoot* ppHandle, ChartListClientFacade clientFacade)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Target = clientFacade;
		return ppHandle;
	}

	[SecuritySafeCritical]
	internal static ChartListClientFacade get_proxy(ChartListFacadeRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		return (ChartListClientFacade)ptr.Target;
	}

	[SecuritySafeCritical]
	internal static ChartListClientFacade proxy(ChartListFacadeRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		return (ChartListClientFacade)ptr.Target;
	}
	#endregion

	internal static Control getControl(CWinFormsControlSite* self)
	{
		// The events helper handle sits at offset 240 of the site. An invalid-argument exception
		// is thrown when the helper or its control is missing.
		EventsHelperRoot* ppEvHelper = (EventsHelperRoot*)((byte*)self + 240);
		Control control = ppEvHelper_CS(ppEvHelper).m_pControl;
		if (get_ppEvHelper_CS(ppEvHelper) == null || control == null)
		{
			AfxThrowInvalidArgException();
		}
		return control;
	}

	internal static CWnd* GetWinFormsWnd(CMxWinFormsObj* self)
	{
		return *(CWnd**)((byte*)self + 160);
	}

	/// <summary>
	/// Allocates 186 bytes and builds in order: the CCObjIdle base, a zeroed int at offset 160,
	/// then the view's own constructor. If any step throws, ___CxxCallUnwindDelDtor frees the block
	/// through DeleteMemory. A null allocation returns null.
	/// </summary>
	internal static CObject* ChartListViewObj_CreateObject()
	{
		CChartListViewObj* pMem = (CChartListViewObj*)@new(186u);
		CChartListViewObj* pComp = null;
		bool constructed = false;
		try
		{
			if (pMem != null)
			{
				CCObjIdle_ctor((CCObjIdle*)pMem, 0u);
				*(int*)((byte*)pMem + 160) = 0;
				pComp = ChartListViewObj_ctor(pMem);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)&DeleteMemory, (void*)pMem);
			}
		}
		return (CObject*)pComp;
	}

	/// <summary>
	/// Runs the CControlObject base first, then zeros the int fields in the two groups at offsets
	/// 104 and 132. The flags argument is not read.
	/// </summary>
	internal static void CCObjIdle_ctor(CCObjIdle* self, uint flags)
	{
		CControlObject_ctor((CControlObject*)self, 0u);
		byte* pBase = (byte*)self;
		*(int*)(pBase + 104 + 4) = 0;
		*(int*)(pBase + 104 + 16) = 0;
		*(int*)(pBase + 104 + 20) = 0;
		*(int*)(pBase + 132 + 4) = 0;
		*(int*)(pBase + 132 + 8) = 0;
		*(int*)(pBase + 132 + 16) = 0;
		*(int*)(pBase + 132 + 20) = 0;
	}

	internal static void CControlObject_ctor(CControlObject* self, uint flags)
	{
		// Zeros selected int fields by offset and leaves the other bytes of the block as
		// allocated.
		byte* pBase = (byte*)self;
		*(int*)(pBase + 8) = 0;
		*(int*)(pBase + 28) = 0;
		*(int*)(pBase + 32) = 0;
		*(int*)(pBase + 40) = 0;
		*(int*)(pBase + 44 + 4) = 0;
		*(int*)(pBase + 44 + 16) = 0;
		*(int*)(pBase + 44 + 20) = 0;
		*(int*)(pBase + 76) = 0;
		*(int*)(pBase + 88) = 0;
	}

	internal static CRuntimeClass* ChartListViewObj_GetThisClass()
	{
		return ChartListViewObj_RuntimeClass();
	}

	internal static AFX_MSGMAP* ChartListViewObj_GetMessageMap(CChartListViewObj* self)
	{
		return ChartListViewObj_GetThisMessageMap();
	}

	[SecuritySafeCritical]
	internal static CWinFormsEventsHelper get_ppEvHelper_CS(EventsHelperRoot* ppHandle)
	{
		IntPtr pHelper = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHelper;
		return (CWinFormsEventsHelper)ptr.Target;
	}

	[SecuritySafeCritical]
	internal static CWinFormsEventsHelper ppEvHelper_CS(EventsHelperRoot* ppHandle)
	{
		IntPtr pHelper = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHelper;
		return (CWinFormsEventsHelper)ptr.Target;
	}

	/// <summary>
	/// Lazily creates one delegate proxy bound to pNativeTarget and caches it in the handle at
	/// offset 4, so later calls return the same proxy even for a different target. The slot must
	/// already exist through new_ppBinding_CS.
	/// </summary>
	internal static CChartListViewObj.delegate_proxy_type GetBoundDelegate(msclr.delegate_map.@internal.delegate_proxy_factory* self, CChartListViewObj* pNativeTarget)
	{
		DelegateProxyRoot* ppBinding = (DelegateProxyRoot*)((byte*)self + 4);
		if (get_ppBinding_CS(ppBinding) == null)
		{
			set_ppBinding_CS(ppBinding, new CChartListViewObj.delegate_proxy_type(pNativeTarget));
		}
		return get_ppBinding_CS(ppBinding);
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static DelegateProxyRoot* new_ppBinding_CS(DelegateProxyRoot* ppHandle)
	{
		IntPtr newCollection = (IntPtr)GCHandle.Alloc(null);
		*(int*)ppHandle = (int)newCollection.ToPointer();
		return ppHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void destroy_ppBinding_CS(DelegateProxyRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Free();
		*(int*)ppHandle = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static DelegateProxyRoot* set_ppBinding_CS(DelegateProxyRoot* ppHandle, CChartListViewObj.delegate_proxy_type _p)
	{
		// retrieve
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;

		// set new nodes
		ptr.Target = _p;
		return ppHandle;
	}

	[SecuritySafeCritical]
	internal static CChartListViewObj.delegate_proxy_type get_ppBinding_CS(DelegateProxyRoot* ppHandle)
	{
		// retrieve
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;

		// get data
		return (CChartListViewObj.delegate_proxy_type)ptr.Target;
	}

	[SecuritySafeCritical]
	internal static CChartListViewObj.delegate_proxy_type ppBinding_CS(DelegateProxyRoot* ppHandle)
	{
		// retrieve
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;

		// get data
		return (CChartListViewObj.delegate_proxy_type)ptr.Target;
	}

	/// <summary>
	/// Treats the row as an IXRow and hands it to release.
	/// </summary>
	internal static void Destroy(IBIRow* row)
	{
		release((IXRow*)row);
	}

	#region ChartHelper
	/// <summary>
	/// Same allocate, construct and free-on-failure pattern as CreateChartListProxy, also reporting
	/// 40218 on an exception.
	/// </summary>
	internal static IChartsProxy* CreateChartsProxy()
	{
		try
		{
			CChartsProxy* pMem = (CChartsProxy*)@new(12u);
			CChartsProxy* pProxy;
			bool constructed = false;
			try
			{
				pProxy = pMem != null ? ChartsProxy_ctor(pMem) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete((void*)pMem);
				}
			}
			return (IChartsProxy*)pProxy;
		}
		catch (Exception)
		{
			ChartsExceptionHandler(GetChartsControlObject(), 0, -3011, 40218);
		}
		return null;
	}

	/// <summary>
	/// Returns 1 when every form in the list is closed or the list is empty. The count is read
	/// again on each pass, and closed forms are not removed from the list here.
	/// </summary>
	internal static int CloseAllCharts(CChartsProxy* self)
	{
		FormListRoot* ppForms = (FormListRoot*)((byte*)self + 4);
		// znajdź wszystkie otwarte wykresy i je zamknij
		for (int i = 0; i < container(ppForms).Count; i++)
		{
			Form form = container(ppForms)[i];
			if (form != null)
			{
				form.Close();
				// jeśli okno jest ciągle otwarte z jakiegoś powodu, zakończ pętlę
				if (!form.IsDisposed)
				{
					return 0;
				}
			}
		}
		return 1;
	}

	/// <summary>
	/// Calls getDataSet with flag 1 and discards the result. No exporter and any exception both end
	/// silently.
	/// </summary>
	internal static void SendToMicrosoftExcel(CChartsProxy* self, XRows* pChart)
	{
		try
		{
			CTblExportProxy* pProxy = tblp_excel();
			if (pProxy != null)
			{
				getDataSet(pProxy, (CObject*)pChart, 1);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Returns 1 only when the exporter exists and handleClick returns without throwing. Otherwise
	/// it returns 0.
	/// </summary>
	internal static int SendToProgramExcel(CChartsProxy* self, XRows* pChart)
	{
		try
		{
			CTblExportProxy* pProxy = tblp_excel();
			if (pProxy != null)
			{
				handleClick(pProxy, (CObject*)pChart, 0);
				return 1;
			}
		}
		catch (Exception)
		{
		}
		return 0;
	}

	internal static void DoTable(CChartsProxy* self, XRows* pChart)
	{
	}

	/// <summary>
	/// Treats every failure as empty. It returns 0 only when the first table of the built DataSet
	/// has at least one row, and 1 when there is no exporter, no DataSet, no tables, zero rows or
	/// an exception.
	/// </summary>
	internal static int IsChartEmpty(CChartsProxy* self, XRows* pChart)
	{
		try
		{
			CTblExportProxy* pProxy = tblp_excel();
			if (pProxy != null)
			{
				DataSet dataset = getDataSet(pProxy, (CObject*)pChart, 0);
				if (dataset != null && dataset.Tables.Count > 0)
				{
					return dataset.Tables[0].Rows.Count == 0 ? 1 : 0;
				}
			}
		}
		catch (Exception)
		{
		}
		return 1;
	}

	/// <summary>
	/// Returns 0 without a report when there is no exporter or prepareDataSet leaves the DataSet
	/// null. It reports 40216 and returns 0 on an exception, and returns 1 once the window is added
	/// to the form list.
	/// </summary>
	internal static int ShowPivotGridWithChart(CChartsProxy* self, sbyte* sXml, CLcollTraversal* traversal)
	{
		DataSet data = null;
		try
		{
			CTblExportProxy* pProxy = tblp_excel();
			if (pProxy == null)
			{
				return 0;
			}
			data = getTraversalDataSet(pProxy, (CObject*)traversal, 0);
			// prepareDataSet takes the DataSet by reference, so it can replace it or set it to
			// null, and the null check must come after this call.
			prepareDataSet(self, ref data);
			if (data == null)
			{
				return 0;
			}

			MemoryStream schema = convertUtf8StringToStream(new string(sXml));
			Icon icon = readIconFromResources();
			// Passes true when sXml was empty and no schema stream was made.
			AppSessionData appData = createChartsSessionData(schema == null);
			proxy((ChartsFacadeRoot*)((byte*)self + 8));
			CWnd* pMainWnd = AfxGetMainWnd();
			HWND__* hWndMain = pMainWnd != null ? *(HWND__**)((byte*)pMainWnd + 32) : null;
			container((FormListRoot*)((byte*)self + 4)).Add(ChartsClientFacade.ShowPivotGridWithChart(new CWin32Window(hWndMain), new ChartData(data, schema), appData, icon));
		}
		catch (Exception)
		{
			ChartsExceptionHandler(GetChartsControlObject(), 0, -3011, 40216);
			return 0;
		}
		return 1;
	}

	internal static MemoryStream convertUtf8StringToStream(string xml)
	{
		// An empty string gives zero bytes and a null result rather than an empty stream.
		// Non-empty input comes back rewound to position 0, ready for reading.
		byte[] bytes = new UTF8Encoding().GetBytes(xml);
		MemoryStream stream = null;
		if (bytes != null)
		{
			int length = bytes.Length;
			if (length > 0)
			{
				stream = new MemoryStream(length);
				stream.Write(bytes, 0, bytes.Length);
				stream.Seek(0L, SeekOrigin.Begin);
			}
		}
		return stream;
	}

	/// <summary>
	/// Rewinds before reading, so the current position does not matter. Disposing the StreamReader
	/// also closes the passed stream, so the caller cannot use it afterwards. A null stream gives
	/// null.
	/// </summary>
	internal static string convertStreamToUtf8String(MemoryStream data)
	{
		string text = null;
		if (data != null)
		{
			data.Seek(0L, SeekOrigin.Begin);
			using (StreamReader reader = new StreamReader(data, Encoding.UTF8))
			{
				text = reader.ReadToEnd();
			}
		}
		return text;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static ChartsFacadeRoot* new_proxy(ChartsFacadeRoot* ppHandle)
	{
		IntPtr newCollection = (IntPtr)GCHandle.Alloc(null);
		*(int*)ppHandle = (int)newCollection.ToPointer();
		return ppHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void destroy_proxy(ChartsFacadeRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Free();
		*(int*)ppHandle = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static ChartsFacadeRoot* set_proxy(ChartsFacadeRoot* ppHandle, ChartsClientFacade clientFacade)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Target = clientFacade;
		return ppHandle;
	}

	[SecuritySafeCritical]
	internal static ChartsClientFacade get_proxy(ChartsFacadeRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		return (ChartsClientFacade)ptr.Target;
	}

	[SecuritySafeCritical]
	internal static ChartsClientFacade proxy(ChartsFacadeRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		return (ChartsClientFacade)ptr.Target;
	}
	#endregion

	#region Collections support
	/// <summary>
	/// Zeros the head pointer and the size at offset 4, then stores a freshly bought sentinel node
	/// with null links as the head.
	/// </summary>
	internal static std.NodeList* NodeList_ctor(std.NodeList* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)NodeList_BuyNode((std.NodeListVal*)self, null, null);
		return self;
	}

	internal static void NodeListHead_Free(std.NodeListHead* self)
	{
		delete(*(void**)self);
	}

	internal static std.NodeListVal* NodeListVal_ctor(std.NodeListVal* self, std.NodeAllocator* allocator)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)NodeList_BuyNode(self, null, null);
		return self;
	}

	internal static void NodeList_FreeNode(std.NodeListVal* self, std.ListNode* node)
	{
		delete((void*)node);
	}

	internal static void EntryList_FreeNode(std.EntryListVal* self, std.EntryNode* newNode)
	{
		delete((void*)newNode);
	}

	/// <summary>
	/// Iterators are equal when they hold the same node pointer in their first field.
	/// </summary>
	internal static bool EntryIterator_Equals(std.EntryConstIterator* self, std.EntryConstIterator* right)
	{
		return *(int*)self == *(int*)right;
	}

	internal static std.EntryListIterator* EntryIterator_ctor(std.EntryListIterator* self, std.EntryNode* node, std.EntryListBase* list)
	{
		*(std.EntryNode**)self = node;
		return self;
	}

	internal static std.RowIterator* RowIterator_ctor(std.RowIterator* self, std.RowItem* node, std.RowVector* list)
	{
		*(std.RowItem**)self = node;
		return self;
	}

	/// <summary>
	/// Returns null for zero items without allocating. The limit keeps count*24 within 32 bits:
	/// 178956970*24 = 4294967280 fits, while 178956971*24 = 4294967304 would wrap, so anything
	/// larger goes to ThrowBadAlloc. A failed allocation also goes to ThrowBadAlloc.
	/// </summary>
	internal static std.RowItem* AllocateRows(uint count, std.RowItem* hint)
	{
		void* pMem = null;
		if (count != 0u)
		{
			if (178956970u < count)
			{
				ThrowBadAlloc();
				return null;
			}
			pMem = @new(count * 24u);
			if (pMem == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (std.RowItem*)pMem;
	}

	internal static void ValueListStorage_Free(std.ValueListStorage* self)
	{
		delete(*(void**)self);
	}

	internal static void ValueListHolder_Free(std.ValueListHolder* self)
	{
		delete(*(void**)self);
	}

	internal static void ValueList_Swap(std.ValueList* self, std.ValueList* right)
	{
		// After the container bases are swapped, the head node pointer (offset 0) and the element
		// count (offset 4) are exchanged. No nodes are copied.
		SwapContainerBase((std._Container_base0*)self, (std._Container_base0*)right);
		std.ValueListNode* head = *(std.ValueListNode**)self;
		*(std.ValueListNode**)self = *(std.ValueListNode**)right;
		*(std.ValueListNode**)right = head;
		uint size = *(uint*)((byte*)self + 4);
		*(uint*)((byte*)self + 4) = *(uint*)((byte*)right + 4);
		*(uint*)((byte*)right + 4) = size;
	}

	internal static std.ValueListIterator* ValueList_Head(std.ValueList* self, std.ValueListIterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	/// <summary>
	/// Same sentinel setup as NodeList_ctor, using the value-list node buyer.
	/// </summary>
	internal static std.ValueListStorage* ValueListStorage_ctor(std.ValueListStorage* self, std.ValueListAllocator* allocator)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)self = (int)ValueList_BuyNode((std.ValueListVal*)self, null, null);
		return self;
	}

	internal static void ValueList_FreeNode(std.ValueListVal* self, std.ValueListNode* node)
	{
		delete((void*)node);
	}

	internal static void ValueNodeList_FreeNode(std.ValueNodeAlloc* self, std.ValueNode* node)
	{
		delete((void*)node);
	}

	internal static std.ValueIterator* ValueIterator_ctor(std.ValueIterator* self, std.ValueNode* node, std.ValueNodeList* list)
	{
		*(std.ValueNode**)self = node;
		return self;
	}

	internal static void RowVector_Free(std.RowVectorVal* self, std.RowItem* items)
	{
		delete((void*)items);
	}
	#endregion

	internal static int AccService_IsAvailable(AccService* self)
	{
		// Always reports the service as available.
		return 1;
	}

	#region clr_support
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static UserServiceRoot* new_proxy(UserServiceRoot* ppHandle)
	{
		IntPtr newCollection = (IntPtr)GCHandle.Alloc(null);
		*(int*)ppHandle = (int)newCollection.ToPointer();
		return ppHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void destroy_proxy(UserServiceRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Free();
		*(int*)ppHandle = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static UserServiceRoot* set_proxy(UserServiceRoot* ppHandle, AccountanciesComponent.AccountanciesUserService data)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Target = data;
		return ppHandle;
	}

	[SecuritySafeCritical]
	internal static AccountanciesComponent.AccountanciesUserService get_proxy(UserServiceRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		return (AccountanciesComponent.AccountanciesUserService)ptr.Target;
	}

	[SecuritySafeCritical]
	internal static AccountanciesComponent.AccountanciesUserService proxy(UserServiceRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		return (AccountanciesComponent.AccountanciesUserService)ptr.Target;
	}
	#endregion

	internal static void SetDbLocation(ATL.CStringT* strDbLocation)
	{
		// Copies the native CString into the shared static ConnectionString, and ClearDbLocation
		// resets it to null. Any code reading ConnectionSupplier sees the latest value.
		ConnectionSupplier.ConnectionString = new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)strDbLocation));
	}

	internal static void ClearDbLocation()
	{
		ConnectionSupplier.ConnectionString = null;
	}

	internal static void PrepareTaxPayerRegistryDDFs()
	{
		Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Container.Instance.PrepareDDFs();
	}

	internal static void InstallTaxPayerRegistryTable()
	{
		Sage.PL.Symfonia.TaxPayerRegistrySynchronization.Container.Instance.InstallTable();
	}

	/// <summary>
	/// Compares the 16 bytes one by one and returns 0 at the first difference, or 1 when all match.
	/// </summary>
	internal static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		byte* p1 = (byte*)rguid1;
		byte* p2 = (byte*)rguid2;
		for (int i = 0; i < 16; i++)
		{
			if (p1[i] != p2[i])
			{
				return 0;
			}
		}
		return 1;
	}

	#region CodeHash
	/// <summary>
	/// Appends today's date as yyyy-MM-dd to numer, hashes the ASCII bytes with MD5 and returns 4
	/// uppercase hex digits from two hash bytes, so the result changes each day. For example, day
	/// 20 picks byte 20 % 16 = 4 and month 3 picks byte 3.
	/// </summary>
	internal static string CalculateSuper(string numer)
	{
		byte[] hash;
		StringBuilder sb = new StringBuilder();
		sb.Append(numer);

		int iIndex1;
		int iIndex2;

		byte[] bytes;
		DateTime d = DateTime.Today;

		sb.AppendFormat("{0:d4}-{1:d2}-{2:d2}", d.Year, d.Month, d.Day);

		bytes = Encoding.ASCII.GetBytes(sb.ToString());
		hash = new MD5CryptoServiceProvider().ComputeHash(bytes);

		iIndex1 = d.Day % hash.Length;
		iIndex2 = d.Month % hash.Length;

		return string.Format("{0:X2}{1:X2}", hash[iIndex1], hash[iIndex2]);
	}
	#endregion

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void destroy_map(StringMapRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Free();
		*(int*)ppHandle = 0;
	}

	[SecuritySafeCritical]
	internal static Dictionary<string, string> get_map(StringMapRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		return (Dictionary<string, string>)ptr.Target;
	}

	/// <summary>
	/// The native struct holds an int at offset 0 followed by six CString fields at offsets 4 to
	/// 24. Each field is copied into a managed string in order.
	/// </summary>
	internal static SearchParams ToSearchParams(CLR_ContractorsSynchronizationService.WLSearchParams* sp)
	{
		byte* pBase = (byte*)sp;
		return new SearchParams(
			*(int*)sp,
			new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)(pBase + 4))),
			new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)(pBase + 8))),
			new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)(pBase + 12))),
			new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)(pBase + 16))),
			new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)(pBase + 20))),
			new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)(pBase + 24))));
	}

	internal static void AccountWhitelistStatus_dtor(CLR_ContractorsSynchronizationService.AccountWhitelistStatus* self)
	{
		// Only the CString at offset 8 needs its destructor run.
		CStringT_dtor((ATL.CStringT*)((byte*)self + 8));
	}

	/// <summary>
	/// Allocates 108 bytes, runs the CControlObject base and then the tool's constructor, and frees
	/// the block through the unwind helper if either throws.
	/// </summary>
	internal static CObject* DxReportTool_CreateObject()
	{
		CDxReportTool* pMem = (CDxReportTool*)@new(108u);
		CDxReportTool* pTool = null;
		bool constructed = false;
		try
		{
			if (pMem != null)
			{
				CControlObject_ctor((CControlObject*)pMem, 0u);
				pTool = DxReportTool_ctor(pMem);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)&DeleteMemory, (void*)pMem);
			}
		}
		return (CObject*)pTool;
	}

	internal static CRuntimeClass* DxReportTool_GetThisClass()
	{
		return DxReportTool_RuntimeClass();
	}

	/// <summary>
	/// On first use, takes the IUnknown from the factory, wraps it with
	/// Marshal.GetObjectForIUnknown and caches the wrapper in the handle at offset 104. Later calls
	/// return that cached object.
	/// </summary>
	internal static object GetReportTool(CDxReportTool* self)
	{
		ReportToolRoot* ppTool = (ReportToolRoot*)((byte*)self + 104);
		if (get_tool(ppTool) == null)
		{
			IntPtr pUnknown = (IntPtr)(void*)GetReportToolUnknown(GetFmFactory());
			set_tool(ppTool, Marshal.GetObjectForIUnknown(pUnknown));
		}
		return get_tool(ppTool);
	}

	internal static void SetCustomerInformations(CDxReportTool* self, CDxReportInfo* info, Sage.PL.Sys.Forms.UI.FirmaInfo firma)
	{
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static ReportToolRoot* new_tool(ReportToolRoot* ppHandle)
	{
		IntPtr newCollection = (IntPtr)GCHandle.Alloc(null);
		*(int*)ppHandle = (int)newCollection.ToPointer();
		return ppHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void destroy_tool(ReportToolRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Free();
		*(int*)ppHandle = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static ReportToolRoot* set_tool(ReportToolRoot* ppHandle, object data)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		ptr.Target = data;
		return ppHandle;
	}

	[SecuritySafeCritical]
	internal static object get_tool(ReportToolRoot* ppHandle)
	{
		IntPtr pHandle = new IntPtr(*(int*)ppHandle);
		GCHandle ptr = (GCHandle)pHandle;
		return ptr.Target;
	}
}
