/* Stand-in for oleaut32.dll: VariantInit, VariantClear and SysAllocString. A BSTR (UTF-16 after a 4-byte byte count)
   lies below 2 GiB, since JMarshal keeps its pointer as 32 bits; its block is laid out as coredll's LocalAlloc does. */
#define _GNU_SOURCE
#include <iconv.h>
#include <stdint.h>
#include <string.h>
#include <sys/mman.h>

#ifndef MAP_32BIT
#define MAP_32BIT 0
#endif
#define HDR 16 /* as coredll.c: the block header holds the mapping's length */

int VariantInit(void *v)
{
	*(uint16_t *)v = 0; /* VT_EMPTY */
	return 0;
}

int VariantClear(void *v)
{
	if (*(uint16_t *)v == 8) { /* VT_BSTR, its pointer read as 32 bits as JMarshal writes it */
		char *b = (char *)(uintptr_t) * (uint32_t *)((char *)v + 8);
		if (b)
			munmap(b - 4 - HDR, *(size_t *)(b - 4 - HDR));
	}
	*(uint16_t *)v = 0;
	return 0;
}

/* The string arrives as UTF-8: WinApi.SysAllocString declares no CharSet, and Mono passes such strings so. */
void *SysAllocString(const char *s)
{
	size_t il = s ? strlen(s) : 0, ol = il * 2, len = HDR + 4 + il * 2 + 2;
	char *p, *in = (char *)s, *out;
	iconv_t cd;
	if (!s)
		return NULL;
	p = mmap((void *)0x10000000, len, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
	if (p == MAP_FAILED)
		return NULL;
	if ((uintptr_t)p + len > 0x80000000u) {
		munmap(p, len);
		return NULL;
	}
	*(size_t *)p = len;
	out = p + HDR + 4;
	cd = iconv_open("UTF-16LE", "UTF-8");
	iconv(cd, &in, &il, &out, &ol);
	iconv_close(cd);
	*(uint32_t *)(p + HDR) = out - (p + HDR + 4);
	return p + HDR + 4;
}
