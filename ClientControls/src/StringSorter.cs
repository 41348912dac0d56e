/*
 * Case-insensitive equality comparer for string-keyed collections. Both Equals and GetHashCode
 * ignore case, so "Abc" and "aBC" are treated as the same key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Dorvolor.Client.Controls.ClientControls
{
    class StringSorter : IEqualityComparer<string>
    {
        #region IEqualityComparer<string> Members

        public bool Equals(string x, string y)
        {
            return (string.Compare(x, y, true) == 0);
        }

        public int GetHashCode(string obj)
        {
            return obj.ToLower().GetHashCode();
        }

        #endregion
    }
}
