/*
 * A WPF window that previews HTML e-mail templates with a message body inserted, and lets the user
 * step between templates. Three dependency properties hold the template list, the selected
 * template and the body. Changing the selected template or the body re-renders through
 * DisplayHtml, which replaces "@body" in the template's Html and loads the result into the browser
 * control. Two class-level routed commands move the cboEmailTemplates selection by one, and their
 * can-execute checks keep the index within the item range. Close_Click clears SelectedTemplate
 * before closing, while Update_Click closes and leaves it set.
 */
namespace Dorvolor.Client.Controls.ClientControls.PatientReminders
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using Dorvolor.Client.Integrations.PatientReminders.MessageEditor;

    #endregion

    public partial class WindowViewEmailMessageHtml
    {
        /// <summary>
        /// Created once in the static constructor and shared by every window instance; read through
        /// NextTemplateCommand.
        /// </summary>
        private static RoutedCommand _nextTemplateCommand;

        private static RoutedCommand _previousTemplateCommand;

        public static readonly DependencyProperty EmailTemplatesProperty;
        public static readonly DependencyProperty SelectedTemplateProperty;
        public static readonly DependencyProperty MessageBodyProperty;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowViewEmailMessageHtml"/> class. 
        /// </summary>
        public WindowViewEmailMessageHtml()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes static members of the <see cref="WindowViewEmailMessageHtml"/> class. 
        /// </summary>
        static WindowViewEmailMessageHtml()
        {
            _nextTemplateCommand = null;
            _previousTemplateCommand = null;

            // EmailTemplates has no change callback, so replacing the list does not re-render the
            // preview; the default is null.
            EmailTemplatesProperty =
                DependencyProperty.Register("EmailTemplates", typeof(IEnumerable<EmailMessageTemplate>), 
                typeof(WindowViewEmailMessageHtml), new FrameworkPropertyMetadata(null));

            // Changes go through the static OnSelectedTemplateChanged, which forwards to the
            // instance virtual that re-renders the preview.
            SelectedTemplateProperty =
                DependencyProperty.Register("SelectedTemplate", typeof(EmailMessageTemplate), typeof(WindowViewEmailMessageHtml),
                new FrameworkPropertyMetadata(null, OnSelectedTemplateChanged));

            // The default is an empty string, so until a body is set ReplaceHtml substitutes an
            // empty string for "@body"; changes re-render through OnMessageBodyChanged.
            MessageBodyProperty =
                DependencyProperty.Register("MessageBody", typeof(string), typeof(WindowViewEmailMessageHtml), 
                new FrameworkPropertyMetadata(string.Empty, OnMessageBodyChanged));

            // The command must exist before the binding below is built, because
            // PreviousTemplateCommand returns this field; with the order reversed the binding
            // would receive null.
            _previousTemplateCommand =
                new RoutedCommand("PreviousTemplate", typeof(WindowViewEmailMessageHtml));
            // A class binding applies to every instance of the window, so the handlers are static
            // and cast the target back to the window.
            CommandManager.RegisterClassCommandBinding(
                typeof(WindowViewEmailMessageHtml), new CommandBinding(PreviousTemplateCommand,
                    OnExecutePreviousTemplateCommand, OnQueryPreviousTemplateCommand));
            
            _nextTemplateCommand =
                new RoutedCommand("NextTemplate", typeof(WindowViewEmailMessageHtml));
            CommandManager.RegisterClassCommandBinding(
                typeof(WindowViewEmailMessageHtml), new CommandBinding(NextTemplateCommand,
                    OnExecuteNextTemplateCommand, OnQueryNextTemplateCommand));
        }

        /// <summary>
        /// Returns false while the combo box field is still null, or when the selection is already
        /// on the last item. For example, with 3 items index 2 gives 2 &gt;= 2, so the command is
        /// disabled. With no selection (-1) and 3 items it is enabled and moves to index 0. With 0
        /// items, -1 &gt;= -1 disables it.
        /// </summary>
        protected virtual bool CanNextTemplateCommandExecute(CanExecuteRoutedEventArgs args)
        {
            if (this.cboEmailTemplates == null)
            {
                return false;
            }

            var selected = this.cboEmailTemplates.SelectedIndex;

            if (selected >= this.cboEmailTemplates.Items.Count - 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false for index 0 and for no selection (-1), so the index never goes below 0.
        /// For example, index 2 enables the command and moves the selection to 1.
        /// </summary>
        protected virtual bool CanPreviousTemplateCommandExecute(CanExecuteRoutedEventArgs args)
        {
            if (this.cboEmailTemplates == null)
            {
                return false;
            }

            var selected = this.cboEmailTemplates.SelectedIndex;

            if (selected <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Renders from SelectedTemplate's Html rather than from e.NewValue, because the new body
        /// is inserted later by ReplaceHtml.
        /// </summary>
        protected virtual void OnMessageBodyChanged(DependencyPropertyChangedEventArgs e)
        {
            this.DisplayHtml(this.SelectedTemplate == null ? string.Empty : this.SelectedTemplate.Html);
        }

        protected virtual void OnNextTemplateCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            // The upper bound is kept by CanNextTemplateCommandExecute.
            this.cboEmailTemplates.SelectedIndex += 1;
        }

        protected virtual void OnPreviousTemplateCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            // The lower bound is kept by CanPreviousTemplateCommandExecute.
            this.cboEmailTemplates.SelectedIndex -= 1;
        }

        protected virtual void OnSelectedTemplateChanged(DependencyPropertyChangedEventArgs e)
        {
            // A null template yields an empty string, which DisplayHtml ignores, so the browser
            // keeps showing the last page it loaded.
            this.DisplayHtml(this.SelectedTemplate == null ? string.Empty : this.SelectedTemplate.Html);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // Setting null fires OnSelectedTemplateChanged, which passes an empty string to
            // DisplayHtml and so does not navigate. Unlike Update_Click, this path leaves no
            // template selected.
            SelectedTemplate = null;
            Close();
        }

        private void DisplayHtml(string html)
        {
            // Blank or null HTML returns early, so NavigateToString never receives an empty page
            // and the previous content stays on screen.
            if(string.IsNullOrWhiteSpace(html))
            {
                return;
            }

            html = ReplaceHtml(html);
            this.browser.NavigateToString(html);
        }

        private string ReplaceHtml(string html)
        {
            // Replaces every "@body" occurrence. If MessageBody is null, string.Replace removes
            // the placeholders instead of inserting text.
            return html.Replace("@body", MessageBody);
        }

        /// <summary>
        /// Closes with SelectedTemplate still set, unlike Close_Click.
        /// </summary>
        private void Update_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Gets the next template command. 
        /// </summary>
        /// <value> The next template command. </value>
        public static RoutedCommand NextTemplateCommand
        {
            get
            {
                return _nextTemplateCommand;
            }
        }

        /// <summary>
        /// Called when [query next template command]. 
        /// </summary>
        /// <param name="target"> The target. </param>
        /// <param name="args"> The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data. </param>
        private static void OnQueryNextTemplateCommand(object target, CanExecuteRoutedEventArgs args)
        {
            // If the target is not this window type, the handler returns without setting
            // CanExecute, which stays false.
            var emailWindow = target as WindowViewEmailMessageHtml;
            if (emailWindow == null)
            {
                return;
            }
            args.CanExecute = emailWindow.CanNextTemplateCommandExecute(args);
        }

        /// <summary>
        /// Called when [execute next template command]. 
        /// </summary>
        /// <param name="target"> The target. </param>
        /// <param name="args"> The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data. </param>
        private static void OnExecuteNextTemplateCommand(object target, ExecutedRoutedEventArgs args)
        {
            // Forwards to the virtual instance method, so a subclass can change the step
            // behaviour.
            var emailWindow = target as WindowViewEmailMessageHtml;
            if (emailWindow == null)
            {
                return;
            }
            emailWindow.OnNextTemplateCommandExecute(target, args);
        }

        /// <summary>
        /// Gets the previous template command. 
        /// </summary>
        /// <value> The previous template command. </value>
        public static RoutedCommand PreviousTemplateCommand
        {
            get
            {
                return _previousTemplateCommand;
            }
        }

        /// <summary>
        /// Called when [query previous template command]. 
        /// </summary>
        /// <param name="target"> The target. </param>
        /// <param name="args"> The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data. </param>
        private static void OnQueryPreviousTemplateCommand(object target, CanExecuteRoutedEventArgs args)
        {
            var emailWindow = target as WindowViewEmailMessageHtml;
            if (emailWindow == null)
            {
                return;
            }
            args.CanExecute = emailWindow.CanPreviousTemplateCommandExecute(args);
        }

        /// <summary>
        /// Called when [execute previous template command]. 
        /// </summary>
        /// <param name="target"> The target. </param>
        /// <param name="args"> The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data. </param>
        private static void OnExecutePreviousTemplateCommand(object target, ExecutedRoutedEventArgs args)
        {
            var emailWindow = target as WindowViewEmailMessageHtml;
            if (emailWindow == null)
            {
                return;
            }
            emailWindow.OnPreviousTemplateCommandExecute(target, args);
        }


        /// <summary>
        /// Plain wrapper over EmailTemplatesProperty, with no callback.
        /// </summary>
        public IEnumerable<EmailMessageTemplate> EmailTemplates
        {
            get
            {
                return
                    (IEnumerable<EmailMessageTemplate>)
                    this.GetValue(EmailTemplatesProperty);
            }
            set
            {
                this.SetValue(EmailTemplatesProperty, value);
            }
        }

        public EmailMessageTemplate SelectedTemplate
        {
            get
            {
                return (EmailMessageTemplate)this.GetValue(SelectedTemplateProperty);
            }
            set
            {
                this.SetValue(SelectedTemplateProperty, value);
            }
        }

        /// <summary>
        /// Static metadata callback that casts the sender and forwards to the overridable instance
        /// handler.
        /// </summary>
        private static void OnSelectedTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WindowViewEmailMessageHtml)d).OnSelectedTemplateChanged(e);
        }

        public string MessageBody
        {
            get
            {
                return (string)this.GetValue(MessageBodyProperty);
            }
            set
            {
                this.SetValue(MessageBodyProperty, value);
            }
        }

        /// <summary>
        /// Static metadata callback that forwards body changes to the instance handler, which
        /// re-renders with the current template.
        /// </summary>
        private static void OnMessageBodyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((WindowViewEmailMessageHtml)d).OnMessageBodyChanged(e);
        }

    }
}
