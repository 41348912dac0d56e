using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.Controls.ClientControls.ProfessionalControls
{
    /// <summary>
    /// Shows the user-defined fields that the professional's type (ProfessionalType) names.
    /// </summary>
    public partial class EditProfessionalUserDef : OurBaseUserControl
    {
        public EditProfessionalUserDef()
        {
            InitializeComponent();
        }

        public ProfessionalType ProfessionalType
        {
            get { return (ProfessionalType)GetValue(ProfessionalTypeProperty); }
            set { SetValue(ProfessionalTypeProperty, value); }
        }

        public static readonly DependencyProperty ProfessionalTypeProperty =
            DependencyProperty.Register("ProfessionalType", typeof(ProfessionalType), typeof(EditProfessionalUserDef),
                new FrameworkPropertyMetadata(null, OnProfessionalTypeChanged));

        /// <summary>
        /// The names the type gives its user-defined fields, the unnamed ones left out.
        /// </summary>
        public List<string> UserDefinedFieldNames
        {
            get { return (List<string>)GetValue(UserDefinedFieldNamesProperty); }
            private set { SetValue(UserDefinedFieldNamesProperty, value); }
        }

        public static readonly DependencyProperty UserDefinedFieldNamesProperty =
            DependencyProperty.Register("UserDefinedFieldNames", typeof(List<string>), typeof(EditProfessionalUserDef), new FrameworkPropertyMetadata(null));

        private static void OnProfessionalTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var type = e.NewValue as ProfessionalType;
            ((EditProfessionalUserDef)d).UserDefinedFieldNames = type == null ? null : new[]
            {
                type.UserDefText1, type.UserDefText2, type.UserDefText3, type.UserDefText4, type.UserDefText5,
                type.UserDefText6, type.UserDefText7, type.UserDefText8, type.UserDefDate1, type.UserDefDate2
            }.Where(name => !string.IsNullOrEmpty(name)).ToList();
        }
    }
}
