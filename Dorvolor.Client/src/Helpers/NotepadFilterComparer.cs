/*
 * Sorts HistoryCategory items by Description through its CompareTo, mapping the sign of the result
 * to -1, 0 or 1, so x ahead of y gives -1 whatever the raw value.
 */
using System;
using System.Collections.Generic;

using Dorvolor.DataTypes;

namespace Dorvolor.Client.Helpers
{
    class NotepadFilterComparer : IComparer<HistoryCategory>
    {
        #region IComparer<HistoryCategory> Members

        public int Compare(HistoryCategory x, HistoryCategory y)
        {
            int comp = x.Description.CompareTo(y.Description);
            if (comp == 0)
            {
                return 0;
            }
            else if (comp < 0)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        #endregion
    }
}
