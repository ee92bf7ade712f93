/*
 * Wires click, button-up and hover behaviour into the item templates of a ListBox, and of any
 * ListBox nested inside its items, using attached properties set on the outer ListBox. Setting
 * either command property hooks the ListBox's Loaded event, and changing the integer property
 * starts the same walk at once. The walk visits each generated ListBoxItem and looks for a named
 * element in the item's data template. If the element is found it attaches mouse handlers to it.
 * If it is not, the walk descends into a nested ListBox, copies the outer command onto it when it
 * has none, and recurses. At event time each handler finds its nearest ancestor ListBox and runs
 * that ListBox's command, passing that ListBox's CommandParameter.
 */
namespace CyneBex.Controls.Helpers
{
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Holds only static members: attached-property registrations, their accessors and the event
    /// handlers the item walk attaches.
    /// </summary>
    public class ListBoxHelper 
    {
        /// <summary>
        /// Item click command, run on mouse-down over a template element named by PART_ItemButton;
        /// changes trigger OnGridCommandChanged.
        /// </summary>
        public static readonly DependencyProperty ItemClickCommandProperty =
        DependencyProperty.RegisterAttached("ItemCommand", typeof(ICommand), typeof(ListBoxHelper), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnGridCommandChanged)));
        /// <summary>
        /// Command run on left-button-up over a template element named by ItemHoverPartName;
        /// changes trigger OnListCommandChanged.
        /// </summary>
        public static readonly DependencyProperty ButtonUpCommandProperty =
            DependencyProperty.RegisterAttached("ItemRightCommand", typeof(ICommand), typeof(ListBoxHelper), new PropertyMetadata(null, OnListCommandChanged));
        /// <summary>
        /// Read from the ListBox the handler finds at event time, so each nested ListBox can carry
        /// its own value.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("ItemCommandParameter", typeof(object), typeof(ListBoxHelper));

        /// <summary>
        /// The four brush properties below are only stored and read here; nothing in this class
        /// applies them.
        /// </summary>
        public static DependencyProperty PressedBackgroundProperty =
            DependencyProperty.RegisterAttached("TextBrush", typeof(Brush), typeof(ListBoxHelper));
        public static DependencyProperty HighlightBackgroundProperty =
            DependencyProperty.RegisterAttached("TextMouseOverBrush", typeof(Brush), typeof(ListBoxHelper));
        public static DependencyProperty MouseOverBackgroundProperty =
            DependencyProperty.RegisterAttached("BackgroundMouseOverBrush", typeof(Brush), typeof(ListBoxHelper));
        public static DependencyProperty SelectedBackgroundProperty =
            DependencyProperty.RegisterAttached("BackgroundBrush", typeof(Brush), typeof(ListBoxHelper));

        /// <summary>
        /// MouseOverImage is what the mouse-leave handler binds an Image back to. FallbackImage is
        /// what the mouse-enter handler shows.
        /// </summary>
        public static DependencyProperty MouseOverImageProperty =
            DependencyProperty.RegisterAttached("NormalImageSource", typeof(ImageSource), typeof(ListBoxHelper));
        public static DependencyProperty FallbackImageProperty =
            DependencyProperty.RegisterAttached("HoverImageSource", typeof(ImageSource), typeof(ListBoxHelper));
        public static readonly DependencyProperty ItemContextMenuProperty =
            DependencyProperty.RegisterAttached("ItemContextMenu", typeof(ContextMenu), typeof(ListBoxHelper));
        /// <summary>
        /// A change on a ListBox re-runs the item walk at once, without waiting for Loaded.
        /// </summary>
        public static readonly DependencyProperty NestingLevelProperty =
            DependencyProperty.RegisterAttached("ScreenShareStatus", typeof(int), typeof(ListBoxHelper), new PropertyMetadata(0, OnStatusChanged));


        /// <summary>
        /// Names looked up with FrameworkTemplate.FindName inside each item's ContentTemplate, so
        /// the data template must use exactly these x:Name values.
        /// </summary>
        public static readonly string PART_ItemButton = "PART_ItemButton"; 
        public static readonly string ItemHoverPartName = "PART_GridContainer";


        public static int GetNestingLevel(DependencyObject obj)
        {
            return (int)obj.GetValue(NestingLevelProperty);
        }

        public static void SetNestingValue(DependencyObject obj, int value)
        {
            obj.SetValue(NestingLevelProperty, value);
        }

        public static Brush GetPressedBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PressedBackgroundProperty);
        }

        public static void SetPressedBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(PressedBackgroundProperty, value);
        }
        public static void SetHighlightBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(HighlightBackgroundProperty, value);
        }

        public static Brush GetHighlightBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HighlightBackgroundProperty);
        }

        /// <summary>
        /// BackgroundMouseOver
        /// </summary>
        public static void SetMouseOverBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(MouseOverBackgroundProperty, value);
        }

        public static Brush GetMouseOverBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(MouseOverBackgroundProperty);
        }

        public static Brush GetSelectedBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(SelectedBackgroundProperty);
        }

        public static void SetSelectedBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(SelectedBackgroundProperty, value);
        }

        public static void SetMouseOverImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(MouseOverImageProperty, value);
        }

        public static ImageSource GetMouseOverImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(MouseOverImageProperty);
        }

        public static void SetFallbackImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(FallbackImageProperty, value);
        }

        public static ImageSource GetFallbackImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(FallbackImageProperty);
        }

        public static void SetItemClickCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(ItemClickCommandProperty, value);
        }

        public static ICommand GetItemClickCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(ItemClickCommandProperty);
        }

        public static void SetItemContextMenu(DependencyObject obj, ContextMenu menu)
        {
            obj.SetValue(ItemContextMenuProperty, menu);
        }

        public static ContextMenu GetItemContextMenu(DependencyObject obj)
        {
            return (ContextMenu)obj.GetValue(ItemContextMenuProperty);
        }
        public static void SetButtonUpCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(ButtonUpCommandProperty, value);
        }

        public static ICommand GetButtonUpCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(ButtonUpCommandProperty);
        }

        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

        public static object GetCommandParameter(DependencyObject obj)
        {
            return (object)obj.GetValue(CommandParameterProperty);
        }

        /// <summary>
        /// Removing the handler before adding it keeps one Loaded subscription, however often the
        /// command is reassigned. Elements other than ListBox are ignored.
        /// </summary>
        private static void OnGridCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as ListBox;
            if (element != null)
            {
                element.Loaded -= element_Loaded;
                element.Loaded += element_Loaded;
            }
        }

        /// <summary>
        /// Same single-subscription pattern as OnGridCommandChanged, for the button-up command.
        /// </summary>
        private static void OnListCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as ListBox;
            if (element != null)
            {
                element.Loaded -= element_Loaded;
                element.Loaded += element_Loaded;
            }
        }

        /// <summary>
        /// Calls the Loaded handler directly with null event args. That handler does not read them.
        /// </summary>
        private static void OnStatusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as ListBox;
            if (element != null)
            {
                element_Loaded(element, null);
            }
        }


        /// <summary>
        /// Shared entry point for the walk: runs both recursions for every item whose container has
        /// been generated. Both recursions check their own command first, so only the features with
        /// a command set on this ListBox get wired.
        /// </summary>
        private static void element_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var listBox = sender as ListBox;
                // A ListBox without a Style is skipped entirely, and the same check is applied to
                // nested ListBoxes further down.
                if (listBox == null || listBox.Style == null)
                {
                    return;
                }

                foreach (var item in listBox.Items)
                {

                    // ContainerFromItem gives null for items whose container is not yet generated,
                    // for example under virtualization. Those items are skipped and only get wired
                    // on a later walk.
                    var listBoxItem = (ListBoxItem)listBox.ItemContainerGenerator.ContainerFromItem(item);

                    if (listBoxItem != null)
                    {
                        RecursionSetCommand(listBox, listBoxItem);
                        RecursionImageChanged(listBox, listBoxItem);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 递归查找所有ListBoxItem更新命令
        /// </summary>
        private static void RecursionSetCommand(ListBox topListbox, ListBoxItem p)
        {
            // The walk stops at any level whose ListBox has no click command. The outer ListBox
            // therefore needs one before anything is wired.
            if (GetItemClickCommand(topListbox) == null)
            {
                return;
            }

            var contentPresenter = VisualTreeHelpers.VisualTreeSearch.FindChildOfType<ContentPresenter>(p);
            if (contentPresenter == null)
            {
                return;
            }

            // A missing template, or a named element that is not a Grid, both count as "not found"
            // and lead into the nested-ListBox branch.
            var grid = contentPresenter.ContentTemplate?.FindName(PART_ItemButton, contentPresenter) as Grid;
            if (grid == null)
            {
                // Only the first ListBox found under the item is followed, so a second nested
                // ListBox in the same item is not wired.
                var childListBox = VisualTreeHelpers.VisualTreeSearch.FindChildOfType<ListBox>(p);
                if (childListBox == null)
                {
                    return;
                }

                var listBox = childListBox;
                if (listBox == null || listBox.Style == null)
                {
                    return;
                }

                // Inheritance from the outer ListBox: a nested ListBox gets the outer command only
                // when it has none of its own, so a locally set command is kept.
                if (GetItemClickCommand(listBox) == null)
                {
                    var childContextMenu = topListbox.GetValue(ItemClickCommandProperty);
                    listBox.SetValue(ItemClickCommandProperty, childContextMenu);
                }

                // Unlike the top-level loop, containers here are passed on without a null check.
                foreach (var item in listBox.Items)
                {
                    var listBoxItem = (ListBoxItem)listBox.ItemContainerGenerator.ContainerFromItem(item);
                    RecursionSetCommand(listBox, listBoxItem);
                }
            }
            else
            {
                // Unsubscribe-then-subscribe keeps a single MouseDown handler on the grid even
                // when the walk runs again on the same item.
                grid.MouseDown -= ItemButton_MouseDown;
                grid.MouseDown += ItemButton_MouseDown;
            }
        }

        /// <summary>
        /// The cast throws for any sender that is not a Grid, so the null check below only handles
        /// a null sender.
        /// </summary>
        private static void ItemButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var grid = (Grid)sender;
            if (grid == null)
            {
                return;
            }
            // Marks the item as selected through the Grid's Tag before the command runs. Tags of
            // other types are ignored.
            var clipItem = grid.Tag as ItemTag;
            if (clipItem != null && clipItem.ClipboardItem != null)
            {
                clipItem.ClipboardItem.IsSelected = true;
            }

            // The ListBox found here is the nearest one around the grid. For a nested list that is
            // the inner ListBox, with its copied or own command and parameter.
            var listBox = VisualTreeHelpers.VisualTreeSearch.FindAncestor<ListBox>(grid);
            var command = GetItemClickCommand(listBox);
            // CanExecute is checked against the ListBox, while Execute receives the wrapper built
            // below, holding the mouse event args, the grid and the ListBox's CommandParameter.
            if (command != null && command.CanExecute(listBox))
            {
                var commandParameter = GetCommandParameter(listBox);
                var param = new ItemCommandArgs();
                param.EventArgs = e;
                param.Sender = grid;
                param.Param = commandParameter;

                command.Execute(param);
            }
        }

        /// <summary>
        /// 鼠标移动,递归查找所有ListBoxItem添加图片改变,鼠标左键命令
        /// </summary>
        private static void RecursionImageChanged(ListBox topListbox, ListBoxItem p)
        {
            // Mirrors RecursionSetCommand for the button-up command and hover images. Here the
            // template element may be any FrameworkElement, not only a Grid.
            if (GetButtonUpCommand(topListbox) == null)
            {
                return;
            }

            var contentPresenter = VisualTreeHelpers.VisualTreeSearch.FindChildOfType<ContentPresenter>(p);
            if (contentPresenter == null)
            {
                return;
            }

            var gridContainer = contentPresenter.ContentTemplate?.FindName(ItemHoverPartName, contentPresenter) as FrameworkElement;
            if (gridContainer == null)
            {
                var childListBox = VisualTreeHelpers.VisualTreeSearch.FindChildOfType<ListBox>(p);
                if (childListBox == null)
                {
                    return;
                }

                var listBox = childListBox;
                if (listBox == null || listBox.Style == null)
                {
                    return;
                }

                // This check passes only the first time a nested ListBox is reached, because the
                // command is copied in the same step. The wheel handler is therefore added once
                // per nested ListBox, even across repeated walks.
                if (GetButtonUpCommand(listBox) == null)
                {
                    var childContextMenu = topListbox.GetValue(ButtonUpCommandProperty);
                    listBox.SetValue(ButtonUpCommandProperty, childContextMenu);
                    // Re-raises each wheel movement as a bubbling MouseWheel event from the nested
                    // ListBox, carrying the original device, timestamp and delta, so ancestors
                    // listening for MouseWheel receive it.
                    listBox.PreviewMouseWheel += (sender, e) =>
                    {
                        var eventArg =
                        new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                        eventArg.RoutedEvent = UIElement.MouseWheelEvent;
                        eventArg.Source = sender;
                        childListBox.RaiseEvent(eventArg);
                    };
                }

                foreach (var item in listBox.Items)
                {
                    var listBoxItem = (ListBoxItem)listBox.ItemContainerGenerator.ContainerFromItem(item);
                    RecursionImageChanged(listBox, listBoxItem);
                }
            }
            else
            {
                // Button-up uses the unsubscribe-then-subscribe pattern. The enter and leave
                // handlers below are only added, so each walk over the same element attaches
                // another pair.
                gridContainer.MouseLeftButtonUp -= gridButton_MouseLeftButtonUp;
                gridContainer.MouseLeftButtonUp += gridButton_MouseLeftButtonUp;
                
                // Both hover handlers act only when this element is an Image. For any other
                // element type they do nothing.
                gridContainer.MouseEnter += gridButton_MouseEnter;
                gridContainer.MouseLeave += gridButton_MouseLeave;
            }
        }

        /// <summary>
        /// Runs the nearest ancestor ListBox's button-up command. When that ListBox has no
        /// CommandParameter, the clicked element itself becomes the argument.
        /// </summary>
        private static void gridButton_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            var grid = (DependencyObject)sender;
            var listBox = VisualTreeHelpers.VisualTreeSearch.FindAncestor<ListBox>(grid);

            var command = GetButtonUpCommand(listBox);
            if (command != null && command.CanExecute(listBox))
            {
                var commandParameter = GetCommandParameter(listBox);
                command.Execute(commandParameter ?? grid);
            }
            
            // Marked handled whether or not the command ran, so handlers further up that do not
            // ask for handled events are not reached. This includes an outer item when lists are
            // nested.
            e.Handled = true;
        }

        /// <summary>
        /// Restores the normal picture by binding Image.Source to the MouseOverImage value of an
        /// ancestor ListBox. This replaces the value written directly on mouse-enter.
        /// </summary>
        private static void gridButton_MouseLeave(object sender, MouseEventArgs e)
        {
            var image = sender as Image;
            if (image != null)
            {
                if (image is Image)
                {
                    var img = (image as Image);

                    // The path is built from the attached DependencyProperty itself, so the
                    // binding reads the value registered under this class on the ListBox the
                    // RelativeSource resolves to.
                    var bingdig = new Binding();
                    bingdig.Path = new PropertyPath(MouseOverImageProperty);
                    var rela = new RelativeSource();
                    rela.AncestorType = typeof(ListBox);
                    bingdig.RelativeSource = rela;
                    img.SetBinding(Image.SourceProperty, bingdig);
                }
            }
        }

        /// <summary>
        /// Shows the FallbackImage of the nearest ListBox above the image. If that ListBox has
        /// none, it tries one ListBox further up, which covers a nested list whose images are
        /// configured on the outer ListBox.
        /// </summary>
        private static void gridButton_MouseEnter(object sender, MouseEventArgs e)
        {
            var image = sender as Image;
            if (image != null)
            {
                ImageSource imageSource = null;
                ListBox listBox = null;
                listBox = VisualTreeHelpers.VisualTreeSearch.FindAncestor<ListBox>(image as DependencyObject);
                if (listBox != null)
                {
                    imageSource = GetFallbackImage(listBox);
                }
                // Only one extra level is tried. With three nested lists, a value set only on the
                // outermost ListBox is not reached from the innermost.
                if (imageSource == null)
                {


                    listBox = VisualTreeHelpers.VisualTreeSearch.FindAncestor<ListBox>(listBox);
                    if (listBox != null)
                    {
                        imageSource = GetFallbackImage(listBox);
                    }
                }


                // When neither ListBox has a fallback image, the current Source is left as it is.
                if (imageSource != null)
                {
                    image.Source = imageSource;
                }
            }
        }
    }
}
