/*
 * Shows a modal message box with a heading, a message and an optional hyperlink, and reports which
 * button closed it. ShowMessageWithLink builds the window, fills its dependency properties, fixes
 * its size and shows it; the XAML binds to those properties by name. Button clicks store the
 * result once through the MessageBoxResult setter, which also sets DialogResult. Button captions
 * come from static overrides, then application resources, then literals. Clicking the link looks
 * up the default browser's executable in the registry and starts it with the link address.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using Torritix.Clarity.Controls;
using Microsoft.Win32;

namespace Torritix.GUI.Core.Controls
{
    /// <summary>
    /// Interaction logic for Torritix_MessageBoxWithLink.xaml
    /// </summary>
    public partial class Torritix_MessageBoxWithLink : Torritix_Window
    {
        #region Member Variables

        /// <summary>
        /// Caches the end result we are returning to the calling function (our DialogResult)
        /// </summary>
        MessageBoxResult _result = MessageBoxResult.None;

        #endregion

        #region Dependency properties

        /// <summary>
        /// Only the CLR DefaultResult setter moves the buttons' IsDefault flags; a value set here
        /// by binding or style changes the stored property without touching any button.
        /// </summary>
        public static readonly DependencyProperty DefaultResultProperty = DependencyProperty.Register(
            "DefaultResult",
            typeof(MessageBoxResult),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata(MessageBoxResult.None));

        public static readonly DependencyProperty HeadingProperty = DependencyProperty.Register(
            "Heading", 
            typeof(string), 
            typeof(Torritix_MessageBoxWithLink), 
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(
            "Message", 
            typeof(string), 
            typeof(Torritix_MessageBoxWithLink), 
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty MessageHyperLinkProperty = DependencyProperty.Register(
            "MessageHyperLink",
            typeof(string),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty HyperLinkTextProperty = DependencyProperty.Register(
            "HyperLinkText",
            typeof(string),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Registered under the name IsHyperLink, which is the name the XAML binding uses even
        /// though the field is HyperLinkProperty; the XAML turns true into a visible link line
        /// through BooleanToVisibilityConverter.
        /// </summary>
        public static readonly DependencyProperty HyperLinkProperty = DependencyProperty.Register(
            "IsHyperLink",
            typeof(bool),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty MessageBoxButtonProperty = DependencyProperty.Register(
            "MessageBoxButton",
            typeof(MessageBoxButton),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata(MessageBoxButton.OK));

        public static readonly DependencyProperty MessageBoxImageProperty = DependencyProperty.Register(
            "MessageBoxImage",
            typeof(MessageBoxImage),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata(MessageBoxImage.None, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// These caption defaults never show, because SetupButtons in the constructor always
        /// assigns all four captions.
        /// </summary>
        public static readonly DependencyProperty OkButtonTextProperty = DependencyProperty.Register(
            "OkButtonText",
            typeof(string),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata("OK", FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty CancelButtonTextProperty = DependencyProperty.Register(
            "CancelButtonText",
            typeof(string),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata("Cancel", FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty YesButtonTextProperty = DependencyProperty.Register(
            "YesButtonText",
            typeof(string),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata("Yes", FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty NoButtonTextProperty = DependencyProperty.Register(
            "NoButtonText",
            typeof(string),
            typeof(Torritix_MessageBoxWithLink),
            new FrameworkPropertyMetadata("No", FrameworkPropertyMetadataOptions.AffectsRender));

        #endregion

        #region Defaults

        /// <summary>
        /// Mutable static field: changing it alters the size of every dialog built afterwards by
        /// ShowMessageWithLink, which pins min, max and actual size to it.
        /// </summary>
        public static Size DefaultSize = new Size(400, 200);

        /// <summary>
        /// Shared by all instances; the static constructor sets it to an empty string, so a new
        /// dialog's Title starts empty rather than null.
        /// </summary>
        public static string DefaultTitle { get; set; }

        public static ImageSource DefaultIcon { get; set; }

        /// <summary>
        /// When this is null or empty, SetupButtons falls back to an application resource and then
        /// to an uppercase literal; the same holds for CancelText, YesText and NoText.
        /// </summary>
        public static string OkText { get; set; }

        public static string CancelText { get; set; }

        public static string YesText { get; set; }

        public static string NoText { get; set; }


        static Torritix_MessageBoxWithLink()
        {
            DefaultTitle = string.Empty;
        }

        /// <summary>
        /// The owner argument only selects the startup location; it is not assigned to Owner here.
        /// </summary>
        public Torritix_MessageBoxWithLink(Torritix_Window owner = null)
        {
            InitializeComponent();

            Title = DefaultTitle;
            if (owner == null)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            // The window keeps its own icon unless a shared DefaultIcon was supplied.
            if (DefaultIcon != null)
            {
                Icon = DefaultIcon;
            }

            
            // Runs after InitializeComponent because it uses the named buttons that call creates.
            SetupButtons();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Resolves each caption in priority order: the static override, then the application
        /// resource with the matching key, then an uppercase literal. For example, with OkText
        /// empty and no localClose resource, the OK button reads CLOSE. Each branch also attaches
        /// the click handler for its button.
        /// </summary>
        void SetupButtons()
        {
            string str = string.Empty;
            if (string.IsNullOrEmpty(OkText))
            {
                // TryFindResource returns null when the key is missing, and the as cast also
                // yields null for a non-string resource; both cases fall through to the literal.
                str = Application.Current.TryFindResource("localClose") as string;
                if (!string.IsNullOrEmpty(str))
                {
                    OkButtonText = str;
                }
                else
                {
                    OkButtonText = "CLOSE";
                }
            }
            else
            {
                OkButtonText = OkText;
            }
            OkButton.Click += new RoutedEventHandler(Ok_Click);

            if (string.IsNullOrEmpty(CancelText))
            {
                str = Application.Current.TryFindResource("localCancel") as string;
                if (!string.IsNullOrEmpty(str))
                {
                    CancelButtonText = str;
                }
                else
                {
                    CancelButtonText = "CANCEL";
                }
            }
            else
            {
                CancelButtonText = CancelText;
            }
            CancelButton.Click += new RoutedEventHandler(Cancel_Click);

            if (string.IsNullOrEmpty(YesText))
            {
                str = Application.Current.TryFindResource("localYes") as string;
                if (!string.IsNullOrEmpty(str))
                {
                    YesButtonText = str;
                }
                else
                {
                    YesButtonText = "YES";
                }
            }
            else
            {
                YesButtonText = YesText;
            }
            YesButton.Click += new RoutedEventHandler(Yes_Click);

            if (string.IsNullOrEmpty(NoText))
            {
                str = Application.Current.TryFindResource("localNo") as string;
                if (!string.IsNullOrEmpty(str))
                {
                    NoButtonText = str;
                }
                else
                {
                    NoButtonText = "NO";
                }
            }
            else
            {
                NoButtonText = NoText;
            }
            NoButton.Click += new RoutedEventHandler(No_Click);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Write-once: the setter only takes effect while the stored result is still None, so a
        /// later button press cannot change the reported answer.
        /// </summary>
        public MessageBoxResult MessageBoxResult
        {
            get { return _result; }
            private set
            {
                if (MessageBoxResult.None == _result)
                {
                    _result = value;

                    // Cancel and No map to DialogResult false; OK, Yes and any other value map to
                    // true. In WPF, assigning DialogResult closes a modally shown window.
                    if ((MessageBoxResult.Cancel == _result) || (MessageBoxResult.No == _result))
                    {
                        DialogResult = false;
                    }
                    else
                    {
                        DialogResult = true;
                    }
                }
            }
        }

        public MessageBoxResult DefaultResult
        {
            get
            {
                return (MessageBoxResult)GetValue(DefaultResultProperty);
            }
            set
            {
                SetValue(DefaultResultProperty, value);
                // Setting IsDefault makes the chosen button respond to Enter. None, or any value
                // not listed, leaves every button's IsDefault as it was.
                switch (value)
                {
                    case MessageBoxResult.Cancel:
                        OkButton.IsDefault = false;
                        NoButton.IsDefault = false;
                        YesButton.IsDefault = false;
                        CancelButton.IsDefault = true;
                        break;

                    case MessageBoxResult.No:
                        OkButton.IsDefault = false;
                        YesButton.IsDefault = false;
                        CancelButton.IsDefault = false;
                        NoButton.IsDefault = true;
                        break;

                    case MessageBoxResult.OK:
                        NoButton.IsDefault = false;
                        YesButton.IsDefault = false;
                        CancelButton.IsDefault = false;
                        OkButton.IsDefault = true;
                        break;

                    case MessageBoxResult.Yes:
                        OkButton.IsDefault = false;
                        NoButton.IsDefault = false;
                        CancelButton.IsDefault = false;
                        YesButton.IsDefault = true;
                        break;
                }

            }
        }

        public string Heading
        {
            get
            {
                return (string)GetValue(HeadingProperty);
            }
            set
            {
                SetValue(HeadingProperty, value);
            }
        }

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }

        public string MessageHyperLink
        {
            get
            {
                return (string)GetValue(MessageHyperLinkProperty);
            }
            set
            {
                SetValue(MessageHyperLinkProperty, value);
            }
        }

        public string HyperLinkText
        {
            get
            {
                return (string)GetValue(HyperLinkTextProperty);
            }
            set
            {
                SetValue(HyperLinkTextProperty, value);
            }
        }

        public bool IsHyperLink
        {
            get
            {
                return (bool)GetValue(HyperLinkProperty);
            }
            set
            {
                SetValue(HyperLinkProperty, value);
            }
        }

        public MessageBoxButton MessageBoxWithCloseButton
        {
            get
            {
                return (MessageBoxButton)GetValue(MessageBoxButtonProperty);
            }
            set
            {
                SetValue(MessageBoxButtonProperty, value);
                // Whatever MessageBoxButton value is passed, the setter shows only the OK button
                // and makes it both default and cancel, so Enter and Escape each click it and
                // yield OK. It also sets HasClose on the header.
                OkButton.Visibility = Visibility.Visible;
                OkButton.IsDefault = true;
                OkButton.IsCancel = true;
                this.header.HasClose = true;
            }
        }

        public MessageBoxImage MessageBoxImage
        {
            get
            {
                return (MessageBoxImage)GetValue(MessageBoxImageProperty);
            }
            set
            {
                SetValue(MessageBoxImageProperty, value);
            }
        }

        public string OkButtonText
        {
            get
            {
                return (string)GetValue(OkButtonTextProperty);
            }
            set
            {
                SetValue(OkButtonTextProperty, value);
            }
        }

        public string CancelButtonText
        {
            get
            {
                return (string)GetValue(CancelButtonTextProperty);
            }
            set
            {
                SetValue(CancelButtonTextProperty, value);
            }
        }

        public string YesButtonText
        {
            get
            {
                return (string)GetValue(YesButtonTextProperty);
            }
            set
            {
                SetValue(YesButtonTextProperty, value);
            }
        }

        public string NoButtonText
        {
            get
            {
                return (string)GetValue(NoButtonTextProperty);
            }
            set
            {
                SetValue(NoButtonTextProperty, value);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Builds, shows and awaits one dialog. The returned value is whatever the first button
        /// press stored, or None if the window closed without any button setting a result.
        /// </summary>
        public static MessageBoxResult ShowMessageWithLink(string heading, string text, string hyperlinkText, string hyperLinkUri,
            MessageBoxButton button, MessageBoxImage icon)
        {
            Torritix_MessageBoxWithLink mb = new Torritix_MessageBoxWithLink();
            // DefaultTitle is used as a prefix when set: with DefaultTitle App and heading Error,
            // the title becomes App - Error; with an empty DefaultTitle it is just Error.
            if (!string.IsNullOrEmpty(mb.Title))
            {
                mb.Title = mb.Title + " - " + heading;
            }
            else
                mb.Title = heading;

            mb.IsHyperLink = true;
            mb.HyperLinkText = hyperlinkText;
            mb.MessageHyperLink = hyperLinkUri;

            mb.Message = text;
            mb.Heading = heading;
            // Must come before DefaultResult: this setter makes OK the default button, and setting
            // DefaultResult to None then leaves that flag untouched.
            mb.MessageBoxWithCloseButton = button;
            mb.MessageBoxImage = icon;
            mb.DefaultResult = MessageBoxResult.None;
            // Setting min, actual and max to one value locks the window at DefaultSize, which is
            // 400 by 200 unless changed.
            mb.MinWidth = mb.Width = mb.MaxWidth = DefaultSize.Width;
            mb.MinHeight = mb.Height = mb.MaxHeight = DefaultSize.Height;
            mb.Topmost = false;
            mb.ShowDialog(string.Empty);

            return mb.MessageBoxResult;

        }

        #endregion

        #region Button Event Handlers

        /// <summary>
        /// Each handler goes through the write-once setter and marks the routed event handled, so
        /// the click does not bubble further.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.Cancel;
            e.Handled = true;
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.No;
            e.Handled = true;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.OK;
            e.Handled = true;
        }
        
        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.Yes;
            e.Handled = true;
        }

        
        /// <summary>
        /// Starts the browser executable found in the registry directly, passing the absolute URI
        /// as its argument; when no browser path is found, the shell opens the URI. Any failure,
        /// such as a relative URI, is only traced and leaves the event unhandled.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            
            try
            {
                
                string browserPath = GetDefaultBrowserPath();
                if (string.IsNullOrEmpty(browserPath))
                    Process.Start(e.Uri.AbsoluteUri);
                else
                    Process.Start(browserPath, e.Uri.AbsoluteUri);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                
                Trace.WriteLine(string.Format("Exception Occurred while trying to navigate to the specified URL: '{0}'. Exception: '{1}'", e.Uri.OriginalString,ex), "Exception");
                
            }
            
        }

        #endregion

        #region to open the hyperlink text atleast on default Browser



        /// <summary>
        ///     To retrieve the location to the default browser from the registry
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultBrowserPath()
        {
            // Lookup order: the user's UserChoice ProgId for http, then
            // HKEY_CLASSES_ROOT\HTTP\SHELL\OPEN\COMMAND, then the user's http URL association key
            // itself. The first one found supplies a command line, and the quoted executable in it
            // is returned.
            var urlAssociation = @"SOFTWARE\MICROSOFT\WINDOWS\SHELL\ASSOCIATIONS\URLASSOCIATIONS\HTTP";
            // $BROWSER$ is a placeholder replaced by the ProgId read from UserChoice; for a ProgId
            // of XHTML, the key becomes XHTML\SHELL\OPEN\COMMAND under HKEY_CLASSES_ROOT.
            var browserPathKey = @"$BROWSER$\SHELL\OPEN\COMMAND";

            RegistryKey userChoiceKey = null, browserKey = null, kp = null;
            // Keys are opened read-only (the false argument) and closed in the finally block. Any
            // exception in the lookups is traced and becomes string.Empty, including one raised
            // when reading a value from a key that was not found.
            try
            {
                //Read default browser path from userChoiceLKey
                userChoiceKey = Registry.CurrentUser.OpenSubKey(urlAssociation + @"\USERCHOICE", false);

                //If user choice was not found, try machine default
                if (userChoiceKey == null)
                {
                    //Read default browser path from Win XP registry key
                    browserKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\SHELL\OPEN\COMMAND", false);

                    //If browser path wasn’t found, try Win Vista (and newer) registry key
                    if (browserKey == null)
                        browserKey =
                            Registry.CurrentUser.OpenSubKey(urlAssociation, false);
                    // GetValue(null) reads the key's default value, the shell command line, which
                    // BrowserKeyPath reduces to the executable path.
                    var retval = BrowserKeyPath(browserKey.GetValue(null) as string);
                    browserKey.Close();
                    return retval;
                }

                // user defined browser choice was found
                string progId = (userChoiceKey.GetValue("ProgId").ToString());
                userChoiceKey.Close();

                // now look up the path of the executable
                string concreteBrowserKey = browserPathKey.Replace("$BROWSER$", progId);
                kp = Registry.ClassesRoot.OpenSubKey(concreteBrowserKey, false);
                var browserPath = BrowserKeyPath(kp.GetValue(null) as string);
                kp.Close();
                return browserPath;
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Exception Occurred. Details: " + exception);
            }
            finally
            {
                userChoiceKey?.Close();
                browserKey?.Close();
                kp?.Close();
            }
            // Reached only from the catch block; every successful path returns earlier.
            return string.Empty;
        }

        /// <summary>
        ///     To retrieve the registry of the browser
        /// </summary>
        /// <param name="keyPath"></param>
        /// <returns></returns>
        static string BrowserKeyPath(string keyPath)
        {
            // Takes the text between the first pair of double quotes. For "C:\App\b.exe" "%1", the
            // split gives an empty string, the path, a space, %1 and an empty string, and index 1
            // is the path. A command line with no quotes throws IndexOutOfRangeException, and a
            // null one throws NullReferenceException; the caller's catch turns either into
            // string.Empty.
            return keyPath.Split('"')[1];
        }

        #endregion

    }
}
