/*
 * Stand-in for the Windows kernel32 calls that tsfile2u makes, for Mono on Linux.
 * Mapped in place of kernel32.dll by the dllmap in each exe's .config.
 * Ini files: GetPrivateProfileStringA / GetPrivateProfileIntA read real ini files
 * ("[section]" lines, "key=value" lines, ';' comments), the way IniFileHandler calls them.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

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
