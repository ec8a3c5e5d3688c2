/*
 * win32.c - a STAND-IN FOR WINDOWS ITSELF.
 *
 * On Windows the app and the setup call user32, gdi32, dwmapi, winmm, shcore and kernel32 through
 * DllImport. On Linux, under Mono, this one small library takes their place: it exports exactly the
 * functions that the project's own DllImports name, no others. Mono finds it for each DLL name as
 * libuser32.so, libdwmapi.so, libwinmm.so and libshcore.so on LD_LIBRARY_PATH (all the same file),
 * and for kernel32.dll and gdi32.dll through the <dllmap> in "Cool Cursors.exe.config"
 * (dllmap.config beside this file), because Mono's own config binds kernel32.dll to Mono itself and
 * gdi32.dll to libgdiplus.
 *
 * Most functions only return what Windows returns on success. Real where the app's jobs depend on it:
 *  - GetAsyncKeyState: the mouse buttons from the X pointer (XQueryPointer), and presses from the
 *    XInput 2 raw events, so that a click shorter than a frame is still seen.
 *  - GetLastInputInfo: the real idle time (MIT-SCREEN-SAVER), on the same millisecond clock as
 *    Mono's Environment.TickCount (CLOCK_MONOTONIC_COARSE).
 *  - DCs, DIB sections, bitmaps: real handles and real pixel memory.
 *  - UpdateLayeredWindow(Indirect): the pixels of the DIB selected into the source DC go onto the X
 *    window that is the HWND (under Mono, Control.Handle is the X window id; drawn on a child window
 *    of this library's own that covers it), its top-level window shaped to the drawn pixels, with
 *    an empty input shape so that clicks pass through (as WS_EX_TRANSPARENT does).
 *  - DwmFlush: paces at about 60 Hz.
 *  - Cursors: CreateIconIndirect, CopyIcon, LoadCursor, LoadImage, GetIconInfo, SetSystemCursor,
 *    SystemParametersInfo(SPI_SETCURSORS) keep real handles and the bitmaps they were given, so
 *    what the app sets can be read back. The system cursors are the session's, as in Windows: kept
 *    as properties of the X root window, so another process (the app's watchdog, a test) reads and
 *    resets them.
 *  - Windows by point, ancestor, rectangle, class, title, process, foreground: the X windows.
 *  - RegisterHotKey: the combination grabbed on the X root window; a press of it posts WM_HOTKEY
 *    to the window that registered it.
 * The X display is opened on first need (XOpenDisplay(NULL)); with no display every function gives
 * the plain success value.
 *
 * Build (stubs/win32/build.sh, from the repository root):
 *   mkdir -p stubs/win32/bin
 *   gcc -shared -fPIC -O2 -Wall -fvisibility=hidden -o stubs/win32/bin/libwin32stub.so \
 *       stubs/win32/win32.c -lXss -lXext -lX11 -lpthread -ldl
 *   for d in user32 gdi32 dwmapi winmm shcore; do ln -sf libwin32stub.so stubs/win32/bin/lib$d.so; done
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <errno.h>
#include <unistd.h>
#include <dlfcn.h>
#include <pthread.h>
#include <poll.h>
#include <X11/Xlib.h>
#include <X11/Xlibint.h>
#include <X11/Xutil.h>
#include <X11/Xatom.h>
#include <X11/XKBlib.h>
#include <X11/keysym.h>
#include <X11/extensions/shape.h>
#include <X11/extensions/scrnsaver.h>

#define API __attribute__((visibility("default")))
/* Xlibint.h (for the connection's resource_mask) already names BOOL: the Windows one gets its own */
#define BOOL W32BOOL

typedef int32_t BOOL;
typedef uint32_t DWORD, UINT, COLORREF;
typedef int32_t LONG;
typedef int16_t SHORT;
typedef uint16_t WCHAR;
typedef void *HANDLE, *HWND, *HDC, *HGDIOBJ, *HBITMAP, *HCURSOR, *HICON, *HMONITOR, *HINSTANCE, *HDESK;
typedef int32_t HRESULT;

typedef struct { LONG x, y; } POINT;
typedef struct { LONG cx, cy; } SIZE;
typedef struct { LONG left, top, right, bottom; } RECT;
typedef struct { uint8_t BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; } BLENDFUNCTION;
typedef struct {
    DWORD biSize; LONG biWidth, biHeight; uint16_t biPlanes, biBitCount;
    DWORD biCompression, biSizeImage; LONG biXPelsPerMeter, biYPelsPerMeter; DWORD biClrUsed, biClrImportant;
} BITMAPINFOHEADER;
typedef struct { LONG bmType, bmWidth, bmHeight, bmWidthBytes; uint16_t bmPlanes, bmBitsPixel; void *bmBits; } BITMAP;
typedef struct { BOOL fIcon; DWORD xHotspot, yHotspot; HBITMAP hbmMask, hbmColor; } ICONINFO;
typedef struct { UINT cbSize; DWORD dwTime; } LASTINPUTINFO;
typedef struct {
    DWORD cbSize; DWORD flags; HWND hwndActive, hwndFocus, hwndCapture, hwndMenuOwner, hwndMoveSize, hwndCaret;
    RECT rcCaret;
} GUITHREADINFO;
typedef struct {
    DWORD cbSize; HDC hdcDst; const POINT *pptDst; const SIZE *psize; HDC hdcSrc; const POINT *pptSrc;
    COLORREF crKey; const BLENDFUNCTION *pblend; DWORD dwFlags; const RECT *prcDirty;
} UPDATELAYEREDWINDOWINFO;

#define TRUE 1
#define FALSE 0
#define S_OK 0
#define E_INVALIDARG ((HRESULT)0x80070057)

/* ---------------------------------------------------------------- clock */

/* Mono's Environment.TickCount is mono_msec_boottime(): CLOCK_MONOTONIC_COARSE in milliseconds.
 * GetLastInputInfo's dwTime is on the same clock, so the app's TickCount - dwTime is the idle time. */
static DWORD tick_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC_COARSE, &ts);
    return (DWORD)((int64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000);
}

/* ---------------------------------------------------------------- X display */

static pthread_mutex_t xlock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static int dpy_tried, have_shape, have_ss, x_err;
static int (*prev_handler)(Display *, XErrorEvent *);

static int on_xerror(Display *d, XErrorEvent *e)
{
    /* Errors on this library's own connection are recorded; any other goes to the handler that was
     * there before (Mono's). */
    if (d == dpy) { x_err = e->error_code; return 0; }
    return prev_handler ? prev_handler(d, e) : 0;
}

/* Takes the lock and opens the display on first need. Returns NULL (lock still held) without one. */
static Display *xbegin(void)
{
    pthread_mutex_lock(&xlock);
    if (!dpy_tried) {
        int ev, er;
        dpy_tried = 1;
        dpy = XOpenDisplay(NULL);
        if (dpy) {
            have_shape = XShapeQueryExtension(dpy, &ev, &er);
            have_ss = XScreenSaverQueryExtension(dpy, &ev, &er);
        }
    }
    if (dpy) { x_err = 0; prev_handler = XSetErrorHandler(on_xerror); }
    return dpy;
}

/* Syncs (so errors of this call arrive now), restores the previous error handler, unlocks.
 * Returns nonzero when no X error happened. */
static int xend(void)
{
    int ok = 1;
    if (dpy) { XSync(dpy, False); ok = x_err == 0; XSetErrorHandler(prev_handler); }
    pthread_mutex_unlock(&xlock);
    return ok;
}

static Window xroot(void) { return DefaultRootWindow(dpy); }

/* A window id this process's windows are known to have (an HWND the app passed for its own
 * window). Under Mono all of a process's windows come from one X connection, so they share the
 * client part of the id; that is how GetWindowThreadProcessId knows the app's own windows when
 * they carry no _NET_WM_PID. */
static uintptr_t own_xid;
static void note_own(HWND w) { if (w) own_xid = (uintptr_t)w; }

/* The top-level window holding w: the ancestor whose parent is the root. 0 on error. */
static Window x_toplevel(Window w)
{
    Window root, parent, *kids;
    unsigned int n;
    for (int guard = 0; w && guard < 64; guard++) {
        if (w == xroot()) return w;
        x_err = 0;
        if (!XQueryTree(dpy, w, &root, &parent, &kids, &n) || x_err) return 0;
        if (kids) XFree(kids);
        if (parent == root || parent == 0) return w;
        w = parent;
    }
    return w;
}

/* ---------------------------------------------------------------- GDI objects */

enum { T_FREE = 0, T_DC, T_BMP, T_CUR };

