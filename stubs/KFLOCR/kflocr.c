/*
 * Stand-in for the native check-box finder KFLOCR.DLL that OCRProcessCheckBoxZone calls
 * through P/Invoke: ProcessImage(imageFile, parametersFile, resultsDirectory).
 *
 * It reads the image area (an uncompressed 24- or 32-bit BMP) and the parameter file (the XML of
 * XMLOMRParameters), finds the square boxes drawn in it and writes xboxrslt.xml (the XML that
 * XMLKFLOCRResults reads) into the results directory: one XMLOMRRectangle per box, in reading
 * order, its position relative to the image.
 *
 * A box is a group of connected dark pixels whose bounding box
 *  - is no smaller than the window (HorizontalWindowSizeX by HorizontalWindowSizeY) and no longer
 *    than MaximumLineLength on either side (longer runs are ruled lines),
 *  - has an area within AcceptableCheckboxAreaTolerance percent of AcceptableCheckboxArea,
 *  - has a side ratio (short side over long side, in percent) within
 *    AcceptableCheckboxRatiolTolerance of AcceptableCheckboxRatio,
 *  - and has at least FillPercentage percent of its outline dark.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int left, top, right, bottom; } Box;

static double parameter(const char *xml, const char *name)
{
	char tag[64];
	const char *at;
	snprintf(tag, sizeof tag, "<%s>", name);
	at = strstr(xml, tag);
	return at ? atof(at + strlen(tag)) : 0;
}

static char *read_file(const char *file, long *size)
{
	FILE *f = fopen(file, "rb");
	char *data;
	if (!f)
		return NULL;
	fseek(f, 0, SEEK_END);
	*size = ftell(f);
	fseek(f, 0, SEEK_SET);
	data = malloc(*size + 1);
	if (fread(data, 1, *size, f) != (size_t)*size)
		*size = 0;
	data[*size] = 0;
	fclose(f);
	return data;
}

static int le32(const unsigned char *p)
{
	return p[0] | (p[1] << 8) | (p[2] << 16) | (p[3] << 24);
}

/* Dark pixels of the BMP, top row first; NULL when it is not an uncompressed 24/32-bit BMP. */
static unsigned char *dark_pixels(const unsigned char *bmp, long size, int *width, int *height)
{
	int offset, bits, stride, x, y, rows;
	unsigned char *dark;
	if (size < 54 || bmp[0] != 'B' || bmp[1] != 'M')
		return NULL;
	offset = le32(bmp + 10);
	*width = le32(bmp + 18);
	rows = le32(bmp + 22);
	bits = bmp[28] | (bmp[29] << 8);
	if ((bits != 24 && bits != 32) || le32(bmp + 30) != 0 || *width <= 0 || rows == 0)
		return NULL;
	*height = rows < 0 ? -rows : rows;
	stride = ((*width * bits / 8) + 3) & ~3;
	if (offset + (long)stride * *height > size)
		return NULL;

	dark = malloc((size_t)*width * *height);
	for (y = 0; y < *height; y++) {
		const unsigned char *row = bmp + offset + (long)stride * (rows < 0 ? y : *height - 1 - y);
		for (x = 0; x < *width; x++) {
			const unsigned char *p = row + x * (bits / 8);
			dark[(long)y * *width + x] = p[0] + p[1] + p[2] < 384;
		}
	}
	return dark;
}

/* Marks the group of connected dark pixels at (x, y) and returns its bounding box. */
static Box trace(unsigned char *dark, int width, int height, int x, int y, int *stack)
{
	Box box = { x, y, x, y };
	int top = 0;
	stack[top++] = y * width + x;
	dark[y * width + x] = 2;
	while (top > 0) {
		int at = stack[--top], px = at % width, py = at / width, dx, dy;
		if (px < box.left) box.left = px;
		if (px > box.right) box.right = px;
		if (py < box.top) box.top = py;
		if (py > box.bottom) box.bottom = py;
		for (dy = -1; dy <= 1; dy++)
			for (dx = -1; dx <= 1; dx++) {
				int nx = px + dx, ny = py + dy;
				if (nx >= 0 && ny >= 0 && nx < width && ny < height && dark[ny * width + nx] == 1) {
					dark[ny * width + nx] = 2;
					stack[top++] = ny * width + nx;
				}
			}
	}
	return box;
}

