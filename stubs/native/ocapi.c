/* Stand-in for OCAPI.dll, the NC kernel link: a plain device. Every kernel call answers 0 with a
 * zero-filled out buffer, except a small memory that makes readable what a host writes through the
 * library (NC parameters, registry words, PLC bits, R registers, global variables, and the kept values
 * of table K: programs, overrides, system variables, tools, frames, counts, settings, module parameters,
 * records; the operation log; whether blocks were put into the DNC stream since its reset),
 * a few capacities, a use-time limit with no time left and refused licence calls, file and folder
 * calls on a folder standing for the controller's disk ($OCSTUB_CNC_DISK), this machine's clock and
 * NcAdvise events. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <limits.h>
#include <fcntl.h>
#include <unistd.h>
#include <dirent.h>
#include <pthread.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <time.h>

extern int PostMessageW(void *hwnd, unsigned msg, intptr_t wParam, intptr_t lParam);

#define API static __attribute__((used))
#define ORD(n, fn) __asm__(".globl \"#" #n "\"\n.type \"#" #n "\", @function\n.set \"#" #n "\", " #fn "\n");
typedef uint16_t wchar;
#define E_FAIL ((int)0x80004005)
#define E_INVALIDARG ((int)0x80070057)
#define OCM_RAISEEVENT 0x400
#define EV_PARAM 2
#define EV_RESET 8
#define EV_MODE 16
#define ERR_FILEIO 0x0008
#define ERR_TRANSFER 0xD000

/* OCK codes: (subsystem << 10) | fn, from src/OCK_CODE.cs */
#define CncParamGetCapacity 1025
#define CncParamDump 1026
#define CncParamPutValue 1027
#define CncParamGetValue 1028
#define NcStateDump 1029
#define NcDebugDump 1030
#define NcStateGetValue 1031
#define NcStateGetCapacity 1032
#define NcDebugGetCapacity 1033
#define PlcDumpIBits 1034
#define PlcDumpOBits 1035
#define PlcDumpCBits 1036
#define PlcDumpSBits 1037
#define PlcDumpABits 1038
#define PlcDumpRRegister 1039
#define PlcDumpTimer 1040
#define PlcDumpCounter 1041
#define PlcGetIBit 1042
#define PlcPutIBit 1043
#define PlcGetOBit 1044
#define PlcGetCBit 1045
#define PlcPutCBit 1046
#define PlcGetSBit 1047
#define PlcPutSBit 1048
#define PlcGetABit 1049
#define PlcGetRRegister 1050
#define PlcPutRRegister 1051
#define PlcGetTimer 1052
#define PlcGetCounter 1053
#define PlcGetCapacity 1054
#define NcGlobalDump 1056
#define NcGlobalGetValue 1057
#define NcGlobalPutValue 1058
#define NcGlobalGetCapacity 1059
#define CncRegistryPutValue 1079
#define CncRegistryGetValue 1080
#define NcReset 1092
#define NcGetSystemDateTime 1205
#define ParamImport 1094
#define ParamExport 1095
#define RegistryImport 1096
#define RegistryExport 1097
#define UT_putUserID 1109
#define UT_putPassKey 1110
#define UT_putInnerKey 1111
#define SWOP_putPassKey 1122
#define UT_putFactoryID 1125
#define UT_getTimeSet 1107
#define OPLogPost 7169
#define OPLogDump 7171
#define SWPModeSelection 17417
#define PlcPutIBits 1167
#define PlcForceIBit 1171
#define PlcForceOBit 1172
#define PlcForceIBitArray 1173
#define PlcForceOBitArray 1174
#define PlcReleaseHoldIBit 1175
#define PlcReleaseHoldOBit 1176
#define PlcHoldBitReset 1177
#define PlcGetHoldIBit 1181
#define PlcGetHoldOBit 1182
#define UT_RequestUTChannel 1243
#define UT_OpenUTChannel 1245
#define UT_SetCncUsetime 1246
#define SWPReset 17415
#define NcCheckRegisterMaxCount 1139
#define NcGetDirs 1152
#define NcGetDirFiles 1153
#define NcGetDirFilesInfo 1154
#define NcGetFreeSpace 1155
#define GetDiskFreeSpace 1207
#define NcGetEnabledToolNumber 1218
#define DNC_PutBlocks 6146
#define DNC_IsStreamEmpty 6147
#define DNC_Reset 6148
#define DNC_MaxCmdSizeInChar 6150
/* OCA codes of #90 (1024 | fn), from src/BridgeAPI/Calleno.OpenCNC.NameSpaceOCA.cs */
#define OCA_TCPGetAllFileList 1030
#define OCA_FetchSharedMemory 1034

/* ---- the memory ---- */
enum { NPARAM = 10000, NREG = 10000, NRREG = 10000, NGLOB = 10000, NSTATE = 1000, NDEBUG = 100,
       NBIT = 4096, NTIMER = 256, NCOUNTER = 256 };
static int param[NPARAM], reg[NREG], rreg[NRREG], state[NSTATE], debugw[NDEBUG];
static unsigned char bits[5][NBIT], hold[2][NBIT]; /* I O C S A; hold flags of I and O */
static unsigned char glob[NGLOB][16];               /* TOcVariant: Int16 tag at 0, value at 8 */
enum { WP, WR, WQ, WS, WD, WG };
static struct { int *a; int cap; } W[] = {
	{ param, NPARAM }, { reg, NREG }, { rreg, NRREG }, { state, NSTATE }, { debugw, NDEBUG }, { 0, NGLOB } };
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;

/* op: c capacity, g/p word get/put, d word dump, b/B bit get/put, x bit dump, m bits put,
 * f/F force bit/array, r release hold, h get hold flags */
