/*
 * Stand-in for coredll.dll, the Windows CE core library, built to libcoredll.so (and linked as
 * libCoredll.so for the "Coredll.dll" imports) beside each program, where Mono looks first.
 * Only the functions that the code imports and calls:
 *  - serial ports over POSIX termios: CreateFile("COMn:"), ReadFile, WriteFile, CloseHandle,
 *    GetLastError, GetCommState, SetCommState, ClearCommError, PurgeComm. "COMn:" (also
 *    "\\.\COMn:") opens the tty that the environment variable COMn names (e.g. COM1=/dev/pts/5),
 *    else /dev/ttyS<n-1>. The port is raw; a read returns what has arrived, waiting at most half
 *    a second, so a port that nothing answers on reads nothing instead of hanging;
 *  - SystemIdleTimerReset and GetCapture: no idle timer and no capture here (no-op, NULL);
 *  - an in-process clipboard (Open/Close/EmptyClipboard, IsClipboardFormatAvailable,
 *    Get/SetClipboardData, LocalAlloc) and GetFocus, which asks Mono's Windows Forms for the
 *    focused window handle;
 *  - DeleteObject, which frees a bitmap made by the aygshell stand-in.
 * Strings come as UTF-8 (Mono's marshalling of the imports' default CharSet).
 */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <termios.h>
#include <unistd.h>

#define INVALID_HANDLE ((intptr_t)-1)

static __thread int32_t last_error;

static int set_error(int err)
{
	switch (err) {
	case ENOENT: case ENOTDIR: last_error = 2; break;   /* ERROR_FILE_NOT_FOUND */
	case EACCES: case EPERM: last_error = 5; break;     /* ERROR_ACCESS_DENIED */
	case EBADF: case ENOTTY: last_error = 6; break;     /* ERROR_INVALID_HANDLE */
	case EIO: case ENXIO: case ENODEV: last_error = 55; break; /* ERROR_DEV_NOT_EXIST */
	case EINVAL: last_error = 87; break;                /* ERROR_INVALID_PARAMETER */
	case EBUSY: last_error = 170; break;                /* ERROR_BUSY */
	default: last_error = 31; break;                    /* ERROR_GEN_FAILURE */
	}
	return 0;
}

int32_t GetLastError(void)
{
	return last_error;
}

/* ---- serial ports ---- */

/* The native DCB; RS232.DCB mirrors it field by field. */
typedef struct {
	uint32_t DCBlength;
	uint32_t BaudRate;
	uint32_t Bits1;          /* fBinary:1 fParity:1 fOutxCtsFlow:1 ... fOutX at bit 8, fInX at bit 9 */
	uint16_t wReserved;
	uint16_t XonLim;
	uint16_t XoffLim;
	uint8_t ByteSize;
	uint8_t Parity;          /* 0 none, 1 odd, 2 even */
	uint8_t StopBits;        /* 0 one, 1 one and a half, 2 two */
	char XonChar, XoffChar, ErrorChar, EofChar, EvtChar;
	uint16_t wReserved1;
} DCB;

static const struct { uint32_t baud; speed_t speed; } speeds[] = {
	{ 110, B110 }, { 300, B300 }, { 600, B600 }, { 1200, B1200 }, { 2400, B2400 },
	{ 4800, B4800 }, { 9600, B9600 }, { 19200, B19200 }, { 38400, B38400 },
	{ 57600, B57600 }, { 115200, B115200 }, { 230400, B230400 }
};

