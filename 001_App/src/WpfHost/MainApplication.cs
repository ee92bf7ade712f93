using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using ResourceStrings;

namespace WpfHost
{
    public class MainApplication : Application
    {
        private static bool isInitialized;
	    private static MainApplication instance;
        private bool contentLoaded;
		public static MainApplication Singleton
		{
			get
			{
				if (instance == null)
				{
					instance = new MainApplication();
				}
				return instance;
			}
		}

	    [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize ()
	    {
	        EnsureInitialized();
	    }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    internal void EnsureInitialized()
	    {
		    if(isInitialized)
			    return;

            ResourceHelper.ThemeLoader.InitResourceDictionary();

		    isInitialized = true;
	    }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            DispatcherUnhandledException += App.ErrorHandling.GlobalExceptionHandler.OnDispatcherUnhandledException;
            
	        EnsureInitialized();
        }

	    #region Run as Admin

	    [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasFullAccess(string path)
	    {
		    var rules = Directory.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier));
		    var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
		    foreach(FileSystemAccessRule rule in rules)
		    {
			    if (rule.IdentityReference == null) continue;
			    var id = rule.IdentityReference as SecurityIdentifier;
			    if (id == null || !principal.IsInRole(id)) continue;
			    if((rule.FileSystemRights & FileSystemRights.ReadData) == 0)
				    continue;
			    if((rule.FileSystemRights & FileSystemRights.WriteData) == 0)
				    continue;
			    if((rule.FileSystemRights & FileSystemRights.ReadData) == 0)
				    continue;
			    if((rule.FileSystemRights & FileSystemRights.ExecuteFile) == 0)
				    continue;
			    if((rule.FileSystemRights & FileSystemRights.ReadAttributes) == 0)
				    continue;
			    if((rule.FileSystemRights & FileSystemRights.ReadExtendedAttributes) == 0)
				    continue;
			    return true;
		    }
		    return false;
	    }

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void RestartAsAdministrator(StartupEventArgs e)
		{
			if (!IsAdministrator())
			{
				Process.Start(new ProcessStartInfo(Assembly.GetExecutingAssembly()?.Location,
						StringTable.Get(5164) + string.Join(StringTable.Get(5206), e.Args) + StringTable.Get(5164))
					{Verb = StringTable.Get(5216)});
				Shutdown();
			}
		}

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    private static bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
        
		#endregion
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitializeComponent()
		{
			if (contentLoaded)
			{
				return;
			}
			contentLoaded = true;

			base.StartupUri = new Uri(StringTable.Get(5230), UriKind.Relative);
			Uri resourceLocater = new Uri(StringTable.Get(5264), UriKind.Relative);
			LoadComponent(this, resourceLocater);
		}

		[STAThread]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StartApplication()
		{
			MainApplication app = Singleton;
			app.InitializeComponent();
			app.Run();
		}
	}
}