typedef struct Bmp {
    int w, h, bpp, stride, topdown, dib;
    uint8_t *bits;
    void *dc;            /* the DC it is selected into, or NULL */
    int stock;
} Bmp;

typedef struct Cur {
    int hx, hy, icon, shared;
    Bmp *mask, *color;   /* copies of the bitmaps it was made from; color may be NULL (monochrome) */
} Cur;

typedef struct Dc { void *sel; int screen; } Dc;

typedef struct Obj { int type; union { Bmp b; Cur c; Dc d; } u; } Obj;

static pthread_mutex_t glock = PTHREAD_MUTEX_INITIALIZER;
static Obj **objs;
static int nobjs, capobjs;
#define HBASE 0x10000

static void *new_obj(int type, Obj **out)
{
    int i;
    for (i = 0; i < nobjs; i++) if (!objs[i]) break;
    if (i == nobjs) {
        if (nobjs == capobjs) {
            int nc = capobjs ? capobjs * 2 : 256;
            Obj **no = realloc(objs, sizeof(Obj *) * nc);
            if (!no) return NULL;
            objs = no; capobjs = nc;
        }
        nobjs++;
    }
    Obj *o = calloc(1, sizeof(Obj));
    if (!o) return NULL;
    o->type = type;
    objs[i] = o;
    *out = o;
    return (void *)(intptr_t)(HBASE + i * 4);
}

static Obj *get_obj(void *h, int type)
{
    intptr_t v = (intptr_t)h - HBASE;
    if (v < 0 || (v & 3) || v / 4 >= nobjs) return NULL;
    Obj *o = objs[v / 4];
    return o && (type == 0 || o->type == type) ? o : NULL;
}

static void free_obj(void *h)
{
    intptr_t v = (intptr_t)h - HBASE;
    if (v < 0 || (v & 3) || v / 4 >= nobjs) return;
    free(objs[v / 4]);
    objs[v / 4] = NULL;
}

/* bitmaps: DIB rows are DWORD aligned; rows are stored top-down or bottom-up as created */
static int bmp_init(Bmp *b, int w, int h, int bpp, int topdown, int dib)
{
    memset(b, 0, sizeof *b);
    if (w <= 0 || h <= 0 || (bpp != 1 && bpp != 24 && bpp != 32)) return 0;
    b->w = w; b->h = h; b->bpp = bpp; b->topdown = topdown; b->dib = dib;
    b->stride = (w * bpp + 31) / 32 * 4;
    b->bits = calloc((size_t)b->stride, (size_t)h);
    return b->bits != NULL;
}

static uint8_t *bmp_row(const Bmp *b, int y) { return b->bits + (size_t)(b->topdown ? y : b->h - 1 - y) * b->stride; }

/* pixel as 0xAARRGGBB; a 1 bpp pixel is white or black with alpha 0, as GetDIBits gives it */
static uint32_t bmp_get(const Bmp *b, int x, int y)
{
    const uint8_t *r = bmp_row(b, y);
    if (b->bpp == 32) return (uint32_t)r[x * 4] | (uint32_t)r[x * 4 + 1] << 8 | (uint32_t)r[x * 4 + 2] << 16 | (uint32_t)r[x * 4 + 3] << 24;
    if (b->bpp == 24) return (uint32_t)r[x * 3] | (uint32_t)r[x * 3 + 1] << 8 | (uint32_t)r[x * 3 + 2] << 16;
    return (r[x >> 3] & (0x80 >> (x & 7))) ? 0x00FFFFFFu : 0;
}

static void px_put(uint8_t *r, int bpp, int x, uint32_t v)
{
    if (bpp == 32) { r[x * 4] = v; r[x * 4 + 1] = v >> 8; r[x * 4 + 2] = v >> 16; r[x * 4 + 3] = v >> 24; }
    else if (bpp == 24) { r[x * 3] = v; r[x * 3 + 1] = v >> 8; r[x * 3 + 2] = v >> 16; }
    else {
        /* nearest of black and white */
        int lum = ((v >> 16 & 255) * 299 + (v >> 8 & 255) * 587 + (v & 255) * 114) / 1000;
        if (lum >= 128) r[x >> 3] |= 0x80 >> (x & 7); else r[x >> 3] &= ~(0x80 >> (x & 7));
    }
}

static void bmp_set(Bmp *b, int x, int y, uint32_t v) { px_put(bmp_row(b, y), b->bpp, x, v); }

static Bmp *bmp_clone(const Bmp *s)
{
    Bmp *d = malloc(sizeof(Bmp));
    if (!d) return NULL;
    if (!bmp_init(d, s->w, s->h, s->bpp, s->topdown, 0)) { free(d); return NULL; }
    memcpy(d->bits, s->bits, (size_t)s->stride * s->h);
    return d;
}

static void bmp_free(Bmp *b) { if (b) { free(b->bits); free(b); } }

/* a new bitmap handle holding a copy of b (used by GetIconInfo) */
static HBITMAP bmp_handle_copy(const Bmp *b)
{
    Obj *o;
    void *h;
    if (!b) return NULL;
    h = new_obj(T_BMP, &o);
    if (!h) return NULL;
    if (!bmp_init(&o->u.b, b->w, b->h, b->bpp, b->topdown, 0)) { free_obj(h); return NULL; }
    memcpy(o->u.b.bits, b->bits, (size_t)b->stride * b->h);
    return h;
}

/* the stock 1x1 monochrome bitmap every new memory DC starts with */
static void *stock_bitmap(void)
{
    static void *h;
    if (!h) {
        Obj *o;
        h = new_obj(T_BMP, &o);
        if (h) { bmp_init(&o->u.b, 1, 1, 1, 1, 0); o->u.b.stock = 1; }
    }
    return h;
}

static void *screen_dc(void)
{
    static void *h;
    if (!h) {
        Obj *o;
        h = new_obj(T_DC, &o);
        if (h) { o->u.d.screen = 1; o->u.d.sel = stock_bitmap(); }
    }
    return h;
}

/* ---------------------------------------------------------------- gdi32 */

API HDC CreateCompatibleDC(HDC dc)
{
    Obj *o;
    void *h;
    (void)dc;
    pthread_mutex_lock(&glock);
    h = new_obj(T_DC, &o);
    if (h) o->u.d.sel = stock_bitmap();
    pthread_mutex_unlock(&glock);
    return h;
}

API BOOL DeleteDC(HDC dc)
{
    BOOL r = FALSE;
    pthread_mutex_lock(&glock);
    Obj *o = get_obj(dc, T_DC);
    if (o && !o->u.d.screen) {
        Obj *b = get_obj(o->u.d.sel, T_BMP);
        if (b && b->u.b.dc == dc) b->u.b.dc = NULL;
        free_obj(dc);
        r = TRUE;
    }
    pthread_mutex_unlock(&glock);
    return r;
}

API HBITMAP CreateDIBSection(HDC dc, const BITMAPINFOHEADER *bi, UINT usage, void **bits, HANDLE section, DWORD offset)
{
    Obj *o;
    void *h = NULL;
    (void)dc; (void)usage; (void)section; (void)offset;
    if (bits) *bits = NULL;
    if (!bi || bi->biWidth <= 0 || bi->biHeight == 0 || (bi->biCompression != 0 && bi->biCompression != 3)) return NULL;
    pthread_mutex_lock(&glock);
    h = new_obj(T_BMP, &o);
    if (h) {
        int hh = bi->biHeight < 0 ? -bi->biHeight : bi->biHeight;
        if (!bmp_init(&o->u.b, bi->biWidth, hh, bi->biBitCount, bi->biHeight < 0, 1)) { free_obj(h); h = NULL; }
        else if (bits) *bits = o->u.b.bits;
    }
    pthread_mutex_unlock(&glock);
    return h;
}

API HBITMAP CreateBitmap(int w, int h, UINT planes, UINT bpp, const void *src)
{
    Obj *o;
    void *hb;
    if (planes != 1 || (bpp != 1 && bpp != 32) || w <= 0 || h <= 0) return NULL;
    pthread_mutex_lock(&glock);
    hb = new_obj(T_BMP, &o);
    if (hb) {
        if (!bmp_init(&o->u.b, w, h, (int)bpp, 1, 0)) { free_obj(hb); hb = NULL; }
        else if (src) {
            /* CreateBitmap's rows are WORD aligned, top-down */
            int sstride = (w * (int)bpp + 15) / 16 * 2;
            for (int y = 0; y < h; y++)
                memcpy(bmp_row(&o->u.b, y), (const uint8_t *)src + (size_t)y * sstride, (size_t)(w * (int)bpp + 7) / 8);
        }
    }
    pthread_mutex_unlock(&glock);
    return hb;
}

