namespace OSDwindow
{
    /// <summary>
    /// Named by ComHeader.cs's `using static OSDwindow.OS;`; nothing in the program uses a member of it.
    /// </summary>
    public static class OS
    {
    }
}
