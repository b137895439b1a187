/*
 * Front end for the lighting library. The static part enumerates devices once through the native
 * initializer, caches their ids and filters them by range. Each instance is bound to a product id
 * or a raw device id; it turns a generic LedCfg into the device-specific config class and forwards
 * it to a per-family API object created on first use. The product id picks the family through
 * GetDeviceType, and an instance made from a raw id has PID 0, which GetDeviceType treats as a
 * graphics card. Init must run before the static device queries, because they read the cached id
 * array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static BelveLio.Vga_Cfg;

#nullable disable
namespace BelveLio;

/// <summary>
/// Gaming Gear LED control interface.
/// </summary>
public class LedApi
{
    /// <summary>
    /// Ids found by the last Init. This is null until Init runs and is shared by all instances.
    /// </summary>
    private static int[] DeviceIds;
    private uint PID;
    private int DeviceId;
    /// <summary>
    /// Per-family APIs, each created on first use by the matching private Set overload and then
    /// reused. The config each one remembers therefore carries over between calls on the same
    /// instance.
    /// </summary>
    private KbLedApi kbled;
    private MsLedApi msled;
    private XLedApi xled;
    private CaseLedApi cled;
    private VgaLedApi vled;
    /// <summary>
    /// Initializes connected devices.
    /// </summary>
    public static uint Init(bool reload = false)
    {
        // Once ids are cached, Init returns 0 without calling the native library, unless reload is
        // true.
        if (DeviceIds != null && !reload)
            return 0;
        int num = 0;
        int[] devs = new int[100];
        // The native call fills the 100-entry buffer and reports the count in num. 2 is passed as
        // uHIDVersion and 1 as bFuzzyMatch.
        uint ulRes = InvkGvLedApi.GvLedInitial2(ref num, devs, 2, 1);

        // Only the first num entries are kept, so the cached array has exactly the reported
        // length. The status of the native call is returned unchanged.
        DeviceIds = new int[num];
        for (int i = 0; i < num; i++)
            DeviceIds[i] = devs[i];
        return ulRes;
    }
    /// <summary>
    /// Maps a USB product id to its DEVICE_ID. For most PIDs the member's numeric value equals the
    /// PID, but 31279 shares K_K7_106 with 31278 and 31311 is mapped to X_AIO. Any unlisted PID
    /// yields 0, which names no member.
    /// </summary>
    public static DEVICE_ID TransDeviceId(uint PID)
    {
        switch (PID)
        {
            case 31257:
                return DEVICE_ID.K_XK700_104;
            case 31258:
                return DEVICE_ID.K_XK700_105;
            case 31274:
                return DEVICE_ID.K_XK700_106;
            case 31275:
                return DEVICE_ID.K_XK700_109;
            case 31276:
                return DEVICE_ID.K_K7_104;
            case 31277:
                return DEVICE_ID.K_K7_105;
            case 31278:
                return DEVICE_ID.K_K7_106;
            case 31279:
                return DEVICE_ID.K_K7_106;
            case 31306:
                return DEVICE_ID.K_K1_104;
            case 31307:
                return DEVICE_ID.K_K1_105;
            case 31285:
                return DEVICE_ID.K_K9_104;
            case 31251:
                return DEVICE_ID.M_XM300;
            case 31272:
                return DEVICE_ID.M_M3;
            case 31286:
                return DEVICE_ID.M_M5;
            case 31296:
                return DEVICE_ID.M_M2;
            case 31295:
                return DEVICE_ID.M_M4;
            case 31271:
                return DEVICE_ID.X_1070IXEB;
            case 31292:
                return DEVICE_ID.X_1080IXEB;
            case 31267:
                return DEVICE_ID.X_XTC700;
            case 31265:
                return DEVICE_ID.X_XC300W;
            case 31266:
                return DEVICE_ID.X_XC700W;
            case 31268:
                return DEVICE_ID.X_XH300;
            case 31284:
                return DEVICE_ID.X_H5;
            case 31280:
                return DEVICE_ID.X_AC300W;
            case 31273:
                return DEVICE_ID.X_ATC700;
            case 31282:
                return DEVICE_ID.X_P7;
            case 31293:
                return DEVICE_ID.X_AC300W_LITE;
            case 31298:
                return DEVICE_ID.X_ATC800;
            case 31294:
                return DEVICE_ID.X_GAMINGBOX;
            case 31302:
                return DEVICE_ID.X_AIO;
            case 31311:
                return DEVICE_ID.X_AIO;
            case 31304:
                return DEVICE_ID.X_AMP900;
            case 31305:
                return DEVICE_ID.X_208TIXEB;
            case 31308:
                return DEVICE_ID.X_AC700G;
            case 31309:
                return DEVICE_ID.X_AIOV2;
            case 31310:
                return DEVICE_ID.X_AIO_NO_LED;
            case 31312:
                return DEVICE_ID.X_P1200W;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Get device type.
    /// </summary>
    /// <param name="PID"></param>
    /// <returns></returns>
    private static LED_TYPE GetDeviceType(uint PID)
    {
        // Groups PIDs into the families that Set dispatches on. PID 0, which the raw-id
        // constructor stores, means VGA. 31312 and any other unlisted id are UNKNOWN, and POWER is
        // never returned here.
        switch (PID)
        {
            case 31257:
            case 31258:
            case 31274:
            case 31275:
            case 31276:
            case 31277:
            case 31278:
            case 31279:
            case 31285:
            case 31306:
            case 31307:
                return LED_TYPE.KEYBOARD;
            case 31251:
            case 31272:
            case 31286:
            case 31295:
            case 31296:
                return LED_TYPE.MOUSE;
            case 31265:
            case 31266:
            case 31267:
            case 31268:
            case 31271:
            case 31273:
            case 31280:
            case 31282:
            case 31284:
            case 31292:
            case 31293:
            case 31294:
            case 31298:
            case 31304:
            case 31305:
                return LED_TYPE.SINGLE;
            case 31308:
                return LED_TYPE.CASE;
            case 31302:
            case 31309:
            case 31310:
            case 31311:
                return LED_TYPE.COOLER;
            case 0:
                return LED_TYPE.VGA;
            default:
                return LED_TYPE.UNKNOWN;
        }
    }
    /// <summary>
    /// Get all vga devices.
    /// </summary>
    /// <returns></returns>
    public static int[] GetVgaDevices()
    {
        List<int> ret = new();
        for (int i = 0; i < DeviceIds.Length; i++)
        {
            // Keeps ids up to 0x2000 except those whose low byte is 5 or 10; for example, 0x010C
            // passes and 0x0105 does not. This throws if Init has not run, since DeviceIds is then
            // null.
            if (DeviceIds[i] <= 0x2000 && (DeviceIds[i] & 0xFF) != 5 && (DeviceIds[i] & 0xFF) != 10)
                ret.Add(DeviceIds[i]);
        }
        return ret.ToArray();
    }
    /// <summary>
    /// Get all peripheral devices.
    /// </summary>
    /// <returns></returns>
    public static int[] GetPeripheralDevices()
    {
        List<int> ret = new();
        for (int i = 0; i < DeviceIds.Length; i++)
        {
            // Ids of 0x2000 and above count as peripherals.
            if (DeviceIds[i] >= 0x2000)
                ret.Add(DeviceIds[i]);
        }
        return ret.ToArray();
    }
    public static int[] GetAllLedDevices()
    {
        // Returns the cached array itself, so changes made by the caller alter what the other
        // queries see. It is null before Init.
        return DeviceIds;
    }
    /// <summary>
    /// Synchronize lighting color.
    /// </summary>
    /// <param name="DeviceId">Device ID.</param>
    /// <param name="Color">Color.</param>
    public static void SyncColor(int DeviceId, uint Color)
    {
        // Sends one colour straight to the given id, bypassing any stored config. The native call
        // returns nothing to check.
        InvkGvLedApi.GvSetRealTimeColor(DeviceId, Color);
    }
    /// <summary>
    /// Single color device initialization.
    /// </summary>
    /// <param name="uPID">Device PID.</param>
    public LedApi(uint uPID)
    {
        PID = uPID;
        // An unknown PID leaves DeviceId at 0. The PID is kept as well, since Set chooses the
        // device family from it.
        DeviceId = (int)TransDeviceId(PID);
    }
    /// <summary>
    /// Multi color device initialization.
    /// </summary>
    /// <param name="nDeviceId">Device ID.</param>
    public LedApi(int nDeviceId)
    {
        // PID 0 routes every single-config Set on this instance to the VGA path.
        PID = 0;
        DeviceId = nDeviceId;
    }
    /// <summary>
    /// Set single color device lighting.
    /// </summary>
    /// <param name="cfg">Parameters.</param>
    /// <param name="bSave">Save the parameters.</param>
    public void Set(LedCfg cfg, bool bSave = false)
    {
        // COOLER and POWER match a case but send nothing, and UNKNOWN matches no case, so Set does
        // nothing for those devices. Every other family converts the LedCfg and calls the private
        // overload for its config type.
        switch (GetDeviceType(PID))
        {
            case LED_TYPE.KEYBOARD:
                Set(new Kb_Cfg(cfg), bSave);
                break;
            case LED_TYPE.MOUSE:
                Set(new Ms_Cfg(cfg), bSave);
                break;
            case LED_TYPE.SINGLE:
                Set(new XLed_Cfg(cfg), bSave);
                break;
            case LED_TYPE.CASE:
                Set(new Case_Cfg(cfg), bSave);
                break;
            case LED_TYPE.VGA:
                Set(new Vga_Cfg(cfg), bSave);
                break;
            case LED_TYPE.POWER:
            case LED_TYPE.COOLER:
                break;
        }
    }
    /// <summary>
    /// Set multi color device lighting.
    /// </summary>
    /// <param name="cfg">Parameters.</param>
    /// <param name="bSave">Save the parameters.</param>
    public void Set(LedCfg[] cfg, bool bSave = false)
    {
        // The array overload always builds VGA configs, whatever the PID, one per entry and in the
        // same order. VgaLedApi then acts on each entry's Area.
        Vga_Cfg[] realCfg = new Vga_Cfg[cfg.Length];
        for (int i = 0; i < cfg.Length; i++)
        {
            realCfg[i] = new Vga_Cfg(cfg[i]);
        }
        Set(realCfg, bSave);
    }
    /// <summary>
    /// Synchronize lighting color.
    /// </summary>
    /// <param name="Color">Color.</param>
    public void Sync(uint Color)
    {
        // Uses DeviceId, which for a PID-built instance is the DEVICE_ID value; for example, PID
        // 31308 gives 31308.
        InvkGvLedApi.GvSetRealTimeColor(DeviceId, Color);
    }

    /// <summary>
    /// Set keyboard lighting [V1].
    /// </summary>
    /// <param name="cfg">Parameters.</param>
    /// <param name="bSave">Save the parameters.</param>
    private void Set(Kb_Cfg cfg, bool bSave = false)
    {
        if (this.kbled == null)
            this.kbled = new KbLedApi(TransDeviceId(this.PID));
        // bSave false routes to the sub-API's Set and true to its Save. Both replace the config
        // the sub-API keeps.
        if (!bSave)
            this.kbled.Set(cfg);
        else
            this.kbled.Save(cfg);
    }
    /// <summary>
    /// Set mouse lighting [V1].
    /// </summary>
    /// <param name="cfg">Parameters.</param>
    /// <param name="bSave">Save the parameters.</param>
    private void Set(Ms_Cfg cfg, bool bSave = false)
    {
        if (this.msled == null)
            this.msled = new MsLedApi(TransDeviceId(this.PID));
        if (!bSave)
            this.msled.Set(cfg);
        else
            this.msled.Save(cfg);
    }
    /// <summary>
    /// Set single color device lighting [V1].
    /// </summary>
    /// <param name="cfg">Parameters.</param>
    /// <param name="bSave">Save the parameters.</param>
    private void Set(XLed_Cfg cfg, bool bSave = false)
    {
        if (this.xled == null)
            this.xled = new XLedApi(TransDeviceId(this.PID));
        if (!bSave)
            this.xled.Set(cfg);
        else
            this.xled.Save(cfg);
    }

    /// <summary>
    /// Set case lighting [V1].
    /// </summary>
    /// <param name="cfg">Parameters.</param>
    /// <param name="bSave">Save the parameters.</param>
    private void Set(Case_Cfg cfg, bool bSave = false)
    {
        // The case API receives the DEVICE_ID recomputed from the PID; for example, 31308 gives
        // X_AC700G.
        if (this.cled == null)
            this.cled = new CaseLedApi(TransDeviceId(this.PID));
        if (!bSave)
            this.cled.Set(cfg);
        else
            this.cled.Save(cfg);
    }

    /// <summary>
    /// Set vga device lighting.
    /// </summary>
    /// <param name="cfg">Parameters.</param>
    /// <param name="bSave">Save the parameters.</param>
    private void Set(Vga_Cfg cfg, bool bSave = false)
    {
        if (this.vled == null)
            this.vled = new VgaLedApi(this.DeviceId);
        if (!bSave)
            this.vled.Set(new Vga_Cfg[] { cfg });
        else
            this.vled.Save(new Vga_Cfg[] { cfg });
    }
    /// <summary>
    /// Set multi color device lighting.
    /// </summary>
    /// <param name="cfg">Parameters.</param>
    /// <param name="bSave">Save the parameters.</param>
    private void Set(Vga_Cfg[] cfg, bool bSave = false)
    {
        if (this.vled == null)
            this.vled = new VgaLedApi(this.DeviceId);
        if (!bSave)
            this.vled.Set(cfg);
        else
            this.vled.Save(cfg);
    }
}
