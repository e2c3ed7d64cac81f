// Stand-in for ATL's CString (CSimpleStringT / CStringT<wchar_t>), compiled into the module from atlsimpstr.h.
// A CString field is 4 bytes: the address of a NUL-terminated UTF-16 buffer from @new, 0 for empty.
namespace ATL
{
    public struct CString { }
    internal struct CStringT { }
    internal struct CSimpleStringT { }
}

internal unsafe partial class Module1
{
    private static char* emptyString;

    // CSimpleStringT::GetString
    internal static char* CSimpleStringT_GetString(ATL.CSimpleStringT* s)
    {
        if (*(int*)s != 0)
            return (char*)*(int*)s;
        return emptyString != null ? emptyString : emptyString = (char*)@new(2u);
    }

    // CSimpleStringT::GetLength
    internal static int CSimpleStringT_GetLength(ATL.CSimpleStringT* s)
    {
        char* text = CSimpleStringT_GetString(s);
        int length = 0;
        // Counts to the first NUL, unlike ATL's stored length, so embedded NULs shorten it here.
        while (text[length] != '\0')
            length++;
        return length;
    }

    // CSimpleStringT::IsEmpty
    internal static bool CSimpleStringT_IsEmpty(ATL.CSimpleStringT* s) => CSimpleStringT_GetLength(s) == 0;

    // CStringT::CStringT()
    internal static ATL.CStringT* CStringT_ctor(ATL.CStringT* s)
    {
        *(int*)s = 0;
        return s;
    }

    // CStringT::CStringT(const CStringT&)
    internal static ATL.CStringT* CStringT_ctor(ATL.CStringT* s, ATL.CStringT* src)
    {
        *(int*)s = 0;
        SetString((ATL.CSimpleStringT*)s, new string(CSimpleStringT_GetString((ATL.CSimpleStringT*)src)));
        return s;
    }

    // CStringT::~CStringT
    internal static void CStringT_dtor(ATL.CStringT* s)
    {
        delete((void*)*(int*)s);
        *(int*)s = 0;
    }

    // CSimpleStringT::SetString: the native half's assignment.
    internal static void SetString(ATL.CSimpleStringT* s, string text)
    {
        CStringT_dtor((ATL.CStringT*)s);
        if (string.IsNullOrEmpty(text))
            return;
        char* buffer = (char*)@new((uint)(text.Length + 1) * 2u);
        for (int i = 0; i < text.Length; i++)
            buffer[i] = text[i];
        buffer[text.Length] = '\0';
        *(int*)s = (int)buffer;
    }
}
