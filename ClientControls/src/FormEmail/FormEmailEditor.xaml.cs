/*
 * A user control that exposes a FormEmailClientSettings dependency property, defaulting to null,
 * and routes its change notifications to an overridable instance method. The two text-changed
 * handlers have empty bodies.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls.FormEmail
{
    public partial class FormEmailEditor : UserControl
    {
        /// <summary>
        /// Registered with null as its default. Every change invokes the static callback below,
        /// whatever the new value.
        /// </summary>
        public static readonly DependencyProperty FormEmailClientSettingsProperty = DependencyProperty.Register(
            "FormEmailClientSettings",
            typeof(DataTypes.DataClasses.FormEmailClientSettings),
            typeof(FormEmailEditor),
            new FrameworkPropertyMetadata(null, OnFormEmailClientSettingsChanged)
            );

        public FormEmailEditor()
        {
            InitializeComponent();
        }

        private void ReturnEmailAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        public DataTypes.DataClasses.FormEmailClientSettings FormEmailClientSettings
        {
            get { return (DataTypes.DataClasses.FormEmailClientSettings)GetValue(FormEmailClientSettingsProperty); }
            set { SetValue(FormEmailClientSettingsProperty, value); }
        }

        /// <summary>
        /// Property-changed callbacks must be static, so this casts the owner and forwards the
        /// arguments to the virtual instance method.
        /// </summary>
        static void OnFormEmailClientSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FormEmailEditor)d).OnFormEmailClientSettingsChanged(e);
        }
        protected virtual void OnFormEmailClientSettingsChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        private void PracticeWebsite_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
    }
}
