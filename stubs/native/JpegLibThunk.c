/*
 * Stand-in for JpegLibThunk.dll (a thunk over the IJG JPEG library), built to
 * libJpegLibThunk.so beside GeoScout over the real libjpeg. Only WriteBitmapIntoJpegFile: it
 * writes a bitmap handle from the aygshell stand-in (bitmap.h) as a JPEG file at the given
 * quality. Returns nonzero on success. The file name comes as UTF-8.
 */
#include <setjmp.h>
#include <stdio.h>
#include <jpeglib.h>
#include "bitmap.h"

/* libjpeg's own error handler ends the process; this one returns to the caller instead. */
struct error_mgr {
	struct jpeg_error_mgr std;
	jmp_buf back;
};

static void error_exit(j_common_ptr cinfo)
{
	longjmp(((struct error_mgr *)cinfo->err)->back, 1);
}

int32_t WriteBitmapIntoJpegFile(const char *out_file, int32_t quality, const Bitmap *bitmap)
{
	struct jpeg_compress_struct cinfo;
	struct error_mgr jerr;
	JSAMPROW row;
	FILE *f;

	if (bitmap == NULL || (f = fopen(out_file, "wb")) == NULL)
		return 0;
	cinfo.err = jpeg_std_error(&jerr.std);
	jerr.std.error_exit = error_exit;
	if (setjmp(jerr.back)) {
		jpeg_destroy_compress(&cinfo);
		fclose(f);
		return 0;
	}
	jpeg_create_compress(&cinfo);
	jpeg_stdio_dest(&cinfo, f);
	cinfo.image_width = bitmap->width;
	cinfo.image_height = bitmap->height;
	cinfo.input_components = 3;
	cinfo.in_color_space = JCS_RGB;
	jpeg_set_defaults(&cinfo);
	jpeg_set_quality(&cinfo, quality, TRUE);
	jpeg_start_compress(&cinfo, TRUE);
	while (cinfo.next_scanline < cinfo.image_height) {
		row = (JSAMPROW)(bitmap->rgb + (size_t)cinfo.next_scanline * bitmap->width * 3);
		jpeg_write_scanlines(&cinfo, &row, 1);
	}
	jpeg_finish_compress(&cinfo);
	jpeg_destroy_compress(&cinfo);
	fclose(f);
	return 1;
}
