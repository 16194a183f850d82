/*
 * Stand-in for aygshell.dll (Windows CE shell helpers), built to libaygshell.so beside GeoScout.
 * Only SHLoadImageFile (imported by ordinal #75): it loads an uncompressed 24- or 32-bit BMP file
 * into a bitmap handle (bitmap.h), or returns NULL for anything else. The file name comes as
 * UTF-8 (Mono's marshalling of the import's default CharSet).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "bitmap.h"

static uint32_t le(const uint8_t *p, int n)
{
	uint32_t v = 0;
	while (n--)
		v = (v << 8) | p[n];
	return v;
}

void *SHLoadImageFile(const char *file_name) __asm__("\"#75\"");

void *SHLoadImageFile(const char *file_name)
{
	uint8_t head[54], *row = NULL;
	Bitmap *bmp = NULL;
	FILE *f = fopen(file_name, "rb");
	int32_t width, height, bits, stride, y, x, top_down;

	if (f == NULL)
		return NULL;
	if (fread(head, 1, sizeof head, f) != sizeof head || head[0] != 'B' || head[1] != 'M')
		goto done;
	width = (int32_t)le(head + 18, 4);
	height = (int32_t)le(head + 22, 4);
	bits = (int32_t)le(head + 28, 2);
	top_down = height < 0;
	if (top_down)
		height = -height;
	/* compression 0 is BI_RGB, 3 is BI_BITFIELDS (32-bit pixels in B, G, R, A order here) */
	if (width <= 0 || height <= 0 || (bits != 24 && bits != 32) || (le(head + 30, 4) != 0 && le(head + 30, 4) != 3))
		goto done;
	stride = ((width * bits / 8) + 3) & ~3;
	bmp = malloc(sizeof *bmp + (size_t)width * height * 3);
	row = malloc(stride);
	if (bmp == NULL || row == NULL || fseek(f, (long)le(head + 10, 4), SEEK_SET) != 0)
		goto fail;
	bmp->width = width;
	bmp->height = height;
	for (y = 0; y < height; y++) {
		uint8_t *out = bmp->rgb + (size_t)(top_down ? y : height - 1 - y) * width * 3;
		if (fread(row, 1, stride, f) != (size_t)stride)
			goto fail;
		for (x = 0; x < width; x++) {
			const uint8_t *in = row + x * (bits / 8);
			out[x * 3] = in[2];
			out[x * 3 + 1] = in[1];
			out[x * 3 + 2] = in[0];
		}
	}
	goto done;
fail:
	free(bmp);
	bmp = NULL;
done:
	free(row);
	fclose(f);
	return bmp;
}
