/*
 * Stand-in for YccDrvv3.dll, the vendor's port-I/O driver library (gb_inp/gb_outp and their word and
 * dword forms). It is a plain embedded controller behind the LPC index/data ports 0x4E/0x4F: index 0x2E
 * takes a sub-index (0x11 high address, 0x10 low address, 0x12 data) and 0x2F its value, which reaches a
 * 64 KiB EC RAM. One USB-PD controller answers the mailbox at 0xCD00..0xCD0A when 0xCD0A selects it
 * (0x40); the second select value (0x42) finds none. The controller keeps the image written through the
 * mailbox and takes its version from it (bytes 0x9E..0xA5) at reboot. Other ports read back what was
 * written to them. A hardware-monitor chip answers on 0x2E/0x2F and its own ports (sensor block below).
 */
#include <stdint.h>
#include <string.h>

static uint8_t ports[65536];
static uint8_t ec_ram[65536];
static uint8_t lpc_index;     /* last index written to 0x4E */
static uint8_t sub_index;     /* value last written to index 0x2E */
static uint16_t ec_address;

static uint8_t pd_version[8] = {0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08};
static uint8_t pd_image[0x10000];
static uint32_t pd_image_length, pd_write_offset;
static int pd_selected, pd_in_flash;

static void pd_command(uint8_t command)
{
    if (!pd_selected)
        return;
    switch (command) {
    case 0x01: memcpy(&ec_ram[0xCD03], pd_version, 8); break;          /* read version */
    case 0x03: memset(pd_image, 0xFF, sizeof pd_image); pd_image_length = 0; break; /* erase */
    case 0x04: pd_write_offset = 0; break;                              /* start address */
    case 0x05:                                                          /* write 32 bytes */
        if (pd_write_offset + 32 > sizeof pd_image)
            return;
        memcpy(&pd_image[pd_write_offset], &ec_ram[0xCD22], 32);
        pd_write_offset += 32;
        if (pd_write_offset > pd_image_length)
            pd_image_length = pd_write_offset;
        break;
    case 0x09:                                                          /* reboot */
        if (pd_image_length >= 0xA6)
            memcpy(pd_version, &pd_image[0x9E], 8);
        pd_in_flash = 0;
        break;
    }
    ec_ram[0xCD02] = 0xA1;
}

static void ec_write(uint16_t address, uint8_t value)
{
    ec_ram[address] = value;
    if (address == 0xCD0A && (value == 0x40 || value == 0x42))
        pd_selected = (value == 0x40);
    else if (address == 0xCD00 && value == 0x01) {   /* a new request clears the status first */
        ec_ram[0xCD02] = 0x00;
        if (!pd_selected)
            return;
        pd_in_flash = 1;
        ec_ram[0xCD00] = 0xA0;
        ec_ram[0xCD02] = 0xA1;
    } else if (address == 0xCD00 && value == 0x00)
        pd_in_flash = 0;
    else if (address == 0xCD02 && value == 0x00 && pd_in_flash)
        pd_command(ec_ram[0xCD01]);
}

/* ---- Sensor block (hardware-monitor chip) ----------------------------------------------------------
 * A Super I/O chip behind the configuration ports 0x2E (index) / 0x2F (data): registers 0x20/0x21 hold
 * the chip ID, 0x07 selects a logical device, and logical device 4 (environment controller) holds its
 * base address in 0x60/0x61 (0x0290). Its hardware-monitor registers are reached through base+5
 * (address) / base+6 (data). They hold fixed raw values: temperatures 0x29..0x2B (signed degrees),
 * fan tachometer counts 0x0D..0x0F (low bytes) and 0x18..0x1A (high bytes), voltage ADC readings
 * 0x20..0x26. Every register keeps what is written to it.
 */
static uint8_t sio_index;
static uint8_t sio_global[0x30] = { [0x20] = 0x86, [0x21] = 0x86 };
static uint8_t sio_ldn[16][256] = { [4] = { [0x30] = 0x01, [0x60] = 0x02, [0x61] = 0x90 } };
static uint8_t hwm_index;
static uint8_t hwm[256] = {
    [0x0D] = 0x77, [0x18] = 0x01,   /* fan 1 count 0x0177 */
    [0x0E] = 0xC2, [0x19] = 0x01,   /* fan 2 count 0x01C2 */
    [0x0F] = 0xFF, [0x1A] = 0xFF,   /* fan 3 count 0xFFFF (stopped) */
    [0x20] = 100, [0x21] = 100, [0x22] = 138, [0x23] = 139, [0x24] = 167, [0x25] = 120, [0x26] = 70,
    [0x29] = 40, [0x2A] = 35, [0x2B] = 45,
};

static uint8_t *sio_register(void)
{
    if (sio_index < 0x30)
        return &sio_global[sio_index];
    return &sio_ldn[sio_global[0x07] & 0x0F][sio_index];
}

static uint16_t hwm_base(void)
{
    return (uint16_t)((sio_ldn[4][0x60] << 8) | sio_ldn[4][0x61]);
}

/* Returns 1 when the port belongs to the sensor block. */
static int sensor_outp(uint32_t port, uint8_t value)
{
    if (port == 0x2E)
        sio_index = value;
    else if (port == 0x2F)
        *sio_register() = value;
    else if (port == (uint32_t)hwm_base() + 5)
        hwm_index = value;
    else if (port == (uint32_t)hwm_base() + 6)
        hwm[hwm_index] = value;
    else
        return 0;
    return 1;
}

