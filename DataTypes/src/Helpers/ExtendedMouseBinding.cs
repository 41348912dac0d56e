using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Markup;

namespace Dorvolor.DataTypes.Helpers
{
    /// <summary>
    ///   Normally mouse bindings have to be strings.  Now you can 
    ///   specify XButton1 and XButton2 mouse gestures using XAML
    /// </summary>
    public class ExtendedMouseBinding : MouseBinding
    {
        #region Constructors

        /// <summary>
        /// A parameterless constructor so XAML can create the binding.
        /// </summary>
        public ExtendedMouseBinding() { }

        public ExtendedMouseBinding(ICommand command, MouseGesture gesture)
            : base(command, gesture)
        {
        }

        #endregion

        #region Instance Properties

        /// <summary>
        /// The converter turns the text XButton1 or XButton2 into a gesture; all other text goes to
        /// the standard converter.
        /// </summary>
        [TypeConverter(typeof(ExtendedMouseGestureConverter))]
        [ValueSerializer(typeof(MouseGestureValueSerializer))]
        public override InputGesture Gesture
        {
            // The override exists only to add the attributes above; the value is stored by the
            // base class.
            get { return base.Gesture; }

            set { base.Gesture = value; }
        }

        #endregion
    }
}