API HGDIOBJ SelectObject(HDC dc, HGDIOBJ obj)
{
    void *prev = NULL;
    pthread_mutex_lock(&glock);
    Obj *d = get_obj(dc, T_DC), *b = get_obj(obj, T_BMP);
    if (d && b && (b->u.b.dc == NULL || b->u.b.dc == dc || b->u.b.stock)) {
        Obj *old = get_obj(d->u.d.sel, T_BMP);
        if (old && old->u.b.dc == dc) old->u.b.dc = NULL;
        prev = d->u.d.sel;
        d->u.d.sel = obj;
        if (!b->u.b.stock) b->u.b.dc = dc;
    }
    pthread_mutex_unlock(&glock);
    return prev;
}

API BOOL DeleteObject(HGDIOBJ obj)
{
    BOOL r = FALSE;
    pthread_mutex_lock(&glock);
    Obj *o = get_obj(obj, T_BMP);
    /* a bitmap still selected into a DC cannot be deleted; stock objects stay */
    if (o && !o->u.b.stock && !o->u.b.dc) { free(o->u.b.bits); free_obj(obj); r = TRUE; }
    else if (o && o->u.b.stock) r = TRUE;
    pthread_mutex_unlock(&glock);
    return r;
}

API int GetObjectA(HGDIOBJ obj, int size, void *out)
{
    int r = 0;
    pthread_mutex_lock(&glock);
    Obj *o = get_obj(obj, T_BMP);
    if (o) {
        BITMAP bm;
        Bmp *b = &o->u.b;
        memset(&bm, 0, sizeof bm);
        bm.bmWidth = b->w; bm.bmHeight = b->h;
        bm.bmWidthBytes = b->dib ? b->stride : (b->w * b->bpp + 15) / 16 * 2;
        bm.bmPlanes = 1; bm.bmBitsPixel = (uint16_t)b->bpp;
        bm.bmBits = b->dib ? b->bits : NULL;
        if (!out) r = sizeof bm;
        else if (size >= (int)sizeof bm) { memcpy(out, &bm, sizeof bm); r = sizeof bm; }
    }
    pthread_mutex_unlock(&glock);
    return r;
}

API int GetDIBits(HDC dc, HBITMAP hbm, UINT start, UINT lines, void *bits, BITMAPINFOHEADER *bi, UINT usage)
{
    int r = 0;
    (void)dc; (void)usage;
    if (!bi) return 0;
    pthread_mutex_lock(&glock);
    Obj *o = get_obj(hbm, T_BMP);
    if (o) {
        Bmp *b = &o->u.b;
        if (!bits) {
            /* only the header is asked for */
            if (bi->biBitCount == 0) bi->biBitCount = (uint16_t)b->bpp;
            bi->biWidth = b->w; bi->biHeight = b->h; bi->biPlanes = 1; bi->biCompression = 0;
            bi->biSizeImage = (DWORD)((b->w * bi->biBitCount + 31) / 32 * 4 * b->h);
            r = b->h;
        } else if (bi->biBitCount == 1 || bi->biBitCount == 24 || bi->biBitCount == 32) {
            int bpp = bi->biBitCount, topdown = bi->biHeight < 0;
            int dstride = (b->w * bpp + 31) / 32 * 4;
            /* scan line numbers count from the bottom for a bottom-up request */
            for (UINT i = 0; i < lines && (int)(start + i) < b->h; i++) {
                int y = topdown ? (int)(start + i) : b->h - 1 - (int)(start + i);
                uint8_t *row = (uint8_t *)bits + (size_t)i * dstride;
                if (bpp == b->bpp) { memcpy(row, bmp_row(b, y), (size_t)dstride); }
                else {
                    if (bpp == 1) memset(row, 0, (size_t)dstride);
                    for (int x = 0; x < b->w; x++) px_put(row, bpp, x, bmp_get(b, x, y));
                }
                r++;
            }
            if (bpp == 1) {
                /* the two palette entries follow the header: black, white */
                uint32_t *pal = (uint32_t *)((uint8_t *)bi + bi->biSize);
                pal[0] = 0x00000000; pal[1] = 0x00FFFFFF;
            }
            bi->biSizeImage = (DWORD)(dstride * b->h);
        }
    }
    pthread_mutex_unlock(&glock);
    return r;
}

/* ---------------------------------------------------------------- cursors */

#define NSYS 14
static const UINT sys_ids[NSYS] = { 32512, 32513, 32514, 32515, 32516, 32642, 32643, 32644, 32645, 32646, 32648, 32649, 32650, 32651 };
static void *sys_handle[NSYS];

/* The default arrow, on a 32 px grid: 'B' black edge, 'W' white fill. */
static const char *const arrow_pix[] = {
    "B", "BB", "BWB", "BWWB", "BWWWB", "BWWWWB", "BWWWWWB", "BWWWWWWB", "BWWWWWWWB", "BWWWWWWWWB",
    "BWWWWWWWWWB", "BWWWWWWBBBBB", "BWWWBWWB", "BWWBBWWB", "BWB  BWWB", "BB   BWWB", "B     BWWB",
    "      BWWB", "       BWWB", "       BWWB", "        BB",
};

/* a cursor image: 32 bpp colour with alpha plus a 1 bpp mask, both top-down */
static int cur_from_argb(Cur *c, int w, int h, const uint32_t *px, int hx, int hy)
{
    c->mask = malloc(sizeof(Bmp)); c->color = malloc(sizeof(Bmp));
    if (!c->mask || !c->color || !bmp_init(c->mask, w, h, 1, 1, 0) || !bmp_init(c->color, w, h, 32, 1, 0)) return 0;
    for (int y = 0; y < h; y++) for (int x = 0; x < w; x++) {
        uint32_t v = px[y * w + x];
        bmp_set(c->color, x, y, v);
        if ((v >> 24) == 0) bmp_row(c->mask, y)[x >> 3] |= 0x80 >> (x & 7);
    }
    c->hx = hx; c->hy = hy;
    return 1;
}

static int default_cursor(Cur *c, int size)
{
    int n = size > 0 ? size : 32, ok;
    uint32_t *px = calloc((size_t)n * n, 4);
    if (!px) return 0;
    for (int y = 0; y < n; y++) for (int x = 0; x < n; x++) {
        int gy = y * 32 / n, gx = x * 32 / n;
        if (gy < (int)(sizeof arrow_pix / sizeof *arrow_pix) && gx < (int)strlen(arrow_pix[gy])) {
            char ch = arrow_pix[gy][gx];
            if (ch == 'B') px[y * n + x] = 0xFF000000u; else if (ch == 'W') px[y * n + x] = 0xFFFFFFFFu;
        }
    }
    ok = cur_from_argb(c, n, n, px, 0, 0);
    free(px);
    return ok;
}

static void cur_clear(Cur *c) { bmp_free(c->mask); bmp_free(c->color); c->mask = c->color = NULL; }

static int sys_index(UINT id) { for (int i = 0; i < NSYS; i++) if (sys_ids[i] == id) return i; return -1; }

/* the shared handle of a system cursor; created with the default image on first use */
static void *sys_cursor(int i)
{
    if (!sys_handle[i]) {
        Obj *o;
        void *h = new_obj(T_CUR, &o);
        if (!h) return NULL;
        o->u.c.shared = 1;
        default_cursor(&o->u.c, 32);
        sys_handle[i] = h;
    }
    return sys_handle[i];
}

static void *cur_copy(const Cur *s, int shared)
{
    Obj *o;
    void *h = new_obj(T_CUR, &o);
    if (!h) return NULL;
    o->u.c.hx = s->hx; o->u.c.hy = s->hy; o->u.c.icon = s->icon; o->u.c.shared = shared;
    o->u.c.mask = s->mask ? bmp_clone(s->mask) : NULL;
    o->u.c.color = s->color ? bmp_clone(s->color) : NULL;
    return h;
}

API HICON CreateIconIndirect(const ICONINFO *ii)
{
    void *h = NULL;
    if (!ii) return NULL;
    pthread_mutex_lock(&glock);
    Obj *m = get_obj(ii->hbmMask, T_BMP), *c = get_obj(ii->hbmColor, T_BMP);
    if (m && (c || !ii->hbmColor)) {
        Obj *o;
        h = new_obj(T_CUR, &o);
        if (h) {
            o->u.c.icon = ii->fIcon != 0;
            o->u.c.hx = (int)ii->xHotspot; o->u.c.hy = (int)ii->yHotspot;
            if (ii->fIcon) { o->u.c.hx = m->u.b.w / 2; o->u.c.hy = (c ? m->u.b.h : m->u.b.h / 2) / 2; }
            o->u.c.mask = bmp_clone(&m->u.b);
            o->u.c.color = c ? bmp_clone(&c->u.b) : NULL;
        }
    }
    pthread_mutex_unlock(&glock);
    return h;
}

