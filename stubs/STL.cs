// Stand-in for the C++ standard library (MSVC's <string>, <list>, <map>, <vector>, <deque>, <fstream>) compiled
// into the module: its containers are plain structs read at byte offsets, their nodes come from @new.
namespace std
{
    internal struct AnsiString { }
    internal struct CStringVector { }
    internal struct Deque { }
    internal struct DequeVal { }
    internal struct EntryConstIterator { }
    internal struct EntryListBase { }
    internal struct EntryListIterator { }
    internal struct EntryListVal { }
    internal struct EntryNode { }
    internal struct Exception { }
    internal struct FileBuffer { }
    internal struct ListNode { }
    internal struct NodeAllocator { }
    internal struct NodeList { }
    internal struct NodeListHead { }
    internal struct NodeListVal { }
    internal struct RowItem { }
    internal struct RowIterator { }
    internal struct RowVector { }
    internal struct RowVectorVal { }
    internal struct StreamBuffer { }
    internal struct ValueIterator { }
    internal struct ValueList { }
    internal struct ValueListAllocator { }
    internal struct ValueListHolder { }
    internal struct ValueListIterator { }
    internal struct ValueListNode { }
    internal struct ValueListStorage { }
    internal struct ValueListVal { }
    internal struct ValueNode { }
    internal struct ValueNodeAlloc { }
    internal struct ValueNodeList { }
    internal struct _Container_base0 { }
    internal struct gr { }
    internal struct gs { }
    internal struct gt { }
    internal struct gu { }
    internal struct ic { }
    internal struct km { }
    internal struct kn { }
    internal struct ko { }
    internal struct kv { }
    internal struct kx { }
    internal struct ky { }
    internal struct ld { }
    internal struct le { }
    internal struct lf { }
    internal struct lg { }
    internal struct lw { }
    internal struct lx { }
    internal struct ly { }
    internal struct ma { }
    internal struct mb { }
    internal struct mc { }
    internal struct mg { }
    internal struct mh { }
    internal struct mi { }
    internal struct mk { }
    internal struct ml { }
    internal struct mm { }
}

internal unsafe partial class Module1
{
    // A container's head node: its links point at itself; as a map head, isnil = 1 at +13.
    private static void* HeadNode()
    {
        int* node = (int*)@new(24u);
        node[0] = node[1] = node[2] = (int)node;
        *((byte*)node + 12) = 1;
        *((byte*)node + 13) = 1;
        return node;
    }

    internal static std.le* BuyHeadNode(std.gr* container) => (std.le*)HeadNode();
    internal static std.le* BuyHeadNode(std.ko* container) => (std.le*)HeadNode();
    internal static std.lg* BuyHeadNode(std.ky* container) => (std.lg*)HeadNode();
    internal static std.mm* BuyHeadNode(std.ma* container) => (std.mm*)HeadNode();
    /// <summary>
    /// The real list _Buynode links the new node between the given next and prev; this stub ignores
    /// both and returns a fresh node whose links point at itself, like a head node.
    /// </summary>
    internal static std.ListNode* NodeList_BuyNode(std.NodeListVal* list, std.ListNode* next, std.ListNode* prev) => (std.ListNode*)HeadNode();
    internal static std.ValueListNode* ValueList_BuyNode(std.ValueListVal* list, std.ValueListNode* next, std.ValueListNode* prev) => (std.ValueListNode*)HeadNode();

    // _Container_base0: nothing to orphan or swap.
    internal static void OrphanAll(std._Container_base0* container) { }
    internal static void SwapContainerBase(std._Container_base0* container, std._Container_base0* right) { }

    // vector<CString>::_Reserve: room for count more 4-byte CStrings (+0 first, +4 last, +8 end).
    internal static void CStringVector_Reserve(std.CStringVector* vector, uint count)
    {
        int* v = (int*)vector;
        uint size = (uint)(v[1] - v[0]) / 4u, capacity = (uint)(v[2] - v[0]) / 4u;
        if (size + count <= capacity)
            return;
        uint newCapacity = System.Math.Max(size + count, capacity + capacity / 2u);
        byte* items = (byte*)@new(newCapacity * 4u);
        if (v[0] != 0)
        {
            memmove(items, (void*)v[0], size * 4u);
            delete((void*)v[0]);
        }
        v[0] = (int)items;
        v[1] = (int)(items + size * 4u);
        v[2] = (int)(items + newCapacity * 4u);
    }

    internal static void SDocumentFromPwf_dtor(SDocumentFromPwf* document) => CStringT_dtor((ATL.CStringT*)((byte*)document + 4));

    // basic_string<char>::_Tidy: +0 buffer or its pointer, +16 size, +20 capacity.
    internal static void AnsiString_Tidy(std.AnsiString* s, bool built, uint newSize)
    {
        // MSVC's _Tidy keeps the first newSize characters by copying them from the heap buffer
        // back into the small buffer before freeing it; this stub ignores newSize and always
        // leaves an empty string.
        if (built && *(uint*)((byte*)s + 20) >= 16u)
            delete((void*)*(int*)s);
        *(uint*)((byte*)s + 20) = 15u;
        *(uint*)((byte*)s + 16) = 0u;
        *(byte*)s = 0;
    }

    // deque: +0 map, +4 map size, +8 offset, +12 size. Deque_Clear drops the elements, Deque_Tidy frees the blocks and the map.
    internal static void Deque_Clear(std.Deque* deque)
    {
        *(int*)((byte*)deque + 8) = 0;
        *(int*)((byte*)deque + 12) = 0;
    }

    internal static void Deque_Tidy(std.DequeVal* deque)
    {
        int* map = (int*)*(int*)deque;
        for (int i = 0; map != null && i < *(int*)((byte*)deque + 4); i++)
            delete((void*)map[i]);
        delete(map);
        *(int*)deque = 0;
        *(int*)((byte*)deque + 4) = 0;
    }

    // basic_streambuf's buffer pointers: +4 eback, +8 gptr, +12 egptr, +16 pbase, +20 pptr, +24 epptr.
    internal static sbyte* StreamBuffer_eback(std.StreamBuffer* buffer) => (sbyte*)*(int*)((byte*)buffer + 4);
    internal static sbyte* StreamBuffer_egptr(std.StreamBuffer* buffer) => (sbyte*)*(int*)((byte*)buffer + 12);
    internal static sbyte* StreamBuffer_pptr(std.StreamBuffer* buffer) => (sbyte*)*(int*)((byte*)buffer + 20);
    internal static sbyte* StreamBuffer_epptr(std.StreamBuffer* buffer) => (sbyte*)*(int*)((byte*)buffer + 24);

    internal static void StreamBuffer_setg(std.StreamBuffer* buffer, int first, int next, int end)
    {
        *(int*)((byte*)buffer + 4) = first;
        *(int*)((byte*)buffer + 8) = next;
        *(int*)((byte*)buffer + 12) = end;
    }

    internal static void StreamBuffer_setp(std.StreamBuffer* buffer, int first, int end)
    {
        *(int*)((byte*)buffer + 16) = first;
        *(int*)((byte*)buffer + 20) = first;
        *(int*)((byte*)buffer + 24) = end;
    }
}
