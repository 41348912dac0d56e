using System;

namespace Dorvolor.DataTypes.Workflows
{
    /// <summary>
    /// Tells whether a variable's prompt was Oked or Cancelled.
    /// </summary>
    public class PromptEventArgs : EventArgs
    {
        public PromptEventArgs(PromptEventReturnEnum result)
        {
            Result = result;
        }

        public PromptEventReturnEnum Result { get; private set; }
    }
}
