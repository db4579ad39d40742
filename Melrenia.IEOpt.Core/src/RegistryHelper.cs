/*
 * Reads, writes, deletes and tests registry entries under a given root key and subkey path. Each
 * method opens the subkey itself and closes it before returning. A missing subkey counts as empty
 * or absent rather than as an error, except in SetRegistryData, where CreateSubKey creates it.
 */
using Microsoft.Win32;
using System.Security;

namespace Melrenia.IEOpt.Core
{
    public static class RegistryHelper
    {
        public  static string GetRegistryData(RegistryKey root, string subkey, string name)
        {
            string registData = "";
            //返回subkey这个子项
            RegistryKey registry = root.OpenSubKey(subkey, true);
            if (registry != null)
            {
                // A missing value gives an empty string; any other value is returned through
                // ToString.
                registData = registry.GetValue(name) == null ? "" : registry.GetValue(name).ToString();
                registry.Close();
            }
            return registData;
        }

        public static void SetRegistryData(RegistryKey root, string subkey, string name, string value)
        {
            RegistryKey registry = root.CreateSubKey(subkey);
            registry.SetValue(name, value);
            registry.Close();
        }

        public static void DeleteRegist(RegistryKey root, string subkey, string name)
        {
            RegistryKey registry = root.OpenSubKey(subkey, true);
            if (registry == null)
            {
                return;
            }
            string[] subkeyNames;
            subkeyNames = registry.GetSubKeyNames();
            // name is compared with the child subkey names, and a matching child is deleted with
            // its whole subtree. A registry value with that name is left untouched.
            foreach (string keyname in subkeyNames)
            {
                if (keyname == name)
                {
                    registry.DeleteSubKeyTree(name);
                }
            }
            registry.Close();
        }

        public static  bool IsRegistryExist(RegistryKey root, string subkey, string name)
        {
            bool exist = false;
            string[] subkeyNames;
            RegistryKey registry = root.OpenSubKey(subkey, true);
            if (registry == null)
            {
                return exist;
            }
            subkeyNames = registry.GetSubKeyNames();
            registry.Close();
            // Like DeleteRegist, this compares name with the child subkey names using exact,
            // case-sensitive string equality, so a value called name does not count.
            foreach (string keyName in subkeyNames)
            {
                if (keyName == name)
                {
                    exist = true;
                    return exist;
                }
            }
            return exist;
        }
    }
}
