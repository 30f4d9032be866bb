/* Stand-in for Windows CE's coredll.dll: LocalAlloc memory below 2 GiB (LocalFree/LocalReAlloc hand other blocks, such
   as Marshal.AllocHGlobal's malloc ones, to free()), SystemTimeToFileTime, recorded windows that answer
   WM_SETTEXT/WM_GETTEXT/WM_GETTEXTLENGTH/EM_GETLINE and keep their size (SetWindowPos, read by GetClientRect) and style
   words (Get/SetWindowLongW), a posted-message queue, plain GDI and SIP answers.
   OCSTUB_TRACE set: SendMessageW prints each message to stderr. */
#define _GNU_SOURCE
#include <iconv.h>
#include <malloc.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <time.h>

#ifndef MAP_32BIT
#define MAP_32BIT 0
#endif
#define HDR 16 /* block header: the mapping's length, then OWN */
#define OWN 0x4c6f63616c416c6cull /* marks LocalAlloc's own blocks */

void *LocalAlloc(uint32_t flags, int32_t bytes)
{
	size_t len = (size_t)bytes + HDR;
	char *p = bytes < 0 ? MAP_FAILED
			    : mmap((void *)0x10000000, len, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
	if (p == MAP_FAILED)
		return NULL;
	if ((uintptr_t)p + len > 0x80000000u) {
		munmap(p, len);
		return NULL;
	}
	*(size_t *)p = len;
	((size_t *)p)[1] = OWN;
	return p + HDR;
}

void *LocalFree(void *mem)
{
	if (mem && ((size_t *)mem)[-1] == OWN)
		munmap((char *)mem - HDR, *(size_t *)((char *)mem - HDR));
	else
		free(mem);
	return NULL;
}

void *LocalReAlloc(void *mem, int32_t bytes, uint32_t flags)
{
	char *n;
	size_t old;
	if (!mem || !(n = LocalAlloc(flags, bytes)))
		return NULL;
	old = ((size_t *)mem)[-1] == OWN ? *(size_t *)((char *)mem - HDR) - HDR : malloc_usable_size(mem);
	memcpy(n, mem, old < (size_t)bytes ? old : (size_t)bytes);
	LocalFree(mem);
	return n;
}

typedef struct { uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; } SYSTEMTIME;

int SystemTimeToFileTime(const SYSTEMTIME *st, int64_t *ft)
{
	static const int mdays[] = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
	int y = st->wYear, m = st->wMonth, leap = (y % 4 == 0 && y % 100 != 0) || y % 400 == 0;
	int64_t days;
	if (y < 1601 || y > 30827 || m < 1 || m > 12 || st->wDay < 1 || st->wDay > mdays[m - 1] + (m == 2 && leap) ||
	    st->wHour > 23 || st->wMinute > 59 || st->wSecond > 59 || st->wMilliseconds > 999)
		return 0;
	/* days since 1970-01-01 (civil calendar), then shifted to 1601-01-01 */
	y -= m <= 2;
	days = (int64_t)(y / 400) * 146097 + (y % 400) * 365 + (y % 400) / 4 - (y % 400) / 100 +
	       (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + st->wDay - 1 - 719468 + 134774;
	*ft = (((days * 86400 + st->wHour * 3600 + st->wMinute * 60 + st->wSecond) * 1000) + st->wMilliseconds) * 10000;
	return 1;
}

/* Windows and messages */
typedef struct { void *hwnd; uint32_t message; intptr_t wParam, lParam; uint32_t time; int32_t x, y; } MSG;
struct win { char *cls; void *parent; uint32_t style, exstyle; int cx, cy; uint16_t *text; size_t len; };
struct qmsg { MSG m; struct qmsg *next; };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct win *wins;
static size_t nwins;
static struct qmsg *qhead, *qtail;

static struct win *find(void *h)
{
	uintptr_t i = (uintptr_t)h;
	return i >= 1 && i <= nwins ? &wins[i - 1] : NULL;
}

static void settext(struct win *w, const uint16_t *s, size_t n)
{
	free(w->text);
	w->text = calloc(n + 1, 2);
	memcpy(w->text, s, n * 2);
	w->len = n;
}

/* Class and window names arrive as UTF-8: WinApi.CreateWindowEx declares no CharSet, and Mono passes such strings so. */
void *CreateWindowExW(uint32_t exStyle, const char *cls, const char *name, uint32_t style, int x, int y, int w, int h,
		      void *parent, int menu, int inst, void *param)
{
	struct win *n;
	void *hwnd;
	uint16_t *u = calloc(strlen(name ? name : "") + 1, 2);
	char *in = (char *)(name ? name : ""), *out = (char *)u;
	size_t il = strlen(in), ol = il * 2;
	iconv_t cd = iconv_open("UTF-16LE", "UTF-8");
	iconv(cd, &in, &il, &out, &ol);
	iconv_close(cd);
	pthread_mutex_lock(&lock);
	wins = realloc(wins, ++nwins * sizeof *wins);
	n = &wins[nwins - 1];
	memset(n, 0, sizeof *n);
	n->cls = strdup(cls ? cls : "");
	n->parent = parent;
	n->style = style;
	n->exstyle = exStyle;
	n->cx = w;
	n->cy = h;
	settext(n, u, (uint16_t *)out - u);
	hwnd = (void *)(uintptr_t)nwins;
	pthread_mutex_unlock(&lock);
	free(u);
	return hwnd;
}

intptr_t SendMessageW(void *hwnd, int32_t msg, intptr_t wParam, intptr_t lParam)
{
	intptr_t r = 0;
	struct win *w;
	pthread_mutex_lock(&lock);
	w = find(hwnd);
	if (getenv("OCSTUB_TRACE"))
		fprintf(stderr, "coredll: SendMessageW %s hwnd=%p msg=0x%x wParam=0x%lx lParam=0x%lx\n", w ? w->cls : "?", hwnd,
			(unsigned)msg, (long)wParam, (long)lParam);
	if (w && msg == 0x000C) { /* WM_SETTEXT */
		const uint16_t *s = (const uint16_t *)lParam;
		size_t n = 0;
		while (s && s[n])
			n++;
		settext(w, s, n);
		r = 1;
	} else if (w && msg == 0x000D && wParam > 0) { /* WM_GETTEXT */
		r = (size_t)wParam - 1 < w->len ? wParam - 1 : (intptr_t)w->len;
		memcpy((void *)lParam, w->text, r * 2);
		((uint16_t *)lParam)[r] = 0;
	} else if (w && msg == 0x000E) /* WM_GETTEXTLENGTH */
		r = w->len;
	else if (w && msg == 0x00C4) { /* EM_GETLINE: wParam the line, lParam a buffer whose first word is its size */
		uint16_t *b = (uint16_t *)lParam, cch = b[0];
		size_t i = 0, n = 0;
		while (wParam > 0 && i < w->len)
			if (w->text[i++] == '\n')
				wParam--;
		while (wParam == 0 && i + n < w->len && w->text[i + n] != '\r' && w->text[i + n] != '\n' && n + 1 < cch)
			n++;
		if (wParam == 0 && cch > 0) {
			memcpy(b, w->text + i, n * 2);
			b[n] = 0;
			r = n;
		}
	}
	pthread_mutex_unlock(&lock);
	return r;
}

int GetWindowLongW(void *hwnd, int index)
{
	struct win *w;
	int r = 0;
	pthread_mutex_lock(&lock);
	if ((w = find(hwnd)))
		r = index == -16 ? (int)w->style : index == -20 ? (int)w->exstyle : 0; /* GWL_STYLE, GWL_EXSTYLE */
	pthread_mutex_unlock(&lock);
	return r;
}

int SetWindowLongW(void *hwnd, int index, int value)
{
	struct win *w;
	int r = 0;
	pthread_mutex_lock(&lock);
	if ((w = find(hwnd)) && (index == -16 || index == -20)) {
		uint32_t *word = index == -16 ? &w->style : &w->exstyle;
		r = (int)*word;
		*word = (uint32_t)value;
	}
	pthread_mutex_unlock(&lock);
	return r;
}

/* Keeps the size (unless SWP_NOSIZE); the position is not kept */
int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, uint32_t flags)
{
	struct win *w;
	pthread_mutex_lock(&lock);
	if ((w = find(hwnd)) && !(flags & 1)) {
		w->cx = cx;
		w->cy = cy;
	}
	pthread_mutex_unlock(&lock);
	return w != NULL;
}

/* The window has no frame here: the client rectangle is its whole size */
int GetClientRect(void *hwnd, int32_t *rc)
{
	struct win *w;
	pthread_mutex_lock(&lock);
	if ((w = find(hwnd))) {
		rc[0] = rc[1] = 0;
		rc[2] = w->cx;
		rc[3] = w->cy;
	}
	pthread_mutex_unlock(&lock);
	return w != NULL;
}

int PostMessageW(void *hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	struct qmsg *q;
	struct timespec ts;
	pthread_mutex_lock(&lock);
	if (hwnd && !find(hwnd)) {
		pthread_mutex_unlock(&lock);
		return 0;
	}
	clock_gettime(CLOCK_MONOTONIC, &ts);
	q = calloc(1, sizeof *q);
	q->m.hwnd = hwnd;
	q->m.message = msg;
	q->m.wParam = wParam;
	q->m.lParam = lParam;
	q->m.time = (uint32_t)(ts.tv_sec * 1000 + ts.tv_nsec / 1000000);
	if (qtail)
		qtail->next = q;
	else
		qhead = q;
	qtail = q;
	pthread_mutex_unlock(&lock);
	return 1;
}

int PeekMessageW(MSG *out, void *hwnd, uint32_t min, uint32_t max, uint32_t remove)
{
	struct qmsg *q, *prev = NULL;
	pthread_mutex_lock(&lock);
	for (q = qhead; q; prev = q, q = q->next)
		if ((!hwnd || q->m.hwnd == hwnd) && ((!min && !max) || (q->m.message >= min && q->m.message <= max)))
			break;
	if (q) {
		*out = q->m;
		if (remove & 1) { /* PM_REMOVE */
			if (prev)
				prev->next = q->next;
			else
				qhead = q->next;
			if (qtail == q)
				qtail = prev;
			free(q);
		}
	}
	pthread_mutex_unlock(&lock);
	return q != NULL;
}
/* WinApi.PeekMessage imports this name: Mono, unlike the Compact Framework, appends no W */
int PeekMessage(MSG *out, void *hwnd, uint32_t min, uint32_t max, uint32_t remove) __attribute__((alias("PeekMessageW")));

/* GDI: one screen DC at 96 dpi */
void *GetDC(void *hwnd) { return (void *)1; }
int ReleaseDC(void *hwnd, void *hdc) { return 1; }
int GetDeviceCaps(void *hdc, int index) { return index == 88 || index == 90 ? 96 : 0; } /* LOGPIXELSX/Y */

/* Soft input panel: keeps the SIPINFO that was set and the shown flag */
typedef struct { int32_t cbSize, fdwFlags, rcVisible[4], rcSip[4], dwImDataSize, pvImData; } SIPINFO;
static SIPINFO sip;

int SipShowIM(int flags)
{
	sip.fdwFlags = (sip.fdwFlags & ~1) | (flags & 1); /* SIPF_ON */
	return 1;
}
int SipSetCurrentIM(const uint8_t *clsid) { return 1; }
int SipGetInfo(SIPINFO *info)
{
	int cb = info->cbSize;
	*info = sip;
	info->cbSize = cb;
	return 1;
}
int SipSetInfo(const SIPINFO *info)
{
	sip = *info;
	return 1;
}