intptr_t CreateFile(const char *name, uint32_t access, int32_t share, intptr_t security,
	int32_t disposition, intptr_t flags, intptr_t template_file)
{
	char var[16], dev[32];
	const char *path;
	int port, fd;
	struct termios tio;

	if (strncmp(name, "\\\\.\\", 4) == 0)
		name += 4;
	if (strncasecmp(name, "COM", 3) != 0 || sscanf(name + 3, "%d", &port) != 1 || port < 0) {
		last_error = 2;
		return INVALID_HANDLE;
	}
	snprintf(var, sizeof var, "COM%d", port);
	path = getenv(var);
	if (path == NULL || *path == '\0') {
		snprintf(dev, sizeof dev, "/dev/ttyS%d", port - 1);
		path = dev;
	}
	/* O_NONBLOCK only so that opening does not wait for a carrier; reads use the timeout below. */
	fd = open(path, O_RDWR | O_NOCTTY | O_NONBLOCK);
	if (fd < 0) {
		set_error(errno);
		return INVALID_HANDLE;
	}
	fcntl(fd, F_SETFL, 0);
	if (tcgetattr(fd, &tio) == 0) {
		cfmakeraw(&tio);
		tio.c_cflag |= CLOCAL | CREAD;
		tio.c_cc[VMIN] = 0;
		tio.c_cc[VTIME] = 5;
		tcsetattr(fd, TCSANOW, &tio);
	}
	return fd;
}

int32_t CloseHandle(intptr_t handle)
{
	if (close((int)handle) != 0)
		return set_error(errno);
	return 1;
}

int32_t ReadFile(intptr_t handle, uint8_t *buffer, uint32_t count, int32_t *read_count, intptr_t overlapped)
{
	ssize_t n = read((int)handle, buffer, count);
	if (n < 0 && errno != EINTR && errno != EAGAIN) {
		*read_count = 0;
		return set_error(errno);
	}
	*read_count = n < 0 ? 0 : (int32_t)n;
	return 1;
}

int32_t WriteFile(intptr_t handle, const uint8_t *buffer, uint32_t count, int32_t *written, intptr_t overlapped)
{
	uint32_t done = 0;
	while (done < count) {
		ssize_t n = write((int)handle, buffer + done, count - done);
		if (n < 0 && errno == EINTR)
			continue;
		if (n < 0) {
			*written = (int32_t)done;
			return set_error(errno);
		}
		done += (uint32_t)n;
	}
	*written = (int32_t)done;
	return 1;
}

int32_t GetCommState(intptr_t handle, DCB *dcb)
{
	struct termios tio;
	size_t i;
	speed_t speed;

	if (tcgetattr((int)handle, &tio) != 0)
		return set_error(errno);
	memset(dcb, 0, sizeof *dcb);
	dcb->DCBlength = sizeof *dcb;
	speed = cfgetospeed(&tio);
	for (i = 0; i < sizeof speeds / sizeof speeds[0]; i++)
		if (speeds[i].speed == speed)
			dcb->BaudRate = speeds[i].baud;
	dcb->Bits1 = 1;   /* fBinary */
	if (tio.c_cflag & PARENB)
		dcb->Bits1 |= 2;
	if (tio.c_cflag & CRTSCTS)
		dcb->Bits1 |= 4;
	if (tio.c_iflag & IXON)
		dcb->Bits1 |= 0x100;
	if (tio.c_iflag & IXOFF)
		dcb->Bits1 |= 0x200;
	switch (tio.c_cflag & CSIZE) {
	case CS5: dcb->ByteSize = 5; break;
	case CS6: dcb->ByteSize = 6; break;
	case CS7: dcb->ByteSize = 7; break;
	default: dcb->ByteSize = 8; break;
	}
	dcb->Parity = !(tio.c_cflag & PARENB) ? 0 : (tio.c_cflag & PARODD) ? 1 : 2;
	dcb->StopBits = (tio.c_cflag & CSTOPB) ? 2 : 0;
	dcb->XonChar = tio.c_cc[VSTART];
	dcb->XoffChar = tio.c_cc[VSTOP];
	return 1;
}

