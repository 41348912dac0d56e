using System;

namespace Dorvolor.Client.Controls.ClientControls.FacebookIntegration
{
    /// <summary>
    /// Progress of a long task, as a value between a minimum and a maximum, with a message.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string message, long minimum, long maximum, long value)
        {
            Message = message;
            Minimum = minimum;
            Maximum = maximum;
            Value = value;
        }

        public string Message { get; private set; }

        public long Minimum { get; private set; }

        public long Maximum { get; private set; }

        public long Value { get; private set; }
    }
}
