/* Stand-in for uxtheme.dll, the Windows visual styles engine, which is not on Linux.
 * Only the functions that TabPageXP calls are here. The app is always themed, the "TAB" class
 * opens, and its body part is drawn as a vertical gradient from TAB_BODY_TOP to TAB_BODY_BOTTOM.
 * Under Mono an HDC from Graphics.GetHdc() is libgdiplus's own graphics, so the drawing goes
 * through libgdiplus. */

#include <stdint.h>

#define S_OK 0
#define E_INVALIDARG ((int)0x80070057)
#define E_HANDLE ((int)0x80070006)
#define TABP_BODY 10
#define TAB_BODY_WIDTH 10
#define TAB_BODY_HEIGHT 21
#define TAB_BODY_TOP 0xFFFFFFFFu
#define TAB_BODY_BOTTOM 0xFFB0C4DEu

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int cx, cy; } SIZE;
typedef struct { int X, Y; } GpPoint;

/* The handle of the "TAB" class is a pointer, as the engine's handles are, so on a 64-bit
 * process it does not fit in 32 bits. */
static const char tab_theme;
#define TAB_THEME ((void *)&tab_theme)

/* libgdiplus */
int GdipCreateFromHDC(void *hdc, void **graphics);
int GdipDeleteGraphics(void *graphics);
int GdipCreateLineBrushI(const GpPoint *point1, const GpPoint *point2, uint32_t color1,
    uint32_t color2, int wrapMode, void **lineGradient);
int GdipDeleteBrush(void *brush);
int GdipFillRectangleI(void *graphics, void *brush, int x, int y, int width, int height);

int IsAppThemed(void)
{
    return 1;
}

/* pszClassList is UTF-16; class names are matched without regard to case. */
void *OpenThemeData(void *hwnd, const uint16_t *pszClassList)
{
    const char *tab = "TAB";
    int i;
    (void)hwnd;
    if (pszClassList == 0)
        return 0;
    for (i = 0; tab[i] != 0; i++)
    {
        uint16_t c = pszClassList[i];
        if (c >= 'a' && c <= 'z')
            c -= 'a' - 'A';
        if (c != (uint16_t)tab[i])
            return 0;
    }
    return pszClassList[i] == 0 ? TAB_THEME : 0;
}

int GetThemePartSize(void *hTheme, void *hdc, int iPartId, int iStateId, RECT *prc, int eSize,
    SIZE *psz)
{
    (void)hdc; (void)iStateId; (void)prc; (void)eSize;
    if (hTheme != TAB_THEME)
        return E_HANDLE;
    if (iPartId != TABP_BODY || psz == 0)
        return E_INVALIDARG;
    psz->cx = TAB_BODY_WIDTH;
    psz->cy = TAB_BODY_HEIGHT;
    return S_OK;
}

int DrawThemeBackground(void *hTheme, void *hdc, int iPartId, int iStateId, const RECT *pRect,
    const RECT *pClipRect)
{
    void *graphics = 0;
    void *brush = 0;
    GpPoint top, bottom;
    int status;
    (void)iStateId; (void)pClipRect;
    if (hTheme != TAB_THEME)
        return E_HANDLE;
    if (iPartId != TABP_BODY || hdc == 0 || pRect == 0)
        return E_INVALIDARG;
    if (GdipCreateFromHDC(hdc, &graphics) != 0)
        return E_INVALIDARG;
    top.X = pRect->left;
    top.Y = pRect->top;
    bottom.X = pRect->left;
    bottom.Y = pRect->bottom;
    status = GdipCreateLineBrushI(&top, &bottom, TAB_BODY_TOP, TAB_BODY_BOTTOM, 0, &brush);
    if (status == 0)
    {
        status = GdipFillRectangleI(graphics, brush, pRect->left, pRect->top,
            pRect->right - pRect->left, pRect->bottom - pRect->top);
        GdipDeleteBrush(brush);
    }
    GdipDeleteGraphics(graphics);
    return status == 0 ? S_OK : E_INVALIDARG;
}

int CloseThemeData(void *hTheme)
{
    return hTheme == TAB_THEME ? S_OK : E_HANDLE;
}
