/*
 * Stand-in for the amplifier on its USB (HID) link, for the tests under Mono on Linux.
 *
 * It exports the Windows functions USBCommLib's NativeMethods imports (kernel32 CreateFileW, ReadFile,
 * WriteFile, CloseHandle, Sleep; setupapi SetupDi*; hid HidD_GetHidGuid) and simulates one
 * amplifier behind one HID path. A Mono dllmap (USBCommLib.dll.config, test output only) points
 * kernel32/setupapi/hid here; errors go out through errno (Marshal.GetLastWin32Error()).
 * Packets are HID reports of 65 bytes: report id 0, then the 64-byte packet; byte 0 the opcode.
 *
 * Application mode (pid 003f), the rules DspAmp's Message follows:
 *   measurements (0x99 ping, 0x0b serial number, 0x61 AD converters, 0xc3 input clip, 0xc4 de-eq
 *     meter): any packet is a request, answered with what the amplifier holds for the opcode:
 *     ping its identity ([1] model, [2] revision, [3] customization, [4..6] firmware version,
 *     [8..] device id, ASCII, zero-terminated), the others what its inputs and sensors read
 *     (zeros until the usbdevice_measure hook sets them).
 *   hardware presets: 0xd6 factory default: every stored setting is forgotten. 0xd7 [1] n,
 *     [2..] name: the stored settings are saved as preset n (0..6); 0xd8 [1] n -> [2] n, [3..] name
 *     (empty: none saved); 0xd9 [1] n: preset n's settings become the stored ones. Echoed.
 *   every other opcode is a setting, keyed by the opcode and its leading index bytes (key_length:
 *     preset, channel, filter ...; none for a global setting):
 *     byte 63 = 0xff   -> a read: the packet stored for the key, or the key and zeros if none;
 *     anything else    -> a write: stored under the key (replacing the one there), echoed.
 *   Each packet replaces the one pending reply (the host reads it, or it is dropped).
 * Bootloader mode (pid 003c), a PIC24-style bootloader over an in-memory flash:
 *   0x02 query -> [1] bytes per packet, [2] family (2 = PIC24, 2 bytes per address),
 *                 regions {type, address, size in addresses} x 9 bytes, 0xff end;
 *   0x03 unlock config ([1] 0 unlock, 1 lock), 0x04 erase, 0x05 program, 0x06 program complete,
 *   0x07 get data -> same packet with the data; 0x08 reset. Address (4) at [1], size (1) at [5],
 *   data right-aligned at the end of the packet.
 *   0x86 DSP flash (offset, size, data as above; offset 0 starts a new image),
 *   0x92 DSP flash status -> [1..4] length, [5..8] byte sum of the image held.
 *
 * Control hooks for the tests: usbdevice_plug(mode) (0 detached, 1 application, 2 bootloader),
 * usbdevice_corrupt(offset) (flips one byte of program flash), usbdevice_measure(packet) (what
 * the amplifier measures from now on for the packet's opcode, one of the measurements).
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define PACKET 64
#define REPORT 65
#define INVALID ((void *)(intptr_t)-1)
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_SEM_TIMEOUT 121
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_INVALID_USER_BUFFER 1784
#define ERROR_DEVICE_NOT_CONNECTED 1167

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
static const GUID hid_guid = { 0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t changed = PTHREAD_COND_INITIALIZER;
static int mode;        /* 0 detached, 1 application, 2 bootloader */
static int generation;  /* bumped on every plug/unplug: older handles stop working */
static struct { int used, generation; } handles[32];
static uint8_t reply[PACKET];
static int reply_ready;

/* application mode */
#define RECORDS 2048
#define PRESETS 7
typedef struct { uint8_t packet[PACKET]; } record;
static record records[RECORDS];
static int record_count;
/* what the amplifier measures, per opcode; byte 0 set marks a measurement opcode */
static uint8_t held[256][PACKET] = {
	[0x99] = { 0x99, 1, 3, 2, 1, 4, 2, 0, 'A', 'P', 'F', '4', '-', 'S', 'T', 'U', 'B' },
	[0x0B] = { 0x0B }, [0x61] = { 0x61 }, [0xC3] = { 0xC3 }, [0xC4] = { 0xC4 },
};
static record preset_records[PRESETS][RECORDS];
static int preset_count[PRESETS];
static uint8_t preset_name[PRESETS][PACKET];