static const struct { int code; char op, sp; } T[] = {
	{ CncParamGetCapacity, 'c', WP }, { CncParamGetValue, 'g', WP }, { CncParamPutValue, 'p', WP },
	{ CncRegistryGetValue, 'g', WR }, { CncRegistryPutValue, 'p', WR },
	{ PlcGetRRegister, 'g', WQ }, { PlcPutRRegister, 'p', WQ }, { PlcDumpRRegister, 'd', WQ },
	{ NcStateGetCapacity, 'c', WS }, { NcStateGetValue, 'g', WS }, { NcStateDump, 'd', WS },
	{ NcDebugGetCapacity, 'c', WD }, { NcDebugDump, 'd', WD }, { NcGlobalGetCapacity, 'c', WG },
	{ PlcGetIBit, 'b', 0 }, { PlcPutIBit, 'B', 0 }, { PlcDumpIBits, 'x', 0 }, { PlcPutIBits, 'm', 0 },
	{ PlcForceIBit, 'f', 0 }, { PlcForceIBitArray, 'F', 0 }, { PlcReleaseHoldIBit, 'r', 0 }, { PlcGetHoldIBit, 'h', 0 },
	{ PlcGetOBit, 'b', 1 }, { PlcDumpOBits, 'x', 1 },
	{ PlcForceOBit, 'f', 1 }, { PlcForceOBitArray, 'F', 1 }, { PlcReleaseHoldOBit, 'r', 1 }, { PlcGetHoldOBit, 'h', 1 },
	{ PlcGetCBit, 'b', 2 }, { PlcPutCBit, 'B', 2 }, { PlcDumpCBits, 'x', 2 },
	{ PlcGetSBit, 'b', 3 }, { PlcPutSBit, 'B', 3 }, { PlcDumpSBits, 'x', 3 },
	{ PlcGetABit, 'b', 4 }, { PlcDumpABits, 'x', 4 },
};

static int rd(const void *p, int cb, int off)
{
	int v = 0;
	if (p && off + 4 <= cb) memcpy(&v, (const char *)p + off, 4);
	return v;
}
static void wr(void *p, int cb, int off, int v)
{
	if (p && off + 4 <= cb) memcpy((char *)p + off, &v, 4);
}
/* number of items from nFirst that exist, that were asked for and that fit in the out buffer */
static int span(int first, int n, int cap, int room, int size)
{
	if (first < 0 || first >= cap || n <= 0) return 0;
	if (n > cap - first) n = cap - first;
	if (room < 8) return 0;
	if (n > (room - 8) / size) n = (room - 8) / size;
	return n;
}

/* ---- kept values: what a put writes, the matching get reads back ----
 * A put keeps `len` bytes of its input from byte `in` on (0: all the rest) under the `key` bytes at `pk`;
 * the get whose input holds the same key bytes at `gk` answers them from byte `out` of its reply.
 * Puts that share a get share its memory, and a put of several rows (a count and a table) keeps for
 * each; a get reads its key as its first row says. Keys are compared zero-padded, so a put with no
 * key (key 0) keeps under key 0. An add (ans > 0) keeps under the first int key from 1 on that holds
 * nothing yet and answers it at byte `ans` of its reply. With `rec` set, the get lays the kept bytes
 * out in `rec`-byte pieces `step` bytes apart. A dump (input: `pre` key bytes, first, count) answers
 * hr, count and `size`-byte records at 8 from the memory of `get` (keys: the `pre` bytes, then the
 * int first+i). A row with `st` answers the drive's status word 1 (done) at byte 4 of the put's reply
 * and at byte `st` of the get's. */
