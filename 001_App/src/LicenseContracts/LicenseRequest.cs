using System;

namespace LicenseContracts
{
    /// <summary>
    /// The licence record: what the user registered with and what the licence server granted
    /// (flags per EntryKind, licence type, expiry). Message holds the server's refusal, if any.
    /// </summary>
    public class LicenseRequest : ILicenseRequest
    {
        public string UserName { get; set; }

        public string Pwd { get; set; }

        public bool IsRegSave { get; set; }

        public string MachineCode { get; set; }

        public string Message { get; set; }

        public string Flags { get; set; }

        public int LicType { get; set; }

        public DateTime ExpireDate { get; set; }

        /// <summary>
        /// Registered while the granted licence has not expired.
        /// </summary>
        public bool IsRegister() => ExpireDate > DateTime.Now;

        public string ipkYoQVAhq() => Flags;

        public string SAYY269JnE() => Message;

        public int GetLicType() => LicType;

        public int getRegisterType() => GetLicType();

        public string getRegisterUserName() => UserName;
    }
}
