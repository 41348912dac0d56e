/*
 * Editing control for an Employer object held in a dependency property. It raises InactiveChanged
 * when the Inactive control is clicked so the owner can react.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Client.Controls.ClientControls
{
    public partial class EmployerEditor : OurBaseUserControl
    {
        public EmployerEditor() : base() 
        { 
            this.InitializeComponent();
        
        }

        public static readonly DependencyProperty EmployerProperty =
            DependencyProperty.Register(
                "Employer",
                typeof(Dorvolor.DataTypes.DataModel.Employer),
                typeof(EmployerEditor),
                new FrameworkPropertyMetadata(null, OnEmployerChanged));

        public event EventHandler<EventArgs> InactiveChanged;

        /// <summary>
        /// Empty hook reached from the static callback whenever Employer changes; subclasses
        /// override it to react.
        /// </summary>
        protected virtual void OnEmployerChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        private void Inactive_Clicked(object sender, RoutedEventArgs e)
        {
            this.RaiseInactiveChanged();
        }

        /// <summary>
        /// Checks for subscribers before invoking, since invoking a null event would throw; the
        /// event arguments carry no data.
        /// </summary>
        private void RaiseInactiveChanged()
        {
            if (InactiveChanged != null)
            {
                InactiveChanged(this, new EventArgs());
            }
        }

        public Employer Employer
        {
            get { return (Employer)GetValue(EmployerProperty); }
            set { SetValue(EmployerProperty, value); }
        }

        private static void OnEmployerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EmployerEditor)d).OnEmployerChanged(e);
        }
    }
}
