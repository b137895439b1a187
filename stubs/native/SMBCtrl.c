/*
 * Stand-in for SMBCtrl.dll, the board's SMBus library (RgbCommon.InvkSMBCtrl). The board answers one
 * board id (GetMBId) and one LED id (GetLEDId), and its I2C path is ready. The bus keeps every byte,
 * word and block written to an address and command and gives it back when the same address and
 * command is read; every transfer answers success (0). The PCI-path forms (*2) reach the same bus as
 * the plain ones, the Skx forms the CPU's two memory buses. rw 0 writes, rw 1 reads. SMBCTRL_LED_ID
 * (hex) names another LED id.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define SMB_SUCCESS 0
#define BOARD_ID 4          /* MBIdentify.MB_INTEL_RAPTORLAKE_DDR5 */
#define LED_ID 0x91A0u
#define BLOCK_MAX 32

typedef struct {
    uint8_t bytes[256][256];        /* by address, command */
    uint16_t words[256][256];
} smbus;

typedef struct { uint8_t length; uint8_t data[BLOCK_MAX]; } block;

static smbus buses[3];              /* 0: the board's bus, 1 and 2: the CPU's memory buses 0 and 1 */
static block blocks[256][256];      /* block transfers on the board's bus */

static uint32_t byte_rw(smbus *bus, uint8_t addr, uint8_t cmd, uint8_t w_data, uint8_t *r_data, uint8_t rw)
{
    if (rw)
        *r_data = bus->bytes[addr][cmd];
    else
        bus->bytes[addr][cmd] = w_data;
    return SMB_SUCCESS;
}

static uint32_t word_rw(smbus *bus, uint8_t addr, uint8_t cmd, uint16_t w_data, uint16_t *r_data, uint8_t rw)
{
    if (rw)
        *r_data = bus->words[addr][cmd];
    else
        bus->words[addr][cmd] = w_data;
    return SMB_SUCCESS;
}

static uint32_t block_rw(uint8_t addr, uint8_t cmd, uint8_t *length, uint8_t *data, uint8_t rw)
{
    block *b = &blocks[addr][cmd];
    if (rw) {
        if (*length > b->length)
            *length = b->length;
        memcpy(data, b->data, *length);
    } else {
        b->length = *length < BLOCK_MAX ? *length : BLOCK_MAX;
        memcpy(b->data, data, b->length);
    }
    return SMB_SUCCESS;
}

uint32_t dllexp_LibInitial(void) { return SMB_SUCCESS; }
int32_t dllexp_GetMBId(void) { return BOARD_ID; }
uint32_t dllexp_GetLEDId(void)
{
    const char *led_id = getenv("SMBCTRL_LED_ID");     /* another board's LED controller, e.g. 91A2 */
    return led_id ? (uint32_t)strtoul(led_id, NULL, 16) : LED_ID;
}
int32_t dllexp_I2C_Ready(void) { return 1; }

uint32_t dllexp_MCU_Rw(uint8_t addr, uint8_t cmd, uint8_t w_data, uint8_t *r_data, uint8_t rw, uint32_t delay)
{
    (void)delay;
    return byte_rw(&buses[0], addr, cmd, w_data, r_data, rw);
}

uint32_t dllexp_MCU_Rw2(uint8_t addr, uint8_t cmd, uint8_t w_data, uint8_t *r_data, uint8_t rw, uint32_t delay)
{
    return dllexp_MCU_Rw(addr, cmd, w_data, r_data, rw, delay);
}

uint32_t dllexp_SMB_ReceiveByte(uint8_t addr, uint8_t cmd, uint8_t *r_data)
{
    return byte_rw(&buses[0], addr, cmd, 0, r_data, 1);
}

uint32_t dllexp_SMB_Word_RW(uint8_t addr, uint8_t cmd, uint8_t rw, uint16_t w_data, uint16_t *r_data)
{
    return word_rw(&buses[0], addr, cmd, w_data, r_data, rw);
}

uint32_t dllexp_SMB_Word_RW2(uint8_t addr, uint8_t cmd, uint8_t rw, uint16_t w_data, uint16_t *r_data)
{
    return dllexp_SMB_Word_RW(addr, cmd, rw, w_data, r_data);
}

uint32_t dllexp_IT8295_Block_RW(uint8_t addr, uint8_t cmd, uint8_t *length, uint8_t *data, uint8_t rw, uint32_t delay)
{
    (void)delay;
    return block_rw(addr, cmd, length, data, rw);
}

uint32_t dllexp_IT8295_Block_RW2(uint8_t addr, uint8_t cmd, uint8_t *length, uint8_t *data, uint8_t rw, uint32_t delay)
{
    return dllexp_IT8295_Block_RW(addr, cmd, length, data, rw, delay);
}

uint32_t dllexp_Skx_SMB_ByteRW(uint8_t bus, uint8_t addr, uint8_t cmd, uint8_t w_data, uint8_t *r_data, uint8_t rw)
{
    return byte_rw(&buses[1 + (bus & 1)], addr, cmd, w_data, r_data, rw);
}

uint32_t dllexp_Skx_SMB_WordRW(uint8_t bus, uint8_t addr, uint8_t cmd, uint16_t w_data, uint16_t *r_data, uint8_t rw)
{
    return word_rw(&buses[1 + (bus & 1)], addr, cmd, w_data, r_data, rw);
}

/* ---- 018 GRgbStorage: one RGB M.2 SSD's IT8232 controller at address 0xCA on the board's bus ----
 * It answers its chip id (word register 0xED) and firmware version (0xEB); the configuration block
 * (0x20) and apply byte (0x28) written to it are kept like every other transfer. */
#define IT8232_ADDR 0xCA
#define IT8232_CHIP_ID 0x3282
#define IT8232_FW_VER 0x0102

__attribute__((constructor)) static void it8232_present(void)
{
    buses[0].words[IT8232_ADDR][0xED] = IT8232_CHIP_ID;
    buses[0].words[IT8232_ADDR][0xEB] = IT8232_FW_VER;
}

/* ---- 016 memory lighting: the chip ids the memory paths probe ----------------------------------
 * The memory modules' lighting controller answers at the DDR address 0xCE (Peripheral_Device.DDR)
 * on the board's bus: its chip id word (command 0xED) is the IT8295's 0x9582 and its firmware word
 * (command 0xEB) is 0x0001 (1.0). Corsair and Kingston modules are found by a transfer that
 * answers success, which every address does. Writes to these commands replace the values as for
 * any other. */
#define DDR_LED_ADDRESS 0xCE
#define DDR_LED_CHIP_ID_COMMAND 0xED
#define DDR_LED_FW_COMMAND 0xEB

__attribute__((constructor)) static void ddr_led_controller_present(void)
{
    buses[0].words[DDR_LED_ADDRESS][DDR_LED_CHIP_ID_COMMAND] = 0x9582;
    buses[0].words[DDR_LED_ADDRESS][DDR_LED_FW_COMMAND] = 0x0001;
}
/* ---- end of the 016 block ---- */
