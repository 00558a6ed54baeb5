/* ptyshim: stand-in helper (LD_PRELOAD) so Mono's SerialPort can open the device stand-in's pseudo-terminal: the modem-line ioctls a pty refuses with ENOTTY succeed. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

typedef int (*ioctl_fn)(int, unsigned long, ...);

int ioctl(int fd, unsigned long req, ...)
{
	static ioctl_fn real;
	va_list ap;
	void *arg;
	int r;

	va_start(ap, req);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real) real = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");
	r = real(fd, req, arg);
	if (r == -1 && errno == ENOTTY) {
		switch (req) {
		case TIOCMGET:	/* set_signal/get_signals read the modem lines first */
			if (arg) *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
			return 0;
		case TIOCMSET: case TIOCMBIS: case TIOCMBIC:	/* setting DTR/RTS */
			return 0;
		}
	}
	return r;
}
