/*
 * AHid.c - stand-in for AHid.dll (the vendor's USB HID library) together with the CAN Master device behind it.
 *
 * It lets the CAN Master Config Tool run without the real library and without hardware, as
 * shared/device-protocol.md ("The stand-in") describes:
 *   - exports the AHid_* functions with the cdecl signatures of the DllImports in src/MainWindow.xaml.cs;
 *   - simulates one CAN Master (VID 0x2DAB, PID 0xC028) that is always attached; it does no USB I/O;
 *   - holds no licence: AHid_Init keeps the window it is given and answers AHID_LICENSE_ERROR whatever the licence
 *     bytes, so the application's licence check stays in force (the app shows "Licence error" and stays disconnected);
 *     the other exports still simulate the device;
 *   - keeps the last WT_GEN body and the 18 WT_SENS_BLOCK bodies in memory and answers RD_GEN / RD_SENS_BLOCK from them;
 *   - answers firmware 1.0.0 and a fixed serial number;
 *   - answers the '$1' status request from the stored blocks against the IDs of a small simulated bus;
 *   - while scanning ('$0' [2] = 1) a timer thread sends a '$2' frame of that bus every 100 ms, its data changing over time.
 * Each reply is queued and announced with PostMessage(hwnd, AHID_DATARECEIVED, pipe, 0); AHid_Read takes the oldest.
 *
 * Build: x86_64-w64-mingw32-gcc -shared -o AHid.dll stubs/AHid/AHid.c
 */
#define _WIN32_WINNT 0x0600
#include <windows.h>
#include <string.h>

#define AHID_EXPORT __declspec(dllexport)

/* AHid.h values */
#define AHID_DATARECEIVED      (WM_USER + 101)
#define AHID_REP_TYPE_INT_IN   0
#define AHID_REP_TYPE_INT_OUT  1
#define AHID_REP_TYPE_FEATURE  2
#define AHID_OK                0
#define AHID_ATTACHED          1
#define AHID_REMOVED           2
#define AHID_NOT_LISTED        3
#define AHID_IO_ERROR          4
#define AHID_NOT_INITIALIZED   5
#define AHID_LICENSE_ERROR     6
#define AHID_OTHER_ERROR       7
#define AHID_WRONG_PARAMETER   8

/* the simulated device */
#define DEVICE_VID   0x2DAB
#define DEVICE_PID   0xC028
#define REP_SIZE     64
#define SLOTS        18
#define MAX_PIPES    8
#define QUEUE_LEN    256
#define FW_MAJOR     1
#define FW_MINOR     0
#define FW_PATCH     0
static const char SERIAL[] = "CM0000012345";

/* OpModes (byte [2] of a '$3' request) */
#define WT_GEN         'a'
#define WT_SENS_BLOCK  'b'
#define RD_GEN         'c'
#define RD_SENS_BLOCK  'd'
#define RD_SERIAL      'e'

/* the simulated bus: port 1 = CAN-V, 2 = CAN */
static const struct { unsigned char port, ext, len; unsigned int id; } BUS[] = {
    { 1, 0, 8, 0x0F6 },
    { 1, 0, 8, 0x3E9 },
    { 1, 1, 8, 0x18FF2501 },
    { 2, 0, 6, 0x1A0 },
    { 2, 1, 8, 0x0CF00400 },
};
#define BUS_LEN ((int)(sizeof(BUS) / sizeof(BUS[0])))

static SRWLOCK lock = SRWLOCK_INIT;
static HWND host;
static int initialised;
static unsigned char pipe_used[MAX_PIPES + 1];    /* pipe handles are 1..MAX_PIPES */
static unsigned char pipe_type[MAX_PIPES + 1];
static int in_pipe;                               /* the INT_IN pipe that receives the replies */

static unsigned char gen[REP_SIZE];               /* last WT_GEN report */
static unsigned char blocks[SLOTS][REP_SIZE];     /* last WT_SENS_BLOCK report of each slot */
static unsigned char queue[QUEUE_LEN][REP_SIZE];
static int q_head, q_count;
static volatile LONG scanning;
static DWORD start_ms;

static unsigned int get_u32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (unsigned int)p[3] << 24; }
static void put_u32(unsigned char *p, unsigned int v) { p[0] = v & 0xFF; p[1] = (v >> 8) & 0xFF; p[2] = (v >> 16) & 0xFF; p[3] = v >> 24; }

