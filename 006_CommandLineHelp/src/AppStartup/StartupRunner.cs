using d6MpFCPstEqS4q9BdSh;

namespace AppStartup
{
    public class StartupRunner
    {
        /// <summary>
        /// With admin rights and no task of its own, a run makes sure the service is up.
        /// </summary>
        public static void RunDefault() => x9TEgSPEcmiF5lXr6DE.OX9yBDStra();
    }
}
