/* Stand-in for ImagingUtility.dll, the native imaging library that Syrinex.Imaging.ImageUtility
 * calls (not available here). Built with libtiff, libjpeg and libpng:
 *   ConvertBitmapToBitonal   - BMP or PNG file to a CCITT G4 TIFF (MINISWHITE, one strip)
 *   ConvertBitmapToGrayscale - BMP or PNG file to a grayscale JPEG
 *   ImageOverlay             - stamps the dark pixels of an overlay image onto a back image's
 *                              bitonal TIFF and grayscale JPEG in place (an empty JPEG path skips it)
 * GDI+ writes a new Bitmap saved without a format as PNG, so both file kinds are read by content.
 * Each returns 0 on success and -1 on failure. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <setjmp.h>
#include <tiffio.h>
#include <jpeglib.h>
#include <png.h>

typedef struct { int w, h; double xdpi, ydpi; unsigned char *gray; } image_t;

static unsigned char *read_file(const char *path, long *len)
{
    FILE *f = fopen(path, "rb");
    unsigned char *buf = NULL;
    if (!f) return NULL;
    if (fseek(f, 0, SEEK_END) == 0 && (*len = ftell(f)) > 0 && fseek(f, 0, SEEK_SET) == 0) {
        buf = malloc(*len);
        if (buf && fread(buf, 1, *len, f) != (size_t)*len) { free(buf); buf = NULL; }
    }
    fclose(f);
    return buf;
}

static unsigned rd16(const unsigned char *p) { return p[0] | p[1] << 8; }
static unsigned rd32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (unsigned)p[3] << 24; }
static unsigned be32(const unsigned char *p) { return (unsigned)p[0] << 24 | p[1] << 16 | p[2] << 8 | p[3]; }
static unsigned char lum(unsigned r, unsigned g, unsigned b) { return (unsigned char)((299 * r + 587 * g + 114 * b) / 1000); }

/* Uncompressed BMP with 1, 4, 8, 24 or 32 bits per pixel. */
static int load_bmp(const unsigned char *d, long len, image_t *img)
{
    unsigned off, hsize, bpp, ncol, stride, x, y;
    int w, h, topdown;
    const unsigned char *pal;
    if (len < 54) return -1;
    off = rd32(d + 10); hsize = rd32(d + 14);
    w = (int)rd32(d + 18); h = (int)rd32(d + 22); bpp = rd16(d + 28);
    topdown = h < 0; if (topdown) h = -h;
    if (w <= 0 || h <= 0 || w > 65535 || h > 65535 || (rd32(d + 30) != 0 && rd32(d + 30) != 3)) return -1;
    stride = ((unsigned)w * bpp + 31) / 32 * 4;
    if (off + (unsigned long)stride * h > (unsigned long)len) return -1;
    ncol = rd32(d + 46); if (ncol == 0 && bpp <= 8) ncol = 1u << bpp;
    pal = d + 14 + hsize;
    if (bpp <= 8 && (pal + ncol * 4 > d + len)) return -1;
    img->w = w; img->h = h;
    img->xdpi = rd32(d + 38) * 0.0254; img->ydpi = rd32(d + 42) * 0.0254;
    img->gray = malloc((size_t)w * h);
    if (!img->gray) return -1;
    for (y = 0; y < (unsigned)h; y++) {
        const unsigned char *row = d + off + (size_t)stride * (topdown ? y : h - 1 - y);
        for (x = 0; x < (unsigned)w; x++) {
            unsigned idx;
            const unsigned char *c;
            switch (bpp) {
            case 24: case 32: c = row + x * (bpp / 8); break;
            case 8: idx = row[x]; c = idx < ncol ? pal + idx * 4 : NULL; break;
            case 4: idx = (row[x / 2] >> (x % 2 ? 0 : 4)) & 15; c = idx < ncol ? pal + idx * 4 : NULL; break;
            case 1: idx = (row[x / 8] >> (7 - x % 8)) & 1; c = idx < ncol ? pal + idx * 4 : NULL; break;
            default: free(img->gray); return -1;
            }
            img->gray[(size_t)y * w + x] = c ? lum(c[2], c[1], c[0]) : 0;
        }
    }
    return 0;
}