static const struct { int put, get, key, pk, gk, in, len, out, ans, rec, step, st; } K[] = {
	/* Cnc (and RemoteCnc on a link) */
	{ 1162, 1163, 4, 0, 0, 12, 0, 4 },	/* NcPutMainProgram -> NcGetMainProgramName */
	{ 17422, 1208, 0, 0, 0, 0, 4, 4 },	/* SWPSetRapidTravelOverride -> GetRapidTravelOverride */
	{ 17420, 1209, 0, 0, 0, 0, 4, 4 },	/* SWPSetFeedrateOverride -> GetFeedrateOverride */
	{ 17419, 1210, 0, 0, 0, 0, 4, 4 },	/* SWPSetSpindleOverride -> GetSpindleOverride */
	{ 1070, 1071, 4, 0, 0, 4, 0, 4 },	/* NcPutPrecisionParameter -> NcGetPrecisionParameter */
	{ 1078, 1077, 8, 0, 0, 8, 0, 4 },	/* NcCoordVarPutValue -> NcCoordVarGetValue (and NcCoordVarDump, D) */
	{ 1088, 1087, 4, 0, 0, 4, 0, 4 },	/* NcPutToolCompensation -> NcGetToolCompensation */
	{ 1072, 1074, 4, 0, 0, 4, 0, 0 },	/* NcPutWorkpieceZero -> NcGetWorkpieceZero (a dump, D) */
	{ 1073, 1075, 0, 0, 0, 0, 0, 4 },	/* NcPutExternWorkpieceZero -> NcGetExternWorkpieceZero */
	{ 1213, 1214, 0, 0, 0, 0, 0, 4 },	/* NcSetMCodeGroupTable -> NcGetMCodeGroupTable */
	{ 1219, 1222, 0, 0, 0, 0, 4, 4 },	/* NcPutPartCountNumber -> NcGetPartCountNumber */
	{ 1220, 1223, 0, 0, 0, 0, 4, 4 },	/* NcPutRequiredPartCountNumber -> NcGetRequiredPartCountNumber */
	{ 1221, 1224, 0, 0, 0, 0, 4, 4 },	/* NcPutTotalPartCountNumber -> NcGetTotalPartCountNumber */
	{ 1230, 1231, 0, 0, 0, 0, 0, 4 },	/* NcPutMakerConfigInfo -> NcGetMakerConfigInfo */
	{ 2050, 2049, 12, 0, 0, 12, 4, 4 },	/* ServoWriteData -> ServoReadData */
	{ 18433, 18434, 4, 0, 0, 4, 4, 4 },	/* Adjust_SetSpdPosingHomeOffset -> Adjust_GetSpdPosingHomeOffset */
	{ 23557, 23555, 0, 0, 0, 8, 0, 60, 0, 8, 64 },	/* IOMap_SaveTable -> IOMap_LoadTable (start bit, bit type of 64-byte entries) */

	/* laser, serial servo, rotary axis, serial PLC axis */
	{ 14363, 14364, 4, 0, 0, 4, 4, 4 },	/* LASER_ParamPutValue -> LASER_ParamGetValue */
	{ 14357, 14358, 8, 0, 0, 8, 4, 4 },	/* LASER_GAxisParamPutValue -> LASER_GAxisParamGetValue */
	{ 14402, 14401, 8, 0, 0, 8, 4, 4, 0, 0, 0, 8 },	/* LASER_GalvoParamPutValue -> LASER_GalvoParamGetValue */
	{ 14417, 14418, 0, 0, 0, 0, 4, 4 },	/* LASER_SetCreateTableMode -> LASER_GetCreateTableMode */
	{ 14419, 14420, 0, 0, 0, 0, 4, 4 },	/* LASER_SetFocalLength -> LASER_GetFocalLength */
	{ 14421, 14422, 0, 0, 0, 0, 4, 4 },	/* LASER_SetDesiredCentralLength -> LASER_GetDesiredCentralLength */
	{ 14423, 14424, 0, 0, 0, 0, 4, 4 },	/* LASER_SetGridCount -> LASER_GetGridCount */
	{ 14425, 14426, 0, 0, 0, 0, 4, 4 },	/* LASER_SetActualCentralLength -> LASER_GetActualCentralCount */
	{ 14425, 14427, 0, 0, 0, 4, 0, 4 },	/* LASER_SetActualCentralLength -> LASER_GetActualCentralLength */
	{ 14428, 14429, 0, 0, 0, 0, 32, 8 },	/* LASER_SetBarrelFactor -> LASER_GetBarrelFactor */
	{ 14430, 14431, 0, 0, 0, 0, 12, 4 },	/* LASER_SetRotationInfo -> LASER_GetRotationInfo */
	{ 14432, 14433, 4, 0, 0, 4, 8, 4 },	/* LASER_SetGeomAdjustParam -> LASER_GetGeomAdjustParam */
	{ 14435, 14436, 0, 0, 0, 0, 4, 4 },	/* LASER_SetZAxisInfo -> LASER_GetZAxisCount (also the layer count of scale and offset) */
	{ 14435, 14437, 0, 0, 0, 4, 0, 4 },	/* LASER_SetZAxisInfo -> LASER_GetZAxisInfo */
	{ 14438, 14436, 0, 0, 0, 0, 4, 4 },	/* LASER_SetScaleAndOffset -> LASER_GetZAxisCount */
	{ 14438, 14439, 0, 0, 0, 4, 0, 4 },	/* LASER_SetScaleAndOffset -> LASER_GetScaleAndOffset */
	{ 14440, 14441, 0, 0, 0, 0, 4, 4 },	/* LASER_PutDCTParam -> LASER_GetDCTParamCount */
	{ 14440, 14442, 0, 0, 0, 4, 0, 4 },	/* LASER_PutDCTParam -> LASER_GetDCTParam */
	{ 14445, 14446, 4, 0, 0, 4, 8, 4 },	/* LASER_SetDCTUserStrokeLimit -> LASER_GetDCTUserStrokeLimit */
	{ 19459, 19460, 12, 0, 0, 12, 4, 4, 0, 0, 0, 8 },	/* SerialParamPutValue -> SerialParamGetValue (type, device, number) */
	{ 12291, 12292, 4, 0, 0, 4, 4, 4 },	/* Rot_ParamPutValue -> Rot_ParamGetValue */
	{ 9219, 9220, 8, 0, 0, 8, 4, 4 },	/* SPLCA_ParamPutValue -> SPLCA_ParamGetValue */

	/* notch filter, friction adjust, XMLDB, remote interface */
	{ 20483, 20482, 12, 0, 0, 12, 16, 4 },	/* BODE_SetNotchFilterData -> BODE_GetNotchFilterData */
	{ 25602, 25601, 4, 0, 0, 4, 20, 4 },	/* FrictionAdjust_SetCtrlParam -> FrictionAdjust_GetCtrlParam */
	{ 4108, 4110, 4, 0, 0, 0, 0, 4, 4 },	/* XMLDB_AddDatabaseLocation -> XMLDB_GetDataBaseLocation */
	{ 4097, 4110, 0, 0, 0, 0, 0, 4 },	/* XMLDB_SetDatabaseLocation (key 0) -> XMLDB_GetDataBaseLocation */
	{ 4105, 4104, 8, 0, 4, 8, 0, 4 },	/* XMLDB_PutXLDevice -> XMLDB_GetXLDevice */
	{ 10242, 10241, 4, 0, 0, 4, 24, 4 },	/* SRI_WriteCommConfig -> SRI_ReadCommConfig */
	{ 10244, 10243, 8, 0, 0, 8, 0, 4 },	/* SRI_WriteStationInfo -> SRI_ReadStationInfo (setting record) */
};
static const struct { int dump, get, size, pre; } D[] = {
	{ 1068, 1077, 16, 4 },	/* NcCoordVarDump: coordinate id, first, count */
	{ 1074, 1074, 328, 0 },	/* NcGetWorkpieceZero: first, count */
};
enum { NKEPT = 1024, KEYMAX = 16, NLOG = 256 };
static struct { int get, len; unsigned char key[KEYMAX], *val; } kept[NKEPT];
static int nkept;
static uint32_t oplog[NLOG];
static int nlog, ndnc; /* blocks put into the DNC stream since its reset; nothing runs them */

static int find_kept(int get, const void *key, int add)
{
	for (int i = 0; i < nkept; i++)
		if (kept[i].get == get && !memcmp(kept[i].key, key, KEYMAX)) return i;
	if (!add || nkept == NKEPT) return -1;
	kept[nkept].get = get;
	memcpy(kept[nkept].key, key, KEYMAX);
	return nkept++;
}
/* answers a call of table K or D; returns 0 when the code is none of theirs */
static int keep(int code, const unsigned char *in, int cbIn, unsigned char *o, int cbOut, int *hr)
{
	unsigned char key[KEYMAX] = { 0 };
	int i, k, n;
	for (i = 0; i < (int)(sizeof D / sizeof D[0]); i++) {
		if (D[i].dump != code) continue;
		int pre = D[i].pre;
		n = span(0, rd(in, cbIn, pre + 4), INT_MAX, cbOut, D[i].size);
		wr(o, cbOut, 4, n);
		if (cbIn >= pre) memcpy(key, in, pre);
		for (int j = 0; j < n; j++) {
			int no = rd(in, cbIn, pre) + j;
			memcpy(key + pre, &no, 4);
			if ((k = find_kept(D[i].get, key, 0)) >= 0)
				memcpy(o + 8 + D[i].size * j, kept[k].val, kept[k].len < D[i].size ? kept[k].len : D[i].size);
		}
		return 1;
	}
	int found = 0;
	for (i = 0; i < (int)(sizeof K / sizeof K[0]); i++) {
		memset(key, 0, KEYMAX);
		if (K[i].get == code) {
			int rec = K[i].rec ? K[i].rec : INT_MAX, step = K[i].rec ? K[i].step : 0;
			if (cbIn >= K[i].gk + K[i].key) memcpy(key, in + K[i].gk, K[i].key);
			if ((k = find_kept(code, key, 0)) >= 0)
				for (int j = 0, at = K[i].out; j < kept[k].len && cbOut > at; j += rec, at += step) {
					n = kept[k].len - j < rec ? kept[k].len - j : rec;
					memcpy(o + at, kept[k].val + j, n < cbOut - at ? n : cbOut - at);
				}
			if (K[i].st) wr(o, cbOut, K[i].st, 1);
			return 1;
		}
		if (K[i].put != code) continue;
		found = 1;
		n = K[i].len ? K[i].len : cbIn - K[i].in;
		if (n < 0 || cbIn < K[i].in + n || cbIn < K[i].pk + K[i].key) { *hr = E_INVALIDARG; return 1; }
		memcpy(key, in + K[i].pk, K[i].key);
		for (int no = 1; K[i].ans && (memcpy(key, &no, 4), find_kept(K[i].get, key, 0) >= 0); no++);
		if ((k = find_kept(K[i].get, key, 1)) < 0) { *hr = E_FAIL; return 1; }
		free(kept[k].val);
		kept[k].val = malloc(kept[k].len = n);
		memcpy(kept[k].val, in + K[i].in, n);
		if (K[i].ans) wr(o, cbOut, K[i].ans, rd(key, KEYMAX, 0));
		if (K[i].st) wr(o, cbOut, 4, 1);
	}
	return found;
}

