/*
 * Groups three GUID strings as compile-time constants, so code in the assembly can name the
 * application, its events and its interface by one shared value.
 */
using System.Security;

namespace EdgeImagingInterface
{
#pragma warning disable 1591

    static class EdgeImagingInterfaceGuids
    {
        public const string Application = "71BCB802-84BF-4f59-BE7C-5A8DCD01FE91";
        public const string ApplicationEvents = "7045114C-039D-4c41-BF25-16B2DEC04C6C";
        public const string ApplicationInterface = "43250E27-667C-4c3b-939D-21A4B76DBCE7";
    }

#pragma warning restore 1591
}
