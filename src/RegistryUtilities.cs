/*
 * Renames a registry key by copying it: CopyKey recurses through the source, copying each value
 * with its kind before each sub-key, and RenameSubKey deletes the original only once the copy has
 * finished.
 */
using Microsoft.Win32;

namespace Launcher
{
    public class RegistryUtilities
    {
        /// <summary>
        /// Copies the key subKeyName of parentKey with its values and sub-keys to newSubKeyName,
        /// then deletes the old key.
        /// </summary>
        public bool RenameSubKey(RegistryKey parentKey, string subKeyName, string newSubKeyName)
        {
            // parentKey must be open for writing, or CreateSubKey and DeleteSubKeyTree throw.
            using (RegistryKey source = parentKey.OpenSubKey(subKeyName))
            {
                if (source == null)
                    return false;
                // An existing key of the new name is opened, not replaced, so the copied values
                // merge into it.
                using (RegistryKey dest = parentKey.CreateSubKey(newSubKeyName))
                {
                    CopyKey(source, dest);
                }
            }
            parentKey.DeleteSubKeyTree(subKeyName);
            return true;
        }

        private void CopyKey(RegistryKey source, RegistryKey dest)
        {
            foreach (string name in source.GetValueNames())
                dest.SetValue(name, source.GetValue(name), source.GetValueKind(name));
            foreach (string name in source.GetSubKeyNames())
            {
                using (RegistryKey from = source.OpenSubKey(name))
                using (RegistryKey to = dest.CreateSubKey(name))
                {
                    CopyKey(from, to);
                }
            }
        }
    }
}
