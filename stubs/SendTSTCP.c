/*
 * Stand-in for SendTSTCP.dll (Windows, third-party), for Mono on Linux.
 * Mapped in place of SendTSTCP.dll by the dllmap in each exe's .config.
 * Sends the raw TS bytes it is given over TCP to the registered address:port (no framing).
 * One thread per handle connects (and reconnects) and writes the queue out. AddSendDataDLL
 * copies and queues the data; while connected it returns once the queue is written, so data
 * handed over is sent and a later ClearSendBuffDLL or StopSendDLL drops nothing of it.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <pthread.h>
#include <netdb.h>
#include <sys/socket.h>

#define MAX_ID 64

struct chunk { struct chunk *next; uint32_t size; uint8_t data[]; };

struct sender {
	int used, running, fd, busy;
	char ip[64], port[8];
	struct chunk *head, *tail;
	pthread_t thread;
	pthread_mutex_t lock;
	pthread_cond_t cond, idle;
};

static struct sender senders[MAX_ID];
static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;

static struct sender *get(int id)
{
	return (id >= 0 && id < MAX_ID && senders[id].used) ? &senders[id] : NULL;
}

static void clear_queue(struct sender *s)
{
	while (s->head) {
		struct chunk *c = s->head;
		s->head = c->next;
		free(c);
	}
	s->tail = NULL;
	pthread_cond_broadcast(&s->idle);
}

static int connect_to(const char *ip, const char *port)
{
	struct addrinfo hints = { 0 }, *res, *r;
	int fd = -1;
	hints.ai_socktype = SOCK_STREAM;
	hints.ai_flags = AI_NUMERICHOST;
	if (getaddrinfo(ip, port, &hints, &res) != 0) return -1;
	for (r = res; r && fd < 0; r = r->ai_next) {
		fd = socket(r->ai_family, r->ai_socktype, r->ai_protocol);
		if (fd >= 0 && connect(fd, r->ai_addr, r->ai_addrlen) != 0) {
			close(fd);
			fd = -1;
		}
	}
	freeaddrinfo(res);
	return fd;
}

/* Connects while running, then writes queued chunks in order; on a write error it reconnects. */
static void *send_thread(void *arg)
{
	struct sender *s = arg;
	pthread_mutex_lock(&s->lock);
	while (s->running) {
		if (s->fd < 0) {
			char ip[64], port[8];
			int fd;
			strcpy(ip, s->ip);
			strcpy(port, s->port);
			pthread_mutex_unlock(&s->lock);
			fd = connect_to(ip, port);
			if (fd < 0) usleep(200000);
			pthread_mutex_lock(&s->lock);
			if (fd >= 0 && !s->running) close(fd);
			else s->fd = fd;
			continue;
		}
		if (!s->head) {
			pthread_cond_wait(&s->cond, &s->lock);
			continue;
		}
		struct chunk *c = s->head;
		int fd = s->fd;
		size_t done = 0, size = c->size;
		s->head = c->next;
		if (!s->head) s->tail = NULL;
		s->busy = 1;
		pthread_mutex_unlock(&s->lock);
		while (done < size) {
			ssize_t n = send(fd, c->data + done, size - done, MSG_NOSIGNAL);
			if (n <= 0) break;
			done += (size_t)n;
		}
		free(c);
		pthread_mutex_lock(&s->lock);
		s->busy = 0;
		if (done < size && s->fd == fd) {
			close(fd);
			s->fd = -1;
		}
		pthread_cond_broadcast(&s->idle);
	}
	if (s->fd >= 0) { close(s->fd); s->fd = -1; }
	pthread_mutex_unlock(&s->lock);
	return NULL;
}

/* Returns a handle >= 0, or -1 when none is free. */
int InitializeDLL(void)
{
	int id;
	pthread_mutex_lock(&table_lock);
	for (id = 0; id < MAX_ID && senders[id].used; id++);
	if (id < MAX_ID) {
		memset(&senders[id], 0, sizeof senders[id]);
		senders[id].used = 1;
		senders[id].fd = -1;
		pthread_mutex_init(&senders[id].lock, NULL);
		pthread_cond_init(&senders[id].cond, NULL);
		pthread_cond_init(&senders[id].idle, NULL);
	}
	pthread_mutex_unlock(&table_lock);
	return id < MAX_ID ? id : -1;
}