/* bootloader mode */
#define BYTES_PER_PACKET 56
#define BYTES_PER_ADDRESS 2
static const struct { uint8_t type; uint32_t address, size; } regions[] = {
	{ 1, 0x000400, 0x400 },  /* program memory */
	{ 3, 0xF80000, 0x10 },   /* configuration words */
};
static uint8_t program_flash[0x400 * BYTES_PER_ADDRESS], config_flash[0x10 * BYTES_PER_ADDRESS];
static uint8_t *const flash[] = { program_flash, config_flash };
static int config_unlocked;
static uint8_t dsp_image[65536];
static uint32_t dsp_length;

static const uint16_t *device_path(void)
{
	static const char *paths[] = {
		"\\\\?\\hid#vid_04d8&pid_003f#7&1a2b3c4d&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}",
		"\\\\?\\hid#vid_04d8&pid_003c#7&1a2b3c4d&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}",
	};
	static uint16_t wide[2][128];
	const char *s = paths[mode - 1];
	size_t i;
	for (i = 0; s[i]; i++)
		wide[mode - 1][i] = (uint16_t)s[i];
	wide[mode - 1][i] = 0;
	return wide[mode - 1];
}

static size_t wide_length(const uint16_t *s)
{
	size_t n = 0;
	while (s[n])
		n++;
	return n;
}

static uint32_t get32(const uint8_t *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }
static void put32(uint8_t *p, uint32_t v) { p[0] = v; p[1] = v >> 8; p[2] = v >> 16; p[3] = v >> 24; }

/* Index bytes after the opcode of a setting (preset, channel, filter ...), as Message writes them. */
static int key_length(uint8_t opcode)
{
	switch (opcode) {
	case 0x79: case 0x78: case 0xA3: case 0xA4: case 0x96: return 1;
	case 0x7E: case 0x74: case 0x75: case 0x8F: case 0xC5: return 2;
	case 0x73: case 0x76: return 3;
	default: return 0;
	}
}

/* Factory default and the hardware presets; 0 when p is none of them. */
static int preset_packet(const uint8_t *p)
{
	int n = p[1] < PRESETS ? p[1] : -1;
	memcpy(reply, p, PACKET);
	switch (p[0]) {
	case 0xD6:
		record_count = 0;
		return 1;
	case 0xD7:
		if (n >= 0) {
			memcpy(preset_records[n], records, record_count * sizeof(record));
			preset_count[n] = record_count;
			memcpy(preset_name[n], p, PACKET);
		}
		return 1;
	case 0xD8:
		if (n >= 0 && preset_name[n][0]) {
			reply[2] = n;
			memcpy(reply + 3, preset_name[n] + 2, PACKET - 3);
		}
		return 1;
	case 0xD9:
		if (n >= 0 && preset_name[n][0]) {
			memcpy(records, preset_records[n], preset_count[n] * sizeof(record));
			record_count = preset_count[n];
		}
		return 1;
	}
	return 0;
}

static void application_packet(const uint8_t *p)
{
	int i, key = 1 + key_length(p[0]);
	if (preset_packet(p))
		return;
	if (held[p[0]][0]) {
		memcpy(reply, held[p[0]], PACKET);
		return;
	}
	for (i = 0; i < record_count; i++)
		if (!memcmp(records[i].packet, p, key))
			break;
	if (p[PACKET - 1] == 0xFF) {
		memset(reply, 0, PACKET);
		memcpy(reply, i < record_count ? records[i].packet : p, i < record_count ? PACKET : key);
		return;
	}
	memcpy(reply, p, PACKET);
	if (i == record_count && record_count < RECORDS)
		record_count++;
	if (i < record_count)
		memcpy(records[i].packet, p, PACKET);
}