/* ---- strings and the controller's disk ---- */
static char *to8(const wchar *s)
{
	size_t n = 0, k = 0;
	while (s && s[n]) n++;
	char *d = malloc(3 * n + 1);
	for (size_t i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) d[k++] = c;
		else if (c < 0x800) { d[k++] = 0xC0 | c >> 6; d[k++] = 0x80 | (c & 63); }
		else if (c < 0x10000) { d[k++] = 0xE0 | c >> 12; d[k++] = 0x80 | (c >> 6 & 63); d[k++] = 0x80 | (c & 63); }
		else { d[k++] = 0xF0 | c >> 18; d[k++] = 0x80 | (c >> 12 & 63); d[k++] = 0x80 | (c >> 6 & 63); d[k++] = 0x80 | (c & 63); }
	}
	d[k] = 0;
	return d;
}
static wchar *to16(const char *s)
{
	const unsigned char *p = (const unsigned char *)s;
	wchar *d = malloc(2 * (strlen(s) + 1)), *q = d;
	while (*p) {
		uint32_t c = *p++;
		int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (more) c &= 0x3F >> more;
		while (more-- && (*p & 0xC0) == 0x80) c = c << 6 | (*p++ & 63);
		if (c >= 0x10000) { c -= 0x10000; *q++ = 0xD800 | c >> 10; *q++ = 0xDC00 | (c & 0x3FF); }
		else *q++ = c;
	}
	*q = 0;
	return d;
}
static void copy16(wchar *d, int n, const wchar *s)
{
	int i = 0;
	if (!d || n <= 0) return;
	for (; s && s[i] && i < n - 1; i++) d[i] = s[i];
	d[i] = 0;
}
static void mkparents(char *path)
{
	for (char *p = path + 1; *p; p++)
		if (*p == '/') { *p = 0; mkdir(path, 0777); *p = '/'; }
}
/* controller path (\DiskC\NCFiles\a.nc or /DiskC/...) -> host path below the disk folder */
static char *disk(const char *ctl)
{
	const char *root = getenv("OCSTUB_CNC_DISK");
	if (!root || !*root) root = "/tmp/ocstub-cnc-disk";
	while (*ctl == '\\' || *ctl == '/') ctl++;
	char *d = malloc(strlen(root) + strlen(ctl) + 2);
	sprintf(d, "%s/%s", root, ctl);
	for (char *p = d; *p; p++) if (*p == '\\') *p = '/';
	return d;
}
static char *disk16(const wchar *ctl)
{
	char *c = to8(ctl), *d = disk(c);
	free(c);
	return d;
}
typedef void (*progress_fn)(int cur, int total);
typedef void (*stopped_fn)(uint16_t err);
static int copyfile(const char *src, const char *dst, progress_fn progress)
{
	struct stat st;
	int in = open(src, O_RDONLY), out = -1, rc = -1;
	if (in < 0 || fstat(in, &st) || !S_ISREG(st.st_mode)) goto done;
	if ((out = open(dst, O_WRONLY | O_CREAT | O_TRUNC, 0666)) < 0) goto done;
	char buf[65536];
	long long total = st.st_size, cur = 0;
	ssize_t n;
	if (progress && total == 0) progress(0, 0);
	while ((n = read(in, buf, sizeof buf)) > 0) {
		if (write(out, buf, n) != n) goto done;
		cur += n;
		if (progress) progress((int)cur, (int)total);
	}
	rc = n < 0 ? -1 : 0;
done:
	if (in >= 0) close(in);
	if (out >= 0 && close(out)) rc = -1;
	return rc;
}

/* ---- NcAdvise windows ---- */
static struct { void *hwnd; int cookie; } adv[16];
static int next_cookie;
static void raise_event(int ev)
{
	void *h[16];
	int n = 0;
	pthread_mutex_lock(&mu);
	for (int i = 0; i < 16; i++) if (adv[i].cookie) h[n++] = adv[i].hwnd;
	pthread_mutex_unlock(&mu);
	for (int i = 0; i < n; i++) PostMessageW(h[i], OCM_RAISEEVENT, ev, 0);
}
API int nc_advise(void *lpfnListener, void *objLink, int *cookie)
{
	int rc = E_FAIL;
	pthread_mutex_lock(&mu);
	for (int i = 0; i < 16; i++)
		if (!adv[i].cookie) {
			adv[i].hwnd = objLink;
			adv[i].cookie = ++next_cookie;
			if (cookie) *cookie = adv[i].cookie;
			rc = 0;
			break;
		}
	pthread_mutex_unlock(&mu);
	return rc;
}
API int nc_unadvise(int cookie)
{
	int rc = E_FAIL;
	pthread_mutex_lock(&mu);
	for (int i = 0; i < 16; i++)
		if (cookie && adv[i].cookie == cookie) { adv[i].cookie = 0; rc = 0; }
	pthread_mutex_unlock(&mu);
	return rc;
}
ORD(39, nc_advise)
ORD(40, nc_unadvise)

/* ---- import/export of parameters and registry words, "No=Value" lines ---- */
static int port(int *a, int cap, const void *in, int cbIn, int import)
{
	/* the In struct holds one ByValTStr of SIZE_DEF.STR: UTF-16 if 512 bytes, else UTF-8 */
	char name[1024] = { 0 };
	if (cbIn >= 512) {
		wchar w[256];
		memcpy(w, in, 510);
		w[255] = 0;
		char *s = to8(w);
		snprintf(name, sizeof name, "%s", s);
		free(s);
	} else if (in && cbIn > 0) {
		memcpy(name, in, cbIn < 1023 ? cbIn : 1023);
	}
	if (!*name) return E_INVALIDARG;
	char *path = disk(name);
	FILE *f;
	int no, v, rc = E_FAIL;
	if (!import) mkparents(path);
	if ((f = fopen(path, import ? "r" : "w"))) {
		if (import) {
			while (fscanf(f, "%d=%d\n", &no, &v) == 2) if (no >= 0 && no < cap) a[no] = v;
		} else
			for (no = 0; no < cap; no++) fprintf(f, "%d=%d\n", no, a[no]);
		rc = fclose(f) ? E_FAIL : 0;
	}
	free(path);
	return rc;
}

