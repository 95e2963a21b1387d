/*
 * Stand-in for the native communication library and the unit behind it. It answers every
 * request in-process, with no network traffic: the unit is described by the key=value file that
 * the environment variable SYTAVIO_DEVICE names (see device.ini), a request on a handle whose
 * address and port are not the unit's answers Timeout, and what a set request stores, the
 * matching get returns for the life of the process.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <arpa/inet.h>

enum { Ok = 0, Failed = 1, InvalidHandle = 2, InvalidParameter = 3, NullPointer = 4, Timeout = 5 };

#define MAX_IMAGES 16
#define NAME_LENGTH 32

typedef struct { uint8_t Major, Minor, Patch, Build; } COM_Version;

typedef struct
{
    int32_t SerialNumberLow;
    int32_t SerialNumberHigh;
    COM_Version Version;
    /* Mono marshals these enum arrays with four bytes an element. */
    int32_t FPGA[16];
    int32_t TINY[32];
    int32_t Hw_Type;
    uint32_t BE;
} COM_HwConfig;

typedef struct
{
    int32_t ImageCategory;
    uint8_t ImagePage;
    uint8_t IsActive;
    uint8_t FpgaId;
    int32_t FpgaType;
    COM_Version Version;
} COM_StoredFpgaInfo;

typedef struct
{
    uint8_t ImageCount;
    uint8_t Empty1;
    COM_StoredFpgaInfo FPGAInfo[255];
} COM_FPGAImageInfo;

typedef struct { uint8_t Type, reserved, Version0, Version1, Version2, Version3; } ApplicationVersion;

typedef struct
{
    uint8_t Count;
    uint8_t Reserved;
    ApplicationVersion ApplicationsVersion[255];
} COM_ApplicationsVersion;

typedef struct { char VersionString[16]; } COM_VersionString;

typedef struct
{
    char address[64];
    int port;
    char error[256];
} Handle;

typedef struct { int category; COM_Version version; } FpgaImage;
typedef struct { int type; COM_Version version; } Application;

static struct
{
    char path[1024];
    char address[64];
    int port;
    char name[NAME_LENGTH];
    int hardwareType;
    uint64_t serial;
    COM_Version firmware;
    char versionString[16];
    FpgaImage fpga[MAX_IMAGES];
    int fpgaCount;
    Application applications[MAX_IMAGES];
    int applicationCount;
} unit;

static COM_Version parse_version(const char *text)
{
    unsigned v[4] = { 0, 0, 0, 0 };
    sscanf(text, "%u.%u.%u.%u", &v[0], &v[1], &v[2], &v[3]);
    COM_Version version = { (uint8_t)v[0], (uint8_t)v[1], (uint8_t)v[2], (uint8_t)v[3] };
    return version;
}

