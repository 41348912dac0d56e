using System.Collections.ObjectModel;

namespace Dorvolor.Client.SettingsSubClass.ModuleSettings {

    /// <summary>
    /// A list of recently used values that keeps at most MaxListSize entries: an insert past the
    /// limit drops the entries at the end. A MaxListSize of 0 sets no limit.
    /// </summary>
    public class RecentList<T> : Collection<T> {
        public int MaxListSize { get; set; }

        protected override void InsertItem(int index, T item) {
            base.InsertItem(index, item);
            while (MaxListSize > 0 && Count > MaxListSize) {
                RemoveAt(Count - 1);
            }
        }
    }
}