/* Queues one reply and announces it. Call with the lock held. */
static void send_reply(const unsigned char *report)
{
    if (!in_pipe || q_count == QUEUE_LEN)
        return;
    memcpy(queue[(q_head + q_count) % QUEUE_LEN], report, REP_SIZE);
    q_count++;
    PostMessage(host, AHID_DATARECEIVED, (WPARAM)in_pipe, 0);
}

/* '$1': slot s is active when its stored source and message ID match a message of the simulated bus. */
static void reply_status(void)
{
    unsigned char r[REP_SIZE] = { '$', '1' };
    for (int s = 0; s < SLOTS; s++)
        for (int b = 0; b < BUS_LEN; b++)
            if (blocks[s][4] == BUS[b].port && get_u32(&blocks[s][5]) == BUS[b].id)
                r[2 + s] = 1;
    send_reply(r);
}

/* '$3': write or read the configuration, or read the serial number. */
static void handle_config(const unsigned char *req)
{
    unsigned char r[REP_SIZE] = { '$', '3', req[2], req[3] };
    int slot = req[3];

    switch (req[2]) {
    case WT_GEN:
        memcpy(gen, req, REP_SIZE);
        break;
    case WT_SENS_BLOCK:
        if (slot < SLOTS)
            memcpy(blocks[slot], req, REP_SIZE);
        break;
    case RD_GEN:
        memcpy(r + 4, gen + 4, REP_SIZE - 4);
        send_reply(r);
        break;
    case RD_SENS_BLOCK:
        if (slot < SLOTS) {
            memcpy(r + 4, blocks[slot] + 4, REP_SIZE - 4);
            send_reply(r);
        }
        break;
    case RD_SERIAL:
        memcpy(r + 3, SERIAL, sizeof(SERIAL) - 1);
        send_reply(r);
        break;
    }
}

/* One request from the host. Call with the lock held. */
static void handle_request(const unsigned char *req)
{
    if (req[0] != '$')
        return;
    switch (req[1]) {
    case '0':                                     /* start / stop scanning; [3], [4] baud indexes (not simulated) */
        InterlockedExchange(&scanning, req[2] == 1);
        break;
    case '1':
        reply_status();
        break;
    case '3':
        handle_config(req);
        break;
    case '5': {
        unsigned char r[REP_SIZE] = { '$', '5', FW_MAJOR, FW_MINOR, FW_PATCH };
        send_reply(r);
        break;
    }
    case '8':                                     /* store configuration: it is kept in memory already */
        break;
    }
}

/* Every 100 ms while scanning: the next message of the simulated bus as a '$2' frame. */
static DWORD WINAPI scan_thread(LPVOID arg)
{
    unsigned int tick = 0;
    (void)arg;
    for (;;) {
        Sleep(100);
        if (!scanning)
            continue;
        tick++;
        int b = tick % BUS_LEN;
        unsigned char r[REP_SIZE] = { '$', '2', BUS[b].port, BUS[b].ext };
        put_u32(&r[4], BUS[b].id);
        r[8] = BUS[b].len;
        for (int i = 0; i < BUS[b].len; i++)
            r[9 + i] = (unsigned char)((BUS[b].id >> (8 * (i % 4))) ^ (i * 17)); /* steady bytes ... */
        r[9] = (unsigned char)tick;                                             /* ... a counter */
        r[10] = (unsigned char)(tick / 10);                                     /* ... and a slow one */
        put_u32(&r[17], GetTickCount() - start_ms);

        AcquireSRWLockExclusive(&lock);
        send_reply(r);
        ReleaseSRWLockExclusive(&lock);
    }
    return 0;
}

static int valid_pipe(int pipe, int type)
{
    return pipe >= 1 && pipe <= MAX_PIPES && pipe_used[pipe] && pipe_type[pipe] == type;
}

AHID_EXPORT int __cdecl AHid_Init(int wnd, unsigned char *licence)
{
    HWND hwnd = (HWND)(INT_PTR)wnd;
    (void)licence;                                /* no licence is held: every licence is refused */
    if (!IsWindow(hwnd))
        return AHID_WRONG_PARAMETER;

    AcquireSRWLockExclusive(&lock);
    host = hwnd;
    if (!initialised) {
        HANDLE thread;
        initialised = 1;
        start_ms = GetTickCount();
        thread = CreateThread(NULL, 0, scan_thread, NULL, 0, NULL);
        if (thread)
            CloseHandle(thread);
    }
    ReleaseSRWLockExclusive(&lock);
    return AHID_LICENSE_ERROR;
}

