/*
 * Stand-in for the native communication library and the unit behind it. It answers every
 * request in-process, with no network traffic: the unit is described by the key=value file that
 * the environment variable SYTAVIO_DEVICE names (see device.ini), a request on a handle whose
 * address and port are not the unit's answers Timeout, and what a set request stores, the
 * matching get returns for the life of the process.
 */
#include <inttypes.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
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
    uint8_t FlexRay, CAN, OS, LOG, RBS, GW, ANA, CTRL, FLT, FWD, WD, XD, LD, MCPU, XCP, ETHI, CFDI, FRI, FCSTD, FCEXT;
    uint16_t FCSTDDATE, FCEXTDATE;
} COM_LicenseConfig;

typedef struct { uint16_t Major, Minor, Patch, Build; } COM_ExtendedVersion;
typedef struct { uint8_t OS, RBS, GW, LOG, ANA, TST, STR; uint32_t SWID_LOW, SWID_HIGH; } COM_SwConfig;
typedef struct { int32_t FPGAType; COM_Version Version; int32_t FPGAType_Needed; COM_Version Version_Needed; } COM_FpgaInfo;
typedef struct { uint32_t FPGACounter; COM_FpgaInfo FPGAInfo[255]; } COM_FPGAConfig;

typedef struct
{
    uint8_t ChannelNr, ChannelID;
    int32_t BusType, TinyType, DeviceType;
    uint8_t DeviceCount, DeviceChannel, LinkedChannelNr, Sleep, Wakeup, Termination, TimeStampSource, AppType,
            AnalysingSupport, SlotId, Empty;
} COM_Channel_Info;

typedef struct { uint8_t InfoCount, Empty; COM_Channel_Info Channel_Infos[255]; } COM_ChannelConfig;
typedef struct { uint8_t SlotIndex, Reserved1; int16_t DeviceType; uint8_t Reserved2, ProjectCompatibility; int16_t Empty16[4]; } COM_SlotInfo;
typedef struct { uint8_t Count, Empty; COM_SlotInfo SlotInfo[16]; } COM_SlotsInfos;
typedef struct { char Id[32]; char DisplayName[32]; uint64_t Size, UsedSize; } COM_MountPointInfo;
typedef struct { uint16_t InfoCount; COM_MountPointInfo MountPointInfos[255]; } COM_MountPointInfos;
typedef struct { uint8_t Type, Updatable, Reserved, Partition, FirmwareVersionRelease, FirmwareVersionUpdate, FirmwareVersionMinor, FirmwareVersionMajor; } COM_WifiInfo;
typedef struct { uint8_t ChannelNr, ChannelID; int32_t OffsetState; uint8_t Empty; } COM_OffsetControlState;
typedef struct { uint8_t StateCount, Empty; COM_OffsetControlState OffsetControlStates[255]; } COM_OffsetControlStates;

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
    COM_Version analyzerVersion;
    COM_ExtendedVersion rbsVersion;
    COM_Version loggingVersion;
    COM_SwConfig software;
    COM_LicenseConfig license;
    COM_FPGAConfig fpgaConfig;
    COM_ChannelConfig channels;
    COM_SlotsInfos slots;
    COM_MountPointInfos mounts;
    COM_WifiInfo wifi;
    COM_OffsetControlStates offsetStates;
    int32_t applicationState;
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
        else if (strcmp(key, "analyzer_version") == 0)
            unit.analyzerVersion = parse_version(value);
        else if (strcmp(key, "rbs_version") == 0)
            sscanf(value, "%hu.%hu.%hu.%hu", &unit.rbsVersion.Major, &unit.rbsVersion.Minor, &unit.rbsVersion.Patch, &unit.rbsVersion.Build);
        else if (strcmp(key, "logging_version") == 0)
            unit.loggingVersion = parse_version(value);
        else if (strcmp(key, "software") == 0)
        {
            /* The flags are the record's leading bytes, in order. */
            for (uint8_t *flag = &unit.software.OS; flag <= &unit.software.STR; flag++)
                *flag = (uint8_t)strtoul(value, &value, 10);
        }
        else if (strcmp(key, "software_id") == 0)
        {
            uint64_t id = strtoull(value, NULL, 10);
            unit.software.SWID_LOW = (uint32_t)id;
            unit.software.SWID_HIGH = (uint32_t)(id >> 32);
        }
        else if (strcmp(key, "license") == 0)
        {
            /* The counts and flags are the record's leading bytes, in order; the two dates follow. */
            for (uint8_t *field = &unit.license.FlexRay; field <= &unit.license.FCEXT; field++)
                *field = (uint8_t)strtoul(value, &value, 10);
            unit.license.FCSTDDATE = (uint16_t)strtoul(value, &value, 10);
            unit.license.FCEXTDATE = (uint16_t)strtoul(value, &value, 10);
        }
        else if (strcmp(key, "fpga_config") == 0 && unit.fpgaConfig.FPGACounter < 255)
        {
            COM_FpgaInfo *info = &unit.fpgaConfig.FPGAInfo[unit.fpgaConfig.FPGACounter++];
            char version[32] = "", needed[32] = "";
            sscanf(value, "%d %31s %d %31s", &info->FPGAType, version, &info->FPGAType_Needed, needed);
            info->Version = parse_version(version);
            info->Version_Needed = parse_version(needed);
        }
        else if (strcmp(key, "channel") == 0 && unit.channels.InfoCount < 255)
        {
            COM_Channel_Info *channel = &unit.channels.Channel_Infos[unit.channels.InfoCount++];
            sscanf(value, "%hhu %hhu %d %hhu %hhu %hhu %hhu %hhu %hhu", &channel->ChannelNr, &channel->ChannelID, &channel->BusType,
                   &channel->Sleep, &channel->Wakeup, &channel->Termination, &channel->TimeStampSource, &channel->AppType, &channel->SlotId);
        }
        else if (strcmp(key, "slot") == 0 && unit.slots.Count < 16)
        {
            COM_SlotInfo *slot = &unit.slots.SlotInfo[unit.slots.Count++];
            sscanf(value, "%hhu %hd %hhu", &slot->SlotIndex, &slot->DeviceType, &slot->ProjectCompatibility);
        }
        else if (strcmp(key, "mount") == 0 && unit.mounts.InfoCount < 255)
        {
            COM_MountPointInfo *mount = &unit.mounts.MountPointInfos[unit.mounts.InfoCount++];
            int nameStart = 0;
            sscanf(value, "%31s %" SCNu64 " %" SCNu64 " %n", mount->Id, &mount->Size, &mount->UsedSize, &nameStart);
            snprintf(mount->DisplayName, sizeof(mount->DisplayName), "%s", value + nameStart);
        }
        else if (strcmp(key, "wifi") == 0)
        {
            char version[32] = "";
            sscanf(value, "%hhu %hhu %hhu %31s", &unit.wifi.Type, &unit.wifi.Updatable, &unit.wifi.Partition, version);
            COM_Version firmware = parse_version(version);
            unit.wifi.FirmwareVersionMajor = firmware.Major;
            unit.wifi.FirmwareVersionMinor = firmware.Minor;
            unit.wifi.FirmwareVersionUpdate = firmware.Patch;
            unit.wifi.FirmwareVersionRelease = firmware.Build;
        }
        else if (strcmp(key, "offset_control") == 0 && unit.offsetStates.StateCount < 255)
        {
            COM_OffsetControlState *state = &unit.offsetStates.OffsetControlStates[unit.offsetStates.StateCount++];
            sscanf(value, "%hhu %hhu %d", &state->ChannelNr, &state->ChannelID, &state->OffsetState);
        }
        else if (strcmp(key, "application_state") == 0)
            unit.applicationState = atoi(value);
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

