using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media.Imaging;
using Dorvolor.DataTypes.ImagingClasses;


namespace ImagingLibrary
{


    /// <summary>
    /// Represents an image editing history status.
    /// </summary>
    /// <remarks>
    /// The editing history class is a history storage of EditingHistoryItem class which contains the image and action description.
    /// </remarks>

    public class EditingHistory<T> : INotifyPropertyChanged where T : EditingHistoryItem // Implement INotifyPropertyChanged to detect property changed events
    {
        #region PROPERTIES

        public ObservableCollection<T> HistoryItems
        {
            get { return _historyItems; }
            set
            {
                if (value != _historyItems)
                {
                    _historyItems = value;
                    NotifyPropertyChanged("HistoryItems");
                }
            }
        }

        public bool CanUndoAction
        {
            get { return _canUndoAction; }
            set
            {
                if (value != _canUndoAction)
                {
                    _canUndoAction = value;
                    NotifyPropertyChanged("CanUndoAction");
                }
            }
        }

        public bool CanRedoAction
        {
            get { return _canRedoAction; }
            set
            {
                if (value != _canRedoAction)
                {
                    _canRedoAction = value;
                    NotifyPropertyChanged("CanRedoAction");
                }
            }
        }

        /// <summary>Gets or sets index of the current history item that we are working on.</summary>
        /// <remarks>
        /// This should be in valid range of [0, HistoryItems.Count - 1]
        /// </remarks>
        public int HistoryIndex
        {
            get { return _historyIndex; }

            set
            {

                if (value != _historyIndex)
                {
                    var oldIndex = _historyIndex;
                    _historyIndex = value;
                    OnHistoryIndexChanged(value, oldIndex);
                    NotifyPropertyChanged("HistoryIndex");
                }
            }
        }

        #endregion

        #region EVENTS

        /// <summary>Occurs when History index changes.</summary>
        public event EventHandler<HistoryIndexChangedArgs<T>> HistoryIndexChanged;

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region HANDLERS

        private void OnHistoryIndexChanged(int newIndex, int oldIndex)
        {
            // Only an in-range, actual change updates the items and flags. An out-of-range request
            // falls to the else branch, which writes the old value back through the setter.
            // Assigning -1 while items exist is reverted this way; Reset clears the list first so
            // that -1 is kept.
            if (newIndex >= 0 && newIndex < HistoryItems.Count && newIndex != oldIndex)
            {
                if (newIndex < oldIndex)
                {
                    // Moving back marks every item above the new index as undone, walking down
                    // from the old index. For example, 4 to 1 marks items 4, 3 and 2, and leaves
                    // item 1 active.
                    for (; oldIndex > newIndex; oldIndex--)
                    {
                        if (oldIndex > -1 && oldIndex < HistoryItems.Count)
                        {
                            if (HistoryItems[oldIndex].TransportAction != null) HistoryItems[oldIndex].TransportAction.IsInactive = true;
                            HistoryItems[oldIndex].IsUndone = true;
                        }
                    }
                }
                // Moving forward re-activates every item above the old index up to and including
                // the new one. From -1 this starts at item 0. After a backward move this loop does
                // not run, because oldIndex already equals newIndex.
                while (oldIndex < newIndex)
                {
                    oldIndex++;
                    if (oldIndex > -1 && oldIndex < HistoryItems.Count)
                    {
                        if (HistoryItems[oldIndex].TransportAction != null) HistoryItems[oldIndex].TransportAction.IsInactive = false;
                        HistoryItems[oldIndex].IsUndone = false;
                    }
                }
                // The flags are derived from the index only after the items are updated, so
                // listeners see consistent state.
                CanUndoAction = (HistoryIndex > 0);
                CanRedoAction = (HistoryIndex < HistoryItems.Count - 1);
                RaiseHistoryIndexChanged();
            }
            else if (oldIndex > -1 && oldIndex < HistoryItems.Count)
            {
                //An invalid index was requested, so restore the original value.
                HistoryIndex = oldIndex;
            }
        }
        #endregion

        #region METHODS

