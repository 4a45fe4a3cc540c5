/*
 * Stand-in for winmm.dll, the Windows multimedia library whose wave output src/XTest/WaveOut.cs
 * calls. The build makes it libwinmm.so beside XTest, where Mono finds it for "winmm.dll".
 * It has one output device taking 8 kHz 16-bit mono PCM. A written buffer is "played" by
 * appending it to a WAV file, waveout-<pid>-<n>.wav, in the folder XTEST_WAVEOUT_DIR names, else
 * in TMPDIR or /tmp, and is done at once; waveOutReset and waveOutClose set the file's sizes.
 * The structures are laid out as WaveOut.cs marshals them on 64-bit Linux.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_ERROR 1
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5
#define MMSYSERR_INVALFLAG 10
#define MMSYSERR_INVALPARAM 11
#define WAVERR_BADFORMAT 32
#define WAVERR_UNPREPARED 34

#define WAVE_MAPPER 0xFFFFFFFFu
#define WAVE_FORMAT_PCM 1
#define CALLBACK_NULL 0
#define WHDR_DONE 1
#define WHDR_PREPARED 2
#define WAV_HEADER_SIZE 44

typedef struct {
	int16_t wFormatTag;
	int16_t nChannels;
	int32_t nSamplesPerSec;
	int32_t nAvgBytesPerSec;
	int16_t nBlockAlign;
	int16_t wBitsPerSample;
	int16_t cbSize;
} WAVEFORMAT;

typedef struct {
	char *lpData;
	uint32_t dwBufferLength;
	uint32_t dwBytesRecorded;
	intptr_t dwUser;
	uint32_t dwFlags;
	uint32_t dwLoops;
	void *lpNext;
	intptr_t reserved;
} WAVEHDR;

typedef struct {
	uint16_t wMid;
	uint16_t wPid;
	uint32_t vDriverVersion;
	char szPname[32];
	uint32_t dwFormats;
	uint16_t wChannels;
	uint16_t wReserved1;
	uint32_t dwSupport;
	uint8_t ManufacturerGuid[16];
	uint8_t ProductGuid[16];
	uint8_t NameGuid[16];
} WAVEOUTCAPS;

static int is_device(unsigned int id) { return id == 0 || id == WAVE_MAPPER; }

static void put(unsigned char *p, uint32_t value, int bytes)
{
	for (; bytes > 0; bytes--, value >>= 8)
		*p++ = (unsigned char)value;
}

/* Writes the RIFF header for the samples the file holds so far; the file stays at its end. */
static int write_header(FILE *file)
{
	unsigned char h[WAV_HEADER_SIZE];
	long data;

	if (fseek(file, 0, SEEK_END) != 0)
		return MMSYSERR_ERROR;
	data = ftell(file) - WAV_HEADER_SIZE;
	if (data < 0)
		data = 0;
	memcpy(h, "RIFF", 4);
	put(h + 4, 36 + (uint32_t)data, 4);
	memcpy(h + 8, "WAVEfmt ", 8);
	put(h + 16, 16, 4);
	put(h + 20, WAVE_FORMAT_PCM, 2);
	put(h + 22, 1, 2);
	put(h + 24, 8000, 4);
	put(h + 28, 16000, 4);
	put(h + 32, 2, 2);
	put(h + 34, 16, 2);
	memcpy(h + 36, "data", 4);
	put(h + 40, (uint32_t)data, 4);
	rewind(file);
	if (fwrite(h, 1, sizeof h, file) != sizeof h || fseek(file, 0, SEEK_END) != 0 || fflush(file) != 0)
		return MMSYSERR_ERROR;
	return MMSYSERR_NOERROR;
}

unsigned int waveOutGetNumDevs(void)
{
	return 1;
}

