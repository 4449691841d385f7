/*
 * Device stand-in: simulated ТРИД regulators on a pseudo-terminal linked as /dev/ttyUSB0 (or the
 * path in TRID_PORT), speaking Modbus ASCII. Usage: trid_sim ADDRESS:CHANNELS ...  (for example
 * "trid_sim 1:4 5:2"); channels are 1, 2 or 4.
 * Registers (signed 16 bit): 0000+ch measured value times 10, 0010+ch setpoint, 0040+ch alarm
 * setpoint, 0140+ch hysteresis, FF00..FF03 info block (model in decimal digits, type code 0-3,
 * channel count, a four-digit field). Function 03 reads within one range, 06 writes setpoint,
 * alarm setpoint or hysteresis and echoes the request; anything else gets an exception reply.
 * A frame with a wrong LRC or for another address gets no reply. Each read of a measured value
 * moves it one step towards its setpoint.
 */
#define _GNU_SOURCE
#include <fcntl.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

struct dev { int adr, ch; short value[4], set[4], alarm[4], hyst[4]; } devs[32];
int ndev;
const char *link_path;

static void quit(int s) { (void)s; unlink(link_path); _exit(0); }

static int hex(const char *s, int n)
{
    int v = 0;
    for (int i = 0; i < n; i++) {
        char c = s[i];
        int d = c >= '0' && c <= '9' ? c - '0' : c >= 'A' && c <= 'F' ? c - 'A' + 10 : c >= 'a' && c <= 'f' ? c - 'a' + 10 : -1;
        if (d < 0) return -1;
        v = v * 16 + d;
    }
    return v;
}

/* Register at reg of d, or NULL when it is not one; *writable tells whether 06 may write it. */
static short *reg_of(struct dev *d, int reg, int *writable)
{
    static short info[4];
    info[0] = 0x0120; info[1] = 3; info[2] = (short)d->ch; info[3] = 0x0123;
    *writable = 1;
    if (reg >= 0x0010 && reg < 0x0010 + d->ch) return &d->set[reg - 0x0010];
    if (reg >= 0x0040 && reg < 0x0040 + d->ch) return &d->alarm[reg - 0x0040];
    if (reg >= 0x0140 && reg < 0x0140 + d->ch) return &d->hyst[reg - 0x0140];
    *writable = 0;
    if (reg >= 0x0000 && reg < d->ch) return &d->value[reg];
    if (reg >= 0xFF00 && reg <= 0xFF03) return &info[reg - 0xFF00];
    return NULL;
}

static void send_frame(int fd, const unsigned char *b, int n)
{
    char out[600];
    int sum = 0, k = 0;
    out[k++] = ':';
    for (int i = 0; i < n; i++) { k += sprintf(out + k, "%02X", b[i]); sum += b[i]; }
    k += sprintf(out + k, "%02X\r\n", (-sum) & 0xFF);
    if (write(fd, out, k) != k) perror("write");
}

static void answer(int fd, const char *line)
{
    int len = strlen(line);
    unsigned char b[256];
    int n = 0, sum = 0;
    if (line[0] != ':' || len < 9 || (len - 1) % 2) return;
    for (int i = 1; i < len; i += 2) {
        int v = hex(line + i, 2);
        if (v < 0) return;
        b[n++] = v; sum += v;
    }
    if (sum & 0xFF) return;                       /* wrong LRC */
    n--;
    struct dev *d = NULL;
    for (int i = 0; i < ndev; i++) if (devs[i].adr == b[0]) d = &devs[i];
    if (!d) return;                               /* another address */
    int fn = b[1], reg = n >= 4 ? b[2] << 8 | b[3] : -1, arg = n >= 6 ? b[4] << 8 | b[5] : -1, w;
    unsigned char r[256] = { b[0], fn };
    if (fn == 3 && n == 6 && arg >= 1 && arg <= 64) {
        r[2] = arg * 2;
        for (int i = 0; i < arg; i++)             /* all within one range */
            if (!reg_of(d, reg + i, &w) || (reg + i) >> 4 != reg >> 4) goto bad;
        for (int i = 0; i < arg; i++) {
            short *p = reg_of(d, reg + i, &w);
            if (reg + i < d->ch) {                /* a measured value moves towards its setpoint */
                if (*p < d->set[reg + i]) (*p)++;
                else if (*p > d->set[reg + i]) (*p)--;
            }
            r[3 + 2 * i] = (unsigned short)*p >> 8;
            r[4 + 2 * i] = *p & 0xFF;
        }
        send_frame(fd, r, 3 + 2 * arg);
        return;
    }
    if (fn == 6 && n == 6) {
        short *p = reg_of(d, reg, &w);
        if (!p || !w) goto bad;
        *p = (short)arg;
        fprintf(stderr, "trid_sim: %d writes %04X = %d\n", d->adr, reg, *p);
        send_frame(fd, b, 6);
        return;
    }
bad:
    r[1] = fn | 0x80;
    r[2] = fn == 3 || fn == 6 ? 2 : 1;
    send_frame(fd, r, 3);
}

int main(int argc, char **argv)
{
    link_path = getenv("TRID_PORT") ? getenv("TRID_PORT") : "/dev/ttyUSB0";
    for (int i = 1; i < argc && ndev < 32; i++) {
        struct dev *d = &devs[ndev++];
        if (sscanf(argv[i], "%d:%d", &d->adr, &d->ch) != 2 || (d->ch != 1 && d->ch != 2 && d->ch != 4)) {
            fprintf(stderr, "usage: trid_sim ADDRESS:CHANNELS ...  (channels 1, 2 or 4)\n");
            return 2;
        }
        for (int c = 0; c < 4; c++) {
            d->value[c] = 200 + 10 * c; d->set[c] = 250; d->alarm[c] = 300; d->hyst[c] = 15;
        }
    }
    int m = posix_openpt(O_RDWR | O_NOCTTY);
    if (m < 0 || grantpt(m) || unlockpt(m)) { perror("pty"); return 1; }
    /* Kept open so reads on the master do not fail while the program has the port closed. */
    int s = open(ptsname(m), O_RDWR | O_NOCTTY);
    struct termios t;
    tcgetattr(s, &t);
    cfmakeraw(&t);
    tcsetattr(s, TCSANOW, &t);
    unlink(link_path);
    if (symlink(ptsname(m), link_path)) { perror(link_path); return 1; }
    signal(SIGTERM, quit);
    signal(SIGINT, quit);
    fprintf(stderr, "trid_sim: %s -> %s\n", link_path, ptsname(m));

    char line[600];
    int k = 0;
    for (;;) {
        char c;
        if (read(m, &c, 1) != 1) { usleep(10000); continue; }
        if (c == ':') k = 0;
        if (c == '\n' || k >= (int)sizeof line - 1) {
            line[k] = 0;
            if (k && line[k - 1] == '\r') line[k - 1] = 0;
            answer(m, line);
            k = 0;
        } else line[k++] = c;
    }
}