/* A read that answers a record the stand-in holds. */
#define READ_REQUEST(name, type, source) int name(void *comHandle, type *reply) { CHECK(comHandle); *reply = source; return Ok; }

/* A write that the stand-in keeps for the matching read. */
#define STORE_REQUEST(name, type, target) int name(void *comHandle, type request) { CHECK(comHandle); target = request; return Ok; }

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

READ_REQUEST(COM_GetVersionReq, COM_Version, unit.firmware)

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

/* The unit's own reads answer what its file holds. */
READ_REQUEST(COM_AnalyzerVersionReq, COM_Version, unit.analyzerVersion)
READ_REQUEST(COM_GetRBSVersionReq, COM_ExtendedVersion, unit.rbsVersion)
READ_REQUEST(COM_GetLoggingVersionReq, COM_Version, unit.loggingVersion)
READ_REQUEST(COM_GetSwConfigReq, COM_SwConfig, unit.software)
READ_REQUEST(COM_GetLicenseConfigReq, COM_LicenseConfig, unit.license)
READ_REQUEST(COM_GetFPGAConfigReq, COM_FPGAConfig, unit.fpgaConfig)
READ_REQUEST(COM_GetRBSChannelsInfoReq, COM_ChannelConfig, unit.channels)
READ_REQUEST(COM_GetSlotInfosReq, COM_SlotsInfos, unit.slots)
READ_REQUEST(COM_GetFileSystemMountStatesReq, COM_MountPointInfos, unit.mounts)
READ_REQUEST(COM_GetWifiInfoReq, COM_WifiInfo, unit.wifi)
READ_REQUEST(COM_GetRBSFROffsetControlStatesReq, COM_OffsetControlStates, unit.offsetStates)

enum { ApplicationRunning = 4, BusActive = 2, BusDeactive = 3 };

