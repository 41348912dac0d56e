namespace Dorvolor.Client.Controls.ClientControls.ContractControls
{
    /// <summary>
    /// Which fee creator the contract fee structure editor shows; None shows none.
    /// </summary>
    public enum ContractStructureFeeEditMode
    {
        None,
        InitialFee,
        RetentionFee,
        Adjustment,
        PeriodFee
    }
}
