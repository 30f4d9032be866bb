/* Stand-in for OCUSER.dll, the controller's UI runtime, exported by ordinal as the C# imports it. Directories are
   folders under $OCSTUB_MMI_DIR (default /tmp/ocstub-mmi); browser properties and values, device strings and the
   filename filter keep what was put; OCUser_DesFileToBuff refuses (it decrypts); HugeFile_Export copies with progress;
   path-simulation and widget calls answer plainly. Strings are UTF-16 (CharSet.Unicode). */
#define _GNU_SOURCE
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ORD(n, f) __asm__(".globl \"#" #n "\"\n.type \"#" #n "\", @function\n.set \"#" #n "\", " #f "\n");
#define API static __attribute__((used))
typedef uint16_t wchar;
void *LocalAlloc(uint32_t flags, int32_t bytes); /* coredll stand-in: memory below 2 GiB */

static size_t wlen(const wchar *s)
{
	size_t n = 0;
	while (s && s[n])
		n++;
	return n;
}

static wchar *wdup(const wchar *s, size_t n)
{
	wchar *d = calloc(n + 1, 2);
	memcpy(d, s, n * 2);
	return d;
}

static int wcmp(const wchar *a, const wchar *b)
{
	size_t n = wlen(a);
	return n == wlen(b) && !memcmp(a, b, n * 2);
}

static int wput(wchar *buf, int size, const wchar *s)
{
	int n = (int)wlen(s);
	if (size <= 0)
		return 0;
	n = n < size - 1 ? n : size - 1;
	memcpy(buf, s, n * 2);
	buf[n] = 0;
	return n;
}

static void *conv(const char *to, const char *from, const void *s, size_t n)
{
	size_t left = n * 2;
	char *out = calloc(1, left + 4), *o = out, *in = (char *)s;
	iconv_t cd = iconv_open(to, from);
	iconv(cd, &in, &n, &o, &left);
	iconv_close(cd);
	return out;
}
#define U8(w) ((char *)conv("UTF-8", "UTF-16LE", (w), wlen(w) * 2))
#define W16(s) ((wchar *)conv("UTF-16LE", "UTF-8", (s), strlen(s)))

/* What was put: kind 1 browser property, 2 browser value (a 16-byte VARIANT), 3 device string */
struct ent { int kind; void *h; wchar *a, *b, *text; size_t len; uint8_t var[16]; struct ent *next; };
static struct ent *store;

static struct ent *find(int kind, void *h, const wchar *a, const wchar *b, int add)
{
	struct ent *e;
	for (e = store; e; e = e->next)
		if (e->kind == kind && e->h == h && wcmp(e->a, a) && wcmp(e->b, b))
			return e;
	if (!add)
		return NULL;
	e = calloc(1, sizeof *e);
	e->kind = kind;
	e->h = h;
	e->a = wdup(a, wlen(a));
	e->b = wdup(b, wlen(b));
	e->next = store;
	return store = e;
}

static void settext(struct ent *e, const wchar *s, size_t n)
{
	free(e->text);
	e->text = s ? wdup(s, n) : NULL;
	e->len = n;
}

API int browser_put_property(void *h, const wchar *name, const wchar *value)
{
	settext(find(1, h, name, NULL, 1), value, wlen(value));
	return 0;
}
ORD(206, browser_put_property)

API unsigned browser_get_property(void *h, const wchar *name, wchar *buf, int size)
{
	struct ent *e = find(1, h, name, NULL, 0);
	return wput(buf, size, e ? e->text : NULL);
}
ORD(207, browser_get_property)

API void browser_put_value(void *h, const wchar *name, const uint8_t *var)
{
	struct ent *e = find(2, h, name, NULL, 1);
	wchar *b = (wchar *)(uintptr_t) * (uint32_t *)(var + 8); /* JMarshal writes the BSTR pointer as 32 bits */
	memcpy(e->var, var, 16);
	settext(e, *(uint16_t *)var == 8 && b ? b : NULL, *(uint16_t *)var == 8 && b ? ((uint32_t *)b)[-1] / 2 : 0);
}
ORD(208, browser_put_value)

API void browser_get_value(void *h, const wchar *name, uint8_t *var)
{
	struct ent *e = find(2, h, name, NULL, 0);
	char *p;
	if (!e)
		return;
	memcpy(var, e->var, 16);
	if (e->text && (p = LocalAlloc(0x40, 4 + e->len * 2 + 2))) { /* a fresh BSTR, freed by VariantClear */
		*(uint32_t *)p = e->len * 2;
		memcpy(p + 4, e->text, e->len * 2);
		*(uint64_t *)(var + 8) = (uintptr_t)(p + 4);
	}
}
ORD(209, browser_get_value)

API void browser_new_page(void *h, const wchar *name, const wchar *type) {}
ORD(210, browser_new_page)
API void browser_new_component(void *h, const wchar *name, const wchar *type) {}
ORD(211, browser_new_component)
API void fenubar_copy_btn(void *h, const wchar *src, const wchar *dst, int pos) {}
ORD(368, fenubar_copy_btn)
API void text_add_keyword(void *h, const wchar *keyword, int prefix, int color) {}
ORD(369, text_add_keyword)

/* Path simulation: nothing is simulated */
API int pathsimu_get_position(void *h, int i) { return 0; }
ORD(201, pathsimu_get_position)
API int pathsimu_get_global_var(void *h, int i, void *val) { return 0; }
ORD(202, pathsimu_get_global_var)
API unsigned pathsimu_get_sequence_no(void *h) { return 0; }
ORD(203, pathsimu_get_sequence_no)
API unsigned pathsimu_get_line_no(void *h) { return 0; }
ORD(204, pathsimu_get_line_no)
API unsigned pathsimu_get_program_name(void *h, wchar *buf, int size) { return wput(buf, size, NULL); }
ORD(205, pathsimu_get_program_name)
API void pathsimu_set_draw_range(void *h, int n0, int n1, int l0, int l1) {}
ORD(219, pathsimu_set_draw_range)
API unsigned pathsimu_is_undo_enable(void *h) { return 0; }
ORD(220, pathsimu_is_undo_enable)
API int pathsimu_get_axis_name(void *h, int i) { return 0; }
ORD(221, pathsimu_get_axis_name)

/* Directories: <root>[/<env key>]/<name>; a lookup succeeds (0) when that folder exists */
static int dir(wchar *buf, int size, const wchar *env, const wchar *name, int must_exist)
{
	const char *root = getenv("OCSTUB_MMI_DIR");
	char *e = U8(env), *k = U8(name), path[4096];
	struct stat st;
	wchar *w;
	int ok;
	snprintf(path, sizeof path, "%s%s%s/%s", root ? root : "/tmp/ocstub-mmi", *e ? "/" : "", e, k);
	ok = !must_exist || (stat(path, &st) == 0 && S_ISDIR(st.st_mode));
	w = W16(ok ? path : "");
	wput(buf, size, w);
	free(e);
	free(k);
	free(w);
	return ok ? 0 : -1;
}

API int nc_get_dirs(const wchar *name, wchar *buf, int size, const wchar *key) { return dir(buf, size, key, name, 1); }
ORD(192, nc_get_dirs)
API int mmi_get_dirs(const wchar *name, wchar *buf, int size) { return dir(buf, size, NULL, name, 1); }
ORD(193, mmi_get_dirs)
static const wchar common[] = { 'C', 'o', 'm', 'm', 'o', 'n', 0 }, locale[] = { 'L', 'o', 'c', 'a', 'l', 'e', 0 };
API void resmgr_get_common_directory(wchar *buf, int size) { dir(buf, size, NULL, common, 0); }
ORD(214, resmgr_get_common_directory)
API void resmgr_get_locale_directory(wchar *buf, int size) { dir(buf, size, NULL, locale, 0); }
ORD(215, resmgr_get_locale_directory)

static wchar *filter;
API void resmgr_put_filename_filter(const wchar *s)
{
	free(filter);
	filter = wdup(s, wlen(s));
}
ORD(231, resmgr_put_filename_filter)
API void resmgr_get_filename_filter(wchar *buf, int size) { wput(buf, size, filter); }
ORD(232, resmgr_get_filename_filter)
API void resmgr_add_res(const wchar *dir) {}
ORD(360, resmgr_add_res)
API void resmgr_clear_res(void) {}
ORD(361, resmgr_clear_res)

/* Device strings, kept per device and format */
API int device_get_string(const wchar *dev, const wchar *fmt, wchar *buf, int size)
{
	struct ent *e = find(3, NULL, dev, fmt, 0);
	wput(buf, size, e ? e->text : NULL);
	return e ? 0 : -1;
}
ORD(263, device_get_string)
API int device_put_string(const wchar *dev, const wchar *fmt, const wchar *value)
{
	settext(find(3, NULL, dev, fmt, 1), value, wlen(value));
	return 0;
}
ORD(264, device_put_string)

API int jxml_preconfig_update_file_name(const wchar *name) { return 0; }
ORD(370, jxml_preconfig_update_file_name)

/* No program runs: empty name and block, line 0 */
API int get_cnc_cur_block(void *link, wchar *name, int nsize, int *line, wchar *block, int bsize)
{
	wput(name, nsize, NULL);
	*line = 0;
	wput(block, bsize, NULL);
	return 0;
}
ORD(367, get_cnc_cur_block)

/* Decryption is refused: nothing is decoded */
API wchar *des_file_to_buff(const wchar *file, uint8_t *buf, uint64_t *size, const wchar *key, const wchar *dkey)
{
	*size = 0;
	return NULL;
}
ORD(376, des_file_to_buff)

/* Copies src to dst, reporting (file size, bytes copied) after each block; 0 when all was copied */
API int hugefile_export(const wchar *src, const wchar *dst, void (*progress)(int64_t, int64_t))
{
	char *s = U8(src), *d = U8(dst), buf[65536];
	FILE *in = fopen(s, "rb"), *out = in ? fopen(d, "wb") : NULL;
	int64_t total = 0, done = 0;
	size_t n;
	if (in && out) {
		fseek(in, 0, SEEK_END);
		total = ftell(in);
		rewind(in);
		while ((n = fread(buf, 1, sizeof buf, in)) > 0 && fwrite(buf, 1, n, out) == n) {
			done += n;
			if (progress)
				progress(total, done);
		}
	}
	if (in)
		fclose(in);
	if (out && fclose(out))
		done = -1;
	free(s);
	free(d);
	return in && out && done == total ? 0 : -1;
}
ORD(363, hugefile_export)
