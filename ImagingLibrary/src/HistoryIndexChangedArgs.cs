/*
 * Event data holding a history item of any type and a flag telling whether that item was added.
 */
using System;

namespace ImagingLibrary {
    public class HistoryIndexChangedArgs<T> : EventArgs {
        
        public T HistoryItem { get; set; }

        public bool IsHistoryAdded { get; set; }

        public HistoryIndexChangedArgs(T historyItem, bool isHistoryAdded) {
            HistoryItem = historyItem;
            IsHistoryAdded = isHistoryAdded;
        }
    }
}
