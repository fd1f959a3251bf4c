/*
 * Stand-in for the Windows desktop (user32.dll), which this machine lacks: the five calls that
 * clsDDCCommand makes to find and close browser tabs. The desktop is a table of windows read, at
 * each call, from the tab-separated text file named by USER32_WINDOWS: handle, parent handle
 * (0 for a top-level window), class, title; one window a line. No variable or no file: no windows.
 * Mono maps user32.dll to this library through TelreNor.exe.config.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_WINDOWS 1024
#define WM_CLOSE 0x0010

typedef struct { int handle, parent; char cls[256], title[1024]; } Window;
typedef int (*EnumWindowsProc)(int hWnd, int lParam);

/* EnumWindows keeps its own table, since its callback calls the others while it runs. */
static Window topLevel[MAX_WINDOWS], desktop[MAX_WINDOWS];

static int ReadWindows(Window *w)
{
	const char *path = getenv("USER32_WINDOWS");
	FILE *f = path ? fopen(path, "r") : NULL;
	char line[1400];
	int n = 0;
	if (!f)
		return 0;
	while (n < MAX_WINDOWS && fgets(line, sizeof line, f))
	{
		char *cls, *title;
		line[strcspn(line, "\r\n")] = 0;
		if (!(cls = strchr(line, '\t')) || !(cls = strchr(cls + 1, '\t')))
			continue;
		*cls++ = 0;
		title = strchr(cls, '\t');
		if (title)
			*title++ = 0;
		if (sscanf(line, "%d\t%d", &w[n].handle, &w[n].parent) != 2)
			continue;
		snprintf(w[n].cls, sizeof w[n].cls, "%s", cls);
		snprintf(w[n].title, sizeof w[n].title, "%s", title ? title : "");
		n++;
	}
	fclose(f);
	return n;
}

static Window *Find(Window *w, int n, int hWnd)
{
	for (int i = 0; i < n; i++)
		if (w[i].handle == hWnd)
			return &w[i];
	return NULL;
}

static int CopyText(const char *s, char *buffer, int max)
{
	int len = (int)strlen(s);
	if (max <= 0)
		return 0;
	if (len > max - 1)
		len = max - 1;
	memcpy(buffer, s, len);
	buffer[len] = 0;
	return len;
}

int EnumWindows(EnumWindowsProc proc, int lParam)
{
	int n = ReadWindows(topLevel);
	for (int i = 0; i < n; i++)
		if (topLevel[i].parent == 0 && !proc(topLevel[i].handle, lParam))
			break;
	return 1;
}

/* The next child, in the order of handles, so that a child closed meanwhile still marks the place. */
int FindWindowEx(int hWndParent, int hWndChildAfter, const char *cls, const char *title)
{
	Window *w = desktop;
	int n = ReadWindows(w), found = 0;
	for (int i = 0; i < n; i++)
		if (w[i].parent == hWndParent && w[i].handle > hWndChildAfter && (!found || w[i].handle < found)
			&& (!cls || strcmp(w[i].cls, cls) == 0) && (!title || strcmp(w[i].title, title) == 0))
			found = w[i].handle;
	return found;
}

int GetClassName(int hWnd, char *buffer, int max)
{
	Window *win = Find(desktop, ReadWindows(desktop), hWnd);
	return win ? CopyText(win->cls, buffer, max) : 0;
}

int GetWindowText(int hWnd, char *buffer, int max)
{
	Window *win = Find(desktop, ReadWindows(desktop), hWnd);
	return win ? CopyText(win->title, buffer, max) : 0;
}

/* True when window i is hWnd or lies below it. */
static int IsClosed(Window *w, int n, int i, int hWnd)
{
	Window *win = &w[i];
	for (int depth = 0; win && depth < n; depth++, win = Find(w, n, win->parent))
		if (win->handle == hWnd)
			return 1;
	return 0;
}

int PostMessage(int hWnd, unsigned int msg, int wParam, int lParam)
{
	Window *w = desktop;
	int n = ReadWindows(w);
	FILE *f;
	if (!Find(w, n, hWnd))
		return 0;
	if (msg != WM_CLOSE)
		return 1;
	if (!(f = fopen(getenv("USER32_WINDOWS"), "w")))
		return 0;
	for (int i = 0; i < n; i++)
		if (!IsClosed(w, n, i, hWnd))
			fprintf(f, "%d\t%d\t%s\t%s\n", w[i].handle, w[i].parent, w[i].cls, w[i].title);
	fclose(f);
	return 1;
}
