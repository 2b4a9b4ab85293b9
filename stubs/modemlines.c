/* Stand-in for the serial cable's modem lines (DTR, RTS, CTS, DSR, CD).
 * A pseudo-terminal has none, so Mono's SerialPort fails when it sets them.
 * Preloaded (LD_PRELOAD) into the program and the tests, this answers
 * TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC itself when the real ioctl refuses them
 * with ENOTTY or EINVAL, keeping the lines' state per process; every other
 * request goes to the real ioctl.
 * Build: gcc -shared -fPIC -o modemlines.so modemlines.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines = TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int ret;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	ret = real_ioctl(fd, request, arg);
	if (ret == -1 && (errno == ENOTTY || errno == EINVAL)) {
		int *bits = (int *)arg;
		switch (request) {
		case TIOCMGET: *bits = lines; return 0;
		case TIOCMSET: lines = *bits; return 0;
		case TIOCMBIS: lines |= *bits; return 0;
		case TIOCMBIC: lines &= ~*bits; return 0;
		}
	}
	return ret;
}
