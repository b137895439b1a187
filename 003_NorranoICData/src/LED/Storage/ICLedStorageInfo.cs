/*
 * Declares two internal classes with no members besides an empty parameterless constructor.
 */
namespace Norrano.IC.Data.LED.Storage
{
    class ICLedStorageInfo
    {
        public ICLedStorageInfo()
        {

        }
    }

    class ICLedStorageStringValue
    {
        public ICLedStorageStringValue()
        {

        }
    }
}
