using System.Windows.Input;

namespace MelsaFen
{
    /// <summary>
    /// The program's commands. The ribbon buttons and the quick access toolbar raise them; frmMain
    /// handles the window-wide ones, and the selected trace or superimposition dock handles those
    /// that act on its image.
    /// </summary>
    public static class MyCommands
    {
        public static readonly RoutedCommand StartTrace = new RoutedCommand("StartTrace", typeof(MyCommands));
        public static readonly RoutedCommand StartTraceQAB = new RoutedCommand("StartTraceQAB", typeof(MyCommands));
        public static readonly RoutedCommand StartTraceNewStructure = new RoutedCommand("StartTraceNewStructure", typeof(MyCommands));
        public static readonly RoutedCommand EditPoints = new RoutedCommand("EditPoints", typeof(MyCommands));
        public static readonly RoutedCommand DisplayTrace = new RoutedCommand("DisplayTrace", typeof(MyCommands));
        public static readonly RoutedCommand DisplayAnalysis = new RoutedCommand("DisplayAnalysis", typeof(MyCommands));
        public static readonly RoutedCommand DisplayAnalysisQAB = new RoutedCommand("DisplayAnalysisQAB", typeof(MyCommands));
        public static readonly RoutedCommand DisplayBolton = new RoutedCommand("DisplayBolton", typeof(MyCommands));
        public static readonly RoutedCommand DisplayMoveResize = new RoutedCommand("DisplayMoveResize", typeof(MyCommands));
        public static readonly RoutedCommand ChangeImage = new RoutedCommand("ChangeImage", typeof(MyCommands));
        public static readonly RoutedCommand BoltonReposition = new RoutedCommand("BoltonReposition", typeof(MyCommands));
        public static readonly RoutedCommand Calibrate = new RoutedCommand("Calibrate", typeof(MyCommands));
        public static readonly RoutedCommand CalibrateLateralFacial = new RoutedCommand("CalibrateLateralFacial", typeof(MyCommands));
        public static readonly RoutedCommand EffectEqualize = new RoutedCommand("EffectEqualize", typeof(MyCommands));
        public static readonly RoutedCommand EffectSharpen = new RoutedCommand("EffectSharpen", typeof(MyCommands));
        public static readonly RoutedCommand EffectMedian = new RoutedCommand("EffectMedian", typeof(MyCommands));
        public static readonly RoutedCommand EffectEmboss = new RoutedCommand("EffectEmboss", typeof(MyCommands));
        public static readonly RoutedCommand EffectReset = new RoutedCommand("EffectReset", typeof(MyCommands));
        public static readonly RoutedCommand EffectAdjustment = new RoutedCommand("EffectAdjustment", typeof(MyCommands));
        public static readonly RoutedCommand ReportAnalysis = new RoutedCommand("ReportAnalysis", typeof(MyCommands));
        public static readonly RoutedCommand AnalysisOptions = new RoutedCommand("AnalysisOptions", typeof(MyCommands));
        public static readonly RoutedCommand AnalysisOptionsQAB = new RoutedCommand("AnalysisOptionsQAB", typeof(MyCommands));
        public static readonly RoutedCommand CustomAnalysis = new RoutedCommand("CustomAnalysis", typeof(MyCommands));
        public static readonly RoutedCommand Options = new RoutedCommand("Options", typeof(MyCommands));
        public static readonly RoutedCommand OptionsQAB = new RoutedCommand("OptionsQAB", typeof(MyCommands));
        public static readonly RoutedCommand FullScreenToggle = new RoutedCommand("FullScreenToggle", typeof(MyCommands));
        public static readonly RoutedCommand HomeHelp = new RoutedCommand("HomeHelp", typeof(MyCommands));
        public static readonly RoutedCommand About = new RoutedCommand("About", typeof(MyCommands));
        public static readonly RoutedCommand Print = new RoutedCommand("Print", typeof(MyCommands));
        public static readonly RoutedCommand StartSuperImposition = new RoutedCommand("StartSuperImposition", typeof(MyCommands));
        public static readonly RoutedCommand SuperImpositionShowAll = new RoutedCommand("SuperImpositionShowAll", typeof(MyCommands));
        public static readonly RoutedCommand SuperImpositionShowAnalysis = new RoutedCommand("SuperImpositionShowAnalysis", typeof(MyCommands));
        public static readonly RoutedCommand SuperImpositionChangeImage = new RoutedCommand("SuperImpositionChangeImage", typeof(MyCommands));
        public static readonly RoutedCommand SuperImpositionShowStructures = new RoutedCommand("SuperImpositionShowStructures", typeof(MyCommands));
        public static readonly RoutedCommand DisplayTraceSI = new RoutedCommand("DisplayTraceSI", typeof(MyCommands));
        public static readonly RoutedCommand DisplayBoltonSI = new RoutedCommand("DisplayBoltonSI", typeof(MyCommands));
        public static readonly RoutedCommand ToggleDevelopmentModeCommand = new RoutedCommand("ToggleDevelopmentModeCommand", typeof(MyCommands));
    }
}
