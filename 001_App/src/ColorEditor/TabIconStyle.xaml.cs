/*
 * Binds the settings editor to a view model produced by ObjectCloner.Copy from the shared
 * application settings. When a "Language" message arrives, it rewrites each font-size item name
 * through ResolveText. Design mode skips both the registration and the binding, and the finalizer
 * unregisters from the hub.
 */
using App.Text;
using SettingsPanel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using AppContext = AppSettingsContext.AppContext;

namespace ColorEditor
{
    public partial class ColorEditorView : UserControl
    {
        SettingsViewModel config;

        public ColorEditorView()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            MessengerHub.Instance().Register<string>(this, "Language", (o) =>
            {
                foreach (var item in config.FontSizeItems)
                {
                    item.Name = StringExtensions.ResolveText(item.Name);
                }
            });

            SetBinding();
        }

        ~ColorEditorView()
        {
            MessengerHub.Instance().Unregister(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetBinding()
        {
            // Each rebind replaces config and DataContext, so the Language handler then rewrites
            // the new object's items, not the old one's.
            config = ObjectCloner.Copy<SettingsViewModel>(AppContext.Instance().Settings);
            ResourceSetup.Initialize();
            config.LoadSettings();
            this.DataContext = config;
        }

        public void ResetViewModel()
        {
            SetBinding();
        }

        public SettingsViewModel GetViewModel()
        {
            return config;
        }
    }
}