typedef struct { int32_t Application; uint8_t NumberOfBus; int32_t Bus[255]; } COM_Status;

/* Each of the unit's channels is a bus, active while the application runs. */
int COM_StatusReq(void *comHandle, COM_Status *status)
{
    CHECK(comHandle);
    memset(status, 0, sizeof(*status));
    status->Application = unit.applicationState;
    status->NumberOfBus = unit.channels.InfoCount;
    for (int i = 0; i < unit.channels.InfoCount; i++)
        status->Bus[i] = unit.applicationState == ApplicationRunning ? BusActive : BusDeactive;
    return Ok;
}

typedef struct
{
    int32_t State;
    uint8_t NumberOfChannels;
    struct { uint8_t ChannelId; int32_t ChannelType; uint8_t DeadLineViolationOverflow; uint16_t DeadlineViolations, SkippedFrames; } Channels[255];
} COM_RBS_Status;

int COM_GetRBSStatusReq(void *comHandle, COM_RBS_Status *rbsStatus)
{
    CHECK(comHandle);
    memset(rbsStatus, 0, sizeof(*rbsStatus));
    rbsStatus->State = unit.applicationState;
    rbsStatus->NumberOfChannels = unit.channels.InfoCount;
    for (int i = 0; i < unit.channels.InfoCount; i++)
    {
        rbsStatus->Channels[i].ChannelId = unit.channels.Channel_Infos[i].ChannelID;
        rbsStatus->Channels[i].ChannelType = unit.channels.Channel_Infos[i].BusType;
    }
    return Ok;
}

typedef struct { uint8_t ChannelId; int32_t BusType; int32_t TimestampBase; uint8_t ConfigurationPayload[1440]; } COM_ConfigureChannel;

/* The timestamp type is the channel's timestamp source plus one; a channel that the unit lacks
 * gives Error (0). */
int COM_AnalyzerConfigureChannelReq(void *comHandle, COM_ConfigureChannel configureChannel, int32_t *timestampType)
{
    CHECK(comHandle);
    *timestampType = 0;
    for (int i = 0; i < unit.channels.InfoCount; i++)
        if (unit.channels.Channel_Infos[i].ChannelID == configureChannel.ChannelId)
            *timestampType = unit.channels.Channel_Infos[i].TimeStampSource + 1;
    return Ok;
}

typedef struct { uint8_t ChannelNr, AppType; uint16_t Empty; } COM_ChannelAppType;
typedef struct { uint8_t ChangeCount, Empty; COM_ChannelAppType ChannelAppTypes[255]; } COM_ChannelAppTypes;

/* Applies each change to the unit's channel of that number and answers with the changes applied. */
int COM_ChangeRBSApplicationTypeReq(void *comHandle, const COM_ChannelAppTypes *request, COM_ChannelAppTypes *response)
{
    CHECK(comHandle);
    memset(response, 0, sizeof(*response));
    for (int i = 0; i < request->ChangeCount; i++)
    {
        for (int c = 0; c < unit.channels.InfoCount; c++)
        {
            if (unit.channels.Channel_Infos[c].ChannelNr == request->ChannelAppTypes[i].ChannelNr)
            {
                unit.channels.Channel_Infos[c].AppType = request->ChannelAppTypes[i].AppType;
                response->ChannelAppTypes[response->ChangeCount++] = request->ChannelAppTypes[i];
                break;
            }
        }
    }
    return Ok;
}

/* The clock is this machine's, in the 100 ns ticks since 0001-01-01 that the library reads. */
typedef struct { int32_t TimeStampLow, TimeStampHigh; } COM_TimeStamp;

static COM_TimeStamp now(void)
{
    struct timespec time;
    clock_gettime(CLOCK_REALTIME, &time);
    uint64_t ticks = 621355968000000000ull + (uint64_t)time.tv_sec * 10000000ull + (uint64_t)time.tv_nsec / 100;
    COM_TimeStamp timeStamp = { (int32_t)(uint32_t)ticks, (int32_t)(ticks >> 32) };
    return timeStamp;
}

int COM_TimeStampReq(void *comHandle, COM_TimeStamp *timeStamp)
{
    CHECK(comHandle);
    *timeStamp = now();
    return Ok;
}

