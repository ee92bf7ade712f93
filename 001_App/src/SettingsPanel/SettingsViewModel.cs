/*
 * Loads and manages the settings screen's state on top of SettingsModel. LoadSettings must be
 * called first, because the constructor is empty and LoadSettings is what builds the commands,
 * preset records, language list and font-size list. The language and font-size choices are matched
 * against the shared AppContext.Current.MenuIcon settings. A background task refreshes install and
 * permission state into both this model and that shared object. CopySettings copies a fixed set of
 * properties between two models and applies the same "WinE" shortcut adjustment as LoadSettings.
 */
using App.Text;
using CyneBex.Common.Models;
using FileDialogs;
using ModelSync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AppContext = AppSettingsContext.AppContext;

namespace SettingsPanel
{
    public class SettingsViewModel : SettingsModel
    {
        /// <summary>
        /// Leaves the command fields, lists and records null until LoadSettings runs.
        /// </summary>
        public SettingsViewModel()
        {
        }

        ICommand restartExplorerCommand;
        ICommand oneCleanCommand;
        ICommand oneSettingCommand;
        ICommand choseFoldeCommand;
        

        #region 命令
        /// <summary>
        /// Each command wraps a lambda. The clean and setting commands differ only in the flag
        /// passed to OneSettingRun. The folder command stores whatever PickFolder returns straight
        /// into IconLocalPath.
        /// </summary>
        private void InitCommands()
        {
            oneCleanCommand=new RelayCommand(() => OneSettingRun(false));
            oneSettingCommand = new RelayCommand(() => OneSettingRun(true));
            restartExplorerCommand = new RelayCommand(() => ModelSyncHelper.ConfirmAndReset(false, null));
            choseFoldeCommand = new RelayCommand(() => IconLocalPath = FileDialogHelper.PickFolder(null));
        }

        /// <summary>
        /// 执行一键设置
        /// </summary>
        async void OneSettingRun( bool instal=true)
        {
            // The flag is true for the setting command and false for the clean command.
            await ShellIntegration.ContextMenuRegistrar.SettingsToolOneSett(instal, true);
            // Starts the state refresh only after the registrar call has completed, so the refresh
            // sees its effects.
            InstallIcon();

            if (!instal)
            {
                // Cleanup happens only for the clean command. It runs while the refresh started
                // above may still be in progress, because InstallIcon does not wait.
                AppPaths.Cleanup();
            }

        }



        #endregion


        #region 公共属性

        /// <summary>
        /// 一键清理命令
        /// </summary>
        [JsonIgnore]
        public ICommand OneCleanCommand => oneCleanCommand;
        /// <summary>
        /// 选择本地图标目录
        /// </summary>
        [JsonIgnore]
        public ICommand ChoseFoldeCommand => choseFoldeCommand;

        /// <summary>
        /// 一键设置命令
        /// </summary>
        [JsonIgnore]
        public ICommand OneSettingCommand => oneSettingCommand;
        /// <summary>
        /// 字体大小列表
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<FontSizeItem> FontSizeItems { get; set; }

        /// <summary>
        /// 重启所有资源管理器
        /// </summary>
        public ICommand RestartExplorerCommand => restartExplorerCommand;
        /// <summary>
        /// 初始化字体
        /// </summary>
        private void InitFontSize()
        {
            // Values holds the key that is matched against the saved setting, and Title holds the
            // text shown to the user. The list order is Small, Medium, Large.
            FontSizeItems = new ObservableCollection<FontSizeItem>();
            FontSizeItems.Add(new FontSizeItem() { Values = "Small" });
            FontSizeItems.Add(new FontSizeItem() { Values = "Medium" });
            FontSizeItems.Add(new FontSizeItem() { Values = "Large" });
            foreach (var item in FontSizeItems)
            {
                item.Title = StringExtensions.ResolveText(item.Values);
            }
            // Throws if the shared SelectedFontSize is null.
            var defFontSizeKey = AppContext.Current.MenuIcon.SelectedFontSize.Values;
            // Becomes null when the saved key is not one of the three values above.
            SelectedFontSize = FontSizeItems.FirstOrDefault(o => o.Values== defFontSizeKey);
        }


