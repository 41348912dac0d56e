/*
 * Orders history categories by Description, using that property's CompareTo and reducing any
 * negative or positive result to exactly -1 or 1; for example, a result of -7 becomes -1.
 */
using System;
using System.Collections.Generic;

using Dorvolor.DataTypes;

namespace Dorvolor.Client.Helpers
{
    class CorrespondenceHistoryFilterComparer : IComparer<HistoryCategory>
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
