/*
 * The bitmap handle (HBITMAP) that the aygshell stand-in hands out and the JpegLibThunk stand-in
 * reads: one malloc'd block, so coredll's DeleteObject frees it with free().
 */
#include <stdint.h>

typedef struct {
	int32_t width;
	int32_t height;
	uint8_t rgb[];     /* width * height pixels, 3 bytes each (R, G, B), top row first */
} Bitmap;
