// Stand-in for ATL's CString (CSimpleStringT / CStringT<wchar_t>), compiled into the module from atlsimpstr.h.
// A CString field is 4 bytes: the address of a NUL-terminated UTF-16 buffer from @new, 0 for empty.
namespace ATL
{
    internal struct am { }
    internal struct ai { }
    public struct CString { }
    internal struct CStringT { }
    internal struct CSimpleStringT { }
}

internal unsafe partial class Module1
{
    private static char* emptyString;

    // CSimpleStringT::GetString
    internal static char* eua(ATL.am* s)
    {
        if (*(int*)s != 0)
            return (char*)*(int*)s;
        return emptyString != null ? emptyString : emptyString = (char*)@new(2u);
    }

    // CSimpleStringT::GetLength
    internal static int euz(ATL.am* s)
    {
        char* text = eua(s);
        int length = 0;
        while (text[length] != '\0')
            length++;
        return length;
    }

    // CSimpleStringT::IsEmpty
    internal static bool eva(ATL.am* s) => euz(s) == 0;

    // CStringT::CStringT()
    internal static ATL.ai* eub(ATL.ai* s)
    {
        *(int*)s = 0;
        return s;
    }

    // CStringT::CStringT(const CStringT&)
    internal static ATL.ai* eub(ATL.ai* s, ATL.ai* src)
    {
        *(int*)s = 0;
        SetString((ATL.am*)s, new string(eua((ATL.am*)src)));
        return s;
    }

    // CStringT::~CStringT
    internal static void euc(ATL.ai* s)
    {
        delete((void*)*(int*)s);
        *(int*)s = 0;
    }

    internal static char* CSimpleStringT_GetString(ATL.CSimpleStringT* s) => eua((ATL.am*)s);

    internal static void CStringT_dtor(ATL.CStringT* s) => euc((ATL.ai*)s);

    // CSimpleStringT::SetString: the native half's assignment.
    internal static void SetString(ATL.am* s, string text)
    {
        euc((ATL.ai*)s);
        if (string.IsNullOrEmpty(text))
            return;
        char* buffer = (char*)@new((uint)(text.Length + 1) * 2u);
        for (int i = 0; i < text.Length; i++)
            buffer[i] = text[i];
        buffer[text.Length] = '\0';
        *(int*)s = (int)buffer;
    }
}
