namespace LicenseContracts
{
    /// <summary>
    /// A registration as the user enters it and as the licence server answers it.
    /// </summary>
    public interface ILicenseRequest
    {
        string UserName { get; set; }

        string Pwd { get; set; }

        bool IsRegSave { get; set; }

        bool IsRegister();
    }
}
