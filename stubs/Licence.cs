// Stand-ins for the maker's licence libraries WinReg and KDKWIN, which can't be had here.
// They read the licence kept in the registry and this machine's id for real; their key check always refuses.
using System;
using Microsoft.Win32;

namespace WinReg
{
    public class ClsMain
    {
        private readonly string registryKey;

        public ClsMain(string registryKey)
        {
            this.registryKey = registryKey;
        }

        // The licence stored under this object's registry key, "" where there is none.
        public string GetLicense(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKey))
            {
                return key == null ? "" : Convert.ToString(key.GetValue(name, ""));
            }
        }

        public string GetSystemID()
        {
            return Environment.MachineName;
        }

        public string CheckKey(string regKey, string systemId, string productName)
        {
            return "False";
        }
    }
}

namespace KDKWIN
{
    public class ClsInfo
    {
        public string GetSystemID()
        {
            return Environment.MachineName;
        }

        public string CheckKey(string regKey, string systemId, ref string productName)
        {
            return "False";
        }
    }
}
