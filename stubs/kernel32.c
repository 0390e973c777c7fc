/*
 * Stand-in for the Windows kernel32 calls that tsfile2u makes, for Mono on Linux.
 * Mapped in place of kernel32.dll by the dllmap in each exe's .config.
 * Ini files: GetPrivateProfileStringA / GetPrivateProfileIntA read real ini files
 * ("[section]" lines, "key=value" lines, ';' comments), the way IniFileHandler calls them.
 * Named pipes: CreateFileA / WaitNamedPipeA / WriteFile / CloseHandle, the way
 * TsPacketPipeSender calls them. "\\.\pipe\NAME" is the FIFO PIPE_DIR/NAME, which the
 * viewer stand-in (stubs/viewer/viewer.c) creates and reads; a handle is the FIFO's fd.
 * Threads: GetCurrentThreadId is the calling thread's Linux thread id (the main thread's is the
 * process id, as the user32 stand-in takes a window's thread to be).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <errno.h>
#include <fcntl.h>
#include <signal.h>
#include <stdint.h>
#include <time.h>
#include <unistd.h>
#include <sys/syscall.h>
#include <sys/stat.h>

static char *trim(char *s)
{
	char *e;
	while (isspace((unsigned char)*s)) s++;
	e = s + strlen(s);
	while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
	return s;
}

/* Appends s and its NUL to a list buffer; the list ends with one more NUL. */
static unsigned add_list(char *buf, unsigned size, unsigned pos, const char *s)
{
	size_t n = strlen(s);
	if (size < 2 || pos + n + 2 > size) return pos;
	memcpy(buf + pos, s, n + 1);
	return pos + (unsigned)n + 1;
}

/*
 * section NULL: every section name; key NULL: every key of the section; else the key's value.
 * Returns the count of characters copied, without the final NUL.
 */
unsigned GetPrivateProfileStringA(const char *section, const char *key, const char *def,
	char *buf, unsigned size, const char *file)
{
	char line[4096], *name = NULL;
	unsigned pos = 0;
	int in_section = 0;
	FILE *f = file ? fopen(file, "r") : NULL;

	if (size == 0) return 0;
	buf[0] = 0;
	while (f && fgets(line, sizeof line, f)) {
		char *s = trim(line), *eq;
		if (strncmp(s, "\xEF\xBB\xBF", 3) == 0) s += 3; /* UTF-8 BOM: IniFileHandler writes one on Mono */
		if (*s == ';' || *s == 0) continue;
		if (*s == '[') {
			char *end = strchr(s, ']');
			if (end) *end = 0;
			in_section = section && strcasecmp(s + 1, section) == 0;
			if (!section) pos = add_list(buf, size, pos, s + 1);
			continue;
		}
		if (!in_section || !(eq = strchr(s, '='))) continue;
		*eq = 0;
		if (!key) {
			pos = add_list(buf, size, pos, trim(s));
		} else if (strcasecmp(trim(s), key) == 0) {
			name = trim(eq + 1);
			break;
		}
	}
	if (f) fclose(f);
	if (!section || !key) {
		buf[pos] = 0;
		return pos;
	}
	if (!name) name = (char *)(def ? def : "");
	strncpy(buf, name, size - 1);
	buf[size - 1] = 0;
	return (unsigned)strlen(buf);
}

int GetPrivateProfileIntA(const char *section, const char *key, int def, const char *file)
{
	char buf[64];
	if (GetPrivateProfileStringA(section, key, "", buf, sizeof buf, file) == 0) return def;
	return atoi(buf);
}

/* Named pipes. The same folder is in stubs/viewer/viewer.c. */
#define PIPE_DIR "/tmp/tsfile2u_pipe"
#define PIPE_PREFIX "\\\\.\\pipe\\"

/* "\\.\pipe\NAME" -> PIPE_DIR "/NAME"; 0 for any other name. */
static int pipe_path(const char *name, char *path, size_t size)
{
	size_t n = strlen(PIPE_PREFIX);
	if (!name || strncasecmp(name, PIPE_PREFIX, n) != 0) return 0;
	name += n;
	if (*name == 0 || strchr(name, '/') || strchr(name, '\\')) return 0;
	return snprintf(path, size, "%s/%s", PIPE_DIR, name) < (int)size;
}

static int is_fifo(const char *path)
{
	struct stat st;
	return stat(path, &st) == 0 && S_ISFIFO(st.st_mode);
}

/* Waits up to timeout ms until the FIFO exists. */
int WaitNamedPipeA(const char *name, unsigned timeout)
{
	char path[4096];
	struct timespec step = { 0, 20 * 1000000 };
	unsigned waited = 0;

	if (!pipe_path(name, path, sizeof path)) return 0;
	while (!is_fifo(path)) {
		if (waited >= timeout) return 0;
		nanosleep(&step, NULL);
		waited += 20;
	}
	return 1;
}

/*
 * Opens the FIFO for writing; -1 when it is missing or no viewer reads it (as a Windows pipe
 * with no server). Writes then block. A write to a FIFO whose reader has gone fails with EPIPE,
 * not with the SIGPIPE that would end the process.
 */
intptr_t CreateFileA(const char *name, unsigned access, unsigned share, void *security,
	unsigned disposition, unsigned flags, void *template_file)
{
	char path[4096];
	struct sigaction sa;
	int fd;

	if (!pipe_path(name, path, sizeof path) || !is_fifo(path)) return -1;
	if (sigaction(SIGPIPE, NULL, &sa) == 0 && sa.sa_handler == SIG_DFL)
		signal(SIGPIPE, SIG_IGN);
	fd = open(path, O_WRONLY | O_NONBLOCK | O_CLOEXEC);
	if (fd == 0) {
		/* 0 is the caller's "not open": keep the handle above it. */
		fd = fcntl(0, F_DUPFD_CLOEXEC, 3);
		close(0);
	}
	if (fd < 0) return -1;
	fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) & ~O_NONBLOCK);
	return fd;
}

/* Writes all bytes; *written is the count written, also after a failure. 0 and -1 are not open. */
int WriteFile(intptr_t handle, const void *buf, unsigned size, unsigned *written, void *overlapped)
{
	unsigned done = 0;

	while (handle > 0 && done < size) {
		ssize_t n = write((int)handle, (const char *)buf + done, size - done);
		if (n < 0 && errno == EINTR) continue;
		if (n <= 0) break;
		done += (unsigned)n;
	}
	if (written) *written = done;
	return handle > 0 && done == size;
}

int CloseHandle(intptr_t handle)
{
	return handle > 0 && close((int)handle) == 0;
}

int GetCurrentThreadId(void)
{
	return (int)syscall(SYS_gettid);
}
