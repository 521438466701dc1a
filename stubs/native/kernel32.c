/* Stand-in for kernel32's GetPrivateProfileString / WritePrivateProfileString: a real INI reader and
   writer. Section, key and values are NUL-terminated byte strings in the caller's encoding; names
   compare without regard to ASCII case, as on Windows. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *slurp(const char *path, long *len)
{
    FILE *f = fopen(path, "rb");
    char *buf;
    *len = 0;
    if (!f) return calloc(1, 1);
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(*len + 1);
    *len = (long)fread(buf, 1, *len, f);
    buf[*len] = 0;
    fclose(f);
    return buf;
}

/* Trims a [b, e) range of spaces and tabs. */
static void trim(const char **b, const char **e)
{
    while (*b < *e && (**b == ' ' || **b == '\t')) (*b)++;
    while (*e > *b && ((*e)[-1] == ' ' || (*e)[-1] == '\t' || (*e)[-1] == '\r')) (*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - b) == n && strncasecmp(b, name, n) == 0;
}

/* Finds key in section. Sets *sec_end to where the section ends (or NULL when absent), *line and
   *line_end to the key's whole line (or NULL), and *val, *val_end to its trimmed value. */
static void find(const char *buf, const char *section, const char *key, const char **sec_end,
                 const char **line, const char **line_end, const char **val, const char **val_end)
{
    const char *p = buf;
    int in = 0;
    *sec_end = *line = NULL;
    while (*p) {
        const char *eol = strchr(p, '\n'), *next, *b = p, *e;
        if (!eol) eol = p + strlen(p);
        next = *eol ? eol + 1 : eol;
        e = eol;
        trim(&b, &e);
        if (b < e && *b == '[') {
            const char *nb = b + 1, *ne = memchr(b, ']', e - b);
            if (in) return;
            if (ne) { trim(&nb, &ne); in = same(nb, ne, section); }
            if (in) *sec_end = next;
        } else if (in) {
            const char *eq = memchr(b, '=', e - b);
            if (b < e) *sec_end = next;
            if (eq) {
                const char *kb = b, *ke = eq, *vb = eq + 1, *ve = e;
                trim(&kb, &ke);
                trim(&vb, &ve);
                if (key && same(kb, ke, key)) { *line = p; *line_end = next; *val = vb; *val_end = ve; return; }
            }
        }
        p = next;
    }
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    long len;
    char *buf = slurp(path, &len);
    const char *sec_end, *line, *line_end, *val, *val_end, *src;
    int n;
    if (size <= 0) { free(buf); return 0; }
    find(buf, section ? section : "", key, &sec_end, &line, &line_end, &val, &val_end);
    if (line) { src = val; n = (int)(val_end - val); }
    else { src = def ? def : ""; n = (int)strlen(src); }
    if (n > size - 1) n = size - 1;
    memcpy(ret, src, n);
    ret[n] = 0;
    free(buf);
    return n;
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    long len;
    char *buf = slurp(path, &len);
    const char *sec_end, *line, *line_end, *val, *val_end;
    FILE *f;
    if (!section || !key) { free(buf); return 0; }
    find(buf, section, key, &sec_end, &line, &line_end, &val, &val_end);
    f = fopen(path, "wb");
    if (!f) { free(buf); return 0; }
    if (line) {
        fwrite(buf, 1, line - buf, f);
        if (value) fprintf(f, "%s=%s\n", key, value);
        fputs(line_end, f);
    } else if (sec_end) {
        fwrite(buf, 1, sec_end - buf, f);
        if (sec_end > buf && sec_end[-1] != '\n') fputc('\n', f);
        if (value) fprintf(f, "%s=%s\n", key, value);
        fputs(sec_end, f);
    } else {
        fputs(buf, f);
        if (len > 0 && buf[len - 1] != '\n') fputc('\n', f);
        if (value) fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    }
    fclose(f);
    free(buf);
    return 1;
}