int32_t SetCommState(intptr_t handle, DCB *dcb)
{
	static const tcflag_t sizes[] = { CS5, CS6, CS7, CS8 };
	struct termios tio;
	size_t i;
	int found = 0;

	if (tcgetattr((int)handle, &tio) != 0)
		return set_error(errno);
	for (i = 0; i < sizeof speeds / sizeof speeds[0]; i++)
		if (speeds[i].baud == dcb->BaudRate) {
			cfsetispeed(&tio, speeds[i].speed);
			cfsetospeed(&tio, speeds[i].speed);
			found = 1;
		}
	if (!found || dcb->ByteSize < 5 || dcb->ByteSize > 8 || dcb->Parity > 2 || dcb->StopBits > 2) {
		last_error = 87;
		return 0;
	}
	tio.c_cflag &= ~(CSIZE | PARENB | PARODD | CSTOPB | CRTSCTS);
	tio.c_cflag |= sizes[dcb->ByteSize - 5];
	if (dcb->Parity == 1)
		tio.c_cflag |= PARENB | PARODD;
	else if (dcb->Parity == 2)
		tio.c_cflag |= PARENB;
	if (dcb->StopBits != 0)
		tio.c_cflag |= CSTOPB;
	if (dcb->Bits1 & 4)
		tio.c_cflag |= CRTSCTS;
	tio.c_iflag &= ~(IXON | IXOFF);
	if (dcb->Bits1 & 0x100)
		tio.c_iflag |= IXON;
	if (dcb->Bits1 & 0x200)
		tio.c_iflag |= IXOFF;
	if (tcsetattr((int)handle, TCSANOW, &tio) != 0)
		return set_error(errno);
	return 1;
}

/* The callers pass 0 for the COMSTAT pointer, so the third parameter is an int as they declare it. */
int32_t ClearCommError(intptr_t handle, int32_t *errors, int32_t comstat)
{
	struct termios tio;
	if (tcgetattr((int)handle, &tio) != 0)
		return set_error(errno);
	*errors = 0;
	return 1;
}

int32_t PurgeComm(intptr_t handle, int32_t flags)
{
	int queue = (flags & 0x8) ? ((flags & 0x4) ? TCIOFLUSH : TCIFLUSH) : (flags & 0x4) ? TCOFLUSH : -1;
	if (queue >= 0 && tcflush((int)handle, queue) != 0)
		return set_error(errno);
	return 1;
}

/* ---- device odds and ends ---- */

void SystemIdleTimerReset(void)
{
}

intptr_t GetCapture(void)
{
	return 0;
}

int32_t DeleteObject(void *object)
{
	if (object == NULL)
		return 0;
	free(object);
	return 1;
}

/* ---- in-process clipboard ---- */

static uint32_t clip_format;
static void *clip_data;

void *LocalAlloc(uint32_t flags, uint32_t bytes)
{
	return (flags & 0x40) ? calloc(1, bytes ? bytes : 1) : malloc(bytes ? bytes : 1);
}

int32_t OpenClipboard(intptr_t owner)
{
	return 1;
}

int32_t CloseClipboard(void)
{
	return 1;
}

int32_t EmptyClipboard(void)
{
	free(clip_data);
	clip_data = NULL;
	return 1;
}

int32_t IsClipboardFormatAvailable(uint32_t format)
{
	return clip_data != NULL && clip_format == format;
}

void *GetClipboardData(uint32_t format)
{
	return IsClipboardFormatAvailable(format) ? clip_data : NULL;
}

/* The clipboard owns the LocalAlloc'd block from here on, as on CE. */
void *SetClipboardData(uint32_t format, void *data)
{
	if (data != clip_data)
		free(clip_data);
	clip_format = format;
	clip_data = data;
	return data;
}

/* Mono's embedding API, exported by the mono executable that loads this library. */
extern void *mono_image_loaded(const char *name);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
extern void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);
extern void *mono_object_unbox(void *obj);

/* The handle of the focused control: System.Windows.Forms.XplatUI.GetFocus(). */
intptr_t GetFocus(void)
{
	void *image, *klass, *method, *result, *exc = NULL;

	image = mono_image_loaded("System.Windows.Forms");
	klass = image ? mono_class_from_name(image, "System.Windows.Forms", "XplatUI") : NULL;
	method = klass ? mono_class_get_method_from_name(klass, "GetFocus", 0) : NULL;
	if (method == NULL)
		return 0;
	result = mono_runtime_invoke(method, NULL, NULL, &exc);
	if (result == NULL || exc != NULL)
		return 0;
	return *(intptr_t *)mono_object_unbox(result);
}