API HICON CopyIcon(HICON hi)
{
    void *h = NULL;
    pthread_mutex_lock(&glock);
    Obj *o = get_obj(hi, T_CUR);
    if (o) h = cur_copy(&o->u.c, 0);
    pthread_mutex_unlock(&glock);
    return h;
}

static BOOL destroy_cur(void *h)
{
    BOOL r = FALSE;
    pthread_mutex_lock(&glock);
    Obj *o = get_obj(h, T_CUR);
    if (o) {
        /* a shared (system) cursor is not destroyed */
        if (!o->u.c.shared) { cur_clear(&o->u.c); free_obj(h); }
        r = TRUE;
    }
    pthread_mutex_unlock(&glock);
    return r;
}

API BOOL DestroyCursor(HCURSOR h) { return destroy_cur(h); }
API BOOL DestroyIcon(HICON h) { return destroy_cur(h); }

API BOOL GetIconInfo(HICON h, ICONINFO *ii)
{
    BOOL r = FALSE;
    if (!ii) return FALSE;
    pthread_mutex_lock(&glock);
    Obj *o = get_obj(h, T_CUR);
    if (o && o->u.c.mask) {
        ii->fIcon = o->u.c.icon;
        ii->xHotspot = (DWORD)o->u.c.hx; ii->yHotspot = (DWORD)o->u.c.hy;
        ii->hbmMask = bmp_handle_copy(o->u.c.mask);
        ii->hbmColor = o->u.c.color ? bmp_handle_copy(o->u.c.color) : NULL;
        r = ii->hbmMask != NULL;
    }
    pthread_mutex_unlock(&glock);
    return r;
}

/* The system cursors belong to the session, as in Windows: what one process sets with
 * SetSystemCursor, every process reads back with LoadCursor, and SPI_SETCURSORS from any process
 * puts the defaults back (as the app's watchdog does after the app has died). Each replaced cursor
 * is a property of the X root window, WIN32_SYSTEM_CURSOR_<id> (CARDINAL: hotspot x and y, width,
 * height, then the pixels as 0xAARRGGBB, top row first); a default cursor has none. Without a
 * display they stay in this process. Called with the X lock held. */
static Atom sys_atom(int i)
{
    static Atom atoms[NSYS];
    char name[40];
    if (!atoms[i]) {
        snprintf(name, sizeof name, "WIN32_SYSTEM_CURSOR_%u", sys_ids[i]);
        atoms[i] = XInternAtom(dpy, name, False);
    }
    return atoms[i];
}

/* What the cursor shows, as Windows draws it: a colour bitmap with alpha shows by its alpha; one
 * without any alpha, or a monochrome cursor (AND mask over XOR mask), shows where the AND mask is 0. */
static long *cur_record(const Cur *c, unsigned long *n)
{
    const Bmp *m = c->mask, *col = c->color;
    int w, h, alpha = 0;
    long *r;
    if (!m) return NULL;
    w = col ? col->w : m->w; h = col ? col->h : m->h / 2;
    if (col) for (int y = 0; y < h && !alpha; y++) for (int x = 0; x < w; x++) if (bmp_get(col, x, y) >> 24) { alpha = 1; break; }
    r = malloc(sizeof(long) * (4 + (size_t)w * h));
    if (!r) return NULL;
    r[0] = c->hx; r[1] = c->hy; r[2] = w; r[3] = h;
    for (int y = 0; y < h; y++) for (int x = 0; x < w; x++) {
        uint32_t v;
        if (col && alpha) v = bmp_get(col, x, y);
        else if (y < m->h && bmp_get(m, x, y)) v = 0;
        else if (col) v = 0xFF000000u | bmp_get(col, x, y);
        else v = bmp_get(m, x, y + h) ? 0xFFFFFFFFu : 0xFF000000u;
        r[4 + (size_t)y * w + x] = (long)v;
    }
    *n = 4 + (unsigned long)w * h;
    return r;
}

/* SetSystemCursor: the system cursor id takes the image, and the handle given is destroyed */
API BOOL SetSystemCursor(HCURSOR hc, DWORD id)
{
    BOOL r = FALSE;
    long *rec = NULL;
    unsigned long n = 0;
    pthread_mutex_lock(&glock);
    int i = sys_index(id);
    Obj *o = get_obj(hc, T_CUR);
    if (i >= 0 && o && !o->u.c.shared) {
        Obj *s = get_obj(sys_cursor(i), T_CUR);
        if (s) {
            cur_clear(&s->u.c);
            s->u.c.mask = o->u.c.mask; s->u.c.color = o->u.c.color;
            s->u.c.hx = o->u.c.hx; s->u.c.hy = o->u.c.hy; s->u.c.icon = 0;
            o->u.c.mask = o->u.c.color = NULL;
            free_obj(hc);
            rec = cur_record(&s->u.c, &n);
            r = TRUE;
        }
    }
    pthread_mutex_unlock(&glock);
    if (rec && xbegin()) XChangeProperty(dpy, xroot(), sys_atom(i), XA_CARDINAL, 32, PropModeReplace, (unsigned char *)rec, (int)n);
    if (rec) xend();
    free(rec);
    return r;
}

static void reset_system_cursors(void)
{
    pthread_mutex_lock(&glock);
    for (int i = 0; i < NSYS; i++) {
        Obj *s = get_obj(sys_handle[i], T_CUR);
        if (s) { cur_clear(&s->u.c); default_cursor(&s->u.c, 32); }
    }
    pthread_mutex_unlock(&glock);
    if (xbegin()) for (int i = 0; i < NSYS; i++) XDeleteProperty(dpy, xroot(), sys_atom(i));
    xend();
}

/* The system cursors as the session has them now (see sys_atom). */
static void sys_sync(void)
{
    unsigned char *rec[NSYS] = { 0 };
    unsigned long n[NSYS] = { 0 };
    int have = 0;
    if (xbegin()) {
        have = 1;
        for (int i = 0; i < NSYS; i++) {
            Atom at;
            int fmt;
            unsigned long after;
            if (XGetWindowProperty(dpy, xroot(), sys_atom(i), 0, 1 << 24, False, XA_CARDINAL, &at, &fmt, &n[i], &after, &rec[i]) != Success
                || fmt != 32 || n[i] < 4) {
                if (rec[i]) XFree(rec[i]);
                rec[i] = NULL;
            }
        }
    }
    xend();
    if (!have) return;
    pthread_mutex_lock(&glock);
    for (int i = 0; i < NSYS; i++) {
        Obj *s = get_obj(sys_cursor(i), T_CUR);
        const long *r = (const long *)rec[i];
        int done = 0;
        if (!s) continue;
        cur_clear(&s->u.c);
        if (r && r[2] > 0 && r[3] > 0 && n[i] >= 4 + (unsigned long)(r[2] * r[3])) {
            uint32_t *px = malloc(sizeof(uint32_t) * (size_t)(r[2] * r[3]));
            if (px) {
                for (long k = 0; k < r[2] * r[3]; k++) px[k] = (uint32_t)r[4 + k];
                done = cur_from_argb(&s->u.c, (int)r[2], (int)r[3], px, (int)r[0], (int)r[1]);
                free(px);
            }
        }
        if (!done) { cur_clear(&s->u.c); default_cursor(&s->u.c, 32); }
    }
    pthread_mutex_unlock(&glock);
    for (int i = 0; i < NSYS; i++) if (rec[i]) XFree(rec[i]);
}

API HCURSOR LoadCursorA(HINSTANCE inst, const char *name)
{
    void *h = NULL;
    /* only the system cursors (hInstance NULL, an IDC_ id) */
    if (inst || (uintptr_t)name >= 0x10000) return NULL;
    sys_sync();
    pthread_mutex_lock(&glock);
    int i = sys_index((UINT)(uintptr_t)name);
    if (i >= 0) h = sys_cursor(i);
    pthread_mutex_unlock(&glock);
    return h;
}

#define MOD_EXE ((HINSTANCE)(intptr_t)0x400000)
#define MOD_USER32 ((HINSTANCE)(intptr_t)0x7FF810000000LL)

/* LoadImageW: of the resources in user32 the stand-in has the arrow (OCR_NORMAL / IDC_ARROW), made
 * at the size asked for. Files (LR_LOADFROMFILE) are not read: NULL, as for a file that fails. */
