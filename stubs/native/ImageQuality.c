/*
 * Stand-in for ImageQuality.dll, the native image quality analysis library (not to be had here). It measures
 * what it is given: the size of each side in inches (pixels / resolution), the compressed data ratio
 * (compressed bytes / uncompressed bitonal bytes) and the front/back size difference, checks them against
 * the thresholds set by SetErrorThresholds and returns the ImageQualityResults1 bits of the failed checks.
 * It does not look at the pixels (density, streaks, skew, corners and DREAM are not measured).
 */
#include <stdlib.h>
#include <stdint.h>
#include <math.h>

typedef struct {
    double maxHeight, maxWidth, minHeight, minWidth;
    double maxFrontRatio, minFrontRatio, maxBackRatio, minBackRatio;
    double maxWidthDiff, maxHeightDiff;
} context;

enum {
    FrontImageFormatError = 0x2, BackImageFormatError = 0x4, FrontImageDataError = 0x8, BackImageDataError = 0x10,
    FrontTooNarrow = 0x2000, FrontTooWide = 0x4000, FrontTooShort = 0x8000, FrontTooTall = 0x10000,
    FrontDataTooSmall = 0x20000, FrontDataTooLarge = 0x40000,
    BackTooNarrow = 0x80000, BackTooWide = 0x100000, BackTooShort = 0x200000, BackTooTall = 0x400000,
    BackDataTooSmall = 0x800000, BackDataTooLarge = 0x1000000, FrontBackRatioExcessive = 0x8000000
};

void *CreateImageQualityContext(void)
{
    context *c = calloc(1, sizeof(context));
    c->maxHeight = c->maxWidth = 1e9;
    c->maxFrontRatio = c->maxBackRatio = 1e9;
    c->maxWidthDiff = c->maxHeightDiff = 1e9;
    return c;
}

void DestroyImageQualityContext(void *c) { free(c); }

void SetErrorThresholds(void *ctx, double frontHighDensity, double frontLowDensity, double backHighDensity,
    double backLowDensity, double maxHeight, double maxWidth, double minHeight, double minWidth,
    double maxFrontRatio, double minFrontRatio, double maxBackRatio, double minBackRatio, int dreamMax, int dreamMin,
    double dreamGood, double maxSkew, double maxWidthDiff, double maxHeightDiff, double dreamMatch,
    double upperLeft, double upperRight, double lowerLeft, double lowerRight)
{
    context *c = ctx;
    c->maxHeight = maxHeight; c->maxWidth = maxWidth; c->minHeight = minHeight; c->minWidth = minWidth;
    c->maxFrontRatio = maxFrontRatio; c->minFrontRatio = minFrontRatio;
    c->maxBackRatio = maxBackRatio; c->minBackRatio = minBackRatio;
    c->maxWidthDiff = maxWidthDiff; c->maxHeightDiff = maxHeightDiff;
}

/* Checks one side; bits are the side's {format, data, narrow, wide, short, tall, small, large} codes. */
static uint32_t side(const context *c, const unsigned char *img, uint32_t w, uint32_t h, uint32_t res, uint32_t size,
    double minRatio, double maxRatio, const uint32_t bits[8], double *win, double *hin)
{
    uint32_t r = 0;
    if (!img || !w || !h || !res) return bits[0];
    if (!size) return bits[1];
    *win = (double)w / res;
    *hin = (double)h / res;
    if (*win < c->minWidth) r |= bits[2];
    if (*win > c->maxWidth) r |= bits[3];
    if (*hin < c->minHeight) r |= bits[4];
    if (*hin > c->maxHeight) r |= bits[5];
    double ratio = size / (((double)w * h) / 8.0);
    if (ratio < minRatio) r |= bits[6];
    if (ratio > maxRatio) r |= bits[7];
    return r;
}

uint32_t GetImageQuality(void *ctx, const unsigned char *front, uint32_t fw, uint32_t fh, uint32_t fres, uint32_t forient,
    uint32_t fsize, const unsigned char *back, uint32_t bw, uint32_t bh, uint32_t bres, uint32_t borient, uint32_t bsize,
    const char *micr, uint32_t *iqa, int debug)
{
    static const uint32_t fb[8] = { FrontImageFormatError, FrontImageDataError, FrontTooNarrow, FrontTooWide,
                                    FrontTooShort, FrontTooTall, FrontDataTooSmall, FrontDataTooLarge };
    static const uint32_t bb[8] = { BackImageFormatError, BackImageDataError, BackTooNarrow, BackTooWide,
                                    BackTooShort, BackTooTall, BackDataTooSmall, BackDataTooLarge };
    const context *c = ctx;
    double fwi = 0, fhi = 0, bwi = 0, bhi = 0;
    uint32_t r = side(c, front, fw, fh, fres, fsize, c->minFrontRatio, c->maxFrontRatio, fb, &fwi, &fhi)
               | side(c, back, bw, bh, bres, bsize, c->minBackRatio, c->maxBackRatio, bb, &bwi, &bhi);
    if (fwi > 0 && bwi > 0 && (fabs(fwi - bwi) > c->maxWidthDiff || fabs(fhi - bhi) > c->maxHeightDiff))
        r |= FrontBackRatioExcessive;
    *iqa = r;
    return 0;
}
