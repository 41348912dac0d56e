namespace Dorvolor.DataTypes.Workflows
{
    /// <summary>
    /// The prompt a workflow variable sets up to ask for its value.
    /// </summary>
    public abstract class PromptBase
    {
    }
}
