using System.Windows.Forms;

namespace KyToKhai
{
    /// <summary>
    ///  The net48 counterpart of the class that .NET's Windows Forms generates for Program.Main.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
