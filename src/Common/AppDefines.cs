namespace RentaZo.Common
{
    /// <summary>
    /// Names of the program that the dialogs show and use.
    /// </summary>
    public static class AppDefines
    {
        public const string AppName = "RentaZo";
        public const string HelpFileName = "RentaZo.chm";
    }
}
