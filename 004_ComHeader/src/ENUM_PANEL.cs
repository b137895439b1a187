/*
 * Panel sizes numbered by declaration order, so Inch14 is three.
 */
namespace ComHeader
{
    public enum ENUM_PANEL
    {
        Inch15,
        Inch16,
        Inch17,
        Inch14,
    }
}
