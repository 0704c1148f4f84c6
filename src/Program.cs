/*
 * Runs a single-instance uninstaller: a named mutex stops a second copy, the user confirms with a
 * Yes/No box, and then the ClickOnce install and the publisher's local data folder are removed.
 * The mutex lives in a static field and is released once the normal path ends.
 */
using Syrovex.Common;
using Syrovex.Uninstall.Properties;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Syrovex.Uninstall
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Any exception is shown and ends the program; the mutex is then never released here and
            // is left to process exit.
            try
            {
                // 单实例检查
                instanceMutex = new Mutex(true, "Local\\" + typeof(Program).GUID, out var firstInstance);
                // A second copy exits silently, with no prompt.
                if (firstInstance == false)
                {
                    // This process does not own the mutex, so clearing the field keeps
                    // ReleaseMutex from trying to release it.
                    instanceMutex = null;
                    return;
                }

                if (MessageBox.Show(Resources.Uninstall_Question,
                        Resources.Uninstall + Globals.ProductName,
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ClickOnceHelper clickOnceHelper = new ClickOnceHelper(Globals.PublisherName, Globals.ProductName);
                    clickOnceHelper.Uninstall();

                    // Deleted only after the ClickOnce uninstall returns without throwing; a
                    // failure there skips this step.
                    string appFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Globals.PublisherName);
                    if (Directory.Exists(appFolder))
                        Directory.Delete(appFolder, true);
                }
                ReleaseMutex();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Globals.ProductName);
            }
        }

        #region 单实例程序
        private static Mutex instanceMutex = null;

        /// <summary>
        /// A mutex must be released by its owning thread, so this runs on Main's thread; the null
        /// check makes a second call do nothing.
        /// </summary>
        private static void ReleaseMutex()
        {
            if (instanceMutex == null)
                return;

            instanceMutex.ReleaseMutex();
            instanceMutex.Close();
            instanceMutex = null;
        }
        #endregion

    }
}
