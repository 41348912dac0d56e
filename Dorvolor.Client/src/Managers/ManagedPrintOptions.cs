using System.Windows;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Managers
{
    /// <summary>
    /// Options for PrintManager.PrintVisual. The default value prints with no margin, no header,
    /// the page footer and at 96 DPI.
    /// </summary>
    public struct ManagedPrintOptions
    {
        private double _effectiveDpi;

        /// <summary>
        /// Margin added inside the printer's page size.
        /// </summary>
        public Thickness Margin { get; set; }

        public PrintHeaderPlacement HeaderPlacement { get; set; }

        public bool ExcludeFooter { get; set; }

        /// <summary>
        /// Scales the visual onto one page instead of slicing it across pages.
        /// </summary>
        public bool FitToSinglePage { get; set; }

        public bool PrintGrayScale { get; set; }

        /// <summary>
        /// Resolution of the bitmap the visual is rendered to; 96 while unset.
        /// </summary>
        public double EffectiveDpi
        {
            get { return _effectiveDpi > 0 ? _effectiveDpi : 96; }
            set { _effectiveDpi = value; }
        }

        public string PrintJobName { get; set; }
    }
}
