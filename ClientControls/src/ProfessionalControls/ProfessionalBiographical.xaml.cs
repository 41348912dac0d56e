/*
 * Shows a Professional through a bindable property and keeps a second bindable property,
 * ProfessionalType, in step with it by looking up the professional's type id in the client-wide
 * list of types. When the Professional is replaced, the change handler moves the PropertyChanged
 * subscription from the old object to the new one and then recomputes the type. Later edits to
 * ProfessionalTypeId on the same object trigger the same recomputation through that subscription.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.ProfessionalControls
{
    /// <summary>
    /// Interaction logic for ProfessionalBiographical.xaml
    /// </summary>
    public partial class ProfessionalBiographical : UserControl
    {
        public ProfessionalBiographical()
        {
            InitializeComponent();       
        }

        public DataTypes.DataClasses.Professional Professional
        {
            get { return (DataTypes.DataClasses.Professional)GetValue(ProfessionalProperty); }
            set { SetValue(ProfessionalProperty, value); }
        }

        public static readonly DependencyProperty ProfessionalProperty =
            DependencyProperty.Register("Professional", typeof(DataTypes.DataClasses.Professional), typeof(ProfessionalBiographical), new FrameworkPropertyMetadata(null, OnProfessionalChanged));

        private static void OnProfessionalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ProfessionalBiographical)d).OnProfessionalChanged(e);
        }

        /// <summary>
        /// The listener comes off the old object before it goes on the new one. Without this, an
        /// object that is no longer shown would still call into this control and overwrite
        /// ProfessionalType.
        /// </summary>
        protected virtual void OnProfessionalChanged(DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribe; Subscribe the property changed event listener
            if (e.OldValue != null)
            {
                (e.OldValue as DataTypes.DataClasses.Professional).PropertyChanged -= Professional_PropertyChanged;
            }
            if (Professional != null)
            {
                Professional.PropertyChanged += Professional_PropertyChanged;
            }
            // Setup
            SetupProfesstionalType();
        }

        /// <summary>
        /// Only a change to ProfessionalTypeId leads to a new lookup, matched by its property name
        /// string. Other property changes are ignored.
        /// </summary>
        void Professional_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ProfessionalTypeId")
            {
                SetupProfesstionalType();
            }
        }
        
        private void SetupProfesstionalType()
        {
            // A cleared Professional also clears the derived type, so no stale type stays bound.
            if (Professional == null)
            {
                ProfessionalType = null;
                return;
            }
            // The result reflects the client-wide list as it stands at the moment of the call. A
            // later change to that list alone does not update it.
            ProfessionalType = Client.Globals.Data.ProfessionalTypes.Find(pClass => pClass.Id == Professional.ProfessionalTypeId);
        }

        public DataTypes.DataClasses.ProfessionalType ProfessionalType
        {
            get { return (DataTypes.DataClasses.ProfessionalType)GetValue(ProfessionalTypeProperty); }
            set { SetValue(ProfessionalTypeProperty, value); }
        }

        /// <summary>
        /// Registered with no change callback. In the code shown it is written only by
        /// SetupProfesstionalType, so a value set from outside is replaced on the next Professional
        /// or ProfessionalTypeId change.
        /// </summary>
        public static readonly DependencyProperty ProfessionalTypeProperty =
            DependencyProperty.Register("ProfessionalType", typeof(DataTypes.DataClasses.ProfessionalType), typeof(ProfessionalBiographical), new FrameworkPropertyMetadata(null));
    }
}