static int sensor_inp(uint32_t port, uint8_t *value)
{
    if (port == 0x2E)
        *value = sio_index;
    else if (port == 0x2F)
        *value = *sio_register();
    else if (port == (uint32_t)hwm_base() + 5)
        *value = hwm_index;
    else if (port == (uint32_t)hwm_base() + 6)
        *value = hwm[hwm_index];
    else
        return 0;
    return 1;
}
/* ---- end of the sensor block ------------------------------------------------------------------------ */

void gb_outp(uint32_t port, uint8_t value)
{
    port &= 0xFFFF;
    ports[port] = value;
    if (sensor_outp(port, value))
        return;
    if (port == 0x4E)
        lpc_index = value;
    else if (port == 0x4F) {
        if (lpc_index == 0x2E)
            sub_index = value;
        else if (lpc_index == 0x2F) {
            if (sub_index == 0x11)
                ec_address = (uint16_t)((value << 8) | (ec_address & 0xFF));
            else if (sub_index == 0x10)
                ec_address = (uint16_t)((ec_address & 0xFF00) | value);
            else if (sub_index == 0x12)
                ec_write(ec_address, value);
        }
    }
}

uint8_t gb_inp(uint32_t port)
{
    port &= 0xFFFF;
    uint8_t sensor_value;
    if (sensor_inp(port, &sensor_value))
        return sensor_value;
    if (port == 0x4E)
        return lpc_index;
    if (port == 0x4F && lpc_index == 0x2F && sub_index == 0x12)
        return ec_ram[ec_address];
    if (port == 0x4F && lpc_index == 0x2E)
        return sub_index;
    return ports[port];
}

void gb_outpw(uint32_t port, uint16_t value)
{
    gb_outp(port, (uint8_t)value);
    gb_outp(port + 1, (uint8_t)(value >> 8));
}

void gb_outpd(uint32_t port, uint32_t value)
{
    gb_outpw(port, (uint16_t)value);
    gb_outpw(port + 2, (uint16_t)(value >> 16));
}

uint16_t gb_inpw(uint32_t port)
{
    return (uint16_t)(gb_inp(port) | (gb_inp(port + 1) << 8));
}

uint32_t gb_inpd(uint32_t port)
{
    return gb_inpw(port) | ((uint32_t)gb_inpw(port + 2) << 16);
}

/* ---- MSR and physical-memory access (ReadMSR, WriteMSR, MapMemEx), used by 011 CPUOC ----
 * One present processor: its model-specific registers keep what WriteMSR writes and ReadMSR returns it;
 * MSR 0x606 (RAPL power unit) starts at 0x000A0E03 (power unit 1/8 W, energy 1/2^14 J, time 1/1024 s),
 * every other register at 0. MapMemEx maps a physical range to a zeroed buffer that stays mapped, so a
 * second map of the same address sees what was written through the first. */
#include <stdlib.h>

#define MSR_SLOTS 64
static uint32_t msr_index[MSR_SLOTS];
static uint64_t msr_value[MSR_SLOTS];
static int msr_count;

static int msr_slot(uint32_t idx, int create)
{
    int i;
    for (i = 0; i < msr_count; i++)
        if (msr_index[i] == idx)
            return i;
    if (!create || msr_count == MSR_SLOTS)
        return -1;
    msr_index[msr_count] = idx;
    msr_value[msr_count] = (idx == 0x606) ? 0x000A0E03ULL : 0;
    return msr_count++;
}

uint32_t ReadMSR(uint32_t idx, uint64_t *data)
{
    int slot = msr_slot(idx, 1);
    if (slot < 0)
        return 0;
    *data = msr_value[slot];
    return 1;
}

uint32_t WriteMSR(uint32_t idx, uint64_t *data)
{
    int slot = msr_slot(idx, 1);
    if (slot < 0)
        return 0;
    msr_value[slot] = *data;
    return 1;
}

#define MAP_SLOTS 16
static uint64_t map_address[MAP_SLOTS], map_length[MAP_SLOTS];
static uint8_t *map_buffer[MAP_SLOTS];
static int map_count;

void *MapMemEx(uint64_t address, uint64_t length)
{
    int i;
    for (i = 0; i < map_count; i++)
        if (address >= map_address[i] && address + length <= map_address[i] + map_length[i])
            return map_buffer[i] + (address - map_address[i]);
    if (map_count == MAP_SLOTS || (map_buffer[map_count] = calloc(1, length)) == NULL)
        return NULL;
    map_address[map_count] = address;
    map_length[map_count] = length;
    return map_buffer[map_count++];
}

/* ---- External temperature inputs (014 GCCGpuSensord) ----------------------------------------------
 * The board's embedded controller takes the temperature of its external input 0 (the graphics card's,
 * that 014 relays) as one byte of whole degrees Celsius in its RAM at 0xC4A0. ec_write keeps it in
 * ec_ram like every EC RAM byte, and a read through 0x4E/0x4F (sub-index 0x12) returns it from there;
 * nothing else in this stand-in reads or changes it.
 * ---- end of the external temperature inputs ---------------------------------------------------------- */
