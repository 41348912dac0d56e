/*
 * Shows one exception in a window and offers a hint about its cause. The exception constructor
 * stores the exception, uses its message as the caption, stores the text from
 * GlobalLogger.ExtractException, stores the two network flags, and then derives Suggestion by
 * matching the exception's type name and message text. All of these are dependency properties, so
 * the XAML can bind to them. Command and click handlers close the window or copy the error text,
 * expanding an Expander refits the height, and a left-button press drags the window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Dorvolor.Client.Converters;

namespace Dorvolor.Client.Controls
{
    /// <summary>
    /// Interaction logic for OurErrorMessageWindow.xaml
    /// </summary>
    public partial class OurErrorMessageWindow : Window
    {
        /// <summary>
        /// Each dependency property here follows the same pattern: a static change callback casts
        /// the sender to this window and forwards to an empty protected virtual hook that a derived
        /// window can override. The cast holds because the property is registered with this class
        /// as owner.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(OurErrorMessageWindow),
            new FrameworkPropertyMetadata(string.Empty, System.Windows.FrameworkPropertyMetadataOptions.None, OnCaptionChanged));

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
        static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurErrorMessageWindow)d).OnCaptionChanged(e);
        }
        protected virtual void OnCaptionChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.Register("ErrorMessage", typeof(string), typeof(OurErrorMessageWindow),
        new FrameworkPropertyMetadata(string.Empty, System.Windows.FrameworkPropertyMetadataOptions.None, OnErrorMessageChanged));


        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }
        static void OnErrorMessageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurErrorMessageWindow)d).OnErrorMessageChanged(e);
        }
        protected virtual void OnErrorMessageChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Holds the exception object itself, so GetSuggestion can read its runtime type. It
        /// defaults to null when the parameterless constructor is used.
        /// </summary>
        public static readonly DependencyProperty LoggedExceptionProperty = DependencyProperty.Register("LoggedException", typeof(Exception), typeof(OurErrorMessageWindow),
        new FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.None, OnLoggedExceptionChanged));

        public Exception LoggedException
        {
            get { return (Exception)GetValue(LoggedExceptionProperty); }
            set { SetValue(LoggedExceptionProperty, value); }
        }
        static void OnLoggedExceptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurErrorMessageWindow)d).OnLoggedExceptionChanged(e);
        }
        protected virtual void OnLoggedExceptionChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The network flags default to false. In this class they are only stored, for the XAML to
        /// use.
        /// </summary>
        public static readonly DependencyProperty IsInternetAvailableProperty = DependencyProperty.Register("IsInternetAvailable", typeof(bool), typeof(OurErrorMessageWindow),
                    new FrameworkPropertyMetadata(
                        false,
                        FrameworkPropertyMetadataOptions.None,
                        OnIsInternetAvailableChanged)
                    );


        public bool IsInternetAvailable
        {
            get { return (bool)GetValue(IsInternetAvailableProperty); }
            set { SetValue(IsInternetAvailableProperty, value); }
        }
        static void OnIsInternetAvailableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurErrorMessageWindow)d).OnIsInternetAvailableChanged(e);
        }
        protected virtual void OnIsInternetAvailableChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty IsLocalNetworkAvailableProperty = DependencyProperty.Register("IsLocalNetworkAvailable", typeof(bool), typeof(OurErrorMessageWindow),
        new FrameworkPropertyMetadata(false, System.Windows.FrameworkPropertyMetadataOptions.None, OnIsLocalNetworkAvailableChanged));


        public bool IsLocalNetworkAvailable
        {
            get { return (bool)GetValue(IsLocalNetworkAvailableProperty); }
            set { SetValue(IsLocalNetworkAvailableProperty, value); }
        }
        static void OnIsLocalNetworkAvailableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurErrorMessageWindow)d).OnIsLocalNetworkAvailableChanged(e);
        }
        protected virtual void OnIsLocalNetworkAvailableChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The hint text shown to the user. It stays empty unless GetSuggestion recognises the
        /// exception.
        /// </summary>
        public static readonly DependencyProperty SuggestionProperty =
            DependencyProperty.Register("Suggestion", typeof(string), typeof(OurErrorMessageWindow),
            new FrameworkPropertyMetadata(
                    string.Empty,
                    FrameworkPropertyMetadataOptions.None,
                    OnSuggestionChanged)
                    );

        public string Suggestion
        {
            get { return (string)GetValue(SuggestionProperty); }
            set { SetValue(SuggestionProperty, value); }
        }
        /// <summary>
        /// Static accessor pair for Suggestion that takes any DependencyObject. GetValue returns
        /// the default empty string on objects where the value was never set.
        /// </summary>
        static void SetSuggestion(DependencyObject d, string value)
        {
            d.SetValue(SuggestionProperty, value);
        }
        public static string GetTop(DependencyObject d)
        {
            return (string)d.GetValue(SuggestionProperty);
        }
        static void OnSuggestionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurErrorMessageWindow)d).OnSuggestionChanged(e);
        }
        protected virtual void OnSuggestionChanged(DependencyPropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Routed commands shared by every instance of the window. The first argument is the
        /// display text and the second is the command name.
        /// </summary>
        public static RoutedUICommand Close = new RoutedUICommand("Copy To Clipboard", "Close", typeof(OurErrorMessageWindow));
        public static RoutedUICommand CopyToClipboard = new RoutedUICommand("Copy To Clipboard", "CopyToClipboard", typeof(OurErrorMessageWindow));

        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closing is allowed in every state.
        /// </summary>
        private void CanClose(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Copies whatever the txtErrorMessages control currently shows, rather than the
        /// ErrorMessage property.
        /// </summary>
        private void CopyToClipboardExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (txtErrorMessages == null)
                return;
            Clipboard.SetText(txtErrorMessages.Text);
        }

        /// <summary>
        /// Copying is allowed in every state, even when the text is empty.
        /// </summary>
        private void CanCopyToClipboard(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// InitializeComponent builds the XAML tree and assigns the named elements such as
        /// bdrContent and txtErrorMessages. Code that touches those elements must run after it.
        /// </summary>
        public OurErrorMessageWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor so the named elements exist before the binding
        /// below refers to bdrContent.
        /// </summary>
        public OurErrorMessageWindow(Exception exception, bool isInternetAvailable, bool isLocalNetworkAvailable)
            : this()
        {
            // Binds the window's Background one way to the Background of the bdrContent element,
            // through TransparentToDefaultExceptionWindowColorConverter. Later changes to the
            // border's background flow to the window, but not the other way.
            Binding binding = new Binding("Background");
            binding.Source = bdrContent;
            binding.Mode = BindingMode.OneWay;
            binding.Converter = new TransparentToDefaultExceptionWindowColorConverter();
            this.SetBinding(OurErrorMessageWindow.BackgroundProperty, binding);

            // The order matters: LoggedException and Caption must be set before GetSuggestion
            // runs, because it reads both.
            LoggedException = exception;
            Caption = exception.Message;
            // ErrorMessage gets its text from GlobalLogger.ExtractException, separately from the
            // one-line Caption.
            ErrorMessage = GlobalLogger.ExtractException(exception);
            IsInternetAvailable = isInternetAvailable;
            IsLocalNetworkAvailable = isLocalNetworkAvailable;
            Suggestion = GetSuggestion();
        }

        /// <summary>
        /// Picks a hint by the exception's full type name and its lowercased Caption, and returns
        /// an empty string for anything it does not recognise.
        /// </summary>
        string GetSuggestion()
        {
            string result;
            // Any exception thrown while matching or building the hint is caught, and the result
            // becomes an empty string, so a failed lookup never stops the window from opening.
            try
            {
                // Matching uses FullName strings, so only the exact types listed match. Derived
                // exception types fall through to the default case.
                switch (LoggedException.GetType().FullName)
                {
                    case "System.ArgumentNullException":
                        // Only a caption that equals this exact text, ignoring case, gets the
                        // hint. Any other ArgumentNullException message gives an empty result.
                        if (Caption.ToLower() == "value cannot be null.")
                            result = "Verify that all required fields are filled out.";
                        else
                            result = string.Empty;
                        break;
                    // The printer's name is taken from the caption by removing the fixed text
                    // around it. For example, "Settings to access printer 'P1' are not valid."
                    // loses its leading text to become "'P1' are not valid.", then its trailing
                    // text to become "'P1'". The result is "Setting for your printer, 'P1', are
                    // invalid."
                    case "System.Drawing.Printing.InvalidPrinterException":
                        if (Caption.ToLower() == "no printers are installed.")
                            result = "You must install at least 1 printer for this functionality.";
                        else if (Caption.ToLower().Contains("settings to access printer") && Caption.ToLower().Contains("are not valid"))
                            result = string.Format("Setting for your printer, {0}, are invalid.",
                                System.Text.RegularExpressions.Regex.Replace(
                                System.Text.RegularExpressions.Regex.Replace(Caption, "Settings to access printer ", string.Empty,
                                System.Text.RegularExpressions.RegexOptions.IgnoreCase),
                                " are not valid.", string.Empty,
                                System.Text.RegularExpressions.RegexOptions.IgnoreCase)
                                );
                        else
                            result = string.Empty;
                        break;
                    // Matches only when the lowercased caption both starts with the
                    // dictionary-loading text and ends with "failed". The path is found by
                    // removing the surrounding fixed text and trimming the spaces.
                    case "System.ArgumentException":
                        if (Caption.ToLower().StartsWith("loading custom dictionary file at") && Caption.ToLower().EndsWith("failed"))
                        {
                            result = string.Format("Failed to load file from {0}.",
                            System.Text.RegularExpressions.Regex.Replace(
                            System.Text.RegularExpressions.Regex.Replace(Caption, "Loading custom dictionary file at", string.Empty,
                            System.Text.RegularExpressions.RegexOptions.IgnoreCase),
                            "failed.", string.Empty,
                            System.Text.RegularExpressions.RegexOptions.IgnoreCase).Trim()
                             );
                        }
                        else
                            result = string.Empty;
                        break;
                    // Removes the fixed "could not find a part of the path" text,
                    // case-insensitively. It then rewrites apostrophe-plus-one-character
                    // sequences, because in a regex the "." matches any character, not only a full
                    // stop.
                    case "System.IO.DirectoryNotFoundException":
                        if (Caption.ToLower().Contains("could not find a part of the path"))
                            result = string.Format("Invalid directory {0}.",
                            System.Text.RegularExpressions.Regex.Replace(
                            System.Text.RegularExpressions.Regex.Replace(Caption, "Could not find a part of the path", string.Empty,
                            System.Text.RegularExpressions.RegexOptions.IgnoreCase),
                            "'.", "'", System.Text.RegularExpressions.RegexOptions.IgnoreCase)
                             );
                        else
                            result = string.Empty;
                        break;
                    // Strips the fixed prefix from the caption, the same way as the directory
                    // case. The result is whatever string.Format produces from the empty format
                    // string.
                    case "System.IO.FileNotFoundException":
                        if (Caption.ToLower().Contains("could not find file"))
                            result = string.Format("",
                            System.Text.RegularExpressions.Regex.Replace(
                            System.Text.RegularExpressions.Regex.Replace(Caption, "Could not find file ", string.Empty,
                            System.Text.RegularExpressions.RegexOptions.IgnoreCase),
                            "'.", "'", System.Text.RegularExpressions.RegexOptions.IgnoreCase)
                             );
                        else
                            result = string.Empty;
                        break;
                    // Every exception type not listed above gets an empty suggestion.
                    default:
                        result = string.Empty;
                        break;
                }
            }
            catch (Exception)
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Click-handler equivalent of the Close command.
        /// </summary>
        private void CloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns early when txtErrorMessages was never assigned. Otherwise it copies the
        /// ErrorMessage property rather than the control's text.
        /// </summary>
        private void CopyToClipboardClick(object sender, RoutedEventArgs e)
        {
            if (txtErrorMessages == null)
                return;
            Clipboard.SetText(ErrorMessage);
        }

        /// <summary>
        /// Switches to sizing by height only, so the window grows or shrinks vertically to fit the
        /// expanded content. The width is not resized by this step.
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            SizeToContent = System.Windows.SizeToContent.Height;
        }

        /// <summary>
        /// DragMove moves the window while the left button stays down. It works here because this
        /// handler runs on a left-button press.
        /// </summary>
        private void window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
