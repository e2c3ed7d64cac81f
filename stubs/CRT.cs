// Stand-in for the CRT and C++/CLI runtime that the module was linked with (msvcrt, msvcmrt).
// AMFP is a 32-bit program: its objects keep pointers in 4-byte fields, so the native heap here is an arena
// mapped below 2 GB; every native object, record and CString buffer comes from @new.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    private const int ProtReadWrite = 3, MapPrivateAnonymous = 0x22, MapFixedNoReplace = 0x100000;
    private const uint ArenaSize = 64u << 20;
    private static readonly object heapLock = new object();
    private static readonly Dictionary<uint, Stack<IntPtr>> freeBlocks = new Dictionary<uint, Stack<IntPtr>>();
    private static byte* arenaNext, arenaEnd;
    private static long arenaHint = 0x20000000;

    [DllImport("libc", EntryPoint = "mmap")]
    private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    [DllImport("libc", EntryPoint = "munmap")]
    private static extern int munmap(IntPtr addr, UIntPtr length);

    private static void MapArena(uint size)
    {
        for (; arenaHint + size < 0x80000000L; arenaHint += size)
        {
            IntPtr p = mmap((IntPtr)arenaHint, (UIntPtr)size, ProtReadWrite, MapPrivateAnonymous | MapFixedNoReplace, -1, IntPtr.Zero);
            if (p == (IntPtr)(-1))
                continue;
            if ((long)p + size > 0x80000000L)
            {
                munmap(p, (UIntPtr)size);
                continue;
            }
            arenaNext = (byte*)p;
            arenaEnd = arenaNext + size;
            arenaHint = (long)p + size;
            return;
        }
        throw new OutOfMemoryException();
    }

    // operator new: zeroed memory below 2 GB, 8 bytes after a size header.
    internal static void* @new(uint size)
    {
        uint block = (size + 15u) & ~7u;
        lock (heapLock)
        {
            byte* p;
            if (freeBlocks.TryGetValue(block, out Stack<IntPtr> blocks) && blocks.Count > 0)
                p = (byte*)blocks.Pop();
            else
            {
                if (arenaNext == null || arenaNext + block > arenaEnd)
                    MapArena(Math.Max(ArenaSize, block));
                p = arenaNext;
                arenaNext += block;
            }
            // Every block comes back zeroed, unlike the CRT's operator new, which leaves it
            // uninitialized.
            for (uint i = 0; i < block; i += 8)
                *(long*)(p + i) = 0;
            *(uint*)p = block;
            return p + 8;
        }
    }

    // operator delete: the block goes back for reuse.
    internal static void delete(void* p)
    {
        if (p == null)
            return;
        byte* block = (byte*)p - 8;
        lock (heapLock)
        {
            if (!freeBlocks.TryGetValue(*(uint*)block, out Stack<IntPtr> blocks))
                freeBlocks[*(uint*)block] = blocks = new Stack<IntPtr>();
            blocks.Push((IntPtr)block);
        }
    }

    internal static void* memmove(void* dst, void* src, uint size)
    {
        Buffer.MemoryCopy(src, dst, size, size);
        return dst;
    }

    // std::_Xbad_alloc
    internal static void ThrowBadAlloc() => throw new OutOfMemoryException();

    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> dtor, void* p) => dtor(p);

    internal static int _atexit_m(delegate*<void> f)
    {
        RuntimeSupport.ModuleUninitializer._ModuleUninitializer.AddHandler((sender, e) => f());
        return 0;
    }

    // The module's at-exit function: releases the static tracer.
    internal static void RunAtExit()
    {
        if (DIAGNOSTICS.CTracer.m_Tracer != null)
            DIAGNOSTICS.CTracer.m_Tracer.Dispose();
        DIAGNOSTICS.CTracer.m_Tracer = null;
    }
}
