using System.Windows;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.Server.PresentationLayer;

namespace Dorvolor.Client.Controls.ClientControls.ResponsiblePartyControls
{
    /// <summary>
    /// Creates an employer, or edits the one whose EmployerId is set, and saves it on the server.
    /// </summary>
    public partial class WindowNewEmployer : Window
    {
        public WindowNewEmployer()
        {
            InitializeComponent();
            Employer = new Employer();
        }

        public Employer Employer
        {
            get { return (Employer)GetValue(EmployerProperty); }
            set { SetValue(EmployerProperty, value); }
        }

        public static readonly DependencyProperty EmployerProperty =
            DependencyProperty.Register("Employer", typeof(Employer), typeof(WindowNewEmployer), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Setting an id loads that employer for editing.
        /// </summary>
        public int EmployerId
        {
            get { return Employer == null ? 0 : Employer.Id; }
            set { Employer = CommManager<IEmployer>.Invoke("Employer", client => client.LoadEmployer(value)); }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            Employer employer = Employer;
            int id = CommManager<IEmployer>.Invoke("Employer", client => client.SaveEmployerModel(employer));
            if (employer.Id == 0)
            {
                employer.Id = id;
            }
            DialogResult = true;
        }
    }
}
