/* Stand-in for user32.dll (Windows; Mono has none): GetDC, ReleaseDC and DrawTextW, as
   Syrinex.Gui.Win32.WindowsAPI calls them. A DC is a libgdiplus GpGraphics (what Graphics.GetHdc gives under Mono);
   GetDC(NULL) gives one over a 1x1 bitmap for measuring. DrawTextW measures (DT_CALCRECT) or draws with
   libgdiplus's GdipMeasureString/GdipDrawString in the font and colour that gdi32.c keeps for the DC. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <math.h>

typedef struct { float x, y, w, h; } RectF;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct { void *dc, *font; int color, bkmode; } DcState;

int GdipGetDC(void *g, void **hdc);
int GdipReleaseDC(void *g, void *hdc);
int GdipCreateBitmapFromScan0(int w, int h, int stride, int format, void *scan0, void **bitmap);
int GdipGetImageGraphicsContext(void *image, void **graphics);
int GdipDeleteGraphics(void *g);
int GdipDisposeImage(void *image);
int GdipCreateStringFormat(int flags, int lang, void **format);
int GdipSetStringFormatAlign(void *format, int align);
int GdipSetStringFormatLineAlign(void *format, int align);
int GdipSetStringFormatTrimming(void *format, int trimming);
int GdipSetStringFormatHotkeyPrefix(void *format, int prefix);
int GdipDeleteStringFormat(void *format);
int GdipCreateSolidFill(unsigned argb, void **brush);
int GdipDeleteBrush(void *brush);
int GdipMeasureString(void *g, const unsigned short *s, int n, void *font, const RectF *layout, void *format,
	RectF *box, int *fitted, int *lines);
int GdipDrawString(void *g, const unsigned short *s, int n, void *font, const RectF *layout, void *format, void *brush);

static void *screen_dc, *screen_bitmap;

/* gdi32.c's per-DC state, from the libgdi32.so beside this library. */
static DcState *dc_state(void *dc)
{
	static DcState *(*get)(void *, int);
	if (!get) {
		Dl_info info;
		char path[4096];
		void *lib;
		if (!dladdr((void *)dc_state, &info) || strlen(info.dli_fname) > sizeof(path) - 16) return NULL;
		strcpy(path, info.dli_fname);
		strcpy(strrchr(path, '/') ? strrchr(path, '/') + 1 : path, "libgdi32.so");
		lib = dlopen(path, RTLD_NOW);
		if (!lib || !(get = (DcState *(*)(void *, int))dlsym(lib, "gdi32_state"))) return NULL;
	}
	return get(dc, 0);
}

void *GetDC(void *hwnd)
{
	if (hwnd) return NULL;
	if (!screen_dc && (GdipCreateBitmapFromScan0(1, 1, 0, 0x26200A /* 32bppArgb */, NULL, &screen_bitmap) ||
		GdipGetImageGraphicsContext(screen_bitmap, &screen_dc)))
		return NULL;
	return screen_dc;
}

int ReleaseDC(void *hwnd, void *dc)
{
	return dc != NULL && dc == screen_dc;
}

int DrawTextW(void *dc, const unsigned short *text, int n, RECT *rc, unsigned flags)
{
	DcState *s = dc_state(dc);
	void *format = NULL, *brush = NULL;
	int held, height = 0;
	RectF layout = { rc->left, rc->top, rc->right - rc->left, rc->bottom - rc->top }, box = { 0, 0, 0, 0 };

	if (!s || !s->font || !text) return 0;
	if (n < 0) for (n = 0; text[n]; n++);
	/* A DC taken with Graphics.GetHdc keeps its Graphics busy: free it for the call, take it again after. */
	held = GdipReleaseDC(dc, dc) == 0;
	GdipCreateStringFormat((flags & 0x20 ? 0x1000 /* NoWrap */ : 0) | (flags & 0x100 ? 0x4000 /* NoClip */ : 0), 0, &format);
	GdipSetStringFormatAlign(format, flags & 1 ? 1 : flags & 2 ? 2 : 0);
	GdipSetStringFormatLineAlign(format, !(flags & 0x20) ? 0 : flags & 4 ? 1 : flags & 8 ? 2 : 0);
	GdipSetStringFormatTrimming(format, flags & 0x8000 ? 3 /* EllipsisCharacter */ : 0);
	GdipSetStringFormatHotkeyPrefix(format, flags & 0x800 ? 0 : 1);
	if (flags & 0x400) { /* DT_CALCRECT: measure only */
		layout.w = (flags & 0x20) || layout.w <= 0 ? 0 : layout.w;
		layout.h = 0;
		if (GdipMeasureString(dc, text, n, s->font, &layout, format, &box, NULL, NULL) == 0) {
			rc->right = rc->left + (int)ceilf(box.w);
			rc->bottom = rc->top + (int)ceilf(box.h);
			height = rc->bottom - rc->top;
		}
	} else {
		unsigned c = (unsigned)s->color;
		GdipCreateSolidFill(0xFF000000u | (c & 0xFF) << 16 | (c & 0xFF00) | (c >> 16 & 0xFF), &brush);
		if (GdipMeasureString(dc, text, n, s->font, &layout, format, &box, NULL, NULL) == 0) height = (int)ceilf(box.h);
		GdipDrawString(dc, text, n, s->font, &layout, format, brush);
		GdipDeleteBrush(brush);
	}
	GdipDeleteStringFormat(format);
	if (held) GdipGetDC(dc, &dc);
	return height;
}
