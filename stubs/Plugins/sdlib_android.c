/* Replacement for the Android-only native sound library "sdlib_android" that SdSoundSystem calls.
 * It keeps the registered banks, the sounds made from them, what is playing, paused and at what
 * volume, and prints each change; nothing is heard. Banks are art: their bytes are not read, so a
 * sound has no length of its own (play time 0). */
#include <stdio.h>
#include <string.h>
#include <stdarg.h>

#define MAX_BANKS 512
#define MAX_SOUNDS 4096

typedef struct {
	int used, bank, index, playing, paused;
	float volume, pitchHigh, pitchLow;
} Sound;

static int g_initialized, g_suspended, g_timerMsec;
static const void *g_banks[MAX_BANKS];
static int g_nextBank = 1;
static Sound g_sounds[MAX_SOUNDS];
static int g_nextSound;

static void say(const char *fmt, ...)
{
	va_list ap;
	va_start(ap, fmt);
	printf("[sdlib] ");
	vprintf(fmt, ap);
	printf("\n");
	fflush(stdout);
	va_end(ap);
}

static Sound *find(int id)
{
	if (id < 0 || id >= MAX_SOUNDS || !g_sounds[id].used) return NULL;
	return &g_sounds[id];
}

int SdSoundSystem_Initialize(const char *config)
{
	g_initialized = 1;
	memset(g_sounds, 0, sizeof g_sounds);
	say("initialize");
	return 0;
}

void SdSoundSystem_Terminate(void) { g_initialized = 0; say("terminate"); }
void SdSoundSystem_StartTimerMSEC(int intervalMsec, int priority) { g_timerMsec = intervalMsec; }
void SdSoundSystem_StartTimerVSYNC(int intervalMsec, int priority) { g_timerMsec = intervalMsec; }
int SdSoundSystem_Suspend(void) { g_suspended = 1; say("suspend"); return 0; }
int SdSoundSystem_Resume(void) { g_suspended = 0; say("resume"); return 0; }

int SdSoundSystem_AddData(const void *scdBin)
{
	for (int i = 0; i < MAX_BANKS; i++)
	{
		int id = g_nextBank;
		g_nextBank = g_nextBank % (MAX_BANKS - 1) + 1;
		if (!g_banks[id]) { g_banks[id] = scdBin; return id; }
	}
	return 0;
}

int SdSoundSystem_RemoveData(int bankID)
{
	if (bankID <= 0 || bankID >= MAX_BANKS || !g_banks[bankID]) return -1;
	g_banks[bankID] = NULL;
	for (int i = 0; i < MAX_SOUNDS; i++) if (g_sounds[i].used && g_sounds[i].bank == bankID) g_sounds[i].used = 0;
	return 0;
}

int SdSoundSystem_CreateSound(int bankID, int soundIndex)
{
	if (!g_initialized || bankID <= 0 || bankID >= MAX_BANKS || !g_banks[bankID]) return -1;
	for (int n = 0; n < MAX_SOUNDS; n++)
	{
		int id = g_nextSound;
		g_nextSound = (g_nextSound + 1) % MAX_SOUNDS;
		if (g_sounds[id].used) continue;
		memset(&g_sounds[id], 0, sizeof(Sound));
		g_sounds[id].used = 1;
		g_sounds[id].bank = bankID;
		g_sounds[id].index = soundIndex;
		g_sounds[id].volume = 1.0f;
		return id;
	}
	return -1;
}

int SdSoundSystem_SoundCtrl_Start(int soundID, int offsetMsec)
{
	Sound *s = find(soundID);
	if (!s) return -1;
	s->playing = 1;
	s->paused = 0;
	say("start sound %d (bank %d) volume %.2f", soundID, s->bank, (double)s->volume);
	return 0;
}

int SdSoundSystem_SoundCtrl_StartFadeIn(int soundID, int transMsec, float initVolume, float targetVolume, int offsetMsec)
{
	Sound *s = find(soundID);
	if (!s) return -1;
	s->volume = targetVolume;
	return SdSoundSystem_SoundCtrl_Start(soundID, offsetMsec);
}

void SdSoundSystem_SoundCtrl_Stop(int soundID, int transMsec)
{
	Sound *s = find(soundID);
	if (!s) return;
	say("stop sound %d (bank %d)", soundID, s->bank);
	s->used = 0;
}

void SdSoundSystem_StopAllSounds(int transMsec)
{
	for (int i = 0; i < MAX_SOUNDS; i++) g_sounds[i].used = 0;
	say("stop all sounds");
}

void SdSoundSystem_SoundCtrl_SetPause(int soundID, int pauseOn, int transMsec)
{
	Sound *s = find(soundID);
	if (s) s->paused = pauseOn != 0;
}

void SdSoundSystem_SoundCtrl_SetRandomPitch(int soundID, float higher, float lower, int transMsec)
{
	Sound *s = find(soundID);
	if (s) { s->pitchHigh = higher; s->pitchLow = lower; }
}

void SdSoundSystem_SoundCtrl_SetVolume(int soundID, float volume, int transMsec)
{
	Sound *s = find(soundID);
	if (!s) return;
	s->volume = volume;
	if (s->playing) say("sound %d (bank %d) volume %.2f", soundID, s->bank, (double)volume);
}

float SdSoundSystem_SoundCtrl_GetVolume(int soundID) { Sound *s = find(soundID); return s ? s->volume : 0.0f; }
int SdSoundSystem_SoundCtrl_IsExist(int soundID) { return find(soundID) != NULL; }
int SdSoundSystem_SoundCtrl_IsPaused(int soundID) { Sound *s = find(soundID); return s ? s->paused : 0; }
int SdSoundSystem_SoundCtrl_GetPlayTime(int soundID) { return find(soundID) ? 0 : -1; }
int SdSoundSystem_SoundCtrl_GetElapsedPlaybackTime(int soundID) { return find(soundID) ? 0 : -1; }
