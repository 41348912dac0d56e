/*
 * Declares the handler signature for matrix-changed events inside a static holder class,
 * referenced as EventHandler.MatrixChangedEventHandler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Dorvolor.DataTypes.EventArguments;

namespace Dorvolor.DataTypes.EventHandlers
{
    public static class EventHandler
    {
        public delegate void MatrixChangedEventHandler(object source, MatrixChangedEventArgs args);
    }
}