        /// <summary>
        /// 初始化语言
        /// </summary>
        private void InitLanguageItems()
        {

            // The built-in languages come first, and the extra file-based entries are appended
            // after them.
            LanguageItems = new ObservableCollection<ModelSnapshot>(ColorLanguageHelper.List());
            AddOtherLangu();
            var defLanguageKey = AppContext.Current.MenuIcon.SelectedLanguage.Title;
            // Matching uses Title, not Values. An external file whose title repeats a built-in
            // title will therefore never be picked, because FirstOrDefault stops at the earlier
            // entry.
            SelectedLanguage = LanguageItems.FirstOrDefault(e => e.Title == defLanguageKey);

        }

        /// <summary>
        /// 其他语言添加
        /// </summary>
        void AddOtherLangu()
        {
            var otherLangPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LanguageOthers");
            // A missing folder, or a folder with no .json files, leaves the list unchanged.
            if (!Directory.Exists(otherLangPath))
            {
                return;
            }
            var jsonFile = Directory.GetFiles(otherLangPath, "*.json");
            if (jsonFile == null || jsonFile.Length == 0)
            {
                return;
            }

            //开始索引
            int index = 2;
            // Values are numbered in the order GetFiles returns the files. For example, a.json and
            // b.json get "2" and "3".
            foreach (var item in jsonFile)
            {
                AddOtherLang(item, index);
                index++;
            }
        }

        void AddOtherLang(string fileName, int index)
        {
            var fileInfo = new FileInfo(fileName);
            // Removes every occurrence of the extension text, so "fr.json" becomes "fr".
            var bundleName = fileInfo.Name.Replace(fileInfo.Extension, "");
            var newTit = new StringBasePath(fileInfo.FullName).BoundaryLeft("AppTitle", "title", "AppTitle");
            // A non-empty title read from the file replaces the name taken from the file name.
            if (!string.IsNullOrEmpty(newTit))
            {
                bundleName = newTit;
            }


            var item = new ModelSnapshot();
            item.Title = bundleName;
            item.Values = index.ToString();
            // The header is a fixed label followed by the file name.
            item.LanguHeader = "校验文件：" + fileInfo.Name;
            LanguageItems.Add(item);

        }

        /// <summary>
        /// 资源管理器配置语言集合
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<ModelSnapshot> LanguageItems { get; set; }




        #endregion
        #region 一些唯一属性

        [JsonIgnore]
        public string OverlayHandlernInfo
        {
            get => overlayHandlernInfo;
            // The setter is private, and every assignment raises a change notification.
            private set { overlayHandlernInfo = value; OnPropertyChanged(() => OverlayHandlernInfo); }
        }
        private string overlayHandlernInfo;


        /// <summary>
        /// Static, so one list is shared by every instance of the view model.
        /// </summary>
        private static List<IPathSource> defaultRecords = new List<IPathSource>();

        [JsonIgnore]
        public List<IPathSource> ItemRecords { get; set; }

        /// <summary>
        /// 初始化预设记录
        /// </summary>
        void InitRecords()
        {
            // The list is filled only while it is empty, so the timestamps come from the first
            // InitRecords call in the process.
            if (defaultRecords.Count== 0)
            {
                defaultRecords.AddRange(new IPathSource[]{
                    new IPathSource(){ Index="片段1",  Time=DateTime.Now .ToString ("yyyy-MM-dd hh:mm:ss"), Color=System.Drawing.Color.Red.ToStr20S(), DescInfo="描述5"},
                     new IPathSource(){  Index="片段2", Time=DateTime.Now .ToString ("yyyy-MM-dd hh:mm:ss"), Color=System.Drawing.Color.Blue.ToStr20S(), DescInfo="描述"},
                      new IPathSource(){  Index="片段3", Time=DateTime.Now .ToString ("yyyy-MM-dd hh:mm:ss"), Color=System.Drawing.Color.Violet.ToStr20S(), DescInfo="描述"},
                       new IPathSource(){  Index="片段4",  Color=System.Drawing.Color.Green.ToStr20S(), DescInfo="描述", Time=DateTime.Now .ToString ("yyyy-MM-dd hh:mm:ss")},
                        new IPathSource(){  Index="片段5",  Color=System.Drawing.Color.Pink.ToStr20S() , Time=DateTime.Now .ToString ("yyyy-MM-dd hh:mm:ss"),DescInfo="描述"},
                         new IPathSource(){  Index="片段6", Time=DateTime.Now .ToString ("yyyy-MM-dd hh:mm:ss"), Color=System.Drawing.Color.Black.ToStr20S(), DescInfo="描述"},
                    
                });
            }

            // Assigns the shared list itself rather than a copy, so any change made through one
            // instance is seen by all of them.
            ItemRecords = defaultRecords;
        }
        #endregion