API HANDLE LoadImageW(HINSTANCE inst, const WCHAR *name, UINT type, int cx, int cy, UINT load)
{
    void *h = NULL;
    (void)cy;
    if (type != 2 /* IMAGE_CURSOR */ || (load & 0x10) || (uintptr_t)name >= 0x10000) return NULL;
    if (inst != NULL && inst != MOD_USER32) return NULL;
    if ((uintptr_t)name != 32512) return NULL;
    pthread_mutex_lock(&glock);
    Obj *o;
    h = new_obj(T_CUR, &o);
    if (h && !default_cursor(&o->u.c, cx > 0 ? cx : 32)) { cur_clear(&o->u.c); free_obj(h); h = NULL; }
    if (h && (load & 0x8000 /* LR_SHARED */)) o->u.c.shared = 1;
    pthread_mutex_unlock(&glock);
    return h;
}

static void *current_cursor;

API HCURSOR SetCursor(HCURSOR h)
{
    void *prev;
    pthread_mutex_lock(&glock);
    prev = current_cursor;
    current_cursor = h;
    pthread_mutex_unlock(&glock);
    return prev;
}

API BOOL SystemParametersInfoW(UINT action, UINT param, void *pv, UINT winini)
{
    (void)param; (void)pv; (void)winini;
    if (action == 0x57 /* SPI_SETCURSORS */) reset_system_cursors();
    return TRUE;
}

API BOOL SystemParametersInfoA(UINT action, UINT param, void *pv, UINT winini) { return SystemParametersInfoW(action, param, pv, winini); }

API BOOL GetCursorPos(POINT *p)
{
    Window r, c;
    int rx = 0, ry = 0, wx, wy;
    unsigned int m;
    if (!p) return FALSE;
    if (xbegin()) XQueryPointer(dpy, xroot(), &r, &c, &rx, &ry, &wx, &wy, &m);
    xend();
    p->x = rx; p->y = ry;
    return TRUE;
}

API BOOL SetCursorPos(int x, int y)
{
    if (xbegin()) XWarpPointer(dpy, None, xroot(), 0, 0, 0, 0, x, y);
    xend();
    return TRUE;
}

/* ---------------------------------------------------------------- input */

/* The app polls the buttons once a frame (60 Hz), while a click made by a program (xdotool click)
 * holds the button for no time at all. So a thread of this library's own listens for the button
 * presses (XInput 2 raw events, libXi loaded when there), and a press counts as down for HOLD_MS
 * after it: the next polls then see the press and, after it, the release. */
#define HOLD_MS 40
static volatile DWORD seen_down[3];
static int watcher;

typedef struct { int deviceid; int mask_len; unsigned char *mask; } XIEventMask_;
typedef struct { int mask_len; unsigned char *mask; double *values; } XIValuatorState_;
typedef struct {
    int type; unsigned long serial; Bool send_event; Display *display; int extension; int evtype; Time time;
    int deviceid, sourceid, detail, flags; XIValuatorState_ valuators; double *raw_values;
} XIRawEvent_;
#define XI_RawButtonPress_ 15

static void *button_watch(void *arg)
{
    Display *d = arg;
    int opcode, ev, er, major = 2, minor = 0;
    void *xi = dlopen("libXi.so.6", RTLD_NOW | RTLD_LOCAL);
    int (*query)(Display *, int *, int *) = xi ? (int (*)(Display *, int *, int *))dlsym(xi, "XIQueryVersion") : NULL;
    int (*select)(Display *, Window, XIEventMask_ *, int) = xi ? (int (*)(Display *, Window, XIEventMask_ *, int))dlsym(xi, "XISelectEvents") : NULL;
    unsigned char bits[4] = { 0 };
    XIEventMask_ m = { 0 /* XIAllDevices */, sizeof bits, bits };
    if (!query || !select || !XQueryExtension(d, "XInputExtension", &opcode, &ev, &er) || query(d, &major, &minor) != Success) {
        XCloseDisplay(d);
        return NULL;
    }
    bits[XI_RawButtonPress_ >> 3] |= 1 << (XI_RawButtonPress_ & 7);
    select(d, DefaultRootWindow(d), &m, 1);
    XSync(d, False);
    for (;;) {
        XEvent e;
        XNextEvent(d, &e);
        if (e.xcookie.type == GenericEvent && e.xcookie.extension == opcode && XGetEventData(d, &e.xcookie)) {
            if (e.xcookie.evtype == XI_RawButtonPress_) {
                int b = ((XIRawEvent_ *)e.xcookie.data)->detail;
                if (b >= 1 && b <= 3) seen_down[b == 1 ? 0 : b == 3 ? 1 : 2] = tick_ms();
            }
            XFreeEventData(d, &e.xcookie);
        }
    }
    return NULL;
}

static int button_index(unsigned int mask) { return mask == Button1Mask ? 0 : mask == Button3Mask ? 1 : 2; }

API SHORT GetAsyncKeyState(int vk)
{
    Window r, c;
    int rx, ry, wx, wy, down = 0;
    unsigned int m = 0, bit = 0;
    if (vk == 1) bit = Button1Mask;        /* VK_LBUTTON */
    else if (vk == 2) bit = Button3Mask;   /* VK_RBUTTON */
    else if (vk == 4) bit = Button2Mask;   /* VK_MBUTTON */
    if (!bit) return 0;
    if (xbegin()) {
        DWORD now = tick_ms();
        if (!watcher) {
            pthread_t t;
            Display *d = XOpenDisplay(NULL);
            watcher = 1;
            if (d && pthread_create(&t, NULL, button_watch, d) == 0) pthread_detach(t);
            else if (d) XCloseDisplay(d);
        }
        if (XQueryPointer(dpy, xroot(), &r, &c, &rx, &ry, &wx, &wy, &m) && (m & bit)) seen_down[button_index(bit)] = now;
        down = seen_down[button_index(bit)] != 0 && now - seen_down[button_index(bit)] < HOLD_MS;
    }
    xend();
    return down ? (SHORT)0x8000 : 0;
}

API BOOL GetLastInputInfo(LASTINPUTINFO *li)
{
    unsigned long idle = 0;
    if (!li) return FALSE;
    if (xbegin() && have_ss) {
        XScreenSaverInfo *info = XScreenSaverAllocInfo();
        if (info) {
            if (XScreenSaverQueryInfo(dpy, xroot(), info)) idle = info->idle;
            XFree(info);
        }
    }
    xend();
    li->dwTime = tick_ms() - (DWORD)idle;
    return TRUE;
}

/* ---------------------------------------------------------------- hotkeys */

/* RegisterHotKey grabs the key on the X root window on this library's connection, once for each
 * CapsLock / NumLock variant. A thread of its own reads that connection and, for a press of a
 * registered combination, posts WM_HOTKEY to the window that registered it: Mono's X11 driver
 * turns a ClientMessage of type _SWF_PostMessageAtom carrying (hwnd, message, wParam, lParam) into
 * a posted message, which its message loop hands to the window's WndProc. */
typedef struct { HWND w; int id; UINT mods, vk; KeyCode code; unsigned int xmods; int down; } HotKey;
static HotKey hotkeys[16];
static int nhotkeys, hotkey_thread;

static KeySym vk_keysym(UINT vk)
{
    if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
    if (vk >= 0x70 && vk <= 0x87) return XK_F1 + (vk - 0x70);   /* VK_F1..VK_F24 */
    return vk == 0x20 ? XK_space : NoSymbol;
}

/* The modifier bit NumLock is on (Mod2 on most keymaps). */
static unsigned int numlock_mask(void)
{
    unsigned int mask = 0;
    KeyCode nl = XKeysymToKeycode(dpy, XK_Num_Lock);
    XModifierKeymap *map = XGetModifierMapping(dpy);
    if (!map) return 0;
    for (int i = 0; nl && i < 8 * map->max_keypermod; i++)
        if (map->modifiermap[i] == nl) mask = 1u << (i / map->max_keypermod);
    XFreeModifiermap(map);
    return mask;
}

static void grab_hotkey(const HotKey *k, int grab)
{
    unsigned int nl = numlock_mask(), locks[4] = { 0, LockMask, nl, LockMask | nl };
    for (int i = 0; i < (nl ? 4 : 2); i++) {
        if (grab) XGrabKey(dpy, k->code, k->xmods | locks[i], xroot(), False, GrabModeAsync, GrabModeAsync);
        else XUngrabKey(dpy, k->code, k->xmods | locks[i], xroot());
    }
}

