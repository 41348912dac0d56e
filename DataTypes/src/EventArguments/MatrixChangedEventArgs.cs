/*
 * Routed event data that carries the list of undo entries describing a matrix change.
 */
using System.Windows;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.DataTypes.EventArguments
{
    public class MatrixChangedEventArgs : RoutedEventArgs
    {
        public List<UndoBase> UndoList { get; set; }
    }
}
