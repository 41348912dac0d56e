/*
 * Holds a title and a selection flag and raises PropertyChanged each time either setter runs, so
 * bound views refresh. The setters do not compare old and new values, so assigning an unchanged
 * value still notifies.
 */
using System;
using System.ComponentModel;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class Node : INotifyPropertyChanged
    {
        private string _title;
        private bool _isSelected;

        

        public Node(string title)
        {
          Title = title;
        }

        public string Title
        {
          get { return _title; }
          set
          {
            _title = value;
            NotifyPropertyChanged("Title");
          }
        }

        public bool IsSelected
        {
          get { return _isSelected; }
          set
          {
            _isSelected = value;
            NotifyPropertyChanged("IsSelected");
          }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String propertyName)
        {
          // Subscribers are checked first because invoking a null event delegate would throw.
          if (PropertyChanged != null)
          {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
          }
        }

        #endregion
    }
}
