/* Part of the MeterDevice stand-in (a test helper that plays the meter). NOT part of the program.
 *
 * libptymodem.so, preloaded into the mono that runs the program (LD_PRELOAD=.../libptymodem.so).
 * Mono 6.8's SerialPort.Open sets DTR and RTS through TIOCMGET/TIOCMSET, and lets a
 * pseudo-terminal pass only when that fails with EINVAL; Linux since 2.6.39 answers ENOTTY, so
 * Open throws "Inappropriate ioctl for device" on every pty. A real CDC-ACM port has modem lines;
 * here the modem-line ioctls on a terminal that lacks them succeed as no-ops (lines read as
 * DTR|RTS|CTS|DSR|CD). Every other ioctl, and every fd that does have modem lines, is untouched.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY && isatty(fd) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
        errno = 0;
        return 0;
    }
    return rc;
}
