/*
 * Stand-in for Windows' wintrust.dll (WinVerifyTrust), which 011's CertificateCheck calls to
 * verify the Authenticode signature embedded in PriviBex.dll. Windows and its trusted root
 * certificates are not available here: a file without an embedded signature is reported as
 * unsigned, and any embedded signature as chaining to an untrusted root, so the check always fails.
 * Built as libwintrust.so, which Mono loads for "wintrust.dll".
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define TRUST_E_ACTION_UNKNOWN       0x800B0002u
#define TRUST_E_SUBJECT_FORM_UNKNOWN 0x800B0003u
#define TRUST_E_NOSIGNATURE          0x800B0100u
#define CERT_E_UNTRUSTEDROOT         0x800B0109u
#define WTD_CHOICE_FILE              1u

typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

typedef struct {
    uint32_t cbStruct;
    const void *pcwszFilePath;
    void *hFile;
    void *pgKnownSubject;
} WINTRUST_FILE_INFO;

typedef struct {
    uint32_t cbStruct;
    void *pPolicyCallbackData;
    void *pSIPClientData;
    uint32_t dwUIChoice;
    uint32_t fdwRevocationChecks;
    uint32_t dwUnionChoice;
    WINTRUST_FILE_INFO *pFile;
    uint32_t dwStateAction;
    void *hWVTStateData;
    void *pwszURLReference;
    uint32_t dwProvFlags;
    uint32_t dwUIContext;
} WINTRUST_DATA;

static const GUID WINTRUST_ACTION_GENERIC_VERIFY_V2 =
    { 0x00AAC56B, 0xCD44, 0x11D0, { 0x8C, 0xC2, 0x00, 0xC0, 0x4F, 0xC2, 0x95, 0xEE } };

/* The path arrives as UTF-8 (Mono on Unix) or UTF-16LE; returns it as UTF-8. */
static void path_to_utf8(const uint8_t *in, char *out, size_t size)
{
    size_t n = 0;
    if (in[0] != 0 && in[1] == 0) {
        for (const uint16_t *w = (const uint16_t *)in; *w && n + 4 < size; w++) {
            uint32_t c = *w;
            if (c < 0x80) out[n++] = (char)c;
            else if (c < 0x800) { out[n++] = (char)(0xC0 | c >> 6); out[n++] = (char)(0x80 | (c & 0x3F)); }
            else { out[n++] = (char)(0xE0 | c >> 12); out[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
        }
    } else {
        for (; in[n] && n + 1 < size; n++) out[n] = (char)in[n];
    }
    out[n] = 0;
}

static int read_at(FILE *f, long offset, void *buffer, size_t size)
{
    return fseek(f, offset, SEEK_SET) == 0 && fread(buffer, 1, size, f) == size;
}

/* Size of the PE file's certificate table (data directory 4), or -1 if the file is not a PE image. */
static long certificate_table_size(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) return -1;

    long result = -1;
    uint8_t buffer[8];
    uint32_t peOffset, rvaCount, security[2];
    uint16_t magic;

    if (read_at(f, 0, buffer, 2) && buffer[0] == 'M' && buffer[1] == 'Z' &&
        read_at(f, 0x3C, &peOffset, 4) && read_at(f, peOffset, buffer, 4) && memcmp(buffer, "PE\0\0", 4) == 0 &&
        read_at(f, peOffset + 24, &magic, 2) && (magic == 0x10B || magic == 0x20B)) {
        long directories = peOffset + 24 + (magic == 0x10B ? 96 : 112);
        if (read_at(f, directories - 4, &rvaCount, 4))
            result = rvaCount > 4 && read_at(f, directories + 4 * 8, security, 8) ? security[1] : 0;
    }

    fclose(f);
    return result;
}

uint32_t WinVerifyTrust(void *hwnd, const GUID *actionId, WINTRUST_DATA *data)
{
    char path[4096];

    (void)hwnd;
    if (memcmp(actionId, &WINTRUST_ACTION_GENERIC_VERIFY_V2, sizeof(GUID)) != 0)
        return TRUST_E_ACTION_UNKNOWN;
    if (data == NULL || data->dwUnionChoice != WTD_CHOICE_FILE || data->pFile == NULL || data->pFile->pcwszFilePath == NULL)
        return TRUST_E_SUBJECT_FORM_UNKNOWN;

    path_to_utf8((const uint8_t *)data->pFile->pcwszFilePath, path, sizeof path);

    long size = certificate_table_size(path);
    if (size < 0)
        return TRUST_E_SUBJECT_FORM_UNKNOWN;

    return size == 0 ? TRUST_E_NOSIGNATURE : CERT_E_UNTRUSTEDROOT;
}
