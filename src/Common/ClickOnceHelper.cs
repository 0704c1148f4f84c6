/*
 * Finds this product's per-user uninstall entry in the registry by matching publisher and display
 * name, then runs its uninstall command and waits for it to exit. The constructor fixes the two
 * names Uninstall compares against.
 */
using Microsoft.Win32;
using System.Diagnostics;

namespace Syrovex.Common
{
    public class ClickOnceHelper
    {
        private readonly string publisherName;
        private readonly string productName;

        public ClickOnceHelper(string publisherName, string productName)
        {
            this.publisherName = publisherName;
            this.productName = productName;
        }

        /// <summary>
        /// Runs the uninstall command ClickOnce registered for this product, if any.
        /// </summary>
        public void Uninstall()
        {
            using (RegistryKey uninstallKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (uninstallKey == null)
                    return;

                foreach (string name in uninstallKey.GetSubKeyNames())
                {
                    RegistryKey appKey = uninstallKey.OpenSubKey(name);
                    // Both values must match exactly, since string inequality is ordinal and
                    // case-sensitive; any mismatch skips to the next entry.
                    if ((string)appKey.GetValue("Publisher") != publisherName || (string)appKey.GetValue("DisplayName") != productName)
                        continue;

                    string command = (string)appKey.GetValue("UninstallString");
                    // The command splits at its first space, so "a.exe b c" starts "a.exe" with
                    // arguments "b c".
                    int space = command.IndexOf(' ');
                    Process.Start(command.Substring(0, space), command.Substring(space + 1)).WaitForExit();
                    // Only the first matching entry is run.
                    return;
                }
            }
        }
    }
}
