/* LD_PRELOAD shim for the device stand-in: Mono's SerialPort.Open always sets DTR through
 * TIOCMGET/TIOCMSET, which a pseudo-terminal refuses with ENOTTY. Where the real ioctl() fails that
 * way for the modem-line requests, this one reports success (TIOCMGET: no lines set). Everything
 * else goes to the real ioctl() unchanged. A real serial device needs none of this. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);

	if (real_ioctl == NULL)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

	result = real_ioctl(fd, request, arg);
	if ((result == -1) && (errno == ENOTTY)
		&& ((request == TIOCMGET) || (request == TIOCMSET) || (request == TIOCMBIS) || (request == TIOCMBIC)))
	{
		if (request == TIOCMGET)
			*(int *)arg = 0;
		return (0);
	}

	return (result);
}
