/*
 * Viewer stand-in for tsfile2u on Linux: a plain program, not a player. It receives the TS
 * bytes the way the client's send type delivers them and appends them to a file.
 *
 *   tsviewer udp PORT OUT [ADDRESS]   receives UDP datagrams on ADDRESS:PORT
 *   tsviewer tcp PORT OUT [ADDRESS]   accepts TCP connections on ADDRESS:PORT, one after another
 *   tsviewer pipe N OUT               creates the FIFO for \\.\pipe\BonDriver_PipeNN and reads it
 *
 * ADDRESS defaults to 127.0.0.1. The FIFO is PIPE_DIR/BonDriver_PipeNN, the folder the kernel32
 * stand-in (stubs/kernel32.c) maps named pipes to. Every chunk goes to OUT with write(2) at
 * once, so nothing is lost when the program is killed; it runs until killed (SIGTERM also
 * removes the FIFO).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <fcntl.h>
#include <signal.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <netinet/in.h>
#include <sys/socket.h>
#include <sys/stat.h>

#define PIPE_DIR "/tmp/tsfile2u_pipe"

static int out = -1;
static char fifo[256];

static void die(const char *what)
{
	perror(what);
	exit(1);
}

static void on_signal(int sig)
{
	if (fifo[0]) unlink(fifo);
	_exit(0);
}

/* Reads fd until end or error, appending to the output file. */
static void copy(int fd, int datagrams)
{
	char buf[65536];
	ssize_t n;

	for (;;) {
		n = datagrams ? recv(fd, buf, sizeof buf, 0) : read(fd, buf, sizeof buf);
		if (n < 0 && errno == EINTR) continue;
		if (n <= 0) return;
		if (write(out, buf, (size_t)n) != n) die("write");
	}
}

static int listen_on(int type, const char *address, int port)
{
	struct sockaddr_in sa;
	int one = 1, fd = socket(AF_INET, type, 0);

	if (fd < 0) die("socket");
	memset(&sa, 0, sizeof sa);
	sa.sin_family = AF_INET;
	sa.sin_port = htons((unsigned short)port);
	if (inet_pton(AF_INET, address, &sa.sin_addr) != 1) {
		fprintf(stderr, "bad address %s\n", address);
		exit(2);
	}
	setsockopt(fd, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
	if (bind(fd, (struct sockaddr *)&sa, sizeof sa) < 0) die("bind");
	if (type == SOCK_STREAM && listen(fd, 4) < 0) die("listen");
	return fd;
}

int main(int argc, char **argv)
{
	const char *mode, *address;
	int n, fd;

	if (argc < 4) {
		fprintf(stderr, "usage: tsviewer udp|tcp PORT OUT [ADDRESS] | tsviewer pipe N OUT\n");
		return 2;
	}
	mode = argv[1];
	n = atoi(argv[2]);
	address = argc > 4 ? argv[4] : "127.0.0.1";
	out = open(argv[3], O_WRONLY | O_CREAT | O_APPEND, 0644);
	if (out < 0) die(argv[3]);
	signal(SIGTERM, on_signal);
	signal(SIGINT, on_signal);

	if (strcmp(mode, "udp") == 0) {
		fd = listen_on(SOCK_DGRAM, address, n);
		for (;;) copy(fd, 1);
	} else if (strcmp(mode, "tcp") == 0) {
		fd = listen_on(SOCK_STREAM, address, n);
		for (;;) {
			int c = accept(fd, NULL, NULL);
			if (c < 0) continue;
			copy(c, 0);
			close(c);
		}
	} else if (strcmp(mode, "pipe") == 0) {
		mkdir(PIPE_DIR, 0777);
		snprintf(fifo, sizeof fifo, "%s/BonDriver_Pipe%02d", PIPE_DIR, n);
		unlink(fifo);
		if (mkfifo(fifo, 0600) < 0) die(fifo);
		/* Read and write: the FIFO then never reports an end when a client closes it. */
		fd = open(fifo, O_RDWR);
		if (fd < 0) die(fifo);
		for (;;) copy(fd, 0);
	}
	fprintf(stderr, "unknown mode %s\n", mode);
	return 2;
}