/* ---- folders of the disk ---- */
/* a CharSet.Auto ByValTStr of n chars: UTF-16 when wide, else UTF-8 */
static char *tget(const void *p, int wide, int n)
{
	if (!wide) return strndup(p, n);
	wchar *w = calloc(n + 1, 2);
	memcpy(w, p, 2 * n);
	char *s = to8(w);
	free(w);
	return s;
}
static void tput(void *p, int wide, int n, const char *s)
{
	wchar *w = wide ? to16(s) : 0;
	if (wide) copy16(p, n, w); else snprintf(p, n, "%s", s);
	free(w);
}
/* NcGetDirs: "\key" if that folder exists; NcGetDirFiles: "name;" a file; NcGetDirFilesInfo: hr, count,
 * 1052-byte records {attributes, FILETIME, size high, size low, UTF-16 name[260], description[256]} */
static int dirs(int code, unsigned char *in, int cbIn, unsigned char *o, int cbOut)
{
	int wide = cbIn >= 2048, n = 0, max = rd(in, cbIn, 0), k;
	enum { rec = 1052 };
	char *ctl = tget(in + (code == NcGetDirFiles ? 0 : 4), wide, 1024), *host = disk(ctl), list[1024] = "", path[4096];
	struct dirent **e;
	struct stat st;
	if ((k = scandir(host, &e, 0, alphasort)) < 0) n = -1;
	if (code == NcGetDirs) snprintf(list, sizeof list, "\\%s", ctl);
	for (int i = 0; i < k; i++) {
		char *name = e[i]->d_name;
		snprintf(path, sizeof path, "%s/%s", host, name);
		if (*name != '.' && !stat(path, &st)) {
			if (code == NcGetDirFiles && S_ISREG(st.st_mode) && strlen(list) + strlen(name) + 2 < sizeof list)
				strcat(strcat(list, name), ";");
			if (code == NcGetDirFilesInfo && n < max && 8 + rec * (n + 1) <= cbOut) {
				unsigned char *r = o + 8 + rec * n++;
				uint64_t ft = ((uint64_t)st.st_mtime + 11644473600ULL) * 10000000ULL;
				wchar *w = to16(name);
				wr(r, rec, 0, S_ISDIR(st.st_mode) ? 0x10 : 0x80);
				wr(r, rec, 4, (uint32_t)ft);
				wr(r, rec, 8, ft >> 32);
				wr(r, rec, 12, (uint64_t)st.st_size >> 32);
				wr(r, rec, 16, (uint32_t)st.st_size);
				copy16((wchar *)(r + 20), 260, w);
				free(w);
			}
		}
		free(e[i]);
	}
	if (k >= 0) free(e);
	if (code == NcGetDirFilesInfo) wr(o, cbOut, 4, n); else if (n >= 0) tput(o + 4, cbOut >= 2052, 1024, list);
	free(ctl);
	free(host);
	return n < 0 ? E_FAIL : 0;
}