/* Locates address..address+size bytes in a region; NULL when outside or locked. */
static uint8_t *flash_at(uint32_t address, uint32_t size, int writing)
{
	for (int r = 0; r < 2; r++) {
		uint32_t start = regions[r].address, bytes = regions[r].size * BYTES_PER_ADDRESS;
		uint32_t offset = (address - start) * BYTES_PER_ADDRESS;
		if (address >= start && address < start + regions[r].size && offset + size <= bytes)
			return (writing && regions[r].type == 3 && !config_unlocked) ? NULL : flash[r] + offset;
	}
	return NULL;
}

/* Returns 1 when the command has a reply. */
static int bootloader_packet(const uint8_t *p)
{
	uint32_t address = get32(p + 1), sum = 0;
	uint8_t size = p[5] > PACKET - 6 ? PACKET - 6 : p[5], *at;
	memset(reply, 0, PACKET);
	reply[0] = p[0];
	switch (p[0]) {
	case 0x02:
		reply[1] = BYTES_PER_PACKET;
		reply[2] = 2;
		for (int r = 0; r < 2; r++) {
			reply[3 + r * 9] = regions[r].type;
			put32(reply + 4 + r * 9, regions[r].address);
			put32(reply + 8 + r * 9, regions[r].size);
		}
		reply[3 + 2 * 9] = 0xFF;
		return 1;
	case 0x03:
		config_unlocked = p[1] == 0;
		return 0;
	case 0x04:
		memset(program_flash, 0xFF, sizeof program_flash);
		if (config_unlocked)
			memset(config_flash, 0xFF, sizeof config_flash);
		return 0;
	case 0x05:
		if ((at = flash_at(address, size, 1)))
			memcpy(at, p + PACKET - size, size);
		return 0;
	case 0x07:
		memcpy(reply + 1, p + 1, 5);
		if ((at = flash_at(address, size, 0)))
			memcpy(reply + PACKET - size, at, size);
		return 1;
	case 0x08:
		config_unlocked = 0;
		return 0;
	case 0x86:
		if (address == 0)
			dsp_length = 0;
		if (address + size <= sizeof dsp_image) {
			memcpy(dsp_image + address, p + PACKET - size, size);
			if (address + size > dsp_length)
				dsp_length = address + size;
		}
		return 0;
	case 0x92:
		for (uint32_t i = 0; i < dsp_length; i++)
			sum += dsp_image[i];
		put32(reply + 1, dsp_length);
		put32(reply + 5, sum);
		return 1;
	}
	return 0;
}

static int handle_index(void *h)
{
	intptr_t i = ((intptr_t)h >> 4) - 1;
	return (i >= 0 && i < 32 && handles[i].used && handles[i].generation == generation && mode) ? (int)i : -1;
}

/* ---- control hooks ---- */

void usbdevice_plug(int new_mode)
{
	pthread_mutex_lock(&lock);
	mode = new_mode;
	generation++;
	reply_ready = 0;
	pthread_cond_broadcast(&changed);
	pthread_mutex_unlock(&lock);
}

void usbdevice_corrupt(uint32_t offset)
{
	pthread_mutex_lock(&lock);
	program_flash[offset % sizeof program_flash] ^= 0x5A;
	pthread_mutex_unlock(&lock);
}

void usbdevice_measure(const uint8_t *packet)
{
	pthread_mutex_lock(&lock);
	if (held[packet[0]][0])
		memcpy(held[packet[0]], packet, PACKET);
	pthread_mutex_unlock(&lock);
}

/* ---- hid ---- */

void HidD_GetHidGuid(GUID *guid) { *guid = hid_guid; }

/* ---- setupapi ---- */

void *SetupDiGetClassDevsW(const GUID *guid, const uint16_t *enumerator, void *hwnd, uint32_t flags)
{
	(void)guid; (void)enumerator; (void)hwnd; (void)flags;
	return (void *)(intptr_t)0x5E7;
}

int SetupDiEnumDeviceInterfaces(void *set, void *info, const GUID *guid, uint32_t index, uint8_t *data)
{
	(void)set; (void)info;
	pthread_mutex_lock(&lock);
	int found = mode && index == 0 && !memcmp(guid, &hid_guid, sizeof hid_guid);
	pthread_mutex_unlock(&lock);
	if (!found) {
		errno = ERROR_NO_MORE_ITEMS;
		return 0;
	}
	memcpy(data + 4, &hid_guid, sizeof hid_guid); /* cbSize stays the caller's */
	return 1;
}