        #region 初始化

        /// <summary>
        /// 加载设置
        /// </summary>
        public void LoadSettings()
        {
            // Commands are created first so they exist before anything else runs. The language and
            // font lists read the shared AppContext settings.
            InitCommands();
            InitRecords();
            InitLanguageItems();
            InitFontSize();
            InstallIcon();

            // The first shortcut item of type "WinE" gets its ContextMenuClsid set from OsVersion.
            // Convert.ToInt32 throws if OsVersion cannot be converted to an integer.
            var overlayHandler = ShortcutItems.FirstOrDefault(e => e.ContextMenuClsidType == "WinE");
            if (overlayHandler != null)
            {
                overlayHandler.ContextMenuClsid = Convert.ToInt32(overlayHandler.OsVersion);
            }
        }

        public bool HasValidFolder()
        {
            // Returns false only in local mode with a missing folder. Any other icon type passes
            // without checking the path.
            return IconLocaltype != IconLocalType.Local || Directory.Exists(IconLocalPath);
        }

        private void InstallIcon()
        {
            // Runs as fire-and-forget on the thread pool. The properties are therefore set off the
            // calling thread, at some time after this method returns.
            Task.Run(() => LoadPermissions());
        }

        private void LoadPermissions()
        {
            // The detection and each permission check run one after another on the background
            // thread.
            InstallState = InstallStateDetector.Detect();
            TrialAllowed = Permissions2.PermissionChecks.IsTrialAllowed();
            FormatAllowed = Permissions2.PermissionChecks.IsFormatAllowed();
            RegistrationAllowed = Permissions2.PermissionChecks.IsRegistrationAllowed();
            PromptInfo = PromptService.GetPromptInfo();

            // Copies the results into the shared settings object so that code reading AppContext
            // sees the same values.
            var settings = AppContext.Current.MenuIcon;
            settings.TrialAllowed = TrialAllowed;
            settings.InstallState = InstallState;
            settings.FormatAllowed = FormatAllowed;
            settings.RegistrationAllowed = RegistrationAllowed;
            settings.PromptInfo = PromptInfo;
        }

        /// <summary>
        /// Copies only the properties listed below; FormatAllowed and RegistrationAllowed are not
        /// among them. ShortcutItems is assigned by reference, so both models share one list
        /// afterwards.
        /// </summary>
        public static void CopySettings(SettingsModel target, SettingsModel source)
        {
            target.SelectedLanguage = source.SelectedLanguage;
            target.IconLocaltype = source.IconLocaltype;
            target.MenuStyle = source.MenuStyle;
            target.InstallState = source.InstallState;
            target.PromptInfo = source.PromptInfo;
            target.TrialAllowed = source.TrialAllowed;
            target.IconLocalPath = source.IconLocalPath;
            target.MenuPosition = source.MenuPosition;
            target.ShowMenuIcon = source.ShowMenuIcon;
            target.MenuTitle = source.MenuTitle;
            target.HotKey = source.HotKey;
            target.OpenMode = source.OpenMode;
            target.ShortcutItems = source.ShortcutItems;
            target.ThemeColor = source.ThemeColor;
            target.MenuOpacity = source.MenuOpacity;
            target.AutoStart = source.AutoStart;

            // Because the list is shared, this adjustment also changes the source's item. The call
            // throws if the source's ShortcutItems is null.
            var overlayHandler = target.ShortcutItems.FirstOrDefault(e => e.ContextMenuClsidType == "WinE");
            if (overlayHandler != null)
            {
                overlayHandler.ContextMenuClsid = Convert.ToInt32(overlayHandler.OsVersion);
            }
        }

        #endregion
    }
}
