/*
 * QSG_PC_App_DLL.c - a stand-in for the unit's USB library (QSG_PC_App_DLL.dll), so that
 * the program runs without the device. It is NOT the real library: there is no USB here,
 * just a 64 KiB memory that reads and writes go to.
 *
 * Exports the five functions src/Device.cs calls; each returns a DeviceResult code
 * (src/SUP_Types.cs): Success 0xFF, CouldNotConnect 0x01, AddressOutOfRange 0x04.
 *
 * Environment (read at each call):
 *   QSG_EEPROM        file that holds the memory: loaded before each access (if it exists),
 *                     written back after each write. Unset: the memory lives in the process.
 *   QSG_NO_DEVICE     when set, every call answers CouldNotConnect.
 *   QSG_CODE_VERSION  5-character code version (default "v6.02").
 *
 * A fresh memory (no file, or the file absent) is zero-filled except the database revision,
 * 2 bytes big-endian at 32768 (at 0 for major version < 5), derived from the code version:
 * "v6.02" -> 0x06 0x02, "v5.40" -> 0x05 0x28.
 *
 * Build: cc -shared -fPIC -O2 -o libQSG_PC_App_DLL.so QSG_PC_App_DLL.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MEM_SIZE 65536
#define SUCCESS 0xFF
#define COULD_NOT_CONNECT 0x01
#define ADDRESS_OUT_OF_RANGE 0x04

static unsigned char mem[MEM_SIZE];
static int mem_ready = 0; /* in-process memory initialised (used only without QSG_EEPROM) */

static int no_device(void)
{
    return getenv("QSG_NO_DEVICE") != NULL;
}

static const char *code_version(void)
{
    const char *v = getenv("QSG_CODE_VERSION");
    return (v != NULL && v[0] != '\0') ? v : "v6.02";
}

static int digit(char c)
{
    return (c >= '0' && c <= '9') ? c - '0' : 0;
}

/* Zero-filled memory holding the database revision derived from the code version. */
static void fresh_memory(void)
{
    const char *v = code_version();
    size_t len = strlen(v);
    int major = len > 1 ? digit(v[1]) : 0;
    int minor = len > 4 ? digit(v[3]) * 10 + digit(v[4]) : 0;
    int at = major >= 5 ? 32768 : 0;

    memset(mem, 0, sizeof mem);
    mem[at] = (unsigned char)major;
    mem[at + 1] = (unsigned char)minor;
}

/* Brings mem up to date: from the QSG_EEPROM file if there is one, else fresh. */
static void load_memory(void)
{
    const char *path = getenv("QSG_EEPROM");
    FILE *f;

    if (path == NULL || path[0] == '\0') {
        if (!mem_ready) {
            fresh_memory();
            mem_ready = 1;
        }
        return;
    }
    f = fopen(path, "rb");
    if (f == NULL) {
        fresh_memory();
        return;
    }
    memset(mem, 0, sizeof mem); /* a short file leaves the rest zero */
    (void)fread(mem, 1, sizeof mem, f);
    fclose(f);
}

/* Writes mem back to the QSG_EEPROM file, if one is named. */
static void save_memory(void)
{
    const char *path = getenv("QSG_EEPROM");
    FILE *f;

    if (path == NULL || path[0] == '\0')
        return;
    f = fopen(path, "wb");
    if (f == NULL)
        return;
    (void)fwrite(mem, 1, sizeof mem, f);
    fclose(f);
}

static int out_of_range(int addr, int n)
{
    return addr < 0 || n < 0 || addr > MEM_SIZE - n;
}

unsigned char USB_DLL_TestConnection(int *serial)
{
    if (no_device())
        return COULD_NOT_CONNECT;
    if (serial != NULL)
        *serial = 12345678;
    return SUCCESS;
}

unsigned char USB_DLL_ReadFromEEPROM(int addr, int n, unsigned char *buf)
{
    if (no_device())
        return COULD_NOT_CONNECT;
    if (out_of_range(addr, n))
        return ADDRESS_OUT_OF_RANGE;
    load_memory();
    if (n > 0)
        memcpy(buf, mem + addr, (size_t)n);
    return SUCCESS;
}

unsigned char USB_DLL_WriteToEEPROM(int addr, int n, const unsigned char *buf)
{
    if (no_device())
        return COULD_NOT_CONNECT;
    if (out_of_range(addr, n))
        return ADDRESS_OUT_OF_RANGE;
    load_memory();
    if (n > 0)
        memcpy(mem + addr, buf, (size_t)n);
    save_memory();
    return SUCCESS;
}

unsigned char USB_DLL_SoftRestart(void)
{
    return no_device() ? COULD_NOT_CONNECT : SUCCESS;
}

unsigned char USB_DLL_GetGrafikEyeCodeVer(unsigned char *buf)
{
    const char *v = code_version();
    size_t len = strlen(v);

    if (no_device())
        return COULD_NOT_CONNECT;
    memset(buf, 0, 5);
    memcpy(buf, v, len < 5 ? len : 5);
    return SUCCESS;
}
