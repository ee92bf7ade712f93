using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using SessionHub;

namespace LicenseHelper
{
    /// <summary>
    /// Keeps the licence rules of the last update description for the licence and trial checks,
    /// and answers what the registration panels show about this machine's licence.
    /// </summary>
    public class UpdateStore
    {
        private static readonly UpdateStore instance = new UpdateStore();

        private static string machineCode;

        /// <summary>
        /// Until rules arrive there is no trial and sign-in is required.
        /// </summary>
        private LicenseRules rules = new LicenseRules();

        public static UpdateStore Instance() => instance;

        public static UpdateStore agrTX6UjCg() => Instance();

        public static void VrPT8mmFnR(LicenseRules value)
        {
            if (value != null)
            {
                instance.rules = value;
            }
        }

        public DateTime JpizWapxKS() => rules.TrialEnd;

        public string GUTzV1xE08() => rules.TrialFlags;

        public bool xGRzkPypJa() => rules.RequireLogin;

        public bool IsLimit() => rules.Limit;

        public bool HasFeature(string key) => rules.Features != null && rules.Features.Contains(key);

        public static bool IsTrialDay() => instance.rules.TrialDay;

        /// <summary>
        /// A shared licence grants the kinds one by one, so the panel shows which it covers.
        /// </summary>
        public static bool IsShare() => SessionState.ConfigReader.GetLicType() == 2;

        public static string GetExpireDate()
        {
            DateTime date = SessionState.ConfigReader.ExpireDate;
            return date == default(DateTime) ? null : date.ToString("yyyy-MM-dd");
        }

        public static string getExpireFormat() => GetExpireDate();

        public static string GetCurrentVersion() => typeof(UpdateStore).Assembly.GetName().Version.ToString();

        /// <summary>
        /// A code that names this machine for the licence server: a hash of the Windows machine id,
        /// or of the machine name where there is none.
        /// </summary>
        public static string GetMachineCode()
        {
            if (machineCode == null)
            {
                string id = null;
                try
                {
                    using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                    {
                        id = key?.GetValue("MachineGuid") as string;
                    }
                }
                catch (Exception)
                {
                }
                using (var md5 = MD5.Create())
                {
                    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(id ?? Environment.MachineName));
                    machineCode = BitConverter.ToString(hash).Replace("-", "");
                }
            }
            return machineCode;
        }
    }
}
