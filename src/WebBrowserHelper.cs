using System.Diagnostics;
using Microsoft.Win32;

namespace Launcher
{
    public static class WebBrowserHelper
    {
        /// <summary>
        /// Lets the WebBrowser control of this exe use the IE 11 engine: the browser-emulation
        /// value under HKCU, as SetIE11KeyforWebBrowserControl does under HKLM.
        /// </summary>
        public static void FixBrowserVersion()
        {
            string appName = Process.GetCurrentProcess().ProcessName + ".exe";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION"))
            {
                key.SetValue(appName, 11000, RegistryValueKind.DWord);
            }
        }
    }
}