int SetupDiGetDeviceInterfaceDetailW(void *set, void *data, uint8_t *detail, uint32_t size, uint32_t *required, void *info)
{
	(void)set; (void)data; (void)info;
	pthread_mutex_lock(&lock);
	int present = mode != 0;
	const uint16_t *path = present ? device_path() : NULL;
	pthread_mutex_unlock(&lock);
	if (!present) {
		errno = ERROR_NO_MORE_ITEMS;
		return 0;
	}
	uint32_t need = 4 + 2 * (uint32_t)(wide_length(path) + 1), cb;
	if (required)
		*required = need;
	if (!detail || size < need) {
		errno = ERROR_INSUFFICIENT_BUFFER;
		return 0;
	}
	memcpy(&cb, detail, 4);
	if (cb != (sizeof(void *) == 8 ? 8u : 6u)) {
		errno = ERROR_INVALID_USER_BUFFER;
		return 0;
	}
	memcpy(detail + 4, path, need - 4);
	return 1;
}

int SetupDiDestroyDeviceInfoList(void *set) { (void)set; return 1; }

/* ---- kernel32 ---- */

void *CreateFileW(const uint16_t *name, uint32_t access, uint32_t share, void *sa, uint32_t disposition, uint32_t flags, void *template_file)
{
	(void)access; (void)share; (void)sa; (void)disposition; (void)flags; (void)template_file;
	void *h = INVALID;
	pthread_mutex_lock(&lock);
	if (mode) {
		const uint16_t *path = device_path();
		size_t n = wide_length(path);
		if (wide_length(name) == n && !memcmp(name, path, 2 * n))
			for (int i = 0; i < 32; i++)
				if (!handles[i].used) {
					handles[i].used = 1;
					handles[i].generation = generation;
					h = (void *)(intptr_t)((i + 1) << 4);
					break;
				}
	}
	pthread_mutex_unlock(&lock);
	if (h == INVALID)
		errno = ERROR_FILE_NOT_FOUND;
	return h;
}

int CloseHandle(void *h)
{
	intptr_t i = ((intptr_t)h >> 4) - 1;
	pthread_mutex_lock(&lock);
	if (i >= 0 && i < 32)
		handles[i].used = 0;
	pthread_cond_broadcast(&changed);
	pthread_mutex_unlock(&lock);
	return 1;
}

int WriteFile(void *h, const uint8_t *buffer, uint32_t count, uint32_t *written, void *overlapped)
{
	(void)overlapped;
	int ok = 0;
	pthread_mutex_lock(&lock);
	if (handle_index(h) >= 0 && count == REPORT) {
		if (mode == 1) {
			application_packet(buffer + 1);
			reply_ready = 1;
		} else {
			reply_ready = bootloader_packet(buffer + 1);
		}
		pthread_cond_broadcast(&changed);
		ok = 1;
	}
	pthread_mutex_unlock(&lock);
	if (written)
		*written = ok ? REPORT : 0;
	if (!ok)
		errno = ERROR_DEVICE_NOT_CONNECTED;
	return ok;
}

/* Blocks until a reply is pending, the device goes or 5 s pass. */
int ReadFile(void *h, uint8_t *buffer, uint32_t count, uint32_t *read, void *overlapped)
{
	(void)overlapped;
	struct timespec until;
	int ok = 0, error = ERROR_DEVICE_NOT_CONNECTED;
	clock_gettime(CLOCK_REALTIME, &until);
	until.tv_sec += 5;
	pthread_mutex_lock(&lock);
	while (handle_index(h) >= 0 && count == REPORT) {
		if (reply_ready) {
			buffer[0] = 0;
			memcpy(buffer + 1, reply, PACKET);
			reply_ready = 0;
			ok = 1;
			break;
		}
		if (pthread_cond_timedwait(&changed, &lock, &until) == ETIMEDOUT) {
			error = ERROR_SEM_TIMEOUT;
			break;
		}
	}
	pthread_mutex_unlock(&lock);
	if (read)
		*read = ok ? REPORT : 0;
	if (!ok)
		errno = error;
	return ok;
}

void Sleep(uint32_t milliseconds) { usleep(milliseconds * 1000u); }
