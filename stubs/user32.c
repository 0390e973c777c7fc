/*
 * Stand-in for the Windows user32 calls that tsfile2u makes (the Windows desktop), for Mono on
 * Linux. Mapped in place of user32.dll by the dllmap in each exe's .config.
 * Each key and window change it is asked for is appended to the log file named by the
 * environment variable TSFILE2U_USER32_LOG (default /tmp/tsfile2u_user32.log), one line each:
 * "HH:MM:SS.mmm NAME ARGS".
 * Windows: Mono's Process.MainWindowHandle is always 0, so ClientForm names the viewer's window
 * by its process id. Any non-zero handle is a visible window of its process's main thread
 * (thread id = process id on Linux). The foreground window is the one last made so.
 * Each AttachThreadInput and each foreground lock timeout set (SystemParametersInfo) is logged too.
 * GetWindowRect gives the rectangle last set by SetWindowPos, whatever the handle (the viewer is
 * the only window moved, and SettingForm asks with handle 0), else a fixed default.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <time.h>
#include <sys/time.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { uintptr_t data; uintptr_t size; const char *text; } COPYDATASTRUCT;

static intptr_t foreground;
static RECT last_rect = { 0, 0, 1280, 720 };

static void log_line(const char *fmt, ...)
{
	const char *path = getenv("TSFILE2U_USER32_LOG");
	FILE *f = fopen(path && *path ? path : "/tmp/tsfile2u_user32.log", "a");
	struct timeval tv;
	char stamp[16];
	va_list ap;

	if (!f) return;
	gettimeofday(&tv, NULL);
	strftime(stamp, sizeof stamp, "%H:%M:%S", localtime(&tv.tv_sec));
	fprintf(f, "%s.%03d ", stamp, (int)(tv.tv_usec / 1000));
	va_start(ap, fmt);
	vfprintf(f, fmt, ap);
	va_end(ap);
	fputc('\n', f);
	fclose(f);
}

intptr_t GetForegroundWindow(void)
{
	return foreground;
}

int SetForegroundWindow(intptr_t hwnd)
{
	log_line("SetForegroundWindow hwnd=%ld", (long)hwnd);
	if (hwnd) foreground = hwnd;
	return hwnd != 0;
}

int BringWindowToTop(intptr_t hwnd)
{
	log_line("BringWindowToTop hwnd=%ld", (long)hwnd);
	return hwnd != 0;
}

int ShowWindowAsync(intptr_t hwnd, int cmd)
{
	log_line("ShowWindowAsync hwnd=%ld cmd=%d", (long)hwnd, cmd);
	return hwnd != 0;
}

int IsWindow(intptr_t hwnd)
{
	return hwnd != 0;
}

int IsWindowVisible(intptr_t hwnd)
{
	return hwnd != 0;
}

int IsIconic(intptr_t hwnd)
{
	return 0;
}

int GetWindowThreadProcessId(intptr_t hwnd, unsigned *pid)
{
	if (pid) *pid = (unsigned)hwnd;
	return (int)hwnd;
}

int AttachThreadInput(int thread, int to_thread, int attach)
{
	log_line("AttachThreadInput thread=%d to=%d attach=%d", thread, to_thread, attach);
	return thread != 0 && to_thread != 0;
}

/* SPI_GETFOREGROUNDLOCKTIMEOUT (0x2000) writes the timeout to *pv; SPI_SETFOREGROUNDLOCKTIMEOUT
 * (0x2001) takes it as pv itself. It starts at Windows' default, 200000 ms. */
static uintptr_t foreground_lock_timeout = 200000;

int SystemParametersInfoA(unsigned action, unsigned param, void *pv, unsigned ini)
{
	if (action == 0x2000 && pv) *(unsigned *)pv = (unsigned)foreground_lock_timeout;
	if (action == 0x2001) {
		foreground_lock_timeout = (uintptr_t)pv;
		log_line("SystemParametersInfo SPI_SETFOREGROUNDLOCKTIMEOUT %lu", (unsigned long)foreground_lock_timeout);
	}
	return 1;
}

/* KEYEVENTF_KEYUP is 2. */
void keybd_event(unsigned char vk, unsigned char scan, unsigned flags, uintptr_t extra)
{
	log_line("keybd_event vk=0x%02X %s", vk, (flags & 2) ? "up" : "down");
}

int SetWindowPos(intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, unsigned flags)
{
	log_line("SetWindowPos hwnd=%ld after=%ld x=%d y=%d cx=%d cy=%d flags=0x%X", (long)hwnd, (long)after, x, y, cx, cy, flags);
	if (!hwnd) return 0;
	last_rect = (RECT){ x, y, x + cx, y + cy };
	return 1;
}

int GetWindowRect(intptr_t hwnd, RECT *rect)
{
	*rect = last_rect;
	return 1;
}

/* WM_COPYDATA (0x4A) carries the text a second copy hands to the running one; nothing receives it. */
intptr_t SendMessageA(intptr_t hwnd, unsigned msg, int wparam, intptr_t lparam)
{
	if (msg == 0x4A && lparam) log_line("SendMessage hwnd=%ld WM_COPYDATA %s", (long)hwnd, ((COPYDATASTRUCT *)lparam)->text);
	else log_line("SendMessage hwnd=%ld msg=0x%X", (long)hwnd, msg);
	return 0;
}