AHID_EXPORT int __cdecl AHid_Register(int *pipe, unsigned int vid, unsigned int pid, int mi,
                                      unsigned char rep_id, unsigned char rep_len, unsigned char rep_type)
{
    int result = AHID_OTHER_ERROR;
    (void)mi;
    (void)rep_id;
    if (!initialised)
        return AHID_NOT_INITIALIZED;
    if (!pipe || rep_type > AHID_REP_TYPE_FEATURE || rep_len == 0 || rep_len > REP_SIZE)
        return AHID_WRONG_PARAMETER;
    if (vid != DEVICE_VID || pid != DEVICE_PID)
        return AHID_NOT_LISTED;

    AcquireSRWLockExclusive(&lock);
    for (int p = 1; p <= MAX_PIPES; p++) {
        if (!pipe_used[p]) {
            pipe_used[p] = 1;
            pipe_type[p] = rep_type;
            if (rep_type == AHID_REP_TYPE_INT_IN)
                in_pipe = p;
            *pipe = p;
            result = AHID_OK;
            break;
        }
    }
    ReleaseSRWLockExclusive(&lock);
    return result;
}

AHID_EXPORT int __cdecl AHid_Deregister(int pipe)
{
    int result = AHID_WRONG_PARAMETER;
    AcquireSRWLockExclusive(&lock);
    if (pipe >= 1 && pipe <= MAX_PIPES && pipe_used[pipe]) {
        pipe_used[pipe] = 0;
        if (pipe == in_pipe) {
            in_pipe = 0;
            q_count = 0;
            InterlockedExchange(&scanning, 0);
        }
        result = AHID_OK;
    }
    ReleaseSRWLockExclusive(&lock);
    return result;
}

AHID_EXPORT int __cdecl AHid_Write(int pipe, unsigned char *buffer, unsigned int to_write, unsigned int *written)
{
    unsigned char req[REP_SIZE] = { 0 };
    int result = AHID_WRONG_PARAMETER;
    if (!buffer || !written || to_write == 0)
        return AHID_WRONG_PARAMETER;
    memcpy(req, buffer, to_write < REP_SIZE ? to_write : REP_SIZE);

    AcquireSRWLockExclusive(&lock);
    if (valid_pipe(pipe, AHID_REP_TYPE_INT_OUT)) {
        handle_request(req);
        *written = to_write;
        result = AHID_OK;
    }
    ReleaseSRWLockExclusive(&lock);
    return result;
}

AHID_EXPORT int __cdecl AHid_Read(int pipe, unsigned char *buffer, unsigned int to_read, unsigned int *read)
{
    int result = AHID_WRONG_PARAMETER;
    if (!buffer || !read)
        return AHID_WRONG_PARAMETER;
    *read = 0;

    AcquireSRWLockExclusive(&lock);
    if (valid_pipe(pipe, AHID_REP_TYPE_INT_IN)) {
        result = AHID_OTHER_ERROR;                /* nothing queued */
        if (q_count > 0) {
            unsigned int n = to_read < REP_SIZE ? to_read : REP_SIZE;
            memcpy(buffer, queue[q_head], n);
            q_head = (q_head + 1) % QUEUE_LEN;
            q_count--;
            *read = n;
            result = AHID_OK;
        }
    }
    ReleaseSRWLockExclusive(&lock);
    return result;
}

/* The simulated device never comes or goes: no WM_DEVICECHANGE changes its state. */
AHID_EXPORT int __cdecl AHid_Attached(int pipe, WPARAM wparam, LPARAM lparam)
{
    (void)wparam;
    (void)lparam;
    if (!initialised)
        return AHID_NOT_INITIALIZED;
    return (pipe >= 1 && pipe <= MAX_PIPES && pipe_used[pipe]) ? AHID_OK : AHID_WRONG_PARAMETER;
}

/* The device is always present. */
AHID_EXPORT int __cdecl AHid_Find(int pipe)
{
    if (!initialised)
        return AHID_NOT_INITIALIZED;
    return (pipe >= 1 && pipe <= MAX_PIPES && pipe_used[pipe]) ? AHID_OK : AHID_WRONG_PARAMETER;
}

/* Input reports arrive by themselves here; a request has nothing more to fetch. */
AHID_EXPORT int __cdecl AHid_Request(int pipe)
{
    if (!initialised)
        return AHID_NOT_INITIALIZED;
    return valid_pipe(pipe, AHID_REP_TYPE_INT_IN) ? AHID_OK : AHID_WRONG_PARAMETER;
}

AHID_EXPORT int __cdecl AHid_Info(void)
{
    return AHID_OK;
}
