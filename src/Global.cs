/*
 * Holds process-wide state and the per-user settings kept in one registry key. Every read overload
 * goes through the one-argument ReadMySetting, which yields null when either the key or the value
 * is absent, so a missing setting falls back to the caller's default. Every write goes through
 * WriteMySetting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Win32;

namespace Launcher
{
    /// <summary>
    /// The settings store is the registry key HKCU\Software\LH. Bools and strings are stored as
    /// text and read back as they were written.
    /// </summary>
    public static class Global
    {
        private const string SettingsKey = "Software\\LH";
        public static bool g_LiveTracking = false;
        // Icons by position; Form1_Load fills the list and Download.Room picks from it.
        public static List<Image> m_IconList = new List<Image>();

        public static string AppPath
        {
            // The trailing separator is trimmed, so the path ends in the folder name.
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'); }
        }

        public static object ReadMySetting(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
            {
                return key == null ? null : key.GetValue(name);
            }
        }

        public static bool ReadMySetting(string name, bool def)
        {
            object value = ReadMySetting(name);
            // Convert.ToBoolean parses the stored "True" or "False" text; any other string throws
            // FormatException instead of returning def.
            return value == null ? def : Convert.ToBoolean(value);
        }

        public static object ReadMySetting(string name, object def)
        {
            return ReadMySetting(name) ?? def;
        }

        public static void WriteMySetting(string name, string value)
        {
            // CreateSubKey opens the key or creates it, so the first write works even when no
            // settings exist yet.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
            {
                key.SetValue(name, value);
            }
        }

        public static void WriteMyBoolSetting(string name, bool value)
        {
            WriteMySetting(name, value.ToString());
        }

        public static bool registryValueExists(string hive, string keyName, string valueName)
        {
            // Any hive other than "HKLM" reads HKCU.
            RegistryKey root = hive == "HKLM" ? Registry.LocalMachine : Registry.CurrentUser;
            using (RegistryKey key = root.OpenSubKey(keyName))
            {
                return key != null && key.GetValue(valueName) != null;
            }
        }
    }
}
