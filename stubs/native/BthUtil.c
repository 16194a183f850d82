/*
 * Stand-in for BthUtil.dll, the Windows CE Bluetooth radio switch, built to libBthUtil.so beside
 * each program. Plain: no radio stands behind it. The mode set is kept for the process and read
 * back; it starts powered off (0). Both return 0 (ERROR_SUCCESS).
 */
#include <stdint.h>

static uint32_t mode;

int32_t BthGetMode(uint32_t *pmode)
{
	*pmode = mode;
	return 0;
}

int32_t BthSetMode(uint32_t new_mode)
{
	mode = new_mode;
	return 0;
}
