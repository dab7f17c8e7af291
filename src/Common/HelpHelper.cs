using System.Windows.Forms;

namespace RentaZo.Common
{
    /// <summary>
    /// Opens a topic of the program's help file in the system's help viewer.
    /// </summary>
    public static class HelpHelper
    {
        public static void ShowHelp(string helpFile, string topic)
        {
            Help.ShowHelp(null, helpFile, HelpNavigator.Topic, topic);
        }
    }
}