        private void RaiseHistoryIndexChanged()
        {
            // No event is raised for index -1, because there is no item to pass.
            if (HistoryIndexChanged != null && HistoryIndex >= 0)
                HistoryIndexChanged(this, new HistoryIndexChangedArgs<T>(HistoryItems[HistoryIndex], _isAddingHistory));
        }

        public void Reset()
        {
            HistoryItems.Clear();
            HistoryIndex = -1;
            CanUndoAction = false;
            CanRedoAction = false;
        }
        /// <summary>
        /// Gets the EditingHistoryItem at the current index.
        /// </summary>
        /// <returns>
        /// The EditingHistoryItem at the current index in case there is an available HistoryItems; otherwise null.
        /// </returns>
        public T GetLastHistoryItem()
        {
            // Index -1 means nothing is selected, even if the list is not empty.
            if (HistoryItems.Count == 0 || HistoryIndex == -1)
                return null;

            return HistoryItems[HistoryIndex];
        }
        /// <summary>
        /// Gets the first EditingHistoryItem at the current list.
        /// </summary>
        /// <returns>
        /// The first EditingHistoryItem at the current list in case there is an available HistoryItems; otherwise null.
        /// </returns>
        public T GetFirstHistoryItem()
        {
            if (HistoryItems.Count == 0 || HistoryIndex == -1)
                return null;

            // This returns null when the index is -1, even though items may exist.
            return HistoryItems.First();
        }

        /// <summary>
        /// Begins reverse the last action applied.
        /// </summary>
        public void UndoAction()
        {
            if (CanUndoAction)
                HistoryIndex--;
        }

        /// <summary>
        /// Begins to undo all actions in a single call.
        /// </summary>
        public void UndoAllActions()
        {
            if (CanUndoAction)
                HistoryIndex = 0;
        }

        /// <summary>
        /// Begins reapply a reverted action.
        /// </summary>
        public void RedoAction()
        {
            if (CanRedoAction)
                HistoryIndex++;
        }

        /// <summary>
        /// Begins to redo all actions in a single call.
        /// </summary>
        public void RedoAllActions()
        {
            if (CanRedoAction)
                HistoryIndex = HistoryItems.Count - 1;

        }

        /// <summary>
        /// Adding after an undo discards the redo branch. With 5 items at index 2, items 4 and 3
        /// are removed before the new item is appended.
        /// </summary>
        public void AddAction(object imageDataObject, BitmapSource image, string actionDescription, BitmapSource actionImage, TransportAction transportAction, bool isPhysicalImageAltered)
        {
            //remove undone items starting from the last one to current
            while ((HistoryItems.Count - 1) > HistoryIndex)
                HistoryItems.RemoveAt(HistoryItems.Count - 1);

            string sharedTempImagePath = null;
            // When the pixels did not change, the new item reuses the last item's temporary image
            // path instead of getting its own. The last item is read after the redo items are
            // trimmed, so it is the current item.
            if (!isPhysicalImageAltered && HistoryItems.Count > 0)
            {
                var prev = HistoryItems.Last();
                sharedTempImagePath = prev.TemporaryImagePath;
            }

            // This requires T to have a public parameterless constructor; otherwise CreateInstance
            // throws.
            var item = (T)Activator.CreateInstance(typeof(T));
            item.SetValues(imageDataObject, image, actionDescription, actionImage, transportAction, sharedTempImagePath);
            HistoryItems.Add(item);

            // The flag is true only during this index change, so HistoryIndexChanged args can tell
            // a new edit from an undo or redo. It is not reset if a handler throws.
            _isAddingHistory = true;
            HistoryIndex = HistoryItems.Count - 1;
            _isAddingHistory = false;
        }
        #endregion

        #region DATA MEMBERS
        private ObservableCollection<T> _historyItems = new ObservableCollection<T>();
        /// <summary>
        /// -1 is the empty state: there is no current item, and neither undo nor redo is possible.
        /// </summary>
        private int _historyIndex = -1;
        private bool _isAddingHistory;

        private bool _canUndoAction;
        private bool _canRedoAction;
        #endregion

    }
}