/* ---- #91 KrnlAPI / #92 MultiTCPKrnlAPI ---- */
static int kernel(int code, void *in, int cbIn, void *out, int cbOut)
{
	static unsigned char none[8];
	unsigned char *o = out ? out : none;
	int hr = 0, ev = 0, i, n, a0 = rd(in, cbIn, 0), a1 = rd(in, cbIn, 4);
	if (!out || cbOut < 0) cbOut = 0;
	if (cbOut) memset(o, 0, cbOut);
	pthread_mutex_lock(&mu);
	for (i = 0; i < (int)(sizeof T / sizeof T[0]) && T[i].code != code; i++);
	if (keep(code, in, cbIn, o, cbOut, &hr))
		;
	else if (i < (int)(sizeof T / sizeof T[0])) {
		int sp = T[i].sp, no = a0;
		int *a = W[sp].a, cap = W[sp].cap;
		unsigned char *b = bits[sp];
		switch (T[i].op) {
		case 'c': wr(o, cbOut, 4, cap); break;
		case 'g': if (no >= 0 && no < cap) wr(o, cbOut, 4, a[no]); else hr = E_INVALIDARG; break;
		case 'p':
			if (no >= 0 && no < cap) a[no] = a1; else hr = E_INVALIDARG;
			if (!hr && sp == WP) ev = EV_PARAM;
			break;
		case 'd':
			if ((n = span(a0, a1, cap, cbOut, 4)) == 0) { hr = E_INVALIDARG; break; }
			wr(o, cbOut, 4, n);
			memcpy(o + 8, a + a0, 4 * n);
			break;
		case 'b': if (no >= 0 && no < NBIT && cbOut > 4) o[4] = b[no]; else hr = E_INVALIDARG; break;
		case 'B':
		case 'f':
			if (no < 0 || no >= NBIT || cbIn < 5) { hr = E_INVALIDARG; break; }
			b[no] = ((unsigned char *)in)[4];
			if (T[i].op == 'f') hold[sp][no] = rd(in, cbIn, 8) != 0;
			break;
		case 'x':
			if ((n = span(a0, a1, NBIT, cbOut, 1)) == 0) { hr = E_INVALIDARG; break; }
			wr(o, cbOut, 4, n);
			memcpy(o + 8, b + a0, n);
			break;
		case 'm':
		case 'F':
			if (a0 < 0 || a1 < 0 || a1 > NBIT - a0 || 8 + a1 + (T[i].op == 'F') > cbIn) { hr = E_INVALIDARG; break; }
			memcpy(b + a0, (unsigned char *)in + 8, a1);
			if (T[i].op == 'F') memset(hold[sp] + a0, ((unsigned char *)in)[8 + a1] != 0, a1);
			break;
		case 'r': if (no >= 0 && no < NBIT) hold[sp][no] = 0; else hr = E_INVALIDARG; break;
		case 'h':
			if ((n = span(0, no, NBIT, cbOut, 4)) == 0) { hr = E_INVALIDARG; break; }
			wr(o, cbOut, 4, n);
			for (int k = 0; k < n; k++) wr(o, cbOut, 8 + 4 * k, hold[sp][k]);
			break;
		}
	} else switch (code) {
	case CncParamDump: /* hr, then nLength records: No, Title, UBound, LBound (record size from cbOut) */
		n = a0;
		if (n <= 0 || (cbOut - 4) / n < 12) { hr = E_INVALIDARG; break; }
		for (int k = 0, rec = (cbOut - 4) / n; k < n && k < NPARAM; k++) {
			wr(o, cbOut, 4 + rec * k, k);
			wr(o, cbOut, 4 + rec * k + rec - 8, INT_MAX);
			wr(o, cbOut, 4 + rec * k + rec - 4, INT_MIN);
		}
		break;
	case PlcDumpTimer:
	case PlcDumpCounter: /* hr, count, 12-byte records, all zero */
		n = span(a0, a1, code == PlcDumpTimer ? NTIMER : NCOUNTER, cbOut, 12);
		if (n) wr(o, cbOut, 4, n); else hr = E_INVALIDARG;
		break;
	case PlcGetTimer:
	case PlcGetCounter:
		n = a0;
		if (n < 0 || n >= (code == PlcGetTimer ? NTIMER : NCOUNTER)) hr = E_INVALIDARG;
		break;
	case PlcGetCapacity: /* hr, TPlcCapacity {IBits, OBits, CBits, SBits, ABits, RRegister, Timer, Counter} */
		for (int k = 0; k < 5; k++) wr(o, cbOut, 4 + 4 * k, NBIT);
		wr(o, cbOut, 24, NRREG);
		wr(o, cbOut, 28, NTIMER);
		wr(o, cbOut, 32, NCOUNTER);
		break;
	case PlcHoldBitReset: memset(hold, 0, sizeof hold); break;
	case NcGlobalGetValue: /* hr, TOcVariant at 4 */
		n = a0;
		if (n >= 0 && n < NGLOB && cbOut >= 20) memcpy(o + 4, glob[n], 16); else hr = E_INVALIDARG;
		break;
	case NcGlobalPutValue: /* nNo, TOcVariant at 4 */
		n = a0;
		if (n < 0 || n >= NGLOB || cbIn < 20) { hr = E_INVALIDARG; break; }
		memset(glob[n], 0, 16);
		memcpy(glob[n], (char *)in + 4, 2);
		memcpy(glob[n] + 8, (char *)in + 12, 8);
		break;
	case NcGlobalDump: /* hr, count, TOcVariant[count] */
		if ((n = span(a0, a1, NGLOB, cbOut, 16)) == 0) { hr = E_INVALIDARG; break; }
		wr(o, cbOut, 4, n);
		memcpy(o + 8, glob[a0], 16 * n);
		break;
	case ParamImport: if (!(hr = port(param, NPARAM, in, cbIn, 1))) ev = EV_PARAM; break;
	case ParamExport: hr = port(param, NPARAM, in, cbIn, 0); break;
	case RegistryImport: hr = port(reg, NREG, in, cbIn, 1); break;
	case RegistryExport: hr = port(reg, NREG, in, cbIn, 0); break;
	case NcReset:
	case SWPReset: ev = EV_RESET; break;
	case NcGetSystemDateTime: { /* hr, year, month, day, hour, minute, second of this machine's clock */
		time_t now = time(0);
		struct tm t;
		localtime_r(&now, &t);
		int v[6] = { t.tm_year + 1900, t.tm_mon + 1, t.tm_mday, t.tm_hour, t.tm_min, t.tm_sec };
		for (int k = 0; k < 6; k++) wr(o, cbOut, 4 + 4 * k, v[k]);
		break;
	}
	case OPLogPost: /* the oldest entry goes when the log is full */
		if (nlog == NLOG) memmove(oplog, oplog + 1, sizeof oplog[0] * --nlog);
		oplog[nlog++] = a0;
		break;
	case OPLogDump: { /* in: handle (next entry + 1), count, bStart; out: hr, handle, count, entries left, entries */
		int pos = (cbIn > 8 && ((unsigned char *)in)[8]) || a0 <= 0 ? 0 : a0 - 1;
		for (n = 0; n < a1 && pos < nlog && 20 + 4 * n <= cbOut; n++) wr(o, cbOut, 16 + 4 * n, oplog[pos++]);
		wr(o, cbOut, 4, pos + 1);
		wr(o, cbOut, 8, n);
		wr(o, cbOut, 12, nlog - pos);
		break;
	}
	case SWPModeSelection: state[5] = a0; ev = EV_MODE; break; /* state slot 5 is the mode */
	case UT_getTimeSet: wr(o, cbOut, 4, 1); break; /* a use-time limit is set; no time remains */
	case NcCheckRegisterMaxCount: wr(o, cbOut, 4, 32); break;
	case DNC_MaxCmdSizeInChar: wr(o, cbOut, 4, 256); break;
	case DNC_PutBlocks: ndnc++; break;
	case DNC_Reset: ndnc = 0; break;
	case DNC_IsStreamEmpty: wr(o, cbOut, 4, ndnc == 0); break;
	case NcGetEnabledToolNumber: wr(o, cbOut, 4, 64); break;
	case NcGetDirs: case NcGetDirFiles: case NcGetDirFilesInfo: hr = dirs(code, in, cbIn, o, cbOut); break;
	case NcGetFreeSpace:
	case GetDiskFreeSpace: { /* hr, free bytes at 8 */
		char *ctl = code == NcGetFreeSpace ? strdup("") : tget((char *)in + 4, cbIn >= 516, 256), *h = disk(ctl);
		struct statvfs s;
		int64_t v;
		if (statvfs(h, &s) || cbOut < 16) hr = E_FAIL;
		else { v = (int64_t)s.f_bavail * s.f_frsize; memcpy(o + 8, &v, 8); }
		free(ctl);
		free(h);
		break;
	}
	/* licence and use time: pass keys, unlocks and use-time settings are refused */
	case SWOP_putPassKey: case UT_putPassKey: case UT_putInnerKey: case UT_putUserID:
	case UT_putFactoryID: case UT_SetCncUsetime: case UT_OpenUTChannel: case UT_RequestUTChannel:
		hr = E_FAIL;
		break;
	}
	pthread_mutex_unlock(&mu);
	wr(o, cbOut, 0, hr);
	if (ev) raise_event(ev);
	return 0;
}
API int krnl_api(int code, void *in, int cbIn, void *out, int cbOut) { return kernel(code, in, cbIn, out, cbOut); }
API int multitcp_krnl_api(void *link, int code, void *in, int cbIn, void *out, int cbOut) { return kernel(code, in, cbIn, out, cbOut); }
ORD(91, krnl_api)
ORD(92, multitcp_krnl_api)

