/*
 * Builds a WinForms context menu for a shell selection: one "New ... Here" item whose drop-down
 * holds template groups, a "Document Template" submenu of actions and a set of option items.
 * BuildContextMenu stores the selection and target kind in fields that click handlers read later,
 * so it must run before any item is clicked. Template groups come from the active profile in
 * MenuState, are filtered by target kind and capped in count, and their children get thumbnails
 * sized by static icon sizes. Clicks become ShellCommand objects run through
 * UpdateLauncher.RunUpdate, or a reused CommandRequest sent through
 * UpdateLauncher.DispatchMessage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ShellExtensionCore;
using CyneBex.Common;
using SelectionContext = ShellExtensionCore.ReadOnlyContextMenuExtension;
using AppUpdate;
using Menus.Cache;
using Thumbnails;


namespace ShellMenus
{
    public class ShellContextMenu2
    {
        /// <summary>
        /// The icon sizes are static, so every instance shares them; the static constructor sets
        /// their starting values.
        /// </summary>
        private static Size defaultIconSize;
        private static Size customIconSize;
        /// <summary>
        /// GetChildIcon writes this just before CreateChildItems uses it to resize thumbnails, so
        /// it holds the size chosen by the latest call.
        /// </summary>
        private static Size currentIconSize;
        /// <summary>
        /// An 18x18 size shared by the top item's icon and the state icons from GetStateIcon.
        /// </summary>
        internal static Size menuIconSize;
        private SelectionContext selection;
        /// <summary>
        /// One request object is reused by ShowAbout, ShowSettings and Refresh, so values that a
        /// call doesn't set stay from the call before.
        /// </summary>
        private CommandRequest request;
        private TargetKind targetKind;
        private static Bitmap createFileIcon;
        private bool isEnabled;
        /// <summary>
        /// The constructor sets these to 30 and 200: the per-group cap on shown children and the
        /// running child total that stops adding template groups.
        /// </summary>
        private int maxChildItems;
        private int maxTotalItems;

        public ShellContextMenu2()
        {
            request = new CommandRequest();
            isEnabled = true;
            maxChildItems = 30;
            maxTotalItems = 200;
        }

        /// <summary>
        /// Each helper appends to the same drop-down, so the call order sets the layout: template
        /// groups first, then the Document Template submenu, then the options.
        /// </summary>
        public ContextMenuStrip BuildContextMenu(SelectionContext selection, TargetKind targetKind)
        {

            this.targetKind = targetKind;

            this.selection = selection;

            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

            try
            {

                string tag = "New Empty File";

                // If this icon can't be built the exception is caught below before anything is
                // added, and the strip comes back empty.
                var icon = new Bitmap(createFileIcon, menuIconSize);

                // Kinds not listed keep the default text, so ExplorerBackground and any other kind
                // read "New Empty File Here", and AllFilesAndFolders and Folder read "New Blank
                // File Here".
                switch (targetKind)
                {

                    case TargetKind.AllFilesAndFolders:
                        tag = "New Blank File";
                        break;
                    case TargetKind.ExplorerBackground:
                        tag = "New Empty File";
                        break;
                    case TargetKind.Folder:
                        tag = "New Blank File";
                        break;

                }

                tag += " Here";

                var toolStripMenuItem = new ToolStripMenuItem()
                {
                    Text = tag,
                    Image = icon
                };

                contextMenuStrip.Items.Add(new ToolStripSeparator());
                contextMenuStrip.Items.Add(toolStripMenuItem);
                contextMenuStrip.Items.Add(new ToolStripSeparator());

                AddTemplateItems(toolStripMenuItem);//loadFileTypeTemplate
                AddDocumentTemplateMenu(toolStripMenuItem);//loadCustomTemplate
                AddOptionItems(toolStripMenuItem);//loadOtherOpions

            }
            catch (Exception ex)
            {
                // The logger call has its own guard, so a failure while logging can't stop the
                // strip from being returned.
                try
                {
                    ErrorLogger.Log(ex, null);
                }
                catch (Exception) { }
            }

            return contextMenuStrip;
        }
        /// <summary>
        /// With custom icons on, the custom icon uses a 20x16 size; otherwise the default icon is
        /// loaded for the target kind and uses 20x19 for AllFilesAndFolders or 24x23 for the rest.
        /// </summary>
        private Bitmap GetChildIcon()
        {
            Bitmap bitmap = null;

            if (Host.GetInstance().GetSettings().IsCustomIconEnabled())
            {
                bitmap = IconProvider.GetCustomIcon();
                currentIconSize = customIconSize;
            }
            else
            {
                bitmap = LoadDefaultIcon(bitmap);

                if (targetKind == TargetKind.AllFilesAndFolders)
                {
                    currentIconSize = new Size(20,19);
                }
                else {
                    currentIconSize = defaultIconSize;
                }
            }

            return bitmap;
        }
        private void AddTemplateItems(ToolStripMenuItem menuItem)
        {
            try
            {
                List<ToolStripMenuItem> list = CreateTemplateItems();
                menuItem.DropDownItems.AddRange(list.ToArray());
                menuItem.DropDownItems.Add(new ToolStripSeparator());
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex, null);
            }
        }
        private List<ToolStripMenuItem> CreateActionItems()
        {
            // An anonymous object holds the one action name that is checked and added below.
            var n = new
            {
                name = "Blank File"
            };

            List<ActionEntry> list = ActionCatalog.GetActions();
            
            //将ShellOption模板添加到模板类中
            if (list.FirstOrDefault(item => item.GetName() == n.name) == null)
            {
                var entry = new ActionEntry();
                entry.SetIcon(null);
                entry.SetKind(ActionKind.ShellOption);
                entry.SetName(n.name);
                list.Add(entry);
            }

            var items = new List<ToolStripMenuItem>();
            foreach (ActionEntry current in list)
            {
                ToolStripMenuItem toolStripMenuItem4 = new ToolStripMenuItem()
                {
                    Text = current.GetName(),
                    Tag = current,
                    Image = current.GetIcon()
                };

                items.Add(toolStripMenuItem4);
            }

            return items;
        }

        private void AddDocumentTemplateMenu(ToolStripMenuItem menuItem)
        {

            // This string is built in two parts and only passed to the logger with the exception.
            string text = "xqggR0c3meHId5ZrXZG";

            try
            {


                String tag = "open file(s) folder";
                ToolStripMenuItem toolStripMenuItemMenu = new ToolStripMenuItem()
                {
                    Text = "Document Template",
                    Tag = tag,
                    Image = ImageLoader.Load("templates-16x16.png")
                };

                menuItem.DropDownItems.Add(toolStripMenuItemMenu);
                menuItem.DropDownItems.Add(new ToolStripSeparator());

                text += "Btk";



                List<ToolStripMenuItem> items = CreateActionItems();


                foreach (ToolStripMenuItem item in items)
                {
                    // A C# foreach variable is fresh for each pass, so each handler runs the
                    // ActionEntry of its own item.
                    item.Click += delegate (object sender, EventArgs args)
                    {
                        RunAction(item.Tag as ActionEntry);

                    };
                }

                toolStripMenuItemMenu.DropDownItems.AddRange(items.ToArray());


            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex, text);
            }

        }
        /// <summary>
        /// Unlike the other helpers this has no try block; an exception here reaches the catch in
        /// BuildContextMenu.
        /// </summary>
        private void AddOptionItems(ToolStripMenuItem menuItem)
        {
            var OPEN_CONTAINING_FOLDER = new ToolStripMenuItem()
            {
                Text = "Open file(s) folder",
                Tag = "Open file(s) folder"
            };

            var REFRESH = new ToolStripMenuItem()
            {
                Text = "Refresh",
                Tag = "Refresh"
            };

            var SETTINGS = new ToolStripMenuItem()
            {
                Text = "Settings",
                Tag = "Settings",
                Image = ImageLoader.Load("setting-icon-16x16.png")
            };

            var ABOUT = new ToolStripMenuItem()
            {
                Text = "About",
                Tag = "About"
            };

            OPEN_CONTAINING_FOLDER.Click += OnOpenFolderClick;
            REFRESH.Click += OnRefreshClick;

            SETTINGS.Click += OnSettingsClick;
            ABOUT.Click += OnAboutClick;

            menuItem.DropDownItems.Add(OPEN_CONTAINING_FOLDER);
            menuItem.DropDownItems.Add(REFRESH);

            menuItem.DropDownItems.Add(SETTINGS);
            menuItem.DropDownItems.Add(new ToolStripSeparator());
            menuItem.DropDownItems.Add(ABOUT);
        }

        /// <summary>
        /// Falls back to a newly built root when there is no active profile, and stores it as the
        /// active one so later menus reuse it.
        /// </summary>
        private List<ToolStripMenuItem> CreateTemplateItems()
        {
            ItemNode rootTmp = MenuState.ActiveProfile();

            if (rootTmp == null)
            {
                //如果模板根目录为空，则刷新模板目录
                rootTmp = ItemFactory.CreateRoot();
            }

            MenuState.SetActiveProfile(rootTmp);


            var tempList = rootTmp.GetChildren();
            ItemKindFlags tempType = ItemFactory.ToItemKind(targetKind);

            // Keeps only groups whose kind flags include the flag mapped from the target kind.
            var filters = tempList.FindAll(item => item.GetKindFlags().HasFlag(tempType));
            int length = 0;
            var items = new List<ToolStripMenuItem>();
            foreach (ItemNode tmpType in filters)
            {

                // The check comes before each group and uses the full child count, even though
                // CreateChildItems shows at most 30 per group: with groups of 150 and 60 children,
                // length is 210 after the second, so the third group and all after it are left
                // out.
                if (length > maxTotalItems)
                {
                    break;
                }


                if (!tmpType.IsEnabled())
                {
                    continue;
                }


                var retag = tmpType.GetNote();

                // A group named "Word" with note "docx" gets the text "Word(docx)"; an empty note
                // adds nothing.
                if (!String.IsNullOrEmpty(retag))
                {
                    retag = "(" + retag + ")";
                }


                //子菜单
                ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem
                {
                    Text = tmpType.GetName() + retag,
                    Tag = tmpType,
                    Image = GetStateIcon(tmpType.GetState())
                };

                // A failure while building one group's children is logged and the group is still
                // added, just without those children.
                try
                {
                    var children = tmpType.GetChildren();
                    if (children.Count > 0)
                    {
                        length += children.Count;
                        var items1 = CreateChildItems(children);

                        foreach (var item in items1)
                        {
                            item.Click += OnTemplateItemClick;
                        }

                        toolStripMenuItem.DropDownItems.AddRange(items1);

                  
                    }

                }
                catch (Exception ex)
                {
                    ErrorLogger.Error(toolStripMenuItem + "-->" + ex.StackTrace);
                }

                items.Add(toolStripMenuItem);

            }

            return items;
        }

        private void OnTemplateItemClick(object sender, EventArgs e)
        {
            RunTemplate((sender as ToolStripItem).Tag as ItemNode);
        }

        /// <summary>
        /// Keeps the first 30 nodes before skipping disabled ones, so fewer than 30 items can show
        /// even when more enabled nodes exist.
        /// </summary>
        private ToolStripItem[] CreateChildItems(List<ItemNode> nodes)
        {
            if (nodes != null && nodes.Count > maxChildItems)
            {
                nodes = nodes.Take(maxChildItems).ToList();
            }

            // Called once per group so currentIconSize is set before the resize below.
            Bitmap icon = GetChildIcon();

            var items = new List<ToolStripItem>();
            foreach (var item in nodes)
            {
                if (!item.IsEnabled())
                {
                    continue;
                }

                Bitmap bitmap = ThumbnailRenderer.Render(item, icon);

                // When no thumbnail is rendered the item is shown without an image.
                if (bitmap != null)
                {
                    bitmap = new Bitmap(bitmap, currentIconSize);
                }

                ToolStripMenuItem ch = new ToolStripMenuItem()
                {
                    Text = item.GetName(),
                    Tag = item,
                    Image = bitmap
                };

                items.Add(ch);
            }

            return items.ToArray();
        }

        /// <summary>
        /// The caller always passes null, so an icon is always looked up here; only the first
        /// selected path is used, and an empty selection makes the index throw.
        /// </summary>
        private Bitmap LoadDefaultIcon(Bitmap icon)
        {
            if (icon == null)
            {
                string text = selection.GetSelectedPaths().ToList<string>()[0];
                switch (targetKind)
                {
                    case TargetKind.ExplorerBackground:
                        icon = IconProvider.GetBackgroundIcon();
                        break;
                    case TargetKind.AllFilesAndFolders:
                        string text2 = Path.GetExtension(text).ToLower();
                        // The extension is lowercased first, so ".ICO" also takes the thumbnail
                        // path; other files get the icon registered for their extension.
                        if (text2 == ".ico")
                        {
                            icon = ThumbnailProvider.GetThumbnailForPath(text);
                            break;
                        }
                        icon = IconExtractor.GetIconForExtension(text2, true).ToBitmap();
                        break;
                    case TargetKind.Folder:
                        icon = IconProvider.GetFolderIcon();
                        // Falls back to a drive thumbnail for the path when no folder icon is
                        // provided.
                        if (icon == null)
                        {
                            icon = ThumbnailProvider.GetThumbnailFromDrive(text, true);
                        }
                        break;
                }
            }
            return icon;
        }

        /// <summary>
        /// State 1 gives the true icon, state 2 the false icon, any other value null; found icons
        /// are scaled to 18x18.
        /// </summary>
        public static Image GetStateIcon(int state)
        {
            Image result = null;

            string resourceName = null;

            if (state == 1)
            {
                resourceName = "btnIconTrue-32x32.png";
            }
            else if (state == 2)
            {
                resourceName = "btnIconFalse-32x32.png";
            }

            if (!String.IsNullOrEmpty(resourceName))
            {

                Bitmap iamge = ImageLoader.Load(resourceName);

                if (iamge != null)
                {

                    return new Bitmap(iamge, menuIconSize);
                }
            }

            return result;
        }

        /// <summary>
        /// Items without an ActionEntry tag are ignored; the command carries all selected paths
        /// plus the entry's kind and name.
        /// </summary>
        private void RunAction(ActionEntry entry)
        {


            if (entry == null)
            {
                return;
            }

            ShellCommand command = 
                CommandFactory.CreateActionCommand(selection.GetSelectedPaths(), entry.GetKind(), entry.GetName());
            ExecuteCommand(command);
        }
        private void RunTemplate(ItemNode node)
        {


            if (node == null)
            {
                return;
            }
            // Uses the node's template path, or its own path when the template path is null.
            ShellCommand command = 
                CommandFactory.CreateTemplateCommand(selection.GetSelectedPaths(), node.GetTemplatePath() ?? node.GetPath(), node.GetName());

            ExecuteCommand(command);
        }
        private void OpenContainingFolder()
        {
            ShellCommand command = 
                CommandFactory.CreateOpenFolderCommand(selection.GetSelectedPaths());

            ExecuteCommand(command);
        }
        /// <summary>
        /// Sets no paths, so the request keeps any paths from an earlier Settings or Refresh call.
        /// </summary>
        private void ShowAbout()
        {
            request.SetShowAbout(true);
            request.SetTargetKind(targetKind);
            request.SetMessageKind(MessageKind.Empty);

            SendRequest(request);
        }
        /// <summary>
        /// Sets no target kind, so the request keeps the one from an earlier About call, if any.
        /// </summary>
        private void ShowSettings()
        {
            request.SetShowAbout(false);
            request.SetPaths(selection.GetSelectedPaths().ToList<string>());
            request.SetMessageKind(MessageKind.Customize);
            SendRequest(request);
        }
        private void Refresh()
        {
            request.SetPaths(selection.GetSelectedPaths().ToList<string>());
            request.SetShowAbout(false);
            request.SetMessageKind(MessageKind.refresh);
            SendRequest(request);
        }

        /// <summary>
        /// Failures are shown to the user in a message box rather than logged.
        /// </summary>
        private void ExecuteCommand(ShellCommand command)
        {

            try
            {
                UpdateLauncher.RunUpdate(command);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        private void SendRequest(CommandRequest commandRequest)
        {
            try
            {
                UpdateLauncher.DispatchMessage(commandRequest);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }


        /// <summary>
        /// Runs once before the first instance; the top item's icon is loaded here and reused for
        /// every menu.
        /// </summary>
        static ShellContextMenu2()
        {
            defaultIconSize = new Size(24, 23);
            customIconSize = new Size(20, 16);
            currentIconSize = new Size(24, 23);
            menuIconSize = new Size(18, 18);
            createFileIcon = ImageLoader.Load("btnIconTrue-32x32.png");
        }

        private void OnOpenFolderClick(object sender, EventArgs e)
        {
            OpenContainingFolder();
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            Refresh();
        }

        private void OnSettingsClick(object sender, EventArgs e)
        {
            ShowSettings();
        }

        private void OnAboutClick(object sender, EventArgs e)
        {
            ShowAbout();
        }
    }
}
