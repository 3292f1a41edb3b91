/* Stand-in for Comctl32.dll, the Windows common controls library, which is not on Linux.
 * Only DllGetVersion, which TabPageXP calls, is here: it reports version 6.0, the version that
 * draws visual styles. */

#define S_OK 0
#define E_INVALIDARG ((int)0x80070057)

typedef struct
{
    int cbSize;
    int dwMajorVersion;
    int dwMinorVersion;
    int dwBuildNumber;
    int dwPlatformID;
} DLLVERSIONINFO;

int DllGetVersion(DLLVERSIONINFO *pdvi)
{
    if (pdvi == 0 || pdvi->cbSize != sizeof(DLLVERSIONINFO))
        return E_INVALIDARG;
    pdvi->dwMajorVersion = 6;
    pdvi->dwMinorVersion = 0;
    pdvi->dwBuildNumber = 0;
    pdvi->dwPlatformID = 1;
    return S_OK;
}
