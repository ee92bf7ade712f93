using LicenseContracts;
using LicenseHelper;
using Localization2;
using Services;

namespace SessionHub
{
    /// <summary>
    /// Holds the licence record of this run and registers it with the licence server.
    /// </summary>
    public class SessionState
    {
        public static LicenseRequest ConfigReader { get; private set; } = new LicenseRequest();

        /// <summary>
        /// Sends the registration with this machine's code to the licence server. An accepted
        /// one becomes the licence record; a refused one leaves the server's reason in
        /// ConfigReader.Message. Either way the record is announced (the main window's title
        /// shows its state).
        /// </summary>
        public static void WriteUserInfo(ILicenseRequest model)
        {
            var request = new LicenseRequest { UserName = model.UserName, Pwd = model.Pwd, IsRegSave = model.IsRegSave, MachineCode = UpdateStore.GetMachineCode() };
            var response = ServiceInvoker.InvokeSafe<LicenseRequest>("License/Register", request);
            if (response != null && response.IsSuccess() && response.Data != null)
            {
                var granted = response.Data;
                granted.UserName = request.UserName;
                granted.Pwd = request.Pwd;
                granted.IsRegSave = request.IsRegSave;
                granted.Message = null;
                ConfigReader = granted;
                MessengerHub.Instance().Send<ILicenseRequest>(granted, EventNames.LoginStatusChange);
                return;
            }
            request.Message = string.IsNullOrEmpty(response?.GetMessage()) ? UiStrings.messRegFormatError : response.GetMessage();
            ConfigReader = request;
            MessengerHub.Instance().Send<ILicenseRequest>(request, EventNames.LoginStatusChange);
        }
    }
}