uint32_t StopSendDLL(int id)
{
	struct sender *s = get(id);
	int running;
	if (!s) return 0;
	pthread_mutex_lock(&s->lock);
	running = s->running;
	s->running = 0;
	if (s->fd >= 0) shutdown(s->fd, SHUT_RDWR);
	pthread_cond_signal(&s->cond);
	pthread_cond_broadcast(&s->idle);
	pthread_mutex_unlock(&s->lock);
	if (running) pthread_join(s->thread, NULL);
	pthread_mutex_lock(&s->lock);
	clear_queue(s);
	pthread_mutex_unlock(&s->lock);
	return 1;
}

uint32_t UnInitializeDLL(int id)
{
	if (!StopSendDLL(id)) return 0;
	pthread_mutex_lock(&table_lock);
	senders[id].used = 0;
	pthread_mutex_unlock(&table_lock);
	return 1;
}

/* ip is UTF-16 (CharSet.Unicode): 2-byte units, ended by 0. Only one destination is kept. */
uint32_t AddSendAddrDLL(int id, const uint16_t *ip, uint32_t port)
{
	struct sender *s = get(id);
	char buf[64];
	int i;
	if (!s || !ip || port == 0 || port > 65535) return 0;
	for (i = 0; ip[i] && i < (int)sizeof buf - 1; i++) {
		if (ip[i] > 0x7f) return 0;
		buf[i] = (char)ip[i];
	}
	buf[i] = 0;
	pthread_mutex_lock(&s->lock);
	strcpy(s->ip, buf);
	snprintf(s->port, sizeof s->port, "%u", port);
	pthread_mutex_unlock(&s->lock);
	return 1;
}

uint32_t ClearSendAddrDLL(int id)
{
	struct sender *s = get(id);
	if (!s) return 0;
	pthread_mutex_lock(&s->lock);
	s->ip[0] = 0;
	pthread_mutex_unlock(&s->lock);
	return 1;
}

uint32_t StartSendDLL(int id)
{
	struct sender *s = get(id);
	uint32_t ret = 1;
	if (!s) return 0;
	pthread_mutex_lock(&s->lock);
	if (s->ip[0] == 0) ret = 0;
	else if (!s->running) {
		s->running = 1;
		if (pthread_create(&s->thread, NULL, send_thread, s) != 0) s->running = 0, ret = 0;
	}
	pthread_mutex_unlock(&s->lock);
	return ret;
}

/* Copies the data (valid only during the call) and queues it, also while not yet connected;
 * while connected, waits until the queue is written. 1 = queued, 0 = bad handle or not started. */
uint32_t AddSendDataDLL(int id, const uint8_t *data, uint32_t size)
{
	struct sender *s = get(id);
	struct chunk *c;
	uint32_t ret = 0;
	if (!s || !data || !(c = malloc(sizeof *c + size))) return 0;
	c->next = NULL;
	c->size = size;
	memcpy(c->data, data, size);
	pthread_mutex_lock(&s->lock);
	if (s->running) {
		if (s->tail) s->tail->next = c;
		else s->head = c;
		s->tail = c;
		c = NULL;
		ret = 1;
		pthread_cond_signal(&s->cond);
		while (s->running && s->fd >= 0 && (s->head || s->busy)) pthread_cond_wait(&s->idle, &s->lock);
	}
	pthread_mutex_unlock(&s->lock);
	free(c);
	return ret;
}

uint32_t ClearSendBuffDLL(int id)
{
	struct sender *s = get(id);
	if (!s) return 0;
	pthread_mutex_lock(&s->lock);
	clear_queue(s);
	pthread_mutex_unlock(&s->lock);
	return 1;
}