/* ---- #90 BridgeAPI ---- */
static char *listbuf;
static wchar *list16;
static size_t listlen, listcap;
static void add(const char *s)
{
	size_t n = strlen(s);
	if (listlen + n + 1 > listcap) listbuf = realloc(listbuf, listcap = 2 * (listlen + n + 1));
	memcpy(listbuf + listlen, s, n + 1);
	listlen += n;
}
static void listdir(const char *host, const char *ctl, char sep)
{
	struct dirent **e;
	int n = scandir(host, &e, 0, alphasort);
	for (int i = 0; i < n; i++) {
		const char *name = e[i]->d_name;
		if (strcmp(name, ".") && strcmp(name, "..")) {
			char *h = malloc(strlen(host) + strlen(name) + 2), *c = malloc(strlen(ctl) + strlen(name) + 2);
			struct stat st;
			sprintf(h, "%s/%s", host, name);
			sprintf(c, "%s%s", ctl, name);
			if (!stat(h, &st) && S_ISDIR(st.st_mode)) {
				size_t k = strlen(c);
				c[k] = sep;
				c[k + 1] = 0;
				listdir(h, c, sep);
			} else if (!stat(h, &st) && S_ISREG(st.st_mode)) {
				add(c);
				add(";");
			}
			free(h);
			free(c);
		}
		free(e[i]);
	}
	if (n >= 0) free(e);
}
API int bridge_api(int code, void *in, int cbIn, void *out, int cbOut)
{
	unsigned char *o = out;
	if (!o || cbOut < 0) cbOut = 0;
	if (cbOut) memset(o, 0, cbOut);
	if (code == OCA_FetchSharedMemory && cbIn >= 8 && cbOut >= 24) {
		/* in: TDevice {type, coord, group, format: bytes; nNo}; out: hr, TOcVariant at 8 */
		unsigned char type = ((unsigned char *)in)[0];
		int no = rd(in, cbIn, 4), hr = 0, cap = 0, v = 0;
		int16_t tag = 1;
		pthread_mutex_lock(&mu);
		switch (type) {
		case 0: cap = NREG; if (no >= 0 && no < cap) v = reg[no]; break;
		case 1: cap = NGLOB; if (no >= 0 && no < cap) { memcpy(o + 8, glob[no], 16); tag = -1; } break;
		case 2: cap = NRREG; if (no >= 0 && no < cap) v = rreg[no]; break;
		case 4: case 5: case 6: case 7: case 8: cap = NBIT; if (no >= 0 && no < cap) v = bits[type - 4][no]; break;
		case 9: cap = NSTATE; if (no >= 0 && no < cap) v = state[no]; break;
		case 10: cap = NPARAM; if (no >= 0 && no < cap) v = param[no]; break;
		case 12: case 13: case 14: case 15: cap = NTIMER; break;
		case 16: case 17: case 18: case 19: cap = NCOUNTER; break;
		case 3: { /* system variables: what NcCoordVarPutValue kept under (group byte, nNo), else vacant */
			int key[KEYMAX / 4] = { ((unsigned char *)in)[2], no }, k = find_kept(1077, key, 0);
			cap = INT_MAX; tag = 0;
			if (k >= 0) { memcpy(o + 8, kept[k].val, kept[k].len < 16 ? kept[k].len : 16); tag = -1; }
			break;
		}
		case 11: case 20: cap = INT_MAX; tag = 0; break; /* coordinate-state and axis variables: vacant */
		}
		pthread_mutex_unlock(&mu);
		if (no < 0 || no >= cap) hr = E_INVALIDARG;
		else if (tag >= 0) { memcpy(o + 8, &tag, 2); wr(o, cbOut, 16, v); }
		wr(o, cbOut, 0, hr);
	} else if (code == OCA_TCPGetAllFileList && cbOut >= (int)sizeof(struct { int hr; wchar *p; })) {
		/* in: wchar* szDirPath; out: hr, wchar* list of "path;" entries, kept until the next call */
		struct { int hr; wchar *p; } *r = out;
		wchar *dir = cbIn >= (int)sizeof(wchar *) ? *(wchar **)in : 0;
		struct stat st;
		char *host = dir ? disk16(dir) : 0, *ctl = dir ? to8(dir) : 0;
		pthread_mutex_lock(&mu);
		if (host && !stat(host, &st) && S_ISDIR(st.st_mode)) {
			size_t k = strlen(ctl);
			char sep = strchr(ctl, '\\') ? '\\' : '/', *pre = malloc(k + 2);
			sprintf(pre, "%s", ctl);
			if (k && pre[k - 1] != '\\' && pre[k - 1] != '/') { pre[k] = sep; pre[k + 1] = 0; }
			listlen = 0;
			add("");
			listdir(host, pre, sep);
			free(list16);
			r->p = list16 = to16(listbuf);
			free(pre);
		} else
			r->hr = E_FAIL;
		pthread_mutex_unlock(&mu);
		free(host);
		free(ctl);
	}
	return 0;
}
ORD(90, bridge_api)

/* ---- start-up, TCP mode and links (no sockets) ---- */
static int tcp_mode;
static wchar tcp_addr[256];
static struct { int used, connected; } links[64];
#define LINK(h) ((intptr_t)(h) > 0 && (intptr_t)(h) <= 64 && links[(intptr_t)(h) - 1].used)

