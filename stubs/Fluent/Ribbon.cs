// Stand-in for the Fluent.Ribbon library, written for this program's calls only.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:fluent-ribbon", "Fluent")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace Fluent
{
    /// <summary>
    /// A tab control with the application menu left of its tab headers. Minimized, it shows the headers only.
    /// </summary>
    public class Ribbon : TabControl
    {
        public static readonly DependencyProperty MenuProperty =
            DependencyProperty.Register(nameof(Menu), typeof(ApplicationMenu), typeof(Ribbon));

        public static readonly DependencyProperty IsMinimizedProperty =
            DependencyProperty.Register(nameof(IsMinimized), typeof(bool), typeof(Ribbon));

        static Ribbon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Ribbon), new FrameworkPropertyMetadata(typeof(Ribbon)));
        }

        public ApplicationMenu Menu
        {
            get => (ApplicationMenu)GetValue(MenuProperty);
            set => SetValue(MenuProperty, value);
        }

        public bool IsMinimized
        {
            get => (bool)GetValue(IsMinimizedProperty);
            set => SetValue(IsMinimizedProperty, value);
        }

        public ItemCollection Tabs => Items;

        public RibbonTabItem SelectedTabItem
        {
            get => SelectedItem as RibbonTabItem;
            set => SelectedItem = value;
        }

        /// <summary>
        /// Puts the application menu into the menu bar of the template, so it opens as a top-level menu.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_MenuHost") is Menu host && Menu != null && !host.Items.Contains(Menu))
            {
                host.Items.Add(Menu);
            }
        }
    }

    /// <summary>
    /// A ribbon tab whose content is its row of group boxes.
    /// </summary>
    [ContentProperty(nameof(Groups))]
    public class RibbonTabItem : TabItem
    {
        public RibbonTabItem()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            Groups = panel.Children;
            Content = panel;
        }

        public UIElementCollection Groups { get; }

        /// <summary>
        /// Clicking a tab of a minimized ribbon expands the ribbon.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (ItemsControl.ItemsControlFromItemContainer(this) is Ribbon ribbon && ribbon.IsMinimized)
            {
                ribbon.IsMinimized = false;
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }
    }

    /// <summary>
    /// A row of ribbon buttons with its header below.
    /// </summary>
    public class RibbonGroupBox : HeaderedItemsControl
    {
        static RibbonGroupBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonGroupBox), new FrameworkPropertyMetadata(typeof(RibbonGroupBox)));
        }
    }

    /// <summary>
    /// A button showing its icon above its header.
    /// </summary>
    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(Button));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(object), typeof(Button));

        public Button()
        {
            var image = new Image { MaxHeight = 32, MaxWidth = 32 };
            image.SetBinding(Image.SourceProperty, new Binding(nameof(Icon)) { Source = this });
            var text = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };
            text.SetBinding(TextBlock.TextProperty, new Binding(nameof(Header)) { Source = this });
            Content = new StackPanel { Children = { image, text } };
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
    }

    /// <summary>
    /// The File menu of the ribbon.
    /// </summary>
    public class ApplicationMenu : System.Windows.Controls.MenuItem
    {
        public event EventHandler DropDownOpened;

        public bool IsDropDownOpen => IsSubmenuOpen;

        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {
            base.OnSubmenuOpened(e);
            DropDownOpened?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MenuItem : System.Windows.Controls.MenuItem
    {
    }
}
