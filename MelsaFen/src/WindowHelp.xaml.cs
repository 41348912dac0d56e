using System.Windows;

namespace MelsaFen
{
    /// <summary>
    /// The programs whose help the help window shows.
    /// </summary>
    public enum HelpWindowProgramType
    {
        MelsaFen
    }

    /// <summary>
    /// Shows how to use the given program.
    /// </summary>
    public partial class WindowHelp : Window
    {
        public WindowHelp(HelpWindowProgramType program)
        {
            InitializeComponent();
            txtProgram.Text = program + " Help";
            Title = txtProgram.Text;
            txtHelp.Text =
                "Start Trace first asks for the calibration: click both ends of the ruler's known length (Options sets the length, or a fixed resolution). " +
                "Then each structure of the selected analysis is traced in turn: move the outline onto the image and click at each landmark the prompt names; " +
                "hold the right mouse button to turn the outline, hold Left Ctrl to edit points.\n\n" +
                "Display Analysis shows the measurements against their norms: green beyond 1 SD, red beyond 2 SD. Report prints them with the trace. " +
                "Lateral Facial aligns the profile photo on Pronasale and Labial Sulcus; Reposition places the Bolton standard.\n\n" +
                "Superimposition overlays the traces of several timepoints on the landmarks the library entry names. Save stores the trace and its images with the patient.";
        }

        private void cmdClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