API int ocapi_init(int bStartNc) { return 0; }
API void ocapi_uninit(void) { tcp_mode = 0; }
API int ocapi_init_ex(unsigned nRetriedTime, int bStartNc) { return 0; }
API int query_cnc_at_lan(wchar *buf, int n) { copy16(buf, n, 0); return 0; }
API int nc_restart_cnc(int delay, int timeout, int bForce, int bRestartClient) { return 0; }
API int nc_start_control_system(void) { return 0; }
API int tcp_init(const wchar *addr, int timeout) { copy16(tcp_addr, 256, addr); tcp_mode = 1; return 0; }
API int tcp_init_ex(const wchar *addr, int timeout, const wchar *key) { return tcp_init(addr, timeout); }
API void tcp_uninit(void) { tcp_mode = 0; }
API int tcp_is_connect(void) { return tcp_mode; }
API int is_tcp_mode(int *flag, wchar *addr, int n, int *nread)
{
	int k = 0;
	if (flag) *flag = tcp_mode;
	copy16(addr, n, tcp_mode ? tcp_addr : 0);
	while (addr && n > 0 && addr[k]) k++;
	if (nread) *nread = k;
	return 0;
}
API int server_version(const wchar *addr, unsigned timeout, unsigned *ver, uint16_t *err)
{
	if (ver) *ver = 0;
	if (err) *err = 0;
	return 0;
}
API int set_callback(void *fn) { return 0; }
API int set_link_callback(void *link, void *fn) { return 0; }
API int add_link(const wchar *ip, void **link, unsigned timeout)
{
	int rc = -1;
	pthread_mutex_lock(&mu);
	if (link) *link = 0;
	for (int i = 0; i < 64 && rc; i++)
		if (!links[i].used) {
			links[i].used = links[i].connected = 1;
			if (link) *link = (void *)(intptr_t)(i + 1);
			rc = 0;
		}
	pthread_mutex_unlock(&mu);
	return rc;
}
API int add_link_ex(const wchar *ip, void **link, unsigned timeout, const wchar *key) { return add_link(ip, link, timeout); }
API int remove_link(void *h)
{
	if (!LINK(h)) return -1;
	links[(intptr_t)h - 1].used = 0;
	return 0;
}
API int is_handle_exist(void *h) { return LINK(h); }
API int link_connect(void *h, const wchar *ip)
{
	if (!LINK(h)) return -1;
	links[(intptr_t)h - 1].connected = 1;
	return 0;
}
API int link_disconnect(void *h)
{
	if (!LINK(h)) return -1;
	links[(intptr_t)h - 1].connected = 0;
	return 0;
}
API int link_is_connected(void *h, int *connected)
{
	int ok = !h || LINK(h);
	if (connected) *connected = !h || (ok && links[(intptr_t)h - 1].connected);
	return ok ? 0 : -1;
}
API int install(void *link, unsigned method) { return 0; }
ORD(217, ocapi_init)
ORD(218, ocapi_uninit)
ORD(357, ocapi_init_ex)
ORD(356, query_cnc_at_lan)
ORD(345, nc_restart_cnc)
ORD(355, nc_start_control_system)
ORD(401, tcp_init)
ORD(443, tcp_init_ex)
ORD(404, tcp_uninit)
ORD(405, tcp_is_connect)
ORD(403, is_tcp_mode)
ORD(406, server_version)
ORD(412, set_callback)
ORD(432, set_callback)
ORD(1411, set_link_callback)
ORD(1901, add_link)
ORD(1907, add_link_ex)
ORD(1902, remove_link)
ORD(1903, is_handle_exist)
ORD(1904, link_connect)
ORD(1905, link_disconnect)
ORD(1906, link_is_connected)
ORD(1430, install)

/* ---- resources: no resource tables, a lookup echoes its key ---- */
static int locale_id;
static __thread wchar lookup_buf[1024];
API void resmgr_put_locale(int id) { locale_id = id; }
API int resmgr_get_locale(void) { return locale_id; }
API const wchar *resmgr_lookup(const wchar *key) { copy16(lookup_buf, 1024, key); return lookup_buf; }
API int resmgr_remote_lookup(const wchar *key, wchar *buf, int n) { copy16(buf, n, key); return 0; }
API int multitcp_remote_lookup(void *link, const wchar *key, wchar *buf, int n) { copy16(buf, n, key); return 0; }
ORD(212, resmgr_put_locale)
ORD(213, resmgr_get_locale)
ORD(216, resmgr_lookup)
ORD(228, resmgr_remote_lookup)
ORD(1228, multitcp_remote_lookup)

/* ---- files on the controller's disk ---- */
static int exists(const wchar *name, int *is, uint16_t *err, int dir)
{
	struct stat st;
	char *p = disk16(name);
	if (is) *is = !stat(p, &st) && (dir ? S_ISDIR(st.st_mode) : S_ISREG(st.st_mode));
	if (err) *err = 0;
	free(p);
	return 0;
}
API int file_exists(const wchar *name, int *is, uint16_t *err) { return exists(name, is, err, 0); }
API int dir_exists(const wchar *name, int *is, uint16_t *err) { return exists(name, is, err, 1); }
static int fileop(int op, const wchar *a, const wchar *b, int *ok, uint16_t *err)
{
	char *p = disk16(a), *q = b ? disk16(b) : 0;
	int fd, rc = -1;
	if (q) mkparents(q);
	switch (op) {
	case 'd': rc = unlink(p); break;
	case 'n': mkparents(p); if ((fd = open(p, O_WRONLY | O_CREAT | O_EXCL, 0666)) >= 0) rc = close(fd); break;
	case 'c': rc = copyfile(p, q, 0); break;
	case 'm': rc = rename(p, q); break;
	}
	if (ok) *ok = rc == 0;
	if (err) *err = rc ? ERR_FILEIO : 0;
	free(p);
	free(q);
	return 0;
}
API int file_delete(void *link, const wchar *name, int *ok, uint16_t *err) { return fileop('d', name, 0, ok, err); }
API int file_new(void *link, const wchar *name, int *ok, uint16_t *err) { return fileop('n', name, 0, ok, err); }
API int file_copy(void *link, const wchar *src, const wchar *dst, int *ok, uint16_t *err) { return fileop('c', src, dst, ok, err); }
API int file_move(void *link, const wchar *src, const wchar *dst, int *ok, uint16_t *err) { return fileop('m', src, dst, ok, err); }

/* send and download run on their own thread, as the device does: progress, then stopped */
struct job { char *src, *dst; stopped_fn stopped; progress_fn progress; };
static void *transfer(void *arg)
{
	struct job *j = arg;
	int rc = copyfile(j->src, j->dst, j->progress);
	if (j->stopped) j->stopped(rc ? ERR_TRANSFER : 0);
	free(j->src);
	free(j->dst);
	free(j);
	return 0;
}
static int start(int send, const wchar *local, const wchar *remote, stopped_fn stopped, progress_fn progress)
{
	if (!local || !remote) return -1;
	struct job *j = malloc(sizeof *j);
	pthread_t t;
	j->src = send ? to8(local) : disk16(remote);
	j->dst = send ? disk16(remote) : to8(local);
	j->stopped = stopped;
	j->progress = progress;
	if (send) mkparents(j->dst);
	if (pthread_create(&t, 0, transfer, j)) transfer(j);
	else pthread_detach(t);
	return 0;
}
API int file_send(void *link, const wchar *local, const wchar *remote, stopped_fn s, progress_fn p) { return start(1, local, remote, s, p); }
API int file_download(void *link, const wchar *local, const wchar *remote, stopped_fn s, progress_fn p) { return start(0, local, remote, s, p); }
ORD(440, file_exists)
ORD(441, dir_exists)
ORD(1442, file_delete)
ORD(1443, file_new)
ORD(1444, file_copy)
ORD(1445, file_move)
ORD(1421, file_send)
ORD(1434, file_download)
