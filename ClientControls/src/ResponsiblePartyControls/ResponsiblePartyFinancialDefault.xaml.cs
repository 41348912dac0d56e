using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Dorvolor.DataTypes;

namespace Dorvolor.Client.Controls.ClientControls.ResponsiblePartyControls
{
    /// <summary>
    /// Interaction logic for ResponsiblePartyFinancialDefault.xaml
    /// </summary>
    public partial class ResponsiblePartyFinancialDefault : OurBaseUserControl
    {
        #region Fields

        /// <summary>
        /// Only a new ResponsibleParty reference runs Refresh. Edits to the party's own fields, or
        /// to the filter and late-fee lists in Globals.Data, do not, so call Refresh yourself after
        /// them.
        /// </summary>
        public static readonly DependencyProperty ResponsiblePartyProperty = DependencyProperty.Register
            (
                "ResponsibleParty",
                typeof(DataTypes.DataClasses.ResponsibleParty),
                typeof(ResponsiblePartyFinancialDefault),
                new FrameworkPropertyMetadata(null, OnResponsiblePartyChanged)
            );

        public static readonly DependencyProperty SendStatementFilterTextProperty = DependencyProperty.Register
            (
                "SendStatementFilterText",
                typeof(string),
                typeof(ResponsiblePartyFinancialDefault),
                new FrameworkPropertyMetadata(string.Empty)
            );

        /// <summary>
        /// The change callback goes to an empty virtual hook, so a subclass can react to the
        /// late-fee text without registering its own metadata.
        /// </summary>
        public static readonly DependencyProperty MiscChargeLateFeeTextProperty = DependencyProperty.Register
            (
                "MiscChargeLateFeeText",
                typeof(string),
                typeof(ResponsiblePartyFinancialDefault),
                new FrameworkPropertyMetadata(string.Empty, OnMiscChargeLateFeeTextChanged)
            ); 
        #endregion

        #region Construction
        public ResponsiblePartyFinancialDefault()
            : base()
        {
            InitializeComponent();
        }

        #endregion   

        #region Properties
        /// <summary>
        /// Gets or sets the responsible party.
        /// </summary>
        public DataTypes.DataClasses.ResponsibleParty ResponsibleParty
        {
            get
            {
                return (DataTypes.DataClasses.ResponsibleParty)GetValue(ResponsiblePartyProperty);
            }
            set
            {
                SetValue(ResponsiblePartyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the send statement filter text.
        /// </summary>
        public string SendStatementFilterText
        {
            get
            {
                return (string)GetValue(SendStatementFilterTextProperty);
            }
            set
            {
                SetValue(SendStatementFilterTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the misc charge late fee text.
        /// </summary>
        public string MiscChargeLateFeeText
        {
            get
            {
                return (string)GetValue(MiscChargeLateFeeTextProperty);
            }
            set
            {
                SetValue(MiscChargeLateFeeTextProperty, value);
            }
        }
        #endregion
     
        #region Implementation       
        /// <summary>
        /// Refreshes the control.
        /// </summary>
        public void Refresh()
        {
            // With no party, both texts show the lower-case "none" message instead of staying at
            // their previous values.
            if (this.ResponsibleParty == null)
            {
                this.SendStatementFilterText = this.MiscChargeLateFeeText = DataTypes.Messages.NoneLowerCase;
                return;
            }
                   
            // StatementFilterId is used as a list position, not matched against an Id. With three
            // filters, 0 to 2 pick a name, while -1 or 3 show "none".
            this.SendStatementFilterText =
                (this.ResponsibleParty.StatementFilterId < 0 || this.ResponsibleParty.StatementFilterId >= Globals.Data.SendStatementFilters.Count) ?
                DataTypes.Messages.NoneLowerCase : Globals.Data.SendStatementFilters[this.ResponsibleParty.StatementFilterId].Name;

            // Unlike the statement filter, the late fee is matched by Id. No LateFeeId, a null
            // list or no matching entry all show "none". The lookup runs twice, once to test and
            // once to read Description.
            this.MiscChargeLateFeeText =
                ((!this.ResponsibleParty.LateFeeId.HasValue) ||
                (Globals.Data.LateFees == null) ||
                (Globals.Data.LateFees.FirstOrDefault(lf => lf.Id == this.ResponsibleParty.LateFeeId.Value) == null)) ? 
                DataTypes.Messages.NoneLowerCase : Globals.Data.LateFees.FirstOrDefault(lf => lf.Id == this.ResponsibleParty.LateFeeId.Value).Description;
        }

        /// <summary>
        /// Invoked when the <see cref="ResponsibleParty"/> changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnResponsiblePartyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ResponsiblePartyFinancialDefault)d).OnResponsiblePartyChanged(e);
        }

        /// <summary>
        /// Invoked when the <see cref="ResponsibleParty"/> changed.
        /// </summary>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnResponsiblePartyChanged(DependencyPropertyChangedEventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Invoked when the <see cref="MiscChargeLateFeeText"/> changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnMiscChargeLateFeeTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ResponsiblePartyFinancialDefault)d).OnMiscChargeLateFeeTextChanged(e);
        }

        /// <summary>
        /// Invoked when the <see cref="MiscChargeLateFeeText"/> changed.
        /// </summary>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnMiscChargeLateFeeTextChanged(DependencyPropertyChangedEventArgs e)
        {

        }      
        #endregion
    }
}
