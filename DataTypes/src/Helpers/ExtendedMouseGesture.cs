/*
 * Provides a MouseGesture that matches while the mouse's XButton1 or XButton2 is held, checking
 * the live device state instead of the base gesture's button and modifier matching.
 */
using System.Windows;
using System.Windows.Input;

namespace Dorvolor.DataTypes.Helpers
{
    public class ExtendedMouseGesture : MouseGesture
    {
        #region Fields

        private readonly MouseButton _mouseButton;

        #endregion

        #region Constructors

        public ExtendedMouseGesture(MouseButton mouseButton)
        {
            _mouseButton = mouseButton;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Looks only at the current button state of the event's device and ignores targetElement
        /// and the event type. A non-mouse device, or any button other than XButton1 or XButton2
        /// such as Left, always gives false.
        /// </summary>
        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            var device = inputEventArgs.Device as MouseDevice;

            if (device != null)
            {
                switch (_mouseButton)
                {
                    case MouseButton.XButton1:
                        if (device.XButton1 == MouseButtonState.Pressed)
                        {
                            return true;
                        }
                        break;

                    case MouseButton.XButton2:
                        if (device.XButton2 == MouseButtonState.Pressed)
                        {
                            return true;
                        }
                        break;
                }
            }

            return false;
        }

        #endregion
    }
}
