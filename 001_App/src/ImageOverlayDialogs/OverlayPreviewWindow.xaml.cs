/*
 * Shows the image from the first style path as a preview, with one button per overlay icon item
 * from the view model. Buttons are rebuilt each time the panel's binding target updates.
 * Double-clicking an item applies that icon to all style paths through ContextMenuRegistrar, and
 * the window closes only if the apply call returns true.
 */
using ImageOverlayDialogs;
using Overlay;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CyneBex.Common.Models;
using OverlayIconItems;
using ShellIntegration;

namespace ImageOverlayDialogs
{
    /// <summary>
    /// OverlayPreviewWindow.xaml 的交互逻辑
    /// </summary>
#nullable disable warnings
    public partial class OverlayPreviewWindow : Window
    {
        private List<string>? stylePaths;

        public OverlayPreviewWindow(List<string> styles)
        {
            InitializeComponent();

            this.stylePaths = styles;

            OverlayViewModel model = new OverlayViewModel();
            // Reads styles[0], so the list must hold at least one path.
            model.MainImage = BitmapSourceFactory.FromBitmap(ImageLoader.LoadBitmap(styles[0], true));
            // Double-clicks arrive in ItemClick with the clicked item as the argument.
            model.ItemDoubleClick = new ItemDoubleClickHandler(ItemClick);

            this.DataContext = model;
        }

        private async void ItemClick(object objModel)
        {
            // Ignores anything that is not an IconItem.
            if (objModel is not IconItem model) return;
            bool choseitem = await ContextMenuRegistrar.ApplyIcon(this.stylePaths, model.GetIconType(), model.GetModel());
            if (!choseitem) return;

            this.Close();
        }

        private void OnPanelTargetUpdated(object sender, DataTransferEventArgs e)
        {
            Panel wrapPanel = e.OriginalSource as Panel;
            if (wrapPanel == null) return;

            // Clears the panel first so that repeated binding updates do not stack duplicate
            // buttons.
            wrapPanel.Children.Clear();

            // 获取到DataContext
            OverlayViewModel model = this.DataContext as OverlayViewModel;
            if (model == null || model.OverlayItems == null) return;
            // Each button takes the item as both DataContext and CommandParameter, so the
            // "ButtonSt" style can bind to the item and pass it on.
            foreach (IconItem oItem in model.OverlayItems)
            {
                //创建一个按钮
                Button btn = new Button()
                {
                    Style = this.Resources["ButtonSt"] as Style,
                    DataContext = oItem,
                    CommandParameter = oItem,
                };
                wrapPanel.Children.Add(btn);
            }
        }
    }
}