int COM_AnalyzerStartChannelReq(void *comHandle, uint8_t channelId, COM_TimeStamp *timestamp)
{
    CHECK(comHandle);
    (void)channelId;
    *timestamp = now();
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

READ_REQUEST(COM_GetSlotIndexReq, uint8_t, state.slotIndex)

STORE_REQUEST(COM_SetSlotIndexReq, uint8_t, state.slotIndex)

/* Requests that change nothing that the unit reports back answer Ok. */
#define OK_REQUEST(name) int name(void *comHandle) { return check(comHandle); }

OK_REQUEST(COM_AnalyzerConfigureFilterReq)
OK_REQUEST(COM_AnalyzerResetAllFiltersReq)
OK_REQUEST(COM_AnalyzerReceiveMessagesReq)
OK_REQUEST(COM_AnalyzerMessageContainerToDevice)
OK_REQUEST(COM_AnalyzerStartReq)
OK_REQUEST(COM_AnalyzerStopReq)
OK_REQUEST(COM_AnalyzerConfigureReq)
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
OK_REQUEST(COM_RBSEcuControlReq)
OK_REQUEST(COM_RBSEcuFullControlReq)
OK_REQUEST(COM_RBSEcuShutdownReq)
OK_REQUEST(COM_SaveRbsManipulationReq)
OK_REQUEST(COM_ReplayConfigureReq)
OK_REQUEST(COM_ReplayControlReq)

/* Settings: what a set request stores, the matching get returns. */

typedef struct { uint8_t Bytes[12]; } COM_NicConfig;
typedef struct { uint8_t Bytes[144]; } COM_WifiConfig;
typedef struct { uint8_t InfoCount; uint8_t Empty; uint8_t Term_Info[255][2]; } COM_TerminationConfig;
typedef struct { uint8_t InfoCount; uint8_t Empty; uint8_t WUP_Sleep_Info[255][4]; } COM_WakeupSleepConfig;
typedef struct { uint8_t SwSleep_Info; uint8_t Empty; } COM_SwSleepConfig;
typedef struct { uint16_t year; uint8_t month, day, hour, minutes, seconds, reserved; uint16_t reserved2; } COM_RtcDateTime;
typedef struct { uint8_t Count; uint8_t Reserved; uint8_t Applications[255][2]; } COM_ActiveApplication;
typedef struct { uint8_t ChannelNumber, state, subState1, subState2; } COM_TransceiverState;
typedef struct { uint16_t Index; uint16_t Reserved; uint8_t Buffer[128]; } COM_ProdTestMem;

#define MAX_VALUES 64

static struct
{
    COM_NicConfig nic;
    COM_WifiConfig wifi;
    COM_TerminationConfig termination;
    COM_WakeupSleepConfig wakeupSleep;
    uint8_t swSleep;
    COM_RtcDateTime rtc;
    COM_ActiveApplication activeApplication;
    COM_TransceiverState transceivers[256];
    COM_ProdTestMem prodTestMem;
    struct { uint64_t destination; uint16_t length; uint8_t *value; } values[MAX_VALUES];
    int valueCount;
} settings;

READ_REQUEST(COM_GetNicConfigReq, COM_NicConfig, settings.nic)

STORE_REQUEST(COM_SetNicConfigReq, COM_NicConfig, settings.nic)

READ_REQUEST(COM_GetWifiConfigReq, COM_WifiConfig, settings.wifi)

int COM_SetWifiConfigReq(void *comHandle, const COM_WifiConfig *request)
{
    CHECK(comHandle);
    settings.wifi = *request;
    return Ok;
}

READ_REQUEST(COM_GetTerminationConfigReq, COM_TerminationConfig, settings.termination)

int COM_SetTerminationConfigReq(void *comHandle, COM_TerminationConfig *terminationConfig)
{
    CHECK(comHandle);
    settings.termination = *terminationConfig;
    return Ok;
}

READ_REQUEST(COM_GetWakeupSleepConfigReq, COM_WakeupSleepConfig, settings.wakeupSleep)

int COM_SetWakeupSleepConfigReq(void *comHandle, COM_WakeupSleepConfig *wakeupSleepConfig)
{
    CHECK(comHandle);
    settings.wakeupSleep = *wakeupSleepConfig;
    return Ok;
}

int COM_GetSwSleepConfigReq(void *comHandle, COM_SwSleepConfig *sleepConfig)
{
    CHECK(comHandle);
    sleepConfig->SwSleep_Info = settings.swSleep;
    return Ok;
}

STORE_REQUEST(COM_SetSwSleepConfigReq, uint8_t, settings.swSleep)

READ_REQUEST(COM_GetRtcDateTimeReq, COM_RtcDateTime, settings.rtc)

STORE_REQUEST(COM_SetRtcDateTimeReq, COM_RtcDateTime, settings.rtc)

READ_REQUEST(COM_GetActiveApplication, COM_ActiveApplication, settings.activeApplication)

STORE_REQUEST(COM_SetActiveApplication, COM_ActiveApplication, settings.activeApplication)

/* A state other than Unknown sets the channel's transceiver; every request reads it back. */
int COM_GetSetTransceiverStateReq(void *comHandle, COM_TransceiverState *state)
{
    CHECK(comHandle);
    uint8_t channel = state->ChannelNumber;
    if (state->state != 0)
        settings.transceivers[channel] = *state;
    *state = settings.transceivers[channel];
    state->ChannelNumber = channel;
    return Ok;
}

int COM_SetValueReq(void *comHandle, uint64_t destination, uint16_t length, const uint8_t *value)
{
    CHECK(comHandle);
    int i = 0;
    while (i < settings.valueCount && settings.values[i].destination != destination)
        i++;
    if (i == MAX_VALUES)
        return Failed;
    if (i == settings.valueCount)
        settings.valueCount++;

    free(settings.values[i].value);
    settings.values[i].destination = destination;
    settings.values[i].length = value ? length : 0;
    settings.values[i].value = malloc(length ? length : 1);
    if (value)
        memcpy(settings.values[i].value, value, length);
    return Ok;
}

int COM_GetValueReq(void *comHandle, uint64_t destination, uint16_t length, uint8_t *value)
{
    CHECK(comHandle);
    for (int i = 0; i < settings.valueCount; i++)
    {
        if (settings.values[i].destination == destination)
        {
            memcpy(value, settings.values[i].value, length < settings.values[i].length ? length : settings.values[i].length);
            return Ok;
        }
    }
    return InvalidParameter;
}

STORE_REQUEST(COM_ProdTestWriteMemReq, COM_ProdTestMem, settings.prodTestMem)

READ_REQUEST(COM_ProdTestReadMemReq, COM_ProdTestMem, settings.prodTestMem)

/* Start and stop keep a flag wherever the API reads it back. */

static struct
{
    int32_t loggingActive;
    uint8_t manipulationActive;
    uint32_t envTestCases;
    int envTestRunning;
} flags;

int COM_LoggingStartAllReq(void *comHandle)
{
    CHECK(comHandle);
    flags.loggingActive = 1;
    return Ok;
}

int COM_LoggingStopAllReq(void *comHandle)
{
    CHECK(comHandle);
    flags.loggingActive = 0;
    return Ok;
}

READ_REQUEST(COM_GetLoggingActiveReq, int32_t, flags.loggingActive)

/* The sequence that COM_RbsManipulationReq sends is kept until a stop or delete clears it; only
 * the fields that the status requests read are named. */
typedef struct { uint8_t Before[68]; uint8_t SequenceNumber; uint8_t Between[7]; uint32_t ManipulationTarget; uint8_t After[28]; } COM_RbsManipulation;

static COM_RbsManipulation sequence[255];
static int sequenceLength;

static int set_manipulation_active(void *comHandle, uint8_t active)
{
    CHECK(comHandle);
    flags.manipulationActive = active;
    if (!active)
        sequenceLength = 0;
    return Ok;
}

int COM_StartRbsManipulationReq(void *comHandle) { return set_manipulation_active(comHandle, 1); }
int COM_StartRbsManipulationCyclicReq(void *comHandle) { return set_manipulation_active(comHandle, 1); }
int COM_StopRbsManipulationReq(void *comHandle) { return set_manipulation_active(comHandle, 0); }
int COM_DeleteRbsManipulationReq(void *comHandle) { return set_manipulation_active(comHandle, 0); }

READ_REQUEST(COM_GetRbsManipulationActiveReq, uint8_t, flags.manipulationActive)

int COM_RbsManipulationReq(void *comHandle, COM_RbsManipulation manipulation)
{
    CHECK(comHandle);
    if (sequenceLength == 255)
        return Failed;
    sequence[sequenceLength++] = manipulation;
    return Ok;
}

/* The status request, its response and the active list share one layout; the response keeps each
 * entry's status in the byte after its sequence number. */
typedef struct { uint32_t ManipulationTarget; uint8_t SequenceNumber, Status; uint64_t Empty; } COM_ManipulationEntry;
typedef struct { uint8_t Count, ReservedU08; int16_t ReservedU16; COM_ManipulationEntry Entries[255]; } COM_ManipulationEntries;

/* Status 1 is active, 0 kept but not started and 2 an entry that the sequence lacks. */
int COM_GetRBSManipulationStatusReq(void *comHandle, const COM_ManipulationEntries *request, COM_ManipulationEntries *response)
{
    CHECK(comHandle);
    memset(response, 0, sizeof(*response));
    response->Count = request->Count;
    for (int i = 0; i < request->Count; i++)
    {
        COM_ManipulationEntry *entry = &response->Entries[i];
        entry->ManipulationTarget = request->Entries[i].ManipulationTarget;
        entry->SequenceNumber = request->Entries[i].SequenceNumber;
        entry->Status = 2;
        for (int k = 0; k < sequenceLength; k++)
            if (sequence[k].ManipulationTarget == entry->ManipulationTarget && sequence[k].SequenceNumber == entry->SequenceNumber)
                entry->Status = flags.manipulationActive;
    }
    return Ok;
}

int COM_GetRBSActiveManipulationsReq(void *comHandle, COM_ManipulationEntries *response)
{
    CHECK(comHandle);
    memset(response, 0, sizeof(*response));
    response->Count = (uint8_t)(flags.manipulationActive ? sequenceLength : 0);
    for (int i = 0; i < response->Count; i++)
    {
        response->Entries[i].ManipulationTarget = sequence[i].ManipulationTarget;
        response->Entries[i].SequenceNumber = sequence[i].SequenceNumber;
    }
    return Ok;
}

typedef struct { uint32_t ActivateTestcase; uint32_t Parameters; } COM_EnvTestConfigure;
typedef struct { uint64_t NumberOfTxMessages; uint64_t NumberOfRxMessages; uint32_t ErrorCount; } COM_EnvTestResult;
#define NUMBER_OF_ENVTEST_TESTCASES 19

int COM_EnvTestSetConfigReq(void *comHandle, COM_EnvTestConfigure configuration)
{
    CHECK(comHandle);
    flags.envTestCases = configuration.ActivateTestcase;
    return Ok;
}

int COM_EnvTestStartReq(void *comHandle)
{
    CHECK(comHandle);
    flags.envTestRunning = 1;
    return Ok;
}

int COM_EnvTestStopReq(void *comHandle, COM_EnvTestResult *results)
{
    CHECK(comHandle);
    (void)results;
    flags.envTestRunning = 0;
    return Ok;
}

int COM_EnvTestGetNumberOfTestcases(uint32_t *value)
{
    *value = NUMBER_OF_ENVTEST_TESTCASES;
    return Ok;
}

/* Each activated test case reports 1 while the test runs, every other one 0. */
int COM_EnvTestGetStatusReq(void *comHandle, uint32_t *status)
{
    CHECK(comHandle);
    for (int i = 0; i < NUMBER_OF_ENVTEST_TESTCASES; i++)
        status[i] = (uint32_t)(flags.envTestRunning && (flags.envTestCases >> i & 1u));
    return Ok;
}

/* RBS services: the state of each service, by its identity, as the last control set it. */

typedef struct
{
    uint8_t Channel, Protocol;
    uint16_t VLAN, ServiceID, InstanceID;
    uint8_t MajorVersion;
    uint32_t MinorVersion;
} COM_RbsServiceControl;

typedef struct
{
    uint8_t Channel, Protocol;
    uint16_t VLAN, ServiceID, InstanceID;
    uint8_t MajorVersion, flags;
    uint32_t MinorVersion;
    uint8_t SubscribedEventGroupCount, NotSubscribedEventGroupCount;
    uint16_t EventGroupIds[100];
} COM_RbsServiceState;

#define MAX_SERVICES 64
static COM_RbsServiceState services[MAX_SERVICES];
static int serviceCount;

static COM_RbsServiceState *find_service(const COM_RbsServiceState *identity)
{
    for (int i = 0; i < serviceCount; i++)
    {
        const COM_RbsServiceState *s = &services[i];
        if (s->Channel == identity->Channel && s->Protocol == identity->Protocol && s->VLAN == identity->VLAN &&
            s->ServiceID == identity->ServiceID && s->InstanceID == identity->InstanceID &&
            s->MajorVersion == identity->MajorVersion && s->MinorVersion == identity->MinorVersion)
            return &services[i];
    }
    return NULL;
}

/* A service switched on is ready (flag 2), one switched off stopped (flag 1). */
int COM_RBSServiceControlReq(void *comHandle, COM_RbsServiceControl service, uint8_t serviceOn)
{
    CHECK(comHandle);
    COM_RbsServiceState identity = { service.Channel, service.Protocol, service.VLAN, service.ServiceID, service.InstanceID,
                                     service.MajorVersion, 0, service.MinorVersion, 0, 0, { 0 } };
    COM_RbsServiceState *known = find_service(&identity);
    if (known == NULL)
    {
        if (serviceCount == MAX_SERVICES)
            return Failed;
        known = &services[serviceCount++];
        *known = identity;
    }
    known->flags = serviceOn ? 2 : 1;
    return Ok;
}

int COM_RBSServiceStateReq(void *comHandle, const COM_RbsServiceState *request, COM_RbsServiceState *response)
{
    CHECK(comHandle);
    const COM_RbsServiceState *known = find_service(request);
    if (known == NULL)
        return InvalidParameter;
    *response = *known;
    return Ok;
}

/* Streaming: a message sent on a bus and channel whose stream is started comes back from
 * COM_StreamReceive as a packet of that bus and channel. */

typedef struct { uint8_t ChannelId; int32_t BusType; uint8_t ConfigurationPayload[72]; } COM_SendMessageSporadic;
typedef struct { uint64_t TimeStamp; int32_t BusType; uint8_t ChannelId; int32_t Direction; uint8_t Message[260]; } COM_StreamPacket;

enum { BusCAN = 2 };
#define MAX_STREAMS 16
#define MAX_PACKETS 256

static struct
{
    int32_t bus;
    uint8_t channel;
    int count;
    COM_StreamPacket packets[MAX_PACKETS];
} streams[MAX_STREAMS];
static int streamCount;

static int find_stream(int32_t bus, uint8_t channel)
{
    for (int i = 0; i < streamCount; i++)
        if (streams[i].bus == bus && streams[i].channel == channel)
            return i;
    return -1;
}

int COM_StreamStartReq(void *comHandle, int32_t bus, uint8_t channelId)
{
    CHECK(comHandle);
    if (find_stream(bus, channelId) >= 0)
        return Ok;
    if (streamCount == MAX_STREAMS)
        return Failed;
    streams[streamCount].bus = bus;
    streams[streamCount].channel = channelId;
    streams[streamCount].count = 0;
    streamCount++;
    return Ok;
}

int COM_StreamStopReq(void *comHandle, int32_t bus, uint8_t channelId)
{
    CHECK(comHandle);
    int i = find_stream(bus, channelId);
    if (i >= 0)
        streams[i] = streams[--streamCount];
    return Ok;
}

int COM_AnalyzerSendMessageReq(void *comHandle, COM_SendMessageSporadic message)
{
    CHECK(comHandle);
    int i = find_stream(message.BusType, message.ChannelId);
    if (i < 0 || streams[i].count == MAX_PACKETS)
        return Ok;

    COM_StreamPacket *packet = &streams[i].packets[streams[i].count++];
    memset(packet, 0, sizeof(*packet));
    packet->TimeStamp = (uint64_t)streams[i].count;
    packet->BusType = message.BusType;
    packet->ChannelId = message.ChannelId;
    packet->Direction = 1;
    if (message.BusType == BusCAN)
    {
        /* The CAN send payload is ID (4), DLC, extended flag and data; the stream gives ID,
         * extended flag, DLC, error frame flag and data. */
        memcpy(packet->Message, message.ConfigurationPayload, 4);
        packet->Message[4] = message.ConfigurationPayload[5];
        packet->Message[5] = message.ConfigurationPayload[4];
        memcpy(packet->Message + 7, message.ConfigurationPayload + 6, 8);
    }
    else
        memcpy(packet->Message, message.ConfigurationPayload, sizeof(message.ConfigurationPayload));
    return Ok;
}

int COM_StreamReceive(void *comHandle, int32_t bus, uint8_t channelId, COM_StreamPacket *packets, uint32_t *nrOfPackets)
{
    CHECK(comHandle);
    int i = find_stream(bus, channelId);
    if (i < 0)
    {
        *nrOfPackets = 0;
        return Ok;
    }

    uint32_t count = (uint32_t)streams[i].count < *nrOfPackets ? (uint32_t)streams[i].count : *nrOfPackets;
    memcpy(packets, streams[i].packets, count * sizeof(COM_StreamPacket));
    memmove(streams[i].packets, streams[i].packets + count, (streams[i].count - count) * sizeof(COM_StreamPacket));
    streams[i].count -= (int)count;
    *nrOfPackets = count;
    return Ok;
}

/* 64-bit manipulations get increasing UIDs; the other requests answer from their states. */

#define MANIPULATION_UIDS 1000
typedef struct { uint16_t Count; int16_t ReservedU16; uint64_t UIDs[MANIPULATION_UIDS]; } COM_Manipulation64Uids;
typedef struct { uint64_t UID; uint8_t Reserved08; uint8_t Status; uint64_t Reserved64; } COM_Manipulation_Status64;
typedef struct { uint16_t Count; int16_t ReservedU16; COM_Manipulation_Status64 ManipulationStatusInfo[MANIPULATION_UIDS]; } COM_GetRbsManipulationStatus64Res;

#define MAX_MANIPULATIONS 1024
static struct { uint64_t uid; int running; } manipulations[MAX_MANIPULATIONS];
static int manipulationCount;
static uint64_t lastUid;

static int find_manipulation(uint64_t uid)
{
    for (int i = 0; i < manipulationCount; i++)
        if (manipulations[i].uid == uid)
            return i;
    return -1;
}

int COM_AddRbsManipulation64Req(void *comHandle, const void *request, uint64_t *response)
{
    CHECK(comHandle);
    (void)request;
    if (manipulationCount == MAX_MANIPULATIONS)
        return Failed;
    manipulations[manipulationCount].uid = ++lastUid;
    manipulations[manipulationCount].running = 0;
    manipulationCount++;
    *response = lastUid;
    return Ok;
}

/* Sets the running state of the listed manipulations that are known and not in it already, and
 * answers with those that changed. */
static int set_running(void *comHandle, const COM_Manipulation64Uids *request, COM_Manipulation64Uids *response, int running)
{
    CHECK(comHandle);
    response->Count = 0;
    for (int i = 0; i < request->Count && i < MANIPULATION_UIDS; i++)
    {
        int known = find_manipulation(request->UIDs[i]);
        if (known >= 0 && manipulations[known].running != running)
        {
            manipulations[known].running = running;
            response->UIDs[response->Count++] = request->UIDs[i];
        }
    }
    return Ok;
}

int COM_StartRbsManipulation64Req(void *comHandle, const COM_Manipulation64Uids *request, COM_Manipulation64Uids *response)
{
    return set_running(comHandle, request, response, 1);
}

int COM_StartRbsManipulationCyclic64Req(void *comHandle, const COM_Manipulation64Uids *request, COM_Manipulation64Uids *response)
{
    return set_running(comHandle, request, response, 1);
}

int COM_StopRbsManipulation64Req(void *comHandle, const COM_Manipulation64Uids *request, COM_Manipulation64Uids *response)
{
    return set_running(comHandle, request, response, 0);
}

int COM_RemoveRbsManipulation64Req(void *comHandle, const COM_Manipulation64Uids *request, COM_Manipulation64Uids *response)
{
    CHECK(comHandle);
    response->Count = 0;
    for (int i = 0; i < request->Count && i < MANIPULATION_UIDS; i++)
    {
        int known = find_manipulation(request->UIDs[i]);
        if (known >= 0)
        {
            manipulations[known] = manipulations[--manipulationCount];
            response->UIDs[response->Count++] = request->UIDs[i];
        }
    }
    return Ok;
}

/* Status 1 is running, 0 stopped and 2 an unknown UID. */
int COM_GetRbsManipulationStatus64Req(void *comHandle, const COM_Manipulation64Uids *request, COM_GetRbsManipulationStatus64Res *response)
{
    CHECK(comHandle);
    response->Count = request->Count;
    for (int i = 0; i < request->Count && i < MANIPULATION_UIDS; i++)
    {
        int known = find_manipulation(request->UIDs[i]);
        memset(&response->ManipulationStatusInfo[i], 0, sizeof(COM_Manipulation_Status64));
        response->ManipulationStatusInfo[i].UID = request->UIDs[i];
        response->ManipulationStatusInfo[i].Status = (uint8_t)(known < 0 ? 2 : manipulations[known].running);
    }
    return Ok;
}

int COM_GetRbsActiveManipulations64Req(void *comHandle, COM_Manipulation64Uids *response)
{
    CHECK(comHandle);
    response->Count = 0;
    for (int i = 0; i < manipulationCount && response->Count < MANIPULATION_UIDS; i++)
        if (manipulations[i].running)
            response->UIDs[response->Count++] = manipulations[i].uid;
    return Ok;
}

/* Replay statistics count the streams sent on each channel, directly or by the container. */

typedef union { uint8_t ChannelID; uint64_t Align; uint8_t Bytes[1096]; } COM_ReplayStream;
typedef struct
{
    uint8_t ChannelID, ReplayStatus;
    uint32_t GoodRxCount, BadRxCount, BufferEntriesLimit, BufferSizeLimit, CurrentBufferEntriesCount,
             CurrentBufferSize, MaxFillLevelEntries, MaxFillLevelBytes, MinFillLevelEntries, MinFillLevelBytes;
    uint16_t DropCount;
    uint8_t BufferInformation, Reserved;
} COM_ReplayChannelStatistics;
typedef struct { uint8_t ChannelCount, Reserved; COM_ReplayChannelStatistics ChannelStatistics[20]; } COM_ReplayStatistics;

static COM_ReplayStatistics replay;
static uint8_t containerChannels[256];
static int containerCount;

static void count_replay(uint8_t channel)
{
    int i = 0;
    while (i < replay.ChannelCount && replay.ChannelStatistics[i].ChannelID != channel)
        i++;
    if (i == 20)
        return;
    if (i == replay.ChannelCount)
    {
        replay.ChannelCount++;
        replay.ChannelStatistics[i].ChannelID = channel;
    }
    replay.ChannelStatistics[i].GoodRxCount++;
}

int COM_ReplayStreamReq(void *comHandle, COM_ReplayStream request)
{
    CHECK(comHandle);
    count_replay(request.ChannelID);
    return Ok;
}

int COM_ReplayStreamContainerAddReq(void *comHandle, COM_ReplayStream request)
{
    CHECK(comHandle);
    if (containerCount == 256)
        return Failed;
    containerChannels[containerCount++] = request.ChannelID;
    return Ok;
}

int COM_ReplayStreamContainerSendReq(void *comHandle)
{
    CHECK(comHandle);
    for (int i = 0; i < containerCount; i++)
        count_replay(containerChannels[i]);
    containerCount = 0;
    return Ok;
}

READ_REQUEST(COM_ReplayStatisticsReq, COM_ReplayStatistics, replay)
