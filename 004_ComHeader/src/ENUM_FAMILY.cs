/*
 * Product family identifiers; FAMILY_UNKNOW is zero and the ComData default.
 */
namespace ComHeader
{
    public enum ENUM_FAMILY
    {
        FAMILY_UNKNOW,
        FAMILY_SELTEVIA,
        FAMILY_AERO
    }
}