static void hotkey_event(const XKeyEvent *e)
{
    unsigned int mods = e->state & (ShiftMask | ControlMask | Mod1Mask | Mod4Mask);
    for (int i = 0; i < nhotkeys; i++) {
        HotKey *k = &hotkeys[i];
        XEvent m;
        if (k->code != e->keycode) continue;
        if (e->type == KeyRelease) { k->down = 0; continue; }
        if (k->xmods != mods || (k->down && (k->mods & 0x4000 /* MOD_NOREPEAT */))) continue;
        k->down = 1;
        memset(&m, 0, sizeof m);
        m.xclient.type = ClientMessage;
        m.xclient.window = (Window)(uintptr_t)k->w;
        m.xclient.message_type = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
        m.xclient.format = 32;
        m.xclient.data.l[0] = (long)(uintptr_t)k->w;
        m.xclient.data.l[1] = 0x0312;   /* WM_HOTKEY */
        m.xclient.data.l[2] = k->id;
        m.xclient.data.l[3] = (long)((k->mods & 0xF) | (k->vk << 16));
        XSendEvent(dpy, m.xclient.window, False, NoEventMask, &m);
    }
}

static void *hotkey_watch(void *arg)
{
    struct pollfd p = { (int)(intptr_t)arg, POLLIN, 0 };
    for (;;) {
        poll(&p, 1, 50);
        xbegin();
        while (XPending(dpy)) {
            XEvent e;
            XNextEvent(dpy, &e);
            if (e.type == KeyPress || e.type == KeyRelease) hotkey_event(&e.xkey);
        }
        xend();
    }
    return NULL;
}

/* FALSE when another X client holds the grab (BadAccess), as Windows fails when another app holds
 * the combination. */
API BOOL RegisterHotKey(HWND w, int id, UINT mods, UINT vk)
{
    BOOL ok = TRUE;
    note_own(w);
    if (xbegin()) {
        HotKey *k = &hotkeys[nhotkeys];
        KeySym sym = vk_keysym(vk);
        ok = FALSE;
        if (sym != NoSymbol && nhotkeys < (int)(sizeof hotkeys / sizeof *hotkeys)) {
            k->w = w; k->id = id; k->mods = mods; k->vk = vk; k->down = 0;
            k->code = XKeysymToKeycode(dpy, sym);
            k->xmods = (mods & 1 ? Mod1Mask : 0) | (mods & 2 ? ControlMask : 0) | (mods & 4 ? ShiftMask : 0) | (mods & 8 ? Mod4Mask : 0);
            /* a held key repeats as presses alone, so MOD_NOREPEAT can tell a repeat from a new press */
            XkbSetDetectableAutoRepeat(dpy, True, NULL);
            grab_hotkey(k, 1);
            XSync(dpy, False);
            if (k->code && !x_err) { nhotkeys++; ok = TRUE; }
            else grab_hotkey(k, 0);
            if (ok && !hotkey_thread) {
                pthread_t t;
                hotkey_thread = 1;
                if (pthread_create(&t, NULL, hotkey_watch, (void *)(intptr_t)ConnectionNumber(dpy)) == 0) pthread_detach(t);
            }
        }
    }
    if (!xend()) ok = FALSE;
    return ok;
}

API BOOL UnregisterHotKey(HWND w, int id)
{
    BOOL ok = TRUE;
    if (xbegin()) {
        ok = FALSE;
        for (int i = 0; i < nhotkeys; i++) {
            if (hotkeys[i].w != w || hotkeys[i].id != id) continue;
            grab_hotkey(&hotkeys[i], 0);
            hotkeys[i] = hotkeys[--nhotkeys];
            ok = TRUE;
            break;
        }
    }
    xend();
    return ok;
}

/* ---------------------------------------------------------------- windows */

API HDC GetDC(HWND w)
{
    void *h;
    (void)w;
    pthread_mutex_lock(&glock);
    h = screen_dc();
    pthread_mutex_unlock(&glock);
    return h;
}

API int ReleaseDC(HWND w, HDC dc) { (void)w; (void)dc; return 1; }

API BOOL SetWindowPos(HWND w, HWND after, int x, int y, int cx, int cy, UINT flags)
{
    (void)x; (void)y; (void)cx; (void)cy;
    /* only the z-order is carried out: HWND_TOP / HWND_TOPMOST raise, HWND_BOTTOM lowers */
    note_own(w);
    if (flags & 0x0004 /* SWP_NOZORDER */) return TRUE;
    if (xbegin()) {
        Window t = x_toplevel((Window)(uintptr_t)w);
        if (t && t != xroot()) {
            if ((intptr_t)after == 1) XLowerWindow(dpy, t);
            else if ((intptr_t)after == 0 || (intptr_t)after == -1) XRaiseWindow(dpy, t);
        }
    }
    xend();
    return TRUE;
}

API HWND GetForegroundWindow(void)
{
    Window f = 0;
    int rev;
    if (xbegin()) {
        XGetInputFocus(dpy, &f, &rev);
        if (f == PointerRoot || f == None) f = 0;
        else { Window t = x_toplevel(f); f = t == xroot() ? 0 : t; }
    }
    xend();
    return (HWND)(uintptr_t)f;
}

API HWND GetAncestor(HWND w, UINT flags)
{
    Window r = 0;
    if (!w) return NULL;
    if (xbegin()) {
        Window root, parent = 0, *kids;
        unsigned int n;
        if (flags == 1 /* GA_PARENT */) {
            if (XQueryTree(dpy, (Window)(uintptr_t)w, &root, &parent, &kids, &n)) { if (kids) XFree(kids); r = parent; }
        } else {
            /* GA_ROOT and GA_ROOTOWNER: the top-level window */
            r = x_toplevel((Window)(uintptr_t)w);
            if (r == xroot()) r = (Window)(uintptr_t)w;
        }
    }
    if (!xend()) r = 0;
    return (HWND)(uintptr_t)r;
}

/* The window at a point: descends from the root through the mapped windows that take input there
 * (the server skips windows whose input shape leaves the point out, as Windows skips
 * WS_EX_TRANSPARENT layered windows). */
API HWND WindowFromPoint(POINT p)
{
    Window w = 0;
    if (xbegin()) {
        Window src = xroot(), child = 0;
        int x = p.x, y = p.y, nx, ny;
        w = src;
        for (int guard = 0; guard < 64; guard++) {
            if (!XTranslateCoordinates(dpy, src, w, x, y, &nx, &ny, &child)) break;
            if (!child) break;
            src = w; x = nx; y = ny; w = child;
        }
        if (w == xroot()) w = 0;
    }
    if (!xend()) w = 0;
    return (HWND)(uintptr_t)w;
}

API BOOL GetWindowRect(HWND w, RECT *r)
{
    BOOL ok = FALSE;
    if (!r) return FALSE;
    memset(r, 0, sizeof *r);
    if (xbegin()) {
        XWindowAttributes a;
        Window child;
        int x, y;
        if (XGetWindowAttributes(dpy, (Window)(uintptr_t)w, &a) &&
            XTranslateCoordinates(dpy, (Window)(uintptr_t)w, xroot(), 0, 0, &x, &y, &child)) {
            r->left = x; r->top = y; r->right = x + a.width; r->bottom = y + a.height;
            ok = TRUE;
        }
    } else ok = TRUE;
    if (!xend()) ok = FALSE;
    return ok;
}

static int put_wide(WCHAR *buf, int n, const char *s)
{
    int i = 0;
    if (!buf || n <= 0) return 0;
    if (s) for (; s[i] && i < n - 1; i++) buf[i] = (unsigned char)s[i];
    buf[i] = 0;
    return i;
}

/* a window property of the window or, failing that, of its top-level window */
static unsigned char *win_prop(Window w, Atom prop, Atom type, unsigned long *count)
{
    for (int pass = 0; pass < 2 && w; pass++) {
        Atom at;
        int fmt;
        unsigned long n = 0, after;
        unsigned char *data = NULL;
        if (XGetWindowProperty(dpy, w, prop, 0, 4096, False, type, &at, &fmt, &n, &after, &data) == Success && data && n) {
            *count = n;
            return data;
        }
        if (data) XFree(data);
        w = x_toplevel(w);
    }
    return NULL;
}

API int GetClassNameW(HWND w, WCHAR *buf, int n)
{
    int r = 0;
    if (xbegin() && w) {
        XClassHint ch = { NULL, NULL };
        Window t = x_toplevel((Window)(uintptr_t)w);
        if (t && XGetClassHint(dpy, t, &ch)) {
            r = put_wide(buf, n, ch.res_class);
            if (ch.res_name) XFree(ch.res_name);
            if (ch.res_class) XFree(ch.res_class);
        }
    }
    xend();
    if (!r) put_wide(buf, n, "");
    return r;
}

API int GetWindowTextW(HWND w, WCHAR *buf, int n)
{
    int r = 0;
    if (xbegin() && w) {
        unsigned long cnt = 0;
        unsigned char *s = win_prop((Window)(uintptr_t)w, XInternAtom(dpy, "WM_NAME", False), AnyPropertyType, &cnt);
        if (s) { r = put_wide(buf, n, (const char *)s); XFree(s); }
    }
    xend();
    if (!r) put_wide(buf, n, "");
    return r;
}

