/*
 * Stand-in for the three-channel USB pulse-counter unit and its native driver library
 * (TUSBSCN3.DLL). It is not the real driver and talks to no hardware: each channel counts
 * pulses at a set rate, computed from a monotonic clock at the moment of each call.
 *
 * Settings, read at each Device_Open:
 *   CN3STUB_IDS    IDs at which a unit is attached, comma-separated (default "0")
 *   CN3STUB_RATES  pulses per second of ch 0, 1 and 2, comma-separated (default "1000,100,10")
 *
 * Build: gcc -shared -fPIC -o TUSBSCN3.DLL tusbscn3.c
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define NUM_CH 3
#define FIFO_LEN 512

typedef struct {
	int cycle;          /* ms, from Cycle_Set */
	int mode;           /* 0 free-running, 1 periodic, 2 logger */
	int running;
	double start;       /* seconds on the monotonic clock at Counter_Start */
	double stopped;     /* seconds at Counter_Stop; reads after it give the values of then */
	long cycles;        /* cycles ended and handled since Counter_Start */
	uint32_t latched;   /* mode 1: pulses of the last ended cycle */
	unsigned char flag; /* mode 1: a latched value waits to be read */
	uint32_t fifo[FIFO_LEN];
	int fifo_n;
} channel;

typedef struct {
	int open;
	double rate[NUM_CH];
	channel ch[NUM_CH];
} unit;

static unit units[16];

static double now_sec(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec + ts.tv_nsec / 1e9;
}

/* The 32-bit total after ms milliseconds of counting at rate pulses per second. */
static uint32_t total_at(double rate, double ms)
{
	return (uint32_t)(uint64_t)(rate * ms / 1000.0);
}

/* Milliseconds counted since Counter_Start, up to now or to Counter_Stop. */
static double elapsed_ms(const channel *c)
{
	return ((c->running ? now_sec() : c->stopped) - c->start) * 1000.0;
}

/* Brings a channel up to the present: latches ended cycles (mode 1) or pushes their totals
 * onto the FIFO (mode 2). */
static void update(unit *u, int ch)
{
	channel *c = &u->ch[ch];
	double rate = u->rate[ch];
	long ended;

	if (c->mode == 0 || c->cycle == 0)
		return;
	ended = (long)(elapsed_ms(c) / c->cycle);
	if (ended <= c->cycles)
		return;
	if (c->mode == 1) {
		c->latched = total_at(rate, (double)ended * c->cycle) - total_at(rate, (double)(ended - 1) * c->cycle);
		c->flag = 1;
	} else {
		for (long k = c->cycles + 1; k <= ended && c->fifo_n < FIFO_LEN; k++)
			c->fifo[c->fifo_n++] = total_at(rate, (double)k * c->cycle);
	}
	c->cycles = ended;
}

static uint32_t total_now(unit *u, int ch)
{
	return total_at(u->rate[ch], elapsed_ms(&u->ch[ch]));
}

/* Checks id and ch, brings the channel up to date and hands back its unit. */
static short get(short id, unsigned char ch, unit **u)
{
	if (id < 0 || id > 15)
		return 1;
	if (!units[id].open)
		return 7;
	if (ch >= NUM_CH)
		return 8;
	*u = &units[id];
	update(*u, ch);
	return 0;
}

static void stop(unit *u, int ch)
{
	channel *c = &u->ch[ch];
	if (c->running) {
		update(u, ch);
		c->stopped = now_sec();
		c->running = 0;
	}
}

short Tusbs03cn3_Device_Open(short id)
{
	const char *ids = getenv("CN3STUB_IDS");
	const char *rates = getenv("CN3STUB_RATES");
	const double def_rate[NUM_CH] = { 1000, 100, 10 };
	char *p;
	int attached = 0;

	if (id < 0 || id > 15)
		return 1;
	if (units[id].open)
		return 3;
	for (p = (char *)(ids ? ids : "0"); *p; p++) {
		if (strtol(p, &p, 10) == id)
			attached = 1;
		if (!*p)
			break;
	}
	if (!attached)
		return 6;
	memset(&units[id], 0, sizeof(unit));
	p = (char *)rates;
	for (int i = 0; i < NUM_CH; i++) {
		units[id].rate[i] = def_rate[i];
		if (p && *p) {
			units[id].rate[i] = strtod(p, &p);
			if (*p == ',')
				p++;
		}
	}
	units[id].open = 1;
	return 0;
}

void Tusbs03cn3_Device_Close(short id)
{
	if (id < 0 || id > 15 || !units[id].open)
		return;
	for (int i = 0; i < NUM_CH; i++)
		stop(&units[id], i);
	units[id].open = 0;
}

short Tusbs03cn3_Cycle_Set(short id, unsigned char ch, int Time)
{
	unit *u;
	short ret = get(id, ch, &u);
	if (ret)
		return ret;
	if (Time < 0 || Time > 65536)
		return 8;
	u->ch[ch].cycle = Time;
	return 0;
}

short Tusbs03cn3_Counter_Start(short id, unsigned char ch, unsigned char Mode)
{
	unit *u;
	channel *c;
	short ret = get(id, ch, &u);
	if (ret)
		return ret;
	c = &u->ch[ch];
	if (Mode > 2 || (Mode != 0 && c->cycle == 0))
		return 8;
	c->mode = Mode;
	c->running = 1;
	c->start = now_sec();
	c->cycles = 0;
	c->flag = 0;
	c->latched = 0;
	c->fifo_n = 0;
	return 0;
}

short Tusbs03cn3_Counter_Stop(short id, unsigned char ch)
{
	unit *u;
	short ret = get(id, ch, &u);
	if (ret)
		return ret;
	stop(u, ch);
	return 0;
}

short Tusbs03cn3_Status_Read(short id, unsigned char ch, unsigned char *UpdateChk)
{
	unit *u;
	short ret = get(id, ch, &u);
	if (ret)
		return ret;
	*UpdateChk = u->ch[ch].flag;
	return 0;
}

short Tusbs03cn3_Counter_Read(short id, unsigned char ch, int *DataH, int *DataL)
{
	unit *u;
	uint32_t v;
	short ret = get(id, ch, &u);
	if (ret)
		return ret;
	v = u->ch[ch].mode == 1 ? u->ch[ch].latched : total_now(u, ch);
	*DataH = v >> 16;
	*DataL = v & 0xFFFF;
	u->ch[ch].flag = 0;
	return 0;
}

short Tusbs03cn3_Fifo_Cnt(short id, unsigned char ch, short *Cnt)
{
	unit *u;
	short ret = get(id, ch, &u);
	if (ret)
		return ret;
	*Cnt = (short)u->ch[ch].fifo_n;
	return 0;
}

short Tusbs03cn3_Fifo_Read(short id, unsigned char ch, short *Leng, int *DataH, int *DataL)
{
	unit *u;
	channel *c;
	int n;
	short ret = get(id, ch, &u);
	if (ret)
		return ret;
	c = &u->ch[ch];
	n = *Leng < 0 ? 0 : (*Leng < c->fifo_n ? *Leng : c->fifo_n);
	for (int i = 0; i < n; i++) {
		DataH[i] = c->fifo[i] >> 16;
		DataL[i] = c->fifo[i] & 0xFFFF;
	}
	memmove(c->fifo, c->fifo + n, (c->fifo_n - n) * sizeof(uint32_t));
	c->fifo_n -= n;
	*Leng = (short)n;
	return 0;
}
