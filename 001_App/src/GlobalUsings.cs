// Types that callers use without a using of their namespace.
global using ViewModelBase = EIDVvBVeKCXYsd6FIaZ.ViewModelBase;
global using EffectSettings = EffectModel.EffectSettings;
global using LaunchLevel = LaunchModes.LaunchLevel;
global using LaunchMode = LaunchModes.LaunchMode;
global using AppShutdown = Lifetime.AppShutdown;
global using ThemeItem = ThemeManagement.ThemeItem;
global using ConfigStore = VuCS9OKDlQPBTX2KFWH.ConfigStore;
global using FileCheck = FileSystemChecks.FileCheck;
global using ZoomAndPanPanel = BBXlhUxIH1m3PYiiM71.ZoomAndPanPanel;
global using ImageSelectionNotifier = UwDDGNWJtTq3c57tOLT.ImageSelectionNotifier;
global using ImageReadyEventArgs = O8YLI8WxKQOGFQ8ntkQ.ImageReadyEventArgs;
global using SettingsModel = nIi4PlFjaGT5hFRQvtM.SettingsModel;
global using ModelSnapshot = wpTjfOayaLnWXqdsoqM.ModelSnapshot;
