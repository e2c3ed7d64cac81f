/*
 * Reads packed native sale and purchase records at fixed byte offsets into managed JPK row
 * objects, and pushes typed field values into a managed export container. Native structures reach
 * managed services through GCHandle slots. A slot is a 4-byte int at a fixed offset: a Create
 * method allocates a handle with a null target, Set stores the object, Get reads it back, and Free
 * releases the handle and zeroes the slot, so calls must follow that order. The other methods are
 * thin wrappers over native string, stream, vector, list and tree storage that free or reset
 * memory by raw offsets, plus empty service stubs and date-string parsing.
 */
using Sage.PL.JPK.ApplicationLayer;

internal partial class Module1
{
	/// <summary>
	/// Treats the bytes at record + offset as an ATL string and copies its characters into a
	/// managed string. An empty native string gives "" rather than null, which is what separates
	/// this from JpkOptionalText.
	/// </summary>
	private static unsafe string JpkText(byte* record, int offset)
	{
		return new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)(record + offset)));
	}

	/// <summary>
	/// Same read as JpkText, but a zero length yields null instead of "", so callers can tell an
	/// absent value from a filled one.
	/// </summary>
	private static unsafe string JpkOptionalText(byte* record, int offset)
	{
		ATL.CSimpleStringT* text = (ATL.CSimpleStringT*)(record + offset);
		return CSimpleStringT_GetLength(text) > 0 ? new string(CSimpleStringT_GetString(text)) : null;
	}

	/// <summary>
	/// Reinterprets the bytes at the offset as an FF_DATE and passes that value to djj, which
	/// yields the DateTime. The record layout gives a date 4 bytes, as the 41 and 45 offsets in the
	/// sale record show.
	/// </summary>
	private static unsafe System.DateTime JpkDate(byte* record, int offset)
	{
		return djj(*(FF_DATE*)(record + offset));
	}

	/// <summary>
	/// Reads an 8-byte double at the offset, passes it to ROUND with 2 as the second argument, then
	/// converts that result to decimal. Unaligned offsets such as 49 are read directly through the
	/// pointer.
	/// </summary>
	private static unsafe decimal JpkAmount(byte* record, int offset)
	{
		return new decimal(ROUND(*(double*)(record + offset), 2));
	}

	/// <summary>
	/// Copies one native sale row into a new managed row, field by field at hard-coded offsets, so
	/// the offsets must match the native struct exactly. Strings occupy 4-byte slots from offset 4
	/// to 36, a one-byte flag sits at 40, dates at 41 and 45, and 28 amounts of 8 bytes follow from
	/// 49 to 265 (49 + 27 × 8 = 265).
	/// </summary>
	internal static unsafe Sage.PL.JPK.ApplicationLayer.Schema.JpkV7SprzedazWiersz ToJpkV7SprzedazWiersz(JpkV7SprzedazConverter* converter, SJpkV7SprzedazWiersz* source)
	{
		byte* record = (byte*)source;
		Sage.PL.JPK.ApplicationLayer.Schema.JpkV7SprzedazWiersz jpkV7Wiersz = new Sage.PL.JPK.ApplicationLayer.Schema.JpkV7SprzedazWiersz();
		// Country code and document type use the optional reader, so an empty native value becomes
		// null rather than "".
		jpkV7Wiersz.KodKrajuNadaniaTIN = JpkOptionalText(record, 4);
		jpkV7Wiersz.NrKontrahenta = JpkText(record, 12);
		jpkV7Wiersz.NazwaKontrahenta = JpkText(record, 16);
		jpkV7Wiersz.DowodSprzedazy = JpkText(record, 20);
		jpkV7Wiersz.DataWystawienia = JpkDate(record, 24);
		jpkV7Wiersz.DataSprzedazy = JpkDate(record, 28);
		jpkV7Wiersz.TypDokumentu = JpkOptionalText(record, 32);
		jpkV7Wiersz.GTU = JpkText(record, 36);
		// The procedure markings sit at offset 8, between the country code and the contractor
		// number, even though they are assigned after GTU. Each read is independent, so the order
		// of assignments does not matter.
		jpkV7Wiersz.OznaczeniaProcedur = JpkText(record, 8);
		// A single byte; any nonzero value counts as true.
		jpkV7Wiersz.KorektaPodstawyOpodt = *(record + 40) != 0;
		jpkV7Wiersz.TerminPlatnosci = JpkDate(record, 41);
		jpkV7Wiersz.DataZaplaty = JpkDate(record, 45);
		jpkV7Wiersz.NettoZwolniona = JpkAmount(record, 49);
		jpkV7Wiersz.NettoPoza = JpkAmount(record, 57);
		jpkV7Wiersz.NettoUslugiUe = JpkAmount(record, 65);
		jpkV7Wiersz.NettoZero = JpkAmount(record, 73);
		jpkV7Wiersz.NettoZwrotPodrozy = JpkAmount(record, 81);
		jpkV7Wiersz.NettoObnizona2 = JpkAmount(record, 89);
		jpkV7Wiersz.VatObnizona2 = JpkAmount(record, 97);
		jpkV7Wiersz.NettoObnizona1 = JpkAmount(record, 105);
		jpkV7Wiersz.VatObnizona1 = JpkAmount(record, 113);
		jpkV7Wiersz.NettoPodstawowa = JpkAmount(record, 121);
		jpkV7Wiersz.VatPodstawowa = JpkAmount(record, 129);
		jpkV7Wiersz.NettoWdt = JpkAmount(record, 137);
		jpkV7Wiersz.NettoEksport = JpkAmount(record, 145);
		jpkV7Wiersz.NettoWnt = JpkAmount(record, 153);
		jpkV7Wiersz.VatWnt = JpkAmount(record, 161);
		jpkV7Wiersz.NettoUproszczona = JpkAmount(record, 169);
		jpkV7Wiersz.VatUproszczona = JpkAmount(record, 177);
		jpkV7Wiersz.NettoImportUslugNieUe = JpkAmount(record, 185);
		jpkV7Wiersz.VatImportUslugNieUe = JpkAmount(record, 193);
		jpkV7Wiersz.NettoImportUslugUe = JpkAmount(record, 201);
		jpkV7Wiersz.VatImportUslugUe = JpkAmount(record, 209);
		jpkV7Wiersz.NettoDostawaImport = JpkAmount(record, 217);
		jpkV7Wiersz.VatDostawaImport = JpkAmount(record, 225);
		jpkV7Wiersz.VatSpisZNatury = JpkAmount(record, 233);
		jpkV7Wiersz.VatZwrotZakupKas = JpkAmount(record, 241);
		jpkV7Wiersz.VatSrodkiTransportuWnt = JpkAmount(record, 249);
		jpkV7Wiersz.VatWntTermin = JpkAmount(record, 257);
		jpkV7Wiersz.SprzedazVAT_Marza = JpkAmount(record, 265);
		return jpkV7Wiersz;
	}

	/// <summary>
	/// Copies one native purchase row the same way as the sale row. Strings occupy 4-byte slots
	/// from 4 to 32, and nine 8-byte amounts run from 36 to 100 (36 + 8 × 8 = 100), with no date or
	/// flag fields after the strings.
	/// </summary>
	internal static unsafe Sage.PL.JPK.ApplicationLayer.Schema.JpkV7ZakupWiersz ToJpkV7ZakupWiersz(JpkV7ZakupConverter* converter, SJpkV7ZakupWiersz* source)
	{
		byte* record = (byte*)source;
		Sage.PL.JPK.ApplicationLayer.Schema.JpkV7ZakupWiersz jpkV7Wiersz = new Sage.PL.JPK.ApplicationLayer.Schema.JpkV7ZakupWiersz();
		jpkV7Wiersz.KodKrajuNadaniaTIN = JpkOptionalText(record, 4);
		jpkV7Wiersz.NrDostawcy = JpkText(record, 12);
		jpkV7Wiersz.NazwaDostawcy = JpkText(record, 16);
		jpkV7Wiersz.DowodZakupu = JpkText(record, 20);
		jpkV7Wiersz.DataZakupu = JpkDate(record, 24);
		jpkV7Wiersz.DataWplywu = JpkDate(record, 28);
		jpkV7Wiersz.DokumentZakupu = JpkOptionalText(record, 32);
		jpkV7Wiersz.OznaczeniaProcedur = JpkText(record, 8);
		jpkV7Wiersz.NettoSrodkiTrwale = JpkAmount(record, 36);
		jpkV7Wiersz.VatSrodkiTrwale = JpkAmount(record, 44);
		jpkV7Wiersz.NettoTowaryUslugi = JpkAmount(record, 52);
		jpkV7Wiersz.VatTowaryUslugi = JpkAmount(record, 60);
		jpkV7Wiersz.VatKorektaSrodkiTrwale = JpkAmount(record, 68);
		jpkV7Wiersz.VatKorektaTowaryUslugi = JpkAmount(record, 76);
		jpkV7Wiersz.VatKorekta = JpkAmount(record, 84);
		jpkV7Wiersz.VatKorekta2 = JpkAmount(record, 92);
		jpkV7Wiersz.ZakupVAT_Marza = JpkAmount(record, 100);
		return jpkV7Wiersz;
	}

	/// <summary>
	/// Every SetFieldValue overload finds the managed export container through the handle slot 4
	/// bytes into the native container. The slot must have been created and set first, and not yet
	/// freed by DestroyJpkContainer. The field name is copied from the native char pointer and the
	/// value is boxed into a JpkFieldValue.
	/// </summary>
	internal static unsafe void SetFieldValue(JpkContainer* container, sbyte* fieldName, long val)
	{
		GetExportDataContainer((ExportDataContainerRoot*)((byte*)container + 4)).SetFieldValue(new Sage.PL.JPK.ApplicationLayer.Schema.JpkFieldValue(new string(fieldName), (object)val));
	}

	internal static unsafe void SetFieldValue(JpkContainer* container, sbyte* fieldName, double val)
	{
		GetExportDataContainer((ExportDataContainerRoot*)((byte*)container + 4)).SetFieldValue(new Sage.PL.JPK.ApplicationLayer.Schema.JpkFieldValue(new string(fieldName), (object)val));
	}

	internal static unsafe void SetFieldValue(JpkContainer* container, sbyte* fieldName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool val)
	{
		GetExportDataContainer((ExportDataContainerRoot*)((byte*)container + 4)).SetFieldValue(new Sage.PL.JPK.ApplicationLayer.Schema.JpkFieldValue(new string(fieldName), (object)val));
	}

	/// <summary>
	/// Both the name and the value are copied from native char pointers into managed strings before
	/// they are passed on.
	/// </summary>
	internal static unsafe void SetFieldValue(JpkContainer* container, sbyte* fieldName, sbyte* val)
	{
		GetExportDataContainer((ExportDataContainerRoot*)((byte*)container + 4)).SetFieldValue(new Sage.PL.JPK.ApplicationLayer.Schema.JpkFieldValue(new string(fieldName), (object)new string(val)));
	}

	/// <summary>
	/// The date is read through the pointer and converted with djj, so the managed value holds no
	/// reference to native memory.
	/// </summary>
	internal static unsafe void SetFieldValue(JpkContainer* container, sbyte* fieldName, FF_DATE* val)
	{
		System.DateTime dateVal = djj(*val);
		GetExportDataContainer((ExportDataContainerRoot*)((byte*)container + 4)).SetFieldValue(new Sage.PL.JPK.ApplicationLayer.Schema.JpkFieldValue(new string(fieldName), (object)dateVal));
	}

	/// <summary>
	/// Uses the same container slot as the SetFieldValue overloads.
	/// </summary>
	internal static unsafe void SetLastField(JpkContainer* container)
	{
		GetExportDataContainer((ExportDataContainerRoot*)((byte*)container + 4)).SetLastField();
	}

	/// <summary>
	/// Allocates a normal GCHandle with a null target and stores its address as a 32-bit int in the
	/// first 4 bytes of root. Set can later change the target without the native side updating
	/// anything.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe ExportDataContainerRoot* CreateExportDataContainerRoot(ExportDataContainerRoot* root)
	{
		System.IntPtr addr = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)null));
		*(int*)root = (int)addr.ToPointer();
		return root;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeExportDataContainerRoot(ExportDataContainerRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Free();
		*(int*)root = 0;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe ExportDataContainerRoot* SetExportDataContainerRoot(ExportDataContainerRoot* root, Sage.PL.JPK.ApplicationLayer.Domain.ExportDataContainer t)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Target = t;
		return root;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe Sage.PL.JPK.ApplicationLayer.Domain.ExportDataContainer GetExportDataContainer(ExportDataContainerRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (Sage.PL.JPK.ApplicationLayer.Domain.ExportDataContainer)h.Target;
	}

	internal static unsafe void CleanupExceptionLink(AFX_EXCEPTION_LINK* link)
	{
		AfxTryCleanup();
	}

	/// <summary>
	/// The BTSTRUCT sits 136 bytes into a BTBASE; the key buffer for the given key number comes
	/// from there.
	/// </summary>
	internal static unsafe DATA* BtKeyToData(BTBASE* b, int keyno)
	{
		return BTSTRUCT_KeyBuffer((BTSTRUCT*)((byte*)b + 136), keyno);
	}

	internal static unsafe DATA* BtMapToData(BTBASE* b)
	{
		return BTSTRUCT_DataBuffer((BTSTRUCT*)((byte*)b + 136));
	}

	internal static unsafe int BtKeyNineToInt(BTBASE* b)
	{
		return BTBASE_KeyToInt(b, 9);
	}

	internal static unsafe int BtKeySixToInt(BTBASE* b)
	{
		return BTBASE_KeyToInt(b, 6);
	}

	/// <summary>
	/// The index passed to CBtbase_GetAt is the int stored 204 bytes into the CBtbase.
	/// </summary>
	internal static unsafe BTBASE* LastBtBase(CBtbase* btbase)
	{
		return CBtbase_GetAt(btbase, *(int*)((byte*)btbase + 204));
	}

	/// <summary>
	/// The inner deque starts 80 bytes into the outer one; it is cleared first, then tidied.
	/// </summary>
	internal static unsafe void TidyMergeWindowDeque(std.Deque* deque)
	{
		std.Deque* map = (std.Deque*)((byte*)deque + 80);
		Deque_Clear(map);
		Deque_Tidy((std.DequeVal*)map);
	}

	internal static unsafe void UnlockSingleLock(JpkLockHolder* lockHolder)
	{
		CSingleLock_Unlock((CSingleLock*)lockHolder);
	}

	/// <summary>
	/// Allocates 12 bytes and constructs the repository in place, returning null on any failure.
	/// The int at offset 4 is zeroed before the constructor runs. If the constructor throws, the
	/// finally block deletes the raw allocation because constructed is still false. The outer catch
	/// then swallows the exception, so the caller only sees null. A null allocation also ends in
	/// null, without calling the constructor.
	/// </summary>
	internal static unsafe CBtbaseRepository* CreateJpkBtbaseRepository(CXBtbase* pBtbase)
	{
		try
		{
			JpkBtbaseRepository* pRepo = (JpkBtbaseRepository*)@new(12u);
			JpkBtbaseRepository* pret;
			bool constructed = false;
			try
			{
				if (pRepo != null)
				{
					*(int*)((byte*)pRepo + 4) = 0;
					pret = JpkBtbaseRepository_ctor(pRepo, pBtbase);
				}
				else
				{
					pret = null;
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete((void*)pRepo);
				}
			}
			return (CBtbaseRepository*)pret;
		}
		catch (System.Exception)
		{
		}
		return null;
	}

	internal static unsafe void DestroyJpkBtbaseRepository(CJpkBtbaseRepository* repository)
	{
		CBtbaseRepository_DeletingDtor((CBtbaseRepository*)repository);
	}

	/// <summary>
	/// The query pointer is used directly as a ReportRecordsRoot, so the records handle slot must
	/// sit at offset 0 of QJpkAll; this frees that handle.
	/// </summary>
	internal static unsafe void DestroyJpkAll(QJpkAll* query)
	{
		FreeReportRecordsRoot((ReportRecordsRoot*)query);
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe ReportRepositoryRoot* CreateReportRepositoryRoot(ReportRepositoryRoot* root)
	{
		System.IntPtr addr = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)null));
		*(int*)root = (int)addr.ToPointer();
		return root;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeReportRepositoryRoot(ReportRepositoryRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Free();
		*(int*)root = 0;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe ReportRepositoryRoot* SetReportRepositoryRoot(ReportRepositoryRoot* root, Sage.PL.JPK.ApplicationLayer.Interface.IJpkReportRepository t)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Target = t;
		return root;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe Sage.PL.JPK.ApplicationLayer.Interface.IJpkReportRepository GetReportRepository(ReportRepositoryRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (Sage.PL.JPK.ApplicationLayer.Interface.IJpkReportRepository)h.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe ReportRecordsRoot* CreateReportRecordsRoot(ReportRecordsRoot* root)
	{
		System.IntPtr addr = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)null));
		*(int*)root = (int)addr.ToPointer();
		return root;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeReportRecordsRoot(ReportRecordsRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Free();
		*(int*)root = 0;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe ReportRecordsRoot* SetReportRecordsRoot(ReportRecordsRoot* root, System.Collections.Generic.IList<Sage.PL.JPK.ApplicationLayer.Domain.JpkReportRecord> t)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Target = t;
		return root;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe System.Collections.Generic.IList<Sage.PL.JPK.ApplicationLayer.Domain.JpkReportRecord> GetReportRecords(ReportRecordsRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (System.Collections.Generic.IList<Sage.PL.JPK.ApplicationLayer.Domain.JpkReportRecord>)h.Target;
	}

	/// <summary>
	/// Moves an MSVC std::string layout: a 16-byte buffer or pointer at 0, size at 16 and capacity
	/// at 20. Capacity below 16 means the text lives inline, so size + 1 bytes (text plus
	/// terminator) are copied. For example, "abc" with capacity 15 copies 4 bytes. Otherwise the
	/// heap pointer is moved and the source pointer is zeroed, so only target owns the buffer. Size
	/// and capacity are then copied, and the source is reset by AnsiString_Tidy.
	/// </summary>
	internal static unsafe void MoveString(std.AnsiString* target, std.AnsiString* _Right)
	{
		if ((uint)(*(int*)((byte*)_Right + 20)) < 16u)
		{
			uint size = (uint)(*(int*)((byte*)_Right + 16) + 1);
			if (size != 0u)
			{
				memmove((void*)target, (void*)_Right, size);
			}
		}
		else
		{
			sbyte** ptr = (sbyte**)target;
			bool warnGuard = false;
			try
			{
				if (target != null)
				{
					*(int*)target = *(int*)_Right;
				}
				warnGuard = true;
			}
			finally
			{
				if (!warnGuard)
				{
					delete((void*)ptr, (void*)target);
				}
			}
			*(int*)_Right = 0;
		}
		*(int*)((byte*)target + 16) = *(int*)((byte*)_Right + 16);
		*(int*)((byte*)target + 20) = *(int*)((byte*)_Right + 20);
		AnsiString_Tidy(_Right, false, 0u);
	}

	/// <summary>
	/// Bit 0 of the flag word at offset 60 marks that the stream owns its buffer; only then is the
	/// buffer starting at eback deleted. The get and put areas are then cleared, the int at 56 is
	/// zeroed and bit 0 is cleared, so a second call deletes nothing.
	/// </summary>
	internal static unsafe void ResetFileBuffer(std.FileBuffer* stream)
	{
		if ((*(int*)((byte*)stream + 60) & 1) != 0)
		{
			if (StreamBuffer_pptr((std.StreamBuffer*)stream) != null)
				StreamBuffer_epptr((std.StreamBuffer*)stream);
			else
				StreamBuffer_egptr((std.StreamBuffer*)stream);
			StreamBuffer_eback((std.StreamBuffer*)stream);
			delete((void*)StreamBuffer_eback((std.StreamBuffer*)stream));
		}
		StreamBuffer_setg((std.StreamBuffer*)stream, 0, 0, 0);
		StreamBuffer_setp((std.StreamBuffer*)stream, 0, 0);
		*(int*)((byte*)stream + 56) = 0;
		*(int*)((byte*)stream + 60) = *(int*)((byte*)stream + 60) & -2;
	}

	/// <summary>
	/// Maps the bits of _Mode to a different bit set, one input bit at a time, with no other use of
	/// stream. Bit 1 clear gives 4, bit 2 clear adds 2, bit 8 adds 8 and bit 4 adds 16. For
	/// example, 3 gives 0, 1 gives 2, and 9 gives 2 | 8 = 10.
	/// </summary>
	internal static unsafe int TranslateOpenMode(std.FileBuffer* stream, int _Mode)
	{
		int _Cmode = 0;
		if ((_Mode & 1) == 0)
			_Cmode = 4;
		if ((_Mode & 2) == 0)
			_Cmode |= 2;
		if ((_Mode & 8) != 0)
			_Cmode |= 8;
		if ((_Mode & 4) != 0)
			_Cmode |= 16;
		return _Cmode;
	}

	internal static unsafe void DestroyException(std.Exception* exception)
	{
	}

	internal static unsafe void JpkNullServiceNoOp(JpkNullService* service)
	{
	}

	internal static unsafe void JpkNullServiceNoOp2(JpkNullService* service)
	{
	}

	/// <summary>
	/// Always reports 0 without looking at the report.
	/// </summary>
	internal static unsafe int JpkNullServiceReport(JpkNullService* service, NJpkRaport report)
	{
		return 0;
	}

	internal static unsafe void JpkNullServiceNoOp3(JpkNullService* service)
	{
	}

	/// <summary>
	/// Destroys the caller's string in place; the string must not be used or destroyed again
	/// afterwards.
	/// </summary>
	internal static unsafe void JpkNullServiceClearText(JpkNullService* service, ATL.CStringT* text)
	{
		CStringT_dtor(text);
	}

	internal static unsafe void JpkNullServiceNoOp(JpkNullService* service, int value)
	{
	}

	internal static unsafe void JpkServiceNoOp(JpkService* service)
	{
	}

	internal static unsafe void JpkServiceNoOp2(JpkService* service)
	{
	}

	/// <summary>
	/// The export service handle sits 4 bytes into the service. ShowGui is set to false before the
	/// export call, so the export runs without its window, and the setting stays on the shared
	/// service object for later calls.
	/// </summary>
	internal static unsafe string ExportJpkToXmlFileWithoutParamsWindow(JpkService* service, Sage.PL.JPK.ApplicationLayer.Domain.JpkExportParams exportParams)
	{
		JpkService* jpkService = (JpkService*)((byte*)service + 4);
		GetExportService((ExportServiceRoot*)jpkService).ShowGui = false;
		return GetExportService((ExportServiceRoot*)jpkService).ExportJpkToXmlFile_WithoutParamsWindow(exportParams);
	}

	/// <summary>
	/// The UI service handle is at offset 12 and the parameters attendant handle at offset 8, so
	/// the three handles of a JpkService sit at 4, 8 and 12.
	/// </summary>
	internal static unsafe void HideParamsWindow(JpkService* service)
	{
		GetParametersUIService((ParametersUIServiceRoot*)((byte*)service + 12)).HideParamsWindow();
	}

	/// <summary>
	/// Frees the export container handle, after which every SetFieldValue and SetLastField on this
	/// container throws.
	/// </summary>
	internal static unsafe void DestroyJpkContainer(JpkContainer* container)
	{
		FreeExportDataContainerRoot((ExportDataContainerRoot*)((byte*)container + 4));
	}

	/// <summary>
	/// The ATL string in an IStrRO starts 4 bytes in.
	/// </summary>
	internal static unsafe void DestroyStrRO(IStrRO* str)
	{
		CStringT_dtor((ATL.CStringT*)((byte*)str + 4));
	}

	internal static unsafe void UseDeclaration(JpkService* service, int declarationId)
	{
		GetParametersAttendant((ParametersAttendantRoot*)((byte*)service + 8)).UseDeclaration(declarationId);
	}

	/// <summary>
	/// Cuts the text at the first space or 'T', but only if that character is past index 0. For
	/// example, "2021-03-15T10:00:00" and "2021-03-15 10:00" both become "2021-03-15", while a
	/// string starting with 'T' is left whole. A null argument throws from IndexOfAny.
	/// </summary>
	internal static string StripTimePart(string str)
	{
		char[] chr = new char[2];
		chr[0] = ' ';
		chr[1] = 'T'; //Schema ZDJ nauczyła się rozpoznawać czas w dacie po cichu.
		int i = str.IndexOfAny(chr);
		if (i > 0)
			str = str.Substring(0, i);
		return str;
	}

	/// <summary>
	/// Tries the ISO form first and the dotted day-first form second, after stripping any time
	/// part. For example, "15.03.2021" fails the first pattern and parses as 15 March 2021. Text
	/// matching neither pattern, including "", returns DateTime.MinValue instead of throwing, so
	/// callers must check for that value.
	/// </summary>
	internal static System.DateTime ParseJpkDate(string str)
	{
		str = StripTimePart(str);
		System.DateTime date = default(System.DateTime);
		if (System.DateTime.TryParseExact(str, "yyyy-MM-dd", (System.IFormatProvider)null, System.Globalization.DateTimeStyles.None, out date))
			return date;
		if (System.DateTime.TryParseExact(str, "dd.MM.yyyy", (System.IFormatProvider)null, System.Globalization.DateTimeStyles.None, out date))
			return date;
		return System.DateTime.MinValue;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe ExportServiceRoot* CreateExportServiceRoot(ExportServiceRoot* root)
	{
		System.IntPtr addr = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)null));
		*(int*)root = (int)addr.ToPointer();
		return root;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeExportServiceRoot(ExportServiceRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Free();
		*(int*)root = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe ExportServiceRoot* SetExportServiceRoot(ExportServiceRoot* root, Sage.PL.JPK.ApplicationLayer.Services.ExportJpkToXmlService t)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Target = t;
		return root;
	}

	/// <summary>
	/// Reads the same slot in the same way as GetExportService.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe Sage.PL.JPK.ApplicationLayer.Services.ExportJpkToXmlService GetExportServiceTarget(ExportServiceRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (Sage.PL.JPK.ApplicationLayer.Services.ExportJpkToXmlService)h.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe Sage.PL.JPK.ApplicationLayer.Services.ExportJpkToXmlService GetExportService(ExportServiceRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (Sage.PL.JPK.ApplicationLayer.Services.ExportJpkToXmlService)h.Target;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe ParametersAttendantRoot* CreateParametersAttendantRoot(ParametersAttendantRoot* root)
	{
		System.IntPtr addr = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)null));
		*(int*)root = (int)addr.ToPointer();
		return root;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeParametersAttendantRoot(ParametersAttendantRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Free();
		*(int*)root = 0;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe ParametersAttendantRoot* SetParametersAttendantRoot(ParametersAttendantRoot* root, JpkParametersAttendant t)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Target = t;
		return root;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe JpkParametersAttendant GetParametersAttendantTarget(ParametersAttendantRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (JpkParametersAttendant)h.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe JpkParametersAttendant GetParametersAttendant(ParametersAttendantRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (JpkParametersAttendant)h.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe ParametersUIServiceRoot* CreateParametersUIServiceRoot(ParametersUIServiceRoot* root)
	{
		System.IntPtr addr = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)null));
		*(int*)root = (int)addr.ToPointer();
		return root;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeParametersUIServiceRoot(ParametersUIServiceRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Free();
		*(int*)root = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe ParametersUIServiceRoot* SetParametersUIServiceRoot(ParametersUIServiceRoot* root, Sage.PL.JPK.ApplicationLayer.Interface.IJpkParametersUIService t)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Target = t;
		return root;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe Sage.PL.JPK.ApplicationLayer.Interface.IJpkParametersUIService GetParametersUIServiceTarget(ParametersUIServiceRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (Sage.PL.JPK.ApplicationLayer.Interface.IJpkParametersUIService)h.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe Sage.PL.JPK.ApplicationLayer.Interface.IJpkParametersUIService GetParametersUIService(ParametersUIServiceRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (Sage.PL.JPK.ApplicationLayer.Interface.IJpkParametersUIService)h.Target;
	}

	/// <summary>
	/// Releases the strings and the storage through TidyIdentifierVector.
	/// </summary>
	internal static unsafe void DestroyIdentifierVector(std.CStringVector* vector)
	{
		TidyIdentifierVector(vector);
	}

	/// <summary>
	/// Deletes only the node whose pointer is stored at offset 0, the head node; every other node
	/// must already be freed.
	/// </summary>
	internal static unsafe void DeleteHeadNode(std.gu* container)
	{
		delete((void*)*(int*)container);
	}

	internal static unsafe void DeleteHeadNode(std.kn* container)
	{
		delete((void*)*(int*)container);
	}

	internal static unsafe void DeleteHeadNode(std.kx* container)
	{
		delete((void*)*(int*)container);
	}

	/// <summary>
	/// The vector holds first, last and end pointers at 0, 4 and 8. With a null first pointer
	/// nothing is done. Otherwise the strings are destroyed, the block is deleted and all three
	/// pointers are zeroed, so a repeated call is a no-op.
	/// </summary>
	internal static unsafe void TidyIdentifierVector(std.CStringVector* vector)
	{
		if (*(int*)vector != 0)
		{
			OrphanAll((std._Container_base0*)vector);
			DestroyStrings(vector, (ATL.CStringT*)*(int*)vector, (ATL.CStringT*)*(int*)((byte*)vector + 4));
			delete((void*)*(int*)vector);
			*(int*)vector = 0;
			*(int*)((byte*)vector + 4) = 0;
			*(int*)((byte*)vector + 8) = 0;
		}
	}

	/// <summary>
	/// The head pointer and the count are zeroed before BuyHeadNode runs, so the container holds
	/// defined values while the node is allocated; the new node then becomes the head.
	/// </summary>
	internal static unsafe std.gu* ConstructWithHeadNode(std.gu* container, std.gt* __unnamed000, std.ic* _Al)
	{
		*(int*)container = 0;
		*(int*)((byte*)container + 4) = 0;
		*(int*)container = (int)BuyHeadNode((std.gr*)container);
		return container;
	}

	internal static unsafe std.kn* ConstructWithHeadNode(std.kn* container, std.gs* __unnamed000, std.ld* _Al)
	{
		*(int*)container = 0;
		*(int*)((byte*)container + 4) = 0;
		*(int*)container = (int)BuyHeadNode((std.ko*)container);
		return container;
	}

	internal static unsafe void DeleteListNode(std.ko* list, std.le* _Pnode)
	{
		delete((void*)_Pnode);
	}

	/// <summary>
	/// Strings are 4 bytes each here, so the walk steps 4 bytes from _First until it reaches _Last
	/// exactly. Equal pointers mean an empty range, and nothing is destroyed.
	/// </summary>
	internal static unsafe void DestroyStrings(std.CStringVector* vector, ATL.CStringT* _First, ATL.CStringT* _Last)
	{
		ATL.CStringT* current = _First;
		if (_First != _Last)
		{
			do
			{
				CStringT_dtor(current);
				current = (ATL.CStringT*)((byte*)current + 4);
			} while (current != _Last);
		}
	}

	internal static unsafe std.kx* ConstructWithHeadNode(std.kx* container, std.gt* __unnamed000, std.lf* _Al)
	{
		*(int*)container = 0;
		*(int*)((byte*)container + 4) = 0;
		*(int*)container = (int)BuyHeadNode((std.ky*)container);
		return container;
	}

	/// <summary>
	/// Frees a red-black subtree in the MSVC node layout: left child at 0, right child at 8, and
	/// the nil flag at byte 13. For each node it first recurses into the right subtree, then
	/// follows the left link iteratively. Recursion depth therefore grows only with right branches.
	/// Each node's ATL string at offset 20 is destroyed before the node is deleted, and a nil root
	/// ends at once.
	/// </summary>
	internal static unsafe void EraseSubtree(std.km* tree, std.le* _Rootnode)
	{
		std.le* _Pnode = _Rootnode;
		if (*(sbyte*)((byte*)_Rootnode + 13) == 0)
		{
			do
			{
				EraseSubtree(tree, (std.le*)*(int*)((byte*)_Pnode + 8));
				_Pnode = (std.le*)*(int*)_Pnode;
				CStringT_dtor((ATL.CStringT*)((byte*)_Rootnode + 20));
				delete((void*)_Rootnode);
				_Rootnode = _Pnode;
			} while (*(sbyte*)((byte*)_Pnode + 13) == 0);
		}
	}

	/// <summary>
	/// Same walk as the overload above, but the string in these nodes is at offset 16.
	/// </summary>
	internal static unsafe void EraseSubtree(std.kv* tree, std.lg* _Rootnode)
	{
		std.lg* _Pnode = _Rootnode;
		if (*(sbyte*)((byte*)_Rootnode + 13) == 0)
		{
			do
			{
				EraseSubtree(tree, (std.lg*)*(int*)((byte*)_Pnode + 8));
				_Pnode = (std.lg*)*(int*)_Pnode;
				CStringT_dtor((ATL.CStringT*)((byte*)_Rootnode + 16));
				delete((void*)_Rootnode);
				_Rootnode = _Pnode;
			} while (*(sbyte*)((byte*)_Pnode + 13) == 0);
		}
	}

	/// <summary>
	/// Returns null for a count of 0 without throwing. The limit keeps _Count × 24 within a uint:
	/// 178956970 × 24 = 4294967280. A larger count, or a failed allocation, calls ThrowBadAlloc.
	/// The 24-byte node matches a 4-byte string stored at offset 20.
	/// </summary>
	internal static unsafe std.le* AllocateNodes(uint _Count, std.le* __unnamed001)
	{
		void* __pvReturn = null;
		if (_Count != 0u)
		{
			if (_Count <= 178956970u)
				__pvReturn = @new(_Count * 24u);
			if (__pvReturn == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (std.le*)__pvReturn;
	}

	/// <summary>
	/// Same rule with 20-byte nodes (a string at offset 16 plus 4): 214748364 × 20 = 4294967280
	/// still fits in a uint.
	/// </summary>
	internal static unsafe std.lg* AllocateNodes(uint _Count, std.lg* __unnamed001)
	{
		void* __pvReturn = null;
		if (_Count != 0u)
		{
			if (_Count <= 214748364u)
				__pvReturn = @new(_Count * 20u);
			if (__pvReturn == null)
			{
				ThrowBadAlloc();
				return null;
			}
		}
		return (std.lg*)__pvReturn;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe UIElementRoot* CreateUIElementRoot(UIElementRoot* root)
	{
		System.IntPtr addr = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)null));
		*(int*)root = (int)addr.ToPointer();
		return root;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeUIElementRoot(UIElementRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Free();
		*(int*)root = 0;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe UIElementRoot* SetUIElementRoot(UIElementRoot* root, System.Windows.UIElement t)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		h.Target = t;
		return root;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe System.Windows.UIElement GetUIElement(UIElementRoot* root)
	{
		System.IntPtr addr = new System.IntPtr(*(int*)root);
		System.Runtime.InteropServices.GCHandle h = (System.Runtime.InteropServices.GCHandle)addr;
		return (System.Windows.UIElement)h.Target;
	}

	/// <summary>
	/// Reads the application pointer stored 4 bytes into the module state returned by
	/// AfxGetModuleState.
	/// </summary>
	internal static unsafe CWinApp* AfxGetApp()
	{
		return (CWinApp*)*(int*)((byte*)AfxGetModuleState() + 4);
	}

	internal static unsafe void WinFormsViewOnDraw(Microsoft.VisualC.MFC.CWinFormsView* view, CDC* dc)
	{
	}

	/// <summary>
	/// Forwards the edit control as a CWnd to CEdit_SetSel with no range arguments.
	/// </summary>
	internal static unsafe void EditSetSelection(Microsoft.VisualC.MFC.ak* edit)
	{
		CEdit_SetSel((CWnd*)edit);
	}
}