static double outline_share(const unsigned char *dark, int width, Box b)
{
	int x, y, on = 0, all = 0;
	for (x = b.left; x <= b.right; x++) {
		on += dark[b.top * width + x] != 0;
		on += dark[b.bottom * width + x] != 0;
		all += 2;
	}
	for (y = b.top; y <= b.bottom; y++) {
		on += dark[y * width + b.left] != 0;
		on += dark[y * width + b.right] != 0;
		all += 2;
	}
	return 100.0 * on / all;
}

static int reading_order(const void *a, const void *b)
{
	const Box *p = a, *q = b;
	int half = (p->bottom - p->top) / 2;
	if (abs(p->top - q->top) > half)
		return p->top - q->top;
	return p->left - q->left;
}

void ProcessImage(const char *imageFile, const char *parametersFile, const char *resultsDirectory)
{
	long size = 0, xmlSize = 0;
	unsigned char *bmp = (unsigned char *)read_file(imageFile, &size);
	char *xml = read_file(parametersFile, &xmlSize);
	char results[4096];
	int width = 0, height = 0, count = 0, x, y, i;
	unsigned char *dark = bmp ? dark_pixels(bmp, size, &width, &height) : NULL;
	Box *boxes = NULL;
	FILE *out;

	if (dark && xml) {
		double windowX = parameter(xml, "HorizontalWindowSizeX");
		double windowY = parameter(xml, "HorizontalWindowSizeY");
		double maxLine = parameter(xml, "MaximumLineLength");
		double fill = parameter(xml, "FillPercentage");
		double area = parameter(xml, "AcceptableCheckboxArea");
		double areaTolerance = parameter(xml, "AcceptableCheckboxAreaTolerance");
		double ratio = parameter(xml, "AcceptableCheckboxRatio");
		double ratioTolerance = parameter(xml, "AcceptableCheckboxRatiolTolerance");
		int *stack = malloc(sizeof(int) * (size_t)width * height);
		boxes = malloc(sizeof(Box) * ((size_t)width * height / 4 + 1));

		for (y = 0; y < height; y++)
			for (x = 0; x < width; x++) {
				if (dark[y * width + x] == 1) {
					Box b = trace(dark, width, height, x, y, stack);
					int w = b.right - b.left + 1, h = b.bottom - b.top + 1;
					double shortSide = w < h ? w : h, longSide = w < h ? h : w;
					double boxArea = (double)w * h, boxRatio = 100.0 * shortSide / longSide;
					if (w < windowX || h < windowY || (maxLine > 0 && longSide > maxLine))
						continue;
					if (boxArea < area * (100 - areaTolerance) / 100 || boxArea > area * (100 + areaTolerance) / 100)
						continue;
					if (boxRatio < ratio - ratioTolerance || boxRatio > ratio + ratioTolerance)
						continue;
					if (outline_share(dark, width, b) < fill)
						continue;
					boxes[count++] = b;
				}
			}
		qsort(boxes, count, sizeof(Box), reading_order);
		free(stack);
	}

	snprintf(results, sizeof results, "%s%sxboxrslt.xml", resultsDirectory,
		strlen(resultsDirectory) > 0 && strchr("/\\", resultsDirectory[strlen(resultsDirectory) - 1]) ? "" : "/");
	out = fopen(results, "w");
	if (out) {
		fprintf(out, "<?xml version=\"1.0\"?>\n<XMLKFLOCRResults>\n");
		for (i = 0; i < count; i++)
			fprintf(out, "  <XMLOMRRectangle Left=\"%d\" Top=\"%d\" Right=\"%d\" Bottom=\"%d\" />\n",
				boxes[i].left, boxes[i].top, boxes[i].right, boxes[i].bottom);
		fprintf(out, "</XMLKFLOCRResults>\n");
		fclose(out);
	}
	free(boxes);
	free(dark);
	free(bmp);
	free(xml);
}
