/*
 * Hosts a dialog for editing a contract template built from a list of template details, closing
 * with DialogResult false on cancel and true on save. Setting TemplateDetails triggers a static
 * callback that forwards to OnTemplateDetailsChanged. That method wraps the details in a new
 * ContractTemplate, or uses an empty template when the list is null or empty. The result is
 * published through the read-only TemplateToEdit property, which only the private key and the
 * protected SetTemplateToEdit can set.
 */
using Dorvolor.DataTypes.DataClasses;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Interaction logic for ContractProposalManualEditWindow.xaml
    /// </summary>
    public partial class ContractProposalManualEditWindow : Window
    {
        #region CTOR

        public ContractProposalManualEditWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Each change builds a new template instead of modifying the previous one. For example,
        /// with three details, AddRange appends those three entries to the fresh template's
        /// ContractTemplateDetails. When there are details, templateEditor is given the template
        /// directly and also through TemplateToEdit. When there are none, only TemplateToEdit is
        /// set.
        /// </summary>
        protected virtual void OnTemplateDetailsChanged(DependencyPropertyChangedEventArgs e)
        {
            if (TemplateDetails == null || TemplateDetails.Count == 0)
            {
                SetTemplateToEdit(new ContractTemplate());
                return;
            }

            ContractTemplate template = new ContractTemplate();
            template.ContractTemplateDetails.AddRange(TemplateDetails);
            templateEditor.TemplateToEdit = template;
            SetTemplateToEdit(template);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // False makes ShowDialog report the edit as cancelled.
            DialogResult = false;
            this.Close();
        }


        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // True makes ShowDialog report the edit as accepted.
            DialogResult = true;
            this.Close();
        }

        #endregion



        #region PROPERTIES

        /// <summary>
        /// The read-only registration lets outside code read TemplateToEdit but not set it. The
        /// value stays null until TemplateDetails first changes.
        /// </summary>
        private static readonly DependencyPropertyKey TemplateToEditPropertyKey = DependencyProperty.RegisterReadOnly(
        "TemplateToEdit",
        typeof(ContractTemplate),
        typeof(ContractProposalManualEditWindow),
        new FrameworkPropertyMetadata((ContractTemplate)null));

        public static readonly DependencyProperty TemplateToEditProperty =
            TemplateToEditPropertyKey.DependencyProperty;

        public ContractTemplate TemplateToEdit
        {
            get { return (ContractTemplate)GetValue(TemplateToEditProperty); }
        }

        /// <summary>
        /// Protected, so derived windows can also replace the template being edited.
        /// </summary>
        protected void SetTemplateToEdit(ContractTemplate value)
        {
            SetValue(TemplateToEditPropertyKey, value);
        }



        public static readonly DependencyProperty TemplateDetailsProperty =
          DependencyProperty.Register(
          "TemplateDetails",
          typeof(List<ContractTemplateDetail>),
          typeof(ContractProposalManualEditWindow),
          new FrameworkPropertyMetadata(
                      null,
                      new PropertyChangedCallback(OnTemplateDetailsChanged)));

        public List<ContractTemplateDetail> TemplateDetails
        {
            get { return (List<ContractTemplateDetail>)GetValue(TemplateDetailsProperty); }
            set { SetValue(TemplateDetailsProperty, value); }
        }

        /// <summary>
        /// The metadata needs a static callback, so this casts the owner window and passes the
        /// change on.
        /// </summary>
        private static void OnTemplateDetailsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ContractProposalManualEditWindow window =  (ContractProposalManualEditWindow)d;
            window.OnTemplateDetailsChanged(e);
        }

        #endregion
    }
}
