/*
 * Pairs a status code and a message from an OrthoBanc service call; the generic subclass adds a
 * typed Result alongside them.
 */
using System.Windows;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    public class OrthoBancServiceResult
    {
        public OrthoBancStatusCode StatusCode { get; set; }
        public string StatusMessage { get; set; }

        /// <summary>
        /// Shows both values in a modal exclamation box and blocks until the user presses OK.
        /// </summary>
        public void DisplayStatusMessage()
        {
            MessageBox.Show(string.Format("Status Code: {0}.  Message: {1}", StatusCode, StatusMessage), "OrthoBanc exception.", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
    }

    public class OrthoBancServiceResult<T> : OrthoBancServiceResult
    {
        public T Result { get; set; }
    }

}
