// Stand-in for the Btrieve database under AMFP (CXBtbase over the Btrieve engine): an open file is a list of
// fixed-size records in memory, copied from native records. Status codes as Btrieve: 0 done, 4 key not found,
// 9 end of file.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal struct CXBtbase { }
internal struct CBtbaseRepository { }
internal struct BTBASE { }
internal struct BTSTRUCT { }
internal struct DATA { }
internal struct CBtbase { }

// An open Btrieve file: the native CXBtbase holds +0 the GCHandle of this object, +4 the record size.
internal unsafe class BtrieveFile
{
    internal const int Done = 0, KeyNotFound = 4, EndOfFile = 9;
    internal readonly uint RecordSize;
    internal readonly List<IntPtr> Records = new List<IntPtr>();

    private BtrieveFile(uint recordSize)
    {
        RecordSize = recordSize;
    }

    // The host opens a file of records of recordSize bytes.
    internal static CXBtbase* Open(uint recordSize)
    {
        CXBtbase* btbase = (CXBtbase*)Module1.@new(8u);
        *(int*)btbase = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new BtrieveFile(recordSize)));
        *(uint*)((byte*)btbase + 4) = recordSize;
        return btbase;
    }

    internal static BtrieveFile Of(CXBtbase* btbase) => (BtrieveFile)GCHandle.FromIntPtr((IntPtr)(*(int*)btbase)).Target;

    // Btrieve Insert: the file keeps a copy of the record (its CString fields go with it).
    internal int Insert(void* record)
    {
        // No key check here; Btrieve gives status 5 for a duplicate unique key.
        void* copy = Module1.@new(RecordSize);
        Module1.memmove(copy, record, RecordSize);
        Records.Add((IntPtr)copy);
        return Done;
    }

    // Btrieve Delete of every record that matches; 4 when none does.
    internal int Delete(Func<IntPtr, bool> match)
    {
        // Removes every match, unlike Btrieve, where Delete acts only on the current record after
        // a Get.
        int removed = Records.RemoveAll(r => match(r) && Free(r));
        return removed > 0 ? Done : KeyNotFound;
    }

    // Btrieve Update of every record that matches; 4 when none does.
    internal int Update(Func<IntPtr, bool> match, Action<IntPtr> change)
    {
        int status = KeyNotFound;
        foreach (IntPtr record in Records)
        {
            if (match(record))
            {
                change(record);
                status = Done;
            }
        }
        return status;
    }

    // Btrieve GetEqual: the first record that matches, or null (status 4).
    internal void* Find(Func<IntPtr, bool> match)
    {
        foreach (IntPtr record in Records)
        {
            if (match(record))
                return (void*)record;
        }
        return null;
    }

    private static bool Free(IntPtr record)
    {
        Module1.delete((void*)record);
        return true;
    }
}

internal unsafe partial class Module1
{
    // CBtbaseRepository's deleting destructor: +8 the root of the managed repository.
    internal static void CBtbaseRepository_DeletingDtor(CBtbaseRepository* repository)
    {
        if (repository == null)
            return;
        IntPtr root = (IntPtr)(*(int*)((byte*)repository + 8));
        if (root != IntPtr.Zero)
            GCHandle.FromIntPtr(root).Free();
        delete(repository);
    }

    // BTSTRUCT: +0 the data buffer, +4 + 4 * keyno the key buffers. CBtbase: +0 its BTBASE array.
    internal static DATA* BTSTRUCT_KeyBuffer(BTSTRUCT* bt, int keyno) => (DATA*)*(int*)((byte*)bt + 4 + 4 * keyno);
    internal static DATA* BTSTRUCT_DataBuffer(BTSTRUCT* bt) => (DATA*)*(int*)bt;
    internal static int BTBASE_KeyToInt(BTBASE* b, int keyno) => *(int*)BTSTRUCT_KeyBuffer((BTSTRUCT*)((byte*)b + 136), keyno);
    internal static BTBASE* CBtbase_GetAt(CBtbase* btbase, int index) => ((BTBASE**)*(int*)btbase)[index];
}