API DWORD GetWindowThreadProcessId(HWND w, DWORD *pid)
{
    DWORD p = 0;
    if (xbegin() && w) {
        unsigned long cnt = 0;
        unsigned char *d = win_prop((Window)(uintptr_t)w, XInternAtom(dpy, "_NET_WM_PID", False), XA_CARDINAL, &cnt);
        if (d) { p = (DWORD)*(unsigned long *)d; XFree(d); }
        else {
            uintptr_t m = dpy->resource_mask;   /* Xlibint.h */
            if (own_xid && (((uintptr_t)w ^ own_xid) & ~m) == 0) p = (DWORD)getpid();
        }
    }
    xend();
    if (pid) *pid = p;
    return p ? p : 0;
}

API HDESK OpenInputDesktop(DWORD flags, BOOL inherit, DWORD access) { (void)flags; (void)inherit; (void)access; return (HDESK)(intptr_t)0x40; }
API BOOL CloseDesktop(HDESK h) { (void)h; return TRUE; }

/* UOI_NAME of the input desktop is "Default" */
API BOOL GetUserObjectInformationW(HANDLE h, int index, void *buf, DWORD len, DWORD *need)
{
    static const WCHAR name[] = { 'D', 'e', 'f', 'a', 'u', 'l', 't', 0 };
    (void)h;
    if (index != 2) { if (need) *need = 0; return FALSE; }
    if (need) *need = sizeof name;
    if (!buf || len < sizeof name) return FALSE;
    memcpy(buf, name, sizeof name);
    return TRUE;
}

API BOOL GetGUIThreadInfo(DWORD tid, GUITHREADINFO *gi)
{
    (void)tid;
    if (!gi) return FALSE;
    DWORD sz = gi->cbSize;
    memset(gi, 0, sizeof *gi);
    gi->cbSize = sz;
    return TRUE;
}

static struct { WCHAR *name; } msgs[256];
static int nmsgs;

static int wide_ieq(const WCHAR *a, const WCHAR *b)
{
    for (;; a++, b++) {
        WCHAR x = *a >= 'A' && *a <= 'Z' ? *a + 32 : *a, y = *b >= 'A' && *b <= 'Z' ? *b + 32 : *b;
        if (x != y) return 0;
        if (!x) return 1;
    }
}

/* RegisterWindowMessageW: one id in 0xC000..0xFFFF per distinct name (case-insensitive) */
API UINT RegisterWindowMessageW(const WCHAR *s)
{
    UINT r = 0;
    if (!s || !*s) return 0;
    pthread_mutex_lock(&glock);
    for (int i = 0; i < nmsgs; i++) if (wide_ieq(msgs[i].name, s)) { r = 0xC000 + i; break; }
    if (!r && nmsgs < 256) {
        size_t n = 0;
        while (s[n]) n++;
        WCHAR *c = malloc((n + 1) * sizeof(WCHAR));
        if (c) { memcpy(c, s, (n + 1) * sizeof(WCHAR)); msgs[nmsgs].name = c; r = 0xC000 + nmsgs++; }
    }
    pthread_mutex_unlock(&glock);
    return r;
}

/* ---------------------------------------------------------------- layered windows */

/* pixels with less alpha than this are left out of the window's shape: X without a compositor has
 * no per-pixel alpha, so the shape stands in for it */
#define ALPHA_CUT 64

static GC gc_for(Window w, int depth)
{
    static GC gc;
    static int gc_depth;
    if (gc && gc_depth != depth) { XFreeGC(dpy, gc); gc = 0; }
    if (!gc) { gc = XCreateGC(dpy, w, 0, NULL); gc_depth = depth; }
    return gc;
}

static int mask_shift(unsigned long m) { int s = 0; if (!m) return 0; while (!(m & 1)) { m >>= 1; s++; } return s; }
static int mask_bits(unsigned long m) { int n = 0; while (m) { n += m & 1; m >>= 1; } return n; }

/* The pixels go onto a child window of this library's own that covers the HWND's window: the X
 * server shows it inside the HWND's shape, and the toolkit that owns the HWND never gets an Expose
 * for it, so it never paints over the pushed frame (a layered window gets no WM_PAINT either). */
typedef struct { Window hwnd, surf; } Surf;
static Surf surfs[8];
static int nsurfs;

static Window surface_for(Window w, const XWindowAttributes *a)
{
    XWindowAttributes ca;
    int i;
    for (i = 0; i < nsurfs; i++) if (surfs[i].hwnd == w) break;
    if (i < nsurfs) {
        x_err = 0;
        if (XGetWindowAttributes(dpy, surfs[i].surf, &ca) && !x_err) {
            if (ca.width != a->width || ca.height != a->height) XResizeWindow(dpy, surfs[i].surf, (unsigned)a->width, (unsigned)a->height);
            return surfs[i].surf;
        }
        x_err = 0;
    } else if (nsurfs < 8) i = nsurfs++;
    else i = 0;
    XSetWindowAttributes sa;
    sa.background_pixmap = None;
    sa.border_pixel = 0;
    surfs[i].hwnd = w;
    surfs[i].surf = XCreateWindow(dpy, w, 0, 0, (unsigned)a->width, (unsigned)a->height, 0, a->depth, InputOutput, a->visual,
                                  CWBackPixmap | CWBorderPixel, &sa);
    if (have_shape) XShapeCombineRectangles(dpy, surfs[i].surf, ShapeInput, 0, 0, NULL, 0, ShapeSet, Unsorted);
    XMapWindow(dpy, surfs[i].surf);
    return surfs[i].surf;
}

static Window input_cleared;

/* Puts (ux,uy,uw,uh) of the source bitmap (from sx,sy) onto window w at (ux,uy) of the window and
 * shapes its top-level window to the pixels drawn there. full: the rectangle is the whole window. */
