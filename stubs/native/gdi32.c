/* Stand-in for gdi32.dll (Windows GDI; Mono has none): SelectObject, DeleteObject, SetBkMode and SetTextColor, as
   Syrinex.Gui.Win32.WindowsAPI calls them. Under Mono a DC from Graphics.GetHdc is libgdiplus's GpGraphics and
   Font.ToHfont gives the Font's own GpFont, so this keeps each DC's selected font, text colour and background
   mode for user32's DrawText (user32.c), which draws through libgdiplus. */
#include <stddef.h>

typedef struct { void *dc, *font; int color, bkmode; } DcState;
static DcState states[64];
static int next_slot;

DcState *gdi32_state(void *dc, int forget)
{
	int i;
	for (i = 0; i < 64; i++)
		if (states[i].dc == dc) {
			if (forget) states[i].dc = NULL;
			return &states[i];
		}
	if (forget) return NULL;
	for (i = 0; i < 64 && states[i].dc; i++);
	if (i == 64) i = next_slot++ % 64;
	states[i].dc = dc; states[i].font = NULL; states[i].color = 0; states[i].bkmode = 2;
	return &states[i];
}

void *SelectObject(void *dc, void *obj)
{
	DcState *s = gdi32_state(dc, 0);
	void *old = s->font;
	s->font = obj;
	return old;
}

/* The font handle belongs to its System.Drawing.Font under Mono, which frees it. */
int DeleteObject(void *obj) { return obj != NULL; }

int SetBkMode(void *dc, int mode)
{
	DcState *s = gdi32_state(dc, 0);
	int old = s->bkmode;
	s->bkmode = mode;
	return old;
}

int SetTextColor(void *dc, int color)
{
	DcState *s = gdi32_state(dc, 0);
	int old = s->color;
	s->color = color;
	return old;
}