static int load_png(const unsigned char *d, long len, image_t *img)
{
    png_image p;
    long i;
    memset(&p, 0, sizeof p);
    p.version = PNG_IMAGE_VERSION;
    if (!png_image_begin_read_from_memory(&p, d, len)) return -1;
    p.format = PNG_FORMAT_GRAY;
    img->w = p.width; img->h = p.height; img->xdpi = img->ydpi = 0;
    img->gray = malloc(PNG_IMAGE_SIZE(p));
    if (!img->gray || !png_image_finish_read(&p, NULL, img->gray, 0, NULL)) { free(img->gray); png_image_free(&p); return -1; }
    /* The resolution is in the pHYs chunk, in pixels per metre when its unit byte is 1. */
    for (i = 8; i + 12 <= len; i += 12 + be32(d + i)) {
        if (memcmp(d + i + 4, "pHYs", 4) == 0 && i + 17 <= len && d[i + 16] == 1) {
            img->xdpi = be32(d + i + 8) * 0.0254; img->ydpi = be32(d + i + 12) * 0.0254;
        }
        if (be32(d + i) > (unsigned long)len) break;
    }
    return 0;
}

static int load_image(const char *path, image_t *img)
{
    long len = 0;
    int rc = -1;
    unsigned char *d = path ? read_file(path, &len) : NULL;
    if (!d) return -1;
    if (len > 2 && d[0] == 'B' && d[1] == 'M') rc = load_bmp(d, len, img);
    else if (len > 8 && png_sig_cmp(d, 0, 8) == 0) rc = load_png(d, len, img);
    free(d);
    if (rc == 0) {
        if (img->xdpi < 1) img->xdpi = 200;
        if (img->ydpi < 1) img->ydpi = 200;
    }
    return rc;
}

static int write_g4(const char *path, const image_t *img)
{
    TIFF *t = TIFFOpen(path, "w");
    int rc = 0, x, y;
    tsize_t bytes = (img->w + 7) / 8;
    unsigned char *line;
    if (!t) return -1;
    line = malloc(bytes);
    TIFFSetField(t, TIFFTAG_IMAGEWIDTH, img->w);
    TIFFSetField(t, TIFFTAG_IMAGELENGTH, img->h);
    TIFFSetField(t, TIFFTAG_BITSPERSAMPLE, 1);
    TIFFSetField(t, TIFFTAG_SAMPLESPERPIXEL, 1);
    TIFFSetField(t, TIFFTAG_ROWSPERSTRIP, img->h);
    TIFFSetField(t, TIFFTAG_COMPRESSION, COMPRESSION_CCITTFAX4);
    TIFFSetField(t, TIFFTAG_PHOTOMETRIC, PHOTOMETRIC_MINISWHITE);
    TIFFSetField(t, TIFFTAG_FILLORDER, FILLORDER_MSB2LSB);
    TIFFSetField(t, TIFFTAG_PLANARCONFIG, PLANARCONFIG_CONTIG);
    TIFFSetField(t, TIFFTAG_XRESOLUTION, (float)img->xdpi);
    TIFFSetField(t, TIFFTAG_YRESOLUTION, (float)img->ydpi);
    TIFFSetField(t, TIFFTAG_RESOLUTIONUNIT, RESUNIT_INCH);
    for (y = 0; line && rc == 0 && y < img->h; y++) {
        memset(line, 0, bytes);
        for (x = 0; x < img->w; x++)
            if (img->gray[(size_t)y * img->w + x] < 128) line[x / 8] |= 0x80 >> (x % 8);
        if (TIFFWriteScanline(t, line, y, 0) < 0) rc = -1;
    }
    TIFFClose(t);
    free(line);
    return line ? rc : -1;
}

struct jerr { struct jpeg_error_mgr mgr; jmp_buf jump; };
static void jerr_exit(j_common_ptr c) { longjmp(((struct jerr *)c->err)->jump, 1); }

static int write_jpeg(const char *path, const image_t *img)
{
    struct jpeg_compress_struct c;
    struct jerr err;
    JSAMPROW row;
    FILE *f = fopen(path, "wb");
    if (!f) return -1;
    c.err = jpeg_std_error(&err.mgr);
    err.mgr.error_exit = jerr_exit;
    if (setjmp(err.jump)) { jpeg_destroy_compress(&c); fclose(f); return -1; }
    jpeg_create_compress(&c);
    jpeg_stdio_dest(&c, f);
    c.image_width = img->w; c.image_height = img->h;
    c.input_components = 1; c.in_color_space = JCS_GRAYSCALE;
    jpeg_set_defaults(&c);
    c.density_unit = 1; c.X_density = (UINT16)(img->xdpi + 0.5); c.Y_density = (UINT16)(img->ydpi + 0.5);
    jpeg_start_compress(&c, TRUE);
    while (c.next_scanline < c.image_height) {
        row = img->gray + (size_t)c.next_scanline * img->w;
        jpeg_write_scanlines(&c, &row, 1);
    }
    jpeg_finish_compress(&c);
    jpeg_destroy_compress(&c);
    fclose(f);
    return 0;
}

