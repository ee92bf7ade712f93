// Types that callers use without a using of their namespace.
global using ViewModelBase = ViewModelSupport.ViewModelBase;
global using EffectSettings = EffectModel.EffectSettings;
global using LaunchLevel = LaunchModes.LaunchLevel;
global using LaunchMode = LaunchModes.LaunchMode;
global using AppShutdown = Lifetime.AppShutdown;
global using ThemeItem = ThemeManagement.ThemeItem;
global using ConfigStore = MessageBusFacade.ConfigStore;
global using FileCheck = FileSystemChecks.FileCheck;
global using ZoomAndPanPanel = ZoomPanPanels.ZoomAndPanPanel;
global using ImageSelectionNotifier = CropSelectionNotifiers.ImageSelectionNotifier;
global using ImageReadyEventArgs = CroppedImageEvents.ImageReadyEventArgs;
global using SettingsModel = SettingsEditing.SettingsModel;
global using ModelSnapshot = LanguageChoices.ModelSnapshot;