static char *trim(char *text)
{
    while (*text == ' ' || *text == '\t')
        text++;
    char *end = text + strlen(text);
    while (end > text && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\r' || end[-1] == '\n'))
        *--end = '\0';
    return text;
}

/* Reads the unit's file again whenever SYTAVIO_DEVICE names another one. */
static int load_unit(void)
{
    const char *path = getenv("SYTAVIO_DEVICE");
    if (path == NULL)
        return 0;
    if (strcmp(path, unit.path) == 0)
        return 1;

    FILE *file = fopen(path, "r");
    if (file == NULL)
        return 0;

    memset(&unit, 0, sizeof(unit));
    snprintf(unit.path, sizeof(unit.path), "%s", path);
    char line[512];
    while (fgets(line, sizeof(line), file) != NULL)
    {
        char *separator = strchr(line, '=');
        if (line[0] == '#' || separator == NULL)
            continue;
        *separator = '\0';
        char *key = trim(line);
        char *value = trim(separator + 1);

        if (strcmp(key, "address") == 0)
            snprintf(unit.address, sizeof(unit.address), "%s", value);
        else if (strcmp(key, "port") == 0)
            unit.port = atoi(value);
        else if (strcmp(key, "name") == 0)
            snprintf(unit.name, sizeof(unit.name), "%s", value);
        else if (strcmp(key, "hardware_type") == 0)
            unit.hardwareType = atoi(value);
        else if (strcmp(key, "serial") == 0)
            unit.serial = strtoull(value, NULL, 10);
        else if (strcmp(key, "firmware_version") == 0)
            unit.firmware = parse_version(value);
        else if (strcmp(key, "version_string") == 0)
            snprintf(unit.versionString, sizeof(unit.versionString), "%s", value);
        else if (strcmp(key, "fpga") == 0 && unit.fpgaCount < MAX_IMAGES)
        {
            FpgaImage *image = &unit.fpga[unit.fpgaCount++];
            image->category = (int)strtol(value, &value, 10);
            image->version = parse_version(trim(value));
        }
        else if (strcmp(key, "application") == 0 && unit.applicationCount < MAX_IMAGES)
        {
            Application *application = &unit.applications[unit.applicationCount++];
            application->type = (int)strtol(value, &value, 10);
            application->version = parse_version(trim(value));
        }
    }

    fclose(file);
    return 1;
}

/* Ok for a handle on the unit's address and port, Timeout for any other. */
static int check(void *comHandle)
{
    Handle *handle = comHandle;
    if (handle == NULL)
        return InvalidHandle;
    if (!load_unit() || strcmp(handle->address, unit.address) != 0 || handle->port != unit.port)
        return Timeout;
    return Ok;
}

#define CHECK(comHandle) do { int checked = check(comHandle); if (checked != Ok) return checked; } while (0)

int COM_TcpOpen(void **comHandle, const char *destinationIP, uint16_t port)
{
    if (comHandle == NULL)
        return NullPointer;
    Handle *handle = calloc(1, sizeof(Handle));
    snprintf(handle->address, sizeof(handle->address), "%s", destinationIP ? destinationIP : "");
    handle->port = port;
    *comHandle = handle;
    return Ok;
}

int COM_Close(void *comHandle)
{
    if (comHandle == NULL)
        return InvalidHandle;
    free(comHandle);
    return Ok;
}

int COM_GetDllVersion(COM_Version *version)
{
    COM_Version dll = { 1, 0, 0, 0 };
    *version = dll;
    return Ok;
}

int COM_GetOnlineDevices(const char *broadcastAddress, uint32_t *nrOfDevices, uint32_t *ips)
{
    (void)broadcastAddress;
    if (!load_unit() || *nrOfDevices == 0)
    {
        *nrOfDevices = 0;
        return Ok;
    }

    ips[0] = inet_addr(unit.address);
    *nrOfDevices = 1;
    return Ok;
}

int COM_GetVersionReq(void *comHandle, COM_Version *version)
{
    CHECK(comHandle);
    *version = unit.firmware;
    return Ok;
}

int COM_VersionStringReq(void *comHandle, COM_VersionString *versionString)
{
    CHECK(comHandle);
    memcpy(versionString->VersionString, unit.versionString, sizeof(versionString->VersionString));
    return Ok;
}

int COM_GetDeviceNameReq(void *comHandle, char *deviceName)
{
    CHECK(comHandle);
    snprintf(deviceName, NAME_LENGTH, "%s", unit.name);
    return Ok;
}

int COM_SetDeviceNameReq(void *comHandle, const char *newDeviceName)
{
    CHECK(comHandle);
    snprintf(unit.name, sizeof(unit.name), "%s", newDeviceName);
    return Ok;
}

int COM_GetHwConfigReq(void *comHandle, COM_HwConfig *hardwareConfig)
{
    CHECK(comHandle);
    memset(hardwareConfig, 0, sizeof(*hardwareConfig));
    hardwareConfig->SerialNumberLow = (int32_t)(unit.serial & 0xFFFFFFFFu);
    hardwareConfig->SerialNumberHigh = (int32_t)(unit.serial >> 32);
    hardwareConfig->Version = unit.firmware;
    hardwareConfig->Hw_Type = unit.hardwareType;
    return Ok;
}

int COM_GetFPGAImagesReq(void *comHandle, COM_FPGAImageInfo *fpgaImages)
{
    CHECK(comHandle);
    memset(fpgaImages, 0, sizeof(*fpgaImages));
    fpgaImages->ImageCount = (uint8_t)unit.fpgaCount;
    for (int i = 0; i < unit.fpgaCount; i++)
    {
        fpgaImages->FPGAInfo[i].ImageCategory = unit.fpga[i].category;
        fpgaImages->FPGAInfo[i].ImagePage = (uint8_t)i;
        fpgaImages->FPGAInfo[i].IsActive = (uint8_t)(i == 0);
        fpgaImages->FPGAInfo[i].Version = unit.fpga[i].version;
    }
    return Ok;
}

int COM_GetApplicationsVersionReq(void *comHandle, COM_ApplicationsVersion *response)
{
    CHECK(comHandle);
    memset(response, 0, sizeof(*response));
    response->Count = (uint8_t)unit.applicationCount;
    for (int i = 0; i < unit.applicationCount; i++)
    {
        ApplicationVersion *entry = &response->ApplicationsVersion[i];
        entry->Type = (uint8_t)unit.applications[i].type;
        entry->Version0 = unit.applications[i].version.Major;
        entry->Version1 = unit.applications[i].version.Minor;
        entry->Version2 = unit.applications[i].version.Patch;
        entry->Version3 = unit.applications[i].version.Build;
    }
    return Ok;
}

int COM_GetLicenseConfigReq(void *comHandle, void *licenseConfig)
{
    CHECK(comHandle);
    memset(licenseConfig, 0, 24);
    return Ok;
}

/* Writes the image beside the device file, named after its destination: fpga/fallback gives
 * fpga_fallback.bin. */
static int download(void *comHandle, const char *destination, const uint8_t *data, int length)
{
    CHECK(comHandle);
    Handle *handle = comHandle;
    if (data == NULL || length <= 0)
    {
        snprintf(handle->error, sizeof(handle->error), "The image for %s is empty", destination);
        return Failed;
    }

    char path[2048];
    const char *slash = strrchr(unit.path, '/');
    int folderLength = slash ? (int)(slash - unit.path) + 1 : 0;
    snprintf(path, sizeof(path), "%.*s%s.bin", folderLength, unit.path, destination);
    for (char *c = path + folderLength; *c; c++)
        if (*c == '/')
            *c = '_';

    FILE *file = fopen(path, "wb");
    if (file == NULL || fwrite(data, 1, (size_t)length, file) != (size_t)length)
    {
        snprintf(handle->error, sizeof(handle->error), "Could not store the image for %s", destination);
        if (file)
            fclose(file);
        return Failed;
    }

    fclose(file);
    return Ok;
}

int COM_Download_Dest(void *comHandle, const char *destination, const uint8_t *data, int length)
{
    return download(comHandle, destination, data, length);
}

int COM_Download_FPGA_Dest(void *comHandle, const char *destination, const uint8_t *data, int length)
{
    return download(comHandle, destination, data, length);
}

int COM_Download(void *comHandle, uint8_t destination, const uint8_t *data, int length)
{
    char name[16];
    snprintf(name, sizeof(name), "cpu/%u", destination);
    return download(comHandle, name, data, length);
}

int COM_Download_FPGA(void *comHandle, uint8_t destination, const uint8_t *data, int length)
{
    char name[16];
    snprintf(name, sizeof(name), "fpga/%u", destination);
    return download(comHandle, name, data, length);
}

int COM_GetDownloadErrorMessage(void *comHandle, char *message, uint32_t maxLength)
{
    CHECK(comHandle);
    snprintf(message, maxLength, "%s", ((Handle *)comHandle)->error);
    return Ok;
}

static struct
{
    int hwLocked;
    uint8_t slotIndex;
} state;

int COM_GetConnectedHwReq(void *comHandle, int32_t *hardwareType, uint8_t *hwId, COM_Version *version, int32_t *hwLocked)
{
    CHECK(comHandle);
    *hardwareType = unit.hardwareType;
    *hwId = 0;
    *version = unit.firmware;
    *hwLocked = state.hwLocked;
    return Ok;
}

int COM_LockHwReq(void *comHandle, uint8_t hwId, uint8_t timeout)
{
    CHECK(comHandle);
    (void)hwId;
    (void)timeout;
    state.hwLocked = 1;
    return Ok;
}

int COM_UnlockHwReq(void *comHandle, uint8_t hwId)
{
    CHECK(comHandle);
    (void)hwId;
    state.hwLocked = 0;
    return Ok;
}

int COM_GetSlotIndexReq(void *comHandle, uint8_t *slotIndex)
{
    CHECK(comHandle);
    *slotIndex = state.slotIndex;
    return Ok;
}

int COM_SetSlotIndexReq(void *comHandle, uint8_t slotIndex)
{
    CHECK(comHandle);
    state.slotIndex = slotIndex;
    return Ok;
}

int COM_EnvTestGetNumberOfTestcases(uint32_t *value)
{
    (void)value;
    return Ok;
}

/* Requests that change nothing that the unit reports back answer Ok and leave their output as
 * the caller passed it. */
#define OK_REQUEST(name) int name(void *comHandle) { return check(comHandle); }

OK_REQUEST(COM_AnalyzerConfigureChannelReq)
OK_REQUEST(COM_AnalyzerConfigureFilterReq)
OK_REQUEST(COM_AnalyzerResetAllFiltersReq)
OK_REQUEST(COM_AnalyzerSendMessageReq)
OK_REQUEST(COM_AnalyzerReceiveMessagesReq)
OK_REQUEST(COM_AnalyzerMessageContainerToDevice)
OK_REQUEST(COM_AnalyzerStartReq)
OK_REQUEST(COM_AnalyzerStopReq)
OK_REQUEST(COM_AnalyzerVersionReq)
OK_REQUEST(COM_AnalyzerConfigureReq)
OK_REQUEST(COM_AnalyzerStartChannelReq)
OK_REQUEST(COM_AnalyzerStopChannelReq)
OK_REQUEST(COM_AnalyzerPersistenceControlReq)
OK_REQUEST(COM_AnalyzerConfigureLoggingReq)
OK_REQUEST(COM_ConfigureDiagnosticReq)
OK_REQUEST(COM_ConfigurePtpTimeSync)
OK_REQUEST(COM_AppStartReq)
OK_REQUEST(COM_AppStopReq)
OK_REQUEST(COM_CpuResetReq)
OK_REQUEST(COM_CpuRunReq)
OK_REQUEST(COM_CpuStopReq)
OK_REQUEST(COM_ChangeControlReq)
OK_REQUEST(COM_ChangeMsgReq)
OK_REQUEST(COM_ChangePDUReq)
OK_REQUEST(COM_ChangeSignalReq)
OK_REQUEST(COM_ChangeRBSApplicationTypeReq)
OK_REQUEST(COM_GetSwConfigReq)
OK_REQUEST(COM_GetFPGAConfigReq)
OK_REQUEST(COM_TimeStampReq)
OK_REQUEST(COM_StatusReq)
OK_REQUEST(COM_GetSlotInfosReq)
OK_REQUEST(COM_GetLoggingVersionReq)
OK_REQUEST(COM_GetFileSystemMountStatesReq)
OK_REQUEST(COM_GetNicConfigReq)
OK_REQUEST(COM_SetNicConfigReq)
OK_REQUEST(COM_GetWifiConfigReq)
OK_REQUEST(COM_SetWifiConfigReq)
OK_REQUEST(COM_GetWifiInfoReq)
OK_REQUEST(COM_GetTerminationConfigReq)
OK_REQUEST(COM_SetTerminationConfigReq)
OK_REQUEST(COM_GetWakeupSleepConfigReq)
OK_REQUEST(COM_SetWakeupSleepConfigReq)
OK_REQUEST(COM_GetSwSleepConfigReq)
OK_REQUEST(COM_SetSwSleepConfigReq)
OK_REQUEST(COM_GetRtcDateTimeReq)
OK_REQUEST(COM_SetRtcDateTimeReq)
OK_REQUEST(COM_GetSetTransceiverStateReq)
OK_REQUEST(COM_GetActiveApplication)
OK_REQUEST(COM_SetActiveApplication)
OK_REQUEST(COM_GetValueReq)
OK_REQUEST(COM_SetValueReq)
OK_REQUEST(COM_StreamStartReq)
OK_REQUEST(COM_StreamStopReq)
OK_REQUEST(COM_StreamReceive)
OK_REQUEST(COM_GetRBSVersionReq)
OK_REQUEST(COM_GetRBSStatusReq)
OK_REQUEST(COM_GetRBSChannelsInfoReq)
OK_REQUEST(COM_GetRBSFROffsetControlStatesReq)
OK_REQUEST(COM_RBSServiceControlReq)
OK_REQUEST(COM_RBSServiceStateReq)
OK_REQUEST(COM_RBSEcuControlReq)
OK_REQUEST(COM_RBSEcuFullControlReq)
OK_REQUEST(COM_RBSEcuShutdownReq)
OK_REQUEST(COM_RbsManipulationReq)
OK_REQUEST(COM_SaveRbsManipulationReq)
OK_REQUEST(COM_StartRbsManipulationReq)
OK_REQUEST(COM_StartRbsManipulationCyclicReq)
OK_REQUEST(COM_StopRbsManipulationReq)
OK_REQUEST(COM_DeleteRbsManipulationReq)
OK_REQUEST(COM_GetRbsManipulationActiveReq)
OK_REQUEST(COM_GetRBSManipulationStatusReq)
OK_REQUEST(COM_GetRBSActiveManipulationsReq)
OK_REQUEST(COM_AddRbsManipulation64Req)
OK_REQUEST(COM_StartRbsManipulation64Req)
OK_REQUEST(COM_StartRbsManipulationCyclic64Req)
OK_REQUEST(COM_StopRbsManipulation64Req)
OK_REQUEST(COM_RemoveRbsManipulation64Req)
OK_REQUEST(COM_GetRbsManipulationStatus64Req)
OK_REQUEST(COM_GetRbsActiveManipulations64Req)
OK_REQUEST(COM_LoggingStartAllReq)
OK_REQUEST(COM_LoggingStopAllReq)
OK_REQUEST(COM_GetLoggingActiveReq)
OK_REQUEST(COM_ReplayConfigureReq)
OK_REQUEST(COM_ReplayControlReq)
OK_REQUEST(COM_ReplayStreamReq)
OK_REQUEST(COM_ReplayStreamContainerAddReq)
OK_REQUEST(COM_ReplayStreamContainerSendReq)
OK_REQUEST(COM_ReplayStatisticsReq)
OK_REQUEST(COM_EnvTestStartReq)
OK_REQUEST(COM_EnvTestStopReq)
OK_REQUEST(COM_EnvTestSetConfigReq)
OK_REQUEST(COM_EnvTestGetStatusReq)
OK_REQUEST(COM_ProdTestWriteMemReq)
OK_REQUEST(COM_ProdTestReadMemReq)