static int read_jpeg(const char *path, image_t *img)
{
    struct jpeg_decompress_struct c;
    struct jerr err;
    JSAMPROW row;
    FILE *f = fopen(path, "rb");
    img->gray = NULL;
    if (!f) return -1;
    c.err = jpeg_std_error(&err.mgr);
    err.mgr.error_exit = jerr_exit;
    if (setjmp(err.jump)) { jpeg_destroy_decompress(&c); fclose(f); free(img->gray); return -1; }
    jpeg_create_decompress(&c);
    jpeg_stdio_src(&c, f);
    jpeg_read_header(&c, TRUE);
    c.out_color_space = JCS_GRAYSCALE;
    jpeg_start_decompress(&c);
    img->w = c.output_width; img->h = c.output_height;
    img->xdpi = c.density_unit == 1 ? c.X_density : c.density_unit == 2 ? c.X_density * 2.54 : 200;
    img->ydpi = c.density_unit == 1 ? c.Y_density : c.density_unit == 2 ? c.Y_density * 2.54 : 200;
    if (img->xdpi < 1) img->xdpi = 200;
    if (img->ydpi < 1) img->ydpi = 200;
    img->gray = malloc((size_t)img->w * img->h);
    if (!img->gray) longjmp(err.jump, 1);
    while (c.output_scanline < c.output_height) {
        row = img->gray + (size_t)c.output_scanline * img->w;
        jpeg_read_scanlines(&c, &row, 1);
    }
    jpeg_finish_decompress(&c);
    jpeg_destroy_decompress(&c);
    fclose(f);
    return 0;
}

static int read_tiff(const char *path, image_t *img)
{
    TIFF *t = TIFFOpen(path, "r");
    uint32_t w = 0, h = 0, *rgba;
    float xr = 0, yr = 0;
    size_t i;
    int rc = -1;
    if (!t) return -1;
    TIFFGetField(t, TIFFTAG_IMAGEWIDTH, &w);
    TIFFGetField(t, TIFFTAG_IMAGELENGTH, &h);
    TIFFGetField(t, TIFFTAG_XRESOLUTION, &xr);
    TIFFGetField(t, TIFFTAG_YRESOLUTION, &yr);
    rgba = w && h ? _TIFFmalloc((tmsize_t)w * h * sizeof(uint32_t)) : NULL;
    if (rgba && TIFFReadRGBAImageOriented(t, w, h, rgba, ORIENTATION_TOPLEFT, 0)) {
        img->w = w; img->h = h; img->xdpi = xr >= 1 ? xr : 200; img->ydpi = yr >= 1 ? yr : 200;
        img->gray = malloc((size_t)w * h);
        for (i = 0; img->gray && i < (size_t)w * h; i++)
            img->gray[i] = lum(TIFFGetR(rgba[i]), TIFFGetG(rgba[i]), TIFFGetB(rgba[i]));
        rc = img->gray ? 0 : -1;
    }
    _TIFFfree(rgba);
    TIFFClose(t);
    return rc;
}

/* The overlay is stretched over the whole target, and each of its dark pixels darkens the
 * target's pixel there. */
static void stamp(image_t *target, const image_t *overlay)
{
    int x, y;
    for (y = 0; y < target->h; y++)
        for (x = 0; x < target->w; x++) {
            unsigned char o = overlay->gray[(size_t)(y * (long)overlay->h / target->h) * overlay->w + x * (long)overlay->w / target->w];
            unsigned char *p = target->gray + (size_t)y * target->w + x;
            if (o < 128 && o < *p) *p = o;
        }
}

int ConvertBitmapToBitonal(const char *bitmapPath, const char *bitonalPath)
{
    image_t img;
    int rc;
    if (load_image(bitmapPath, &img) != 0) return -1;
    rc = write_g4(bitonalPath, &img);
    free(img.gray);
    return rc;
}

int ConvertBitmapToGrayscale(const char *bitmapPath, const char *jpegPath)
{
    image_t img;
    int rc;
    if (load_image(bitmapPath, &img) != 0) return -1;
    rc = write_jpeg(jpegPath, &img);
    free(img.gray);
    return rc;
}

int ImageOverlay(const char *tiffPath, const char *jpegPath, const char *endorsementImagePath)
{
    image_t overlay, target;
    int rc = 0;
    if (load_image(endorsementImagePath, &overlay) != 0) return -1;
    if (read_tiff(tiffPath, &target) != 0) rc = -1;
    else { stamp(&target, &overlay); rc = write_g4(tiffPath, &target); free(target.gray); }
    if (rc == 0 && jpegPath && *jpegPath) {
        if (read_jpeg(jpegPath, &target) != 0) rc = -1;
        else { stamp(&target, &overlay); rc = write_jpeg(jpegPath, &target); free(target.gray); }
    }
    free(overlay.gray);
    return rc;
}
