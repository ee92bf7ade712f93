using WindowsServiceControl;

namespace AppStartup
{
    public class StartupRunner
    {
        /// <summary>
        /// With admin rights and no task of its own, a run makes sure the service is up.
        /// </summary>
        public static void RunDefault() => ServiceCommandRunner.StartService();
    }
}
