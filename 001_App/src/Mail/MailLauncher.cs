using System.Diagnostics;

namespace Mail
{
    public static class MailLauncher
    {
        /// <summary>
        /// Opens a new message to the address in the user's mail program.
        /// </summary>
        public static void SendMail(string address)
        {
            Process.Start("mailto:" + address);
        }
    }
}
