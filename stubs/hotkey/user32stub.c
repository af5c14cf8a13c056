/*
 * Stand-in for user32.dll's RegisterHotKey / UnregisterHotKey (Windows only) under Mono on X11.
 * Mapped by a Mono dllmap in the program's .exe.config. Each registration grabs its key on the
 * root window through its own X connection and a thread that, on each press, posts WM_HOTKEY
 * (0x0312, wParam = id) to the registered window the way Mono's X11 driver posts messages.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <poll.h>
#include <pthread.h>
#include <stdlib.h>
#include <unistd.h>

#define WM_HOTKEY 0x0312

struct hotkey {
	struct hotkey *next;
	Display *dpy;
	Window hwnd;
	int id, mods, vk;
	KeyCode code;
	unsigned int mask, numlock;
	int pipe[2];
	pthread_t thread;
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct hotkey *hotkeys;
static XErrorHandler previous_handler;
static int handler_installed;
/* Errors on the stand-in's own connection are trapped; all others go on to Mono's handler. */
static __thread Display *trap_dpy;
static __thread int trapped;

static int error_handler(Display *d, XErrorEvent *e)
{
	if (d == trap_dpy) {
		trapped = 1;
		return 0;
	}
	return previous_handler ? previous_handler(d, e) : 0;
}

static KeySym vk_to_keysym(int vk)
{
	if (vk >= 'A' && vk <= 'Z')
		return XK_a + (vk - 'A');
	if (vk >= '0' && vk <= '9')
		return XK_0 + (vk - '0');
	if (vk >= 0x70 && vk <= 0x7B)
		return XK_F1 + (vk - 0x70);
	switch (vk) {
	case 0x09: return XK_Tab;
	case 0x0D: return XK_Return;
	case 0x1B: return XK_Escape;
	case 0x20: return XK_space;
	}
	return NoSymbol;
}

static unsigned int numlock_mask(Display *dpy)
{
	unsigned int mask = 0;
	KeyCode nl = XKeysymToKeycode(dpy, XK_Num_Lock);
	XModifierKeymap *map = XGetModifierMapping(dpy);
	for (int i = 0; i < 8 * map->max_keypermod; i++)
		if (nl && map->modifiermap[i] == nl)
			mask = 1u << (i / map->max_keypermod);
	XFreeModifiermap(map);
	return mask;
}

static void grab(struct hotkey *hk, int on)
{
	Window root = DefaultRootWindow(hk->dpy);
	unsigned int extra[4] = { 0, LockMask, hk->numlock, LockMask | hk->numlock };
	for (int i = 0; i < 4; i++) {
		if (on)
			XGrabKey(hk->dpy, hk->code, hk->mask | extra[i], root, False, GrabModeAsync, GrabModeAsync);
		else
			XUngrabKey(hk->dpy, hk->code, hk->mask | extra[i], root);
	}
	XSync(hk->dpy, False);
}

static void *listen_keys(void *arg)
{
	struct hotkey *hk = arg;
	struct pollfd fds[2] = { { ConnectionNumber(hk->dpy), POLLIN, 0 }, { hk->pipe[0], POLLIN, 0 } };
	Atom post = XInternAtom(hk->dpy, "_SWF_PostMessageAtom", False);
	trap_dpy = hk->dpy;
	for (;;) {
		while (XPending(hk->dpy)) {
			XEvent ev;
			XNextEvent(hk->dpy, &ev);
			if (ev.type != KeyPress)
				continue;
			XEvent msg = { 0 };
			msg.xclient.type = ClientMessage;
			msg.xclient.window = hk->hwnd;
			msg.xclient.message_type = post;
			msg.xclient.format = 32;
			msg.xclient.data.l[0] = (long)hk->hwnd;
			msg.xclient.data.l[1] = WM_HOTKEY;
			msg.xclient.data.l[2] = hk->id;
			msg.xclient.data.l[3] = ((long)hk->vk << 16) | hk->mods;
			XSendEvent(hk->dpy, hk->hwnd, False, NoEventMask, &msg);
			XFlush(hk->dpy);
		}
		if (poll(fds, 2, -1) < 0)
			continue;
		if (fds[1].revents)
			return NULL;
	}
}

int RegisterHotKey(void *hwnd, int id, int mods, int vk)
{
	KeySym sym = vk_to_keysym(vk);
	if (sym == NoSymbol)
		return 0;
	Display *dpy = XOpenDisplay(NULL);
	if (!dpy)
		return 0;
	struct hotkey *hk = calloc(1, sizeof *hk);
	hk->dpy = dpy;
	hk->hwnd = (Window)hwnd;
	hk->id = id;
	hk->mods = mods;
	hk->vk = vk;
	hk->code = XKeysymToKeycode(dpy, sym);
	hk->mask = (mods & 1 ? Mod1Mask : 0) | (mods & 2 ? ControlMask : 0) | (mods & 4 ? ShiftMask : 0) | (mods & 8 ? Mod4Mask : 0);
	hk->numlock = numlock_mask(dpy);

	pthread_mutex_lock(&lock);
	if (!handler_installed) {
		previous_handler = XSetErrorHandler(error_handler);
		handler_installed = 1;
	}
	pthread_mutex_unlock(&lock);

	trap_dpy = dpy;
	trapped = 0;
	grab(hk, 1);
	if (trapped || !hk->code || pipe(hk->pipe) != 0) {
		/* Another client holds the key (BadAccess), as Windows fails when it is taken. */
		grab(hk, 0);
		XCloseDisplay(dpy);
		trap_dpy = NULL;
		free(hk);
		return 0;
	}
	trap_dpy = NULL;

	pthread_mutex_lock(&lock);
	hk->next = hotkeys;
	hotkeys = hk;
	pthread_mutex_unlock(&lock);
	pthread_create(&hk->thread, NULL, listen_keys, hk);
	return 1;
}

int UnregisterHotKey(void *hwnd, int id)
{
	struct hotkey *hk, **p;
	pthread_mutex_lock(&lock);
	for (p = &hotkeys; (hk = *p) != NULL; p = &hk->next)
		if (hk->hwnd == (Window)hwnd && hk->id == id) {
			*p = hk->next;
			break;
		}
	pthread_mutex_unlock(&lock);
	if (!hk)
		return 0;
	if (write(hk->pipe[1], "q", 1) != 1)
		return 0;
	pthread_join(hk->thread, NULL);
	trap_dpy = hk->dpy;
	grab(hk, 0);
	XCloseDisplay(hk->dpy);
	trap_dpy = NULL;
	close(hk->pipe[0]);
	close(hk->pipe[1]);
	free(hk);
	return 1;
}
