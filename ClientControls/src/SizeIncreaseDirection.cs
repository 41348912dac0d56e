namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// The way a ResizeThumb is dragged to make its element wider.
    /// </summary>
    public enum SizeIncreaseDirection
    {
        Left,
        Right
    }
}
