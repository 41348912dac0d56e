using System;

namespace Dorvolor.Client.Libraries.ArrowLibrary
{
    /// <summary>
    /// Which ends of an ArrowLine carry an arrow head.
    /// </summary>
    [Flags]
    public enum ArrowEnds
    {
        None = 0,
        Start = 1,
        End = 2,
        Both = Start | End
    }
}
