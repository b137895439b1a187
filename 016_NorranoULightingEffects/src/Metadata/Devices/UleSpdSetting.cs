namespace Norrano.ULightingEffects.Metadata.Devices
{
    /// <summary>
    /// Speed levels of the Galax memory's hardware effects, from the UI speed 0..5.
    /// </summary>
    public enum UleSpdSetting : ushort
    {
        LevelOne = 0,
        LevelTwo = 1,
        LevelThree = 2,
        LevelFour = 3,
        LevelFive = 4,
        LevelSix = 5
    }
}