unsigned int waveOutGetDevCapsA(unsigned int hwo, WAVEOUTCAPS *pwoc, unsigned int cbwoc)
{
	WAVEOUTCAPS caps;

	if (!is_device(hwo))
		return MMSYSERR_BADDEVICEID;
	if (pwoc == NULL)
		return MMSYSERR_INVALPARAM;
	memset(&caps, 0, sizeof caps);
	strcpy(caps.szPname, "WAV file");
	caps.wChannels = 1;
	memcpy(pwoc, &caps, cbwoc < sizeof caps ? cbwoc : sizeof caps);
	return MMSYSERR_NOERROR;
}

/* The device handle is the open WAV file. */
int waveOutOpen(FILE **hWaveOut, int uDeviceID, const WAVEFORMAT *lpFormat, intptr_t dwCallback, intptr_t dwInstance, int dwFlags)
{
	static int opened;
	const char *dir = getenv("XTEST_WAVEOUT_DIR");
	char path[4096];

	if (!is_device((unsigned int)uDeviceID))
		return MMSYSERR_BADDEVICEID;
	if (hWaveOut == NULL || lpFormat == NULL)
		return MMSYSERR_INVALPARAM;
	if (dwFlags != CALLBACK_NULL)
		return MMSYSERR_INVALFLAG;
	if (lpFormat->wFormatTag != WAVE_FORMAT_PCM || lpFormat->nChannels != 1 || lpFormat->nSamplesPerSec != 8000
		|| lpFormat->wBitsPerSample != 16 || lpFormat->nBlockAlign != 2 || lpFormat->nAvgBytesPerSec != 16000)
		return WAVERR_BADFORMAT;

	if (dir == NULL || *dir == '\0')
		dir = getenv("TMPDIR");
	if (dir == NULL || *dir == '\0')
		dir = "/tmp";
	snprintf(path, sizeof path, "%s/waveout-%d-%d.wav", dir, (int)getpid(), ++opened);
	*hWaveOut = fopen(path, "w+b");
	if (*hWaveOut == NULL)
		return MMSYSERR_ERROR;
	if (write_header(*hWaveOut) != MMSYSERR_NOERROR) {
		fclose(*hWaveOut);
		*hWaveOut = NULL;
		return MMSYSERR_ERROR;
	}
	return MMSYSERR_NOERROR;
}

int waveOutPrepareHeader(FILE *hWaveOut, WAVEHDR *lpWaveOutHdr, int uSize)
{
	if (hWaveOut == NULL)
		return MMSYSERR_INVALHANDLE;
	if (lpWaveOutHdr == NULL || uSize < (int)sizeof(WAVEHDR))
		return MMSYSERR_INVALPARAM;
	lpWaveOutHdr->dwFlags |= WHDR_PREPARED;
	return MMSYSERR_NOERROR;
}

int waveOutWrite(FILE *hWaveOut, WAVEHDR *lpWaveOutHdr, int uSize)
{
	if (hWaveOut == NULL)
		return MMSYSERR_INVALHANDLE;
	if (lpWaveOutHdr == NULL || uSize < (int)sizeof(WAVEHDR))
		return MMSYSERR_INVALPARAM;
	if (!(lpWaveOutHdr->dwFlags & WHDR_PREPARED))
		return WAVERR_UNPREPARED;
	if (fwrite(lpWaveOutHdr->lpData, 1, lpWaveOutHdr->dwBufferLength, hWaveOut) != lpWaveOutHdr->dwBufferLength)
		return MMSYSERR_ERROR;
	lpWaveOutHdr->dwFlags |= WHDR_DONE;
	return MMSYSERR_NOERROR;
}

int waveOutReset(FILE *hWaveOut)
{
	if (hWaveOut == NULL)
		return MMSYSERR_INVALHANDLE;
	return write_header(hWaveOut);
}

int waveOutClose(FILE *hWaveOut)
{
	int result;

	if (hWaveOut == NULL)
		return MMSYSERR_INVALHANDLE;
	result = write_header(hWaveOut);
	fclose(hWaveOut);
	return result;
}