static BOOL layered_push(HWND hwnd, const Bmp *src, int sx, int sy, int ux, int uy, int uw, int uh, int full)
{
    Window w = (Window)(uintptr_t)hwnd, top, child;
    XWindowAttributes a;
    int offx = 0, offy = 0;
    BOOL ok = TRUE;
    if (!xbegin()) { xend(); return TRUE; }
    if (!XGetWindowAttributes(dpy, w, &a) || x_err) { xend(); return FALSE; }
    top = x_toplevel(w);
    if (!top || top == xroot()) top = w;
    if (top != w) XTranslateCoordinates(dpy, w, top, 0, 0, &offx, &offy, &child);
    /* clip to the window and to the source */
    if (ux < 0) { uw += ux; sx -= ux; ux = 0; }
    if (uy < 0) { uh += uy; sy -= uy; uy = 0; }
    if (ux + uw > a.width) uw = a.width - ux;
    if (uy + uh > a.height) uh = a.height - uy;
    if (sx < 0 || sy < 0) { xend(); return FALSE; }
    if (sx + uw > src->w) uw = src->w - sx;
    if (sy + uh > src->h) uh = src->h - sy;
    if (input_cleared != w) {
        /* input passes through to the windows beneath */
        if (have_shape) {
            XShapeCombineRectangles(dpy, top, ShapeInput, 0, 0, NULL, 0, ShapeSet, Unsorted);
            if (top != w) XShapeCombineRectangles(dpy, w, ShapeInput, 0, 0, NULL, 0, ShapeSet, Unsorted);
        }
        input_cleared = w;
    }
    if (uw > 0 && uh > 0) {
        XImage *img = XCreateImage(dpy, a.visual, (unsigned)a.depth, ZPixmap, 0, NULL, (unsigned)uw, (unsigned)uh, 32, 0);
        XRectangle *rects = NULL;
        int nr = 0, cap = 0;
        if (!img) { xend(); return FALSE; }
        img->data = malloc((size_t)img->bytes_per_line * uh);
        if (!img->data) { XDestroyImage(img); xend(); return FALSE; }
        unsigned long rm = a.visual->red_mask, gm = a.visual->green_mask, bm = a.visual->blue_mask;
        int rs = mask_shift(rm), gs = mask_shift(gm), bs = mask_shift(bm);
        int rb = mask_bits(rm), gb = mask_bits(gm), bb = mask_bits(bm);
        int fast = img->bits_per_pixel == 32 && img->byte_order == LSBFirst;
        for (int y = 0; y < uh; y++) {
            const uint8_t *s = bmp_row(src, sy + y) + (size_t)sx * 4;
            uint32_t *d = (uint32_t *)(img->data + (size_t)y * img->bytes_per_line);
            int run = -1;
            for (int x = 0; x <= uw; x++) {
                int in = 0;
                if (x < uw) {
                    unsigned b = s[x * 4], g = s[x * 4 + 1], r = s[x * 4 + 2], al = s[x * 4 + 3];
                    /* premultiplied ARGB: the colour is divided back out of the alpha */
                    if (al && al < 255) { b = b * 255 / al; g = g * 255 / al; r = r * 255 / al; if (b > 255) b = 255; if (g > 255) g = 255; if (r > 255) r = 255; }
                    unsigned long pix = ((unsigned long)(r >> (8 - (rb > 8 ? 8 : rb))) << rs) | ((unsigned long)(g >> (8 - (gb > 8 ? 8 : gb))) << gs) | ((unsigned long)(b >> (8 - (bb > 8 ? 8 : bb))) << bs);
                    if (fast) d[x] = (uint32_t)pix; else XPutPixel(img, x, y, pix);
                    in = al >= ALPHA_CUT;
                }
                if (in && run < 0) run = x;
                else if (!in && run >= 0) {
                    if (nr == cap) { cap = cap ? cap * 2 : 1024; XRectangle *nrp = realloc(rects, sizeof(XRectangle) * cap); if (!nrp) break; rects = nrp; }
                    rects[nr].x = (short)(offx + ux + run); rects[nr].y = (short)(offy + uy + y);
                    rects[nr].width = (unsigned short)(x - run); rects[nr].height = 1; nr++;
                    run = -1;
                }
            }
        }
        /* the shape first: pixels put outside the shape would be dropped */
        if (have_shape) {
            if (full) XShapeCombineRectangles(dpy, top, ShapeBounding, 0, 0, rects, nr, ShapeSet, YXSorted);
            else {
                XRectangle area = { (short)(offx + ux), (short)(offy + uy), (unsigned short)uw, (unsigned short)uh };
                /* one ShapeSet of the old shape outside the area plus the new pixels: a Subtract then a
                 * Union would expose the whole area to the windows beneath in between, and the server
                 * paints their background there (a light rectangle until they repaint) */
                int no = 0, n = 0, ord;
                XRectangle *old = XShapeGetRectangles(dpy, top, ShapeBounding, &no, &ord);
                XRectangle *all = malloc(sizeof(XRectangle) * ((size_t)no * 4 + nr + 1));
                if (all) {
                    int ax2 = area.x + area.width, ay2 = area.y + area.height;
                    for (int i = 0; i < no; i++) {
                        XRectangle r = old[i];
                        int x2 = r.x + r.width, y2 = r.y + r.height;
                        if (x2 <= area.x || r.x >= ax2 || y2 <= area.y || r.y >= ay2) { all[n++] = r; continue; }
                        int t = r.y > area.y ? r.y : area.y, b = y2 < ay2 ? y2 : ay2;
                        if (r.y < t) all[n++] = (XRectangle){ r.x, r.y, r.width, (unsigned short)(t - r.y) };
                        if (b < y2) all[n++] = (XRectangle){ r.x, (short)b, r.width, (unsigned short)(y2 - b) };
                        if (r.x < area.x) all[n++] = (XRectangle){ r.x, (short)t, (unsigned short)(area.x - r.x), (unsigned short)(b - t) };
                        if (ax2 < x2) all[n++] = (XRectangle){ (short)ax2, (short)t, (unsigned short)(x2 - ax2), (unsigned short)(b - t) };
                    }
                    if (nr) memcpy(all + n, rects, sizeof(XRectangle) * nr);
                    XShapeCombineRectangles(dpy, top, ShapeBounding, 0, 0, all, n + nr, ShapeSet, Unsorted);
                    free(all);
                }
                if (old) XFree(old);
            }
        }
        Window surf = surface_for(w, &a);
        XPutImage(dpy, surf, gc_for(surf, a.depth), img, 0, 0, ux, uy, (unsigned)uw, (unsigned)uh);
        XDestroyImage(img);
        free(rects);
    }
    ok = xend();
    return ok;
}

static BOOL layered(HWND hwnd, HDC src, const SIZE *size, const POINT *psrc, const RECT *dirty)
{
    Bmp copy;
    int ok;
    note_own(hwnd);
    pthread_mutex_lock(&glock);
    Obj *d = get_obj(src, T_DC);
    Obj *b = d ? get_obj(d->u.d.sel, T_BMP) : NULL;
    if (!b || b->u.b.bpp != 32) { pthread_mutex_unlock(&glock); return src == NULL; }
    copy = b->u.b;   /* the pixel memory stays the caller's; only the description is copied */
    pthread_mutex_unlock(&glock);
    int w = size ? size->cx : copy.w, h = size ? size->cy : copy.h;
    int sx = psrc ? psrc->x : 0, sy = psrc ? psrc->y : 0;
    if (dirty) {
        int l = dirty->left < 0 ? 0 : dirty->left, t = dirty->top < 0 ? 0 : dirty->top;
        int r = dirty->right > w ? w : dirty->right, bt = dirty->bottom > h ? h : dirty->bottom;
        if (r <= l || bt <= t) return TRUE;
        ok = layered_push(hwnd, &copy, sx + l, sy + t, l, t, r - l, bt - t, 0);
    } else ok = layered_push(hwnd, &copy, sx, sy, 0, 0, w, h, 1);
    return ok;
}

API BOOL UpdateLayeredWindow(HWND hwnd, HDC dst, POINT *pdst, SIZE *size, HDC src, POINT *psrc, COLORREF key, BLENDFUNCTION *blend, DWORD flags)
{
    (void)dst; (void)pdst; (void)key; (void)blend; (void)flags;
    return layered(hwnd, src, size, psrc, NULL);
}

API BOOL UpdateLayeredWindowIndirect(HWND hwnd, const UPDATELAYEREDWINDOWINFO *info)
{
    if (!info) return FALSE;
    return layered(hwnd, info->hdcSrc, info->psize, info->pptSrc, info->prcDirty);
}

/* ---------------------------------------------------------------- dwmapi, winmm */

/* DwmFlush returns at the next 60 Hz boundary of the monotonic clock, as after a composition pass */
API HRESULT DwmFlush(void)
{
    const int64_t period = 16666667;
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    int64_t now = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec, next = (now / period + 1) * period;
    ts.tv_sec = next / 1000000000; ts.tv_nsec = next % 1000000000;
    while (clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &ts, NULL) == EINTR) { }
    return S_OK;
}

API HRESULT DwmSetWindowAttribute(HWND w, DWORD attr, const void *value, DWORD size) { (void)attr; (void)value; (void)size; note_own(w); return S_OK; }

API UINT timeBeginPeriod(UINT ms) { (void)ms; return 0; /* TIMERR_NOERROR */ }

/* ---------------------------------------------------------------- monitors, DPI */

API HMONITOR MonitorFromPoint(POINT p, DWORD flags) { (void)p; (void)flags; return (HMONITOR)(intptr_t)0x10001; }

/* effective and angular DPI are 96 (100 %); raw DPI is the screen's pixels per inch from X */
API HRESULT GetDpiForMonitor(HMONITOR m, int type, UINT *dx, UINT *dy)
{
    UINT x = 96, y = 96;
    if (!m || !dx || !dy) return E_INVALIDARG;
    if (type == 2 /* MDT_RAW_DPI */) {
        if (xbegin()) {
            int s = DefaultScreen(dpy);
            if (DisplayWidthMM(dpy, s) > 0) x = (UINT)(DisplayWidth(dpy, s) * 25.4 / DisplayWidthMM(dpy, s) + 0.5);
            if (DisplayHeightMM(dpy, s) > 0) y = (UINT)(DisplayHeight(dpy, s) * 25.4 / DisplayHeightMM(dpy, s) + 0.5);
        }
        xend();
    }
    *dx = x; *dy = y;
    return S_OK;
}

API HRESULT SetProcessDpiAwareness(int v) { (void)v; return S_OK; }
API BOOL SetProcessDpiAwarenessContext(HANDLE ctx) { (void)ctx; return TRUE; }
API BOOL SetProcessDPIAware(void) { return TRUE; }

/* ---------------------------------------------------------------- kernel32 */

API HINSTANCE GetModuleHandleW(const WCHAR *name)
{
    static const WCHAR u32[] = { 'u', 's', 'e', 'r', '3', '2', '.', 'd', 'l', 'l', 0 };
    static const WCHAR u32s[] = { 'u', 's', 'e', 'r', '3', '2', 0 };
    if (!name) return MOD_EXE;
    if (wide_ieq(name, u32) || wide_ieq(name, u32s)) return MOD_USER32;
    return NULL;
}

API BOOL SetDllDirectoryW(const WCHAR *path) { (void)path; return TRUE; }
