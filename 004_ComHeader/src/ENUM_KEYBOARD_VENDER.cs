/*
 * Keyboard controller choices; EC is zero and the ComData default.
 */
namespace ComHeader
{
    public enum ENUM_KEYBOARD_VENDER
    {
        EC,
        SUNREX,
        IONE
    }
}
