using System;
using System.Windows;
using System.Windows.Media;

namespace Dorvolor.DataTypes.TxChart2
{
    /// <summary>
    /// Values are explicit because they are persisted. Changing one would misread stored cells.
    /// </summary>
    public enum CellType
    {
        TextOnly = 0,
        ListOnly = 1,
        ListAndText = 2,
        Procedures = 3,
    }

    /// <summary>
    /// One formatted cell of a treatment chart row. Bold, Italic and FontName sit beside the WPF
    /// FontWeight, FontStyle and FontFamily, so implementations should keep each pair consistent.
    /// </summary>
    public interface ICell
    {
        #region property Id
        /// <summary>
        /// Property Id
        /// </summary>
        int Id { get; set; }
        #endregion

        #region property Type
        /// <summary>
        /// Property Type
        /// </summary>
        CellType Type { get; set; }
        #endregion

        #region property RowId
        /// <summary>
        /// Property RowId
        /// </summary>
        int RowId { get; set; }
        #endregion

        #region property ColHeading
        /// <summary>
        /// Property ColHeading
        /// </summary>
        bool ColHeading { get; set; }
        #endregion

        #region property TzId
        /// <summary>
        /// Property TzId
        /// </summary>
        int TzId { get; set; }
        #endregion

        #region property TsId
        /// <summary>
        /// Property TsId
        /// </summary>
        int TsId { get; set; }
        #endregion

        #region property Date
        /// <summary>
        /// Property Date
        /// </summary>
        DateTime Date { get; set; }
        #endregion

        #region property BackColor
        /// <summary>
        /// Property BackColor
        /// </summary>
        int BackColor { get; set; }
        #endregion

        #region property TextColor
        /// <summary>
        /// Property TextColor
        /// </summary>
        int TextColor { get; set; }
        #endregion

        #region property ContentText
        /// <summary>
        /// Property ContentText
        /// </summary>
        string ContentText { get; set; }
        #endregion

        #region property PlainText
        /// <summary>
        /// Property PlainText
        /// </summary>
        string PlainText { get; set; }
        #endregion

        #region property Bold
        /// <summary>
        /// Property Bold
        /// </summary>
        bool Bold { get; set; }
        #endregion

        #region property FontWeight
        /// <summary>
        /// Property FontWeight
        /// </summary>
        FontWeight FontWeight { get; set; }
        #endregion

        #region property Italic
        /// <summary>
        /// Property Italic
        /// </summary>
        bool Italic { get; set; }
        #endregion

        #region property FontStyle
        /// <summary>
        /// Property FontStyle
        /// </summary>
        FontStyle FontStyle { get; set; }
        #endregion

        #region property Underlined
        /// <summary>
        /// Property Underlined
        /// </summary>
        bool Underlined { get; set; }
        #endregion

        #region property Strikethrough
        /// <summary>
        /// Property Strikethrough
        /// </summary>
        bool Strikethrough { get; set; }
        #endregion

        #region property FontSize
        /// <summary>
        /// Property FontSize
        /// </summary>
        double FontSize { get; set; }
        #endregion

        #region property FontName
        /// <summary>
        /// Property FontName
        /// </summary>
        string FontName { get; set; }
        #endregion

        #region property FontFamily
        /// <summary>
        /// Property FontFamily
        /// </summary>
        FontFamily FontFamily { get; set; }
        #endregion

        #region property Position
        /// <summary>
        /// Property Position
        /// </summary>
        int Position { get; set; }
        #endregion

        #region property Width
        /// <summary>
        /// Property Width
        /// </summary>
        double Width { get; set; }
        #endregion

        #region property RTF
        /// <summary>
        /// Property RTF
        /// </summary>
        bool RTF { get; set; }
        #endregion

        #region property Weeks
        /// <summary>
        /// Property Weeks
        /// </summary>
        bool Weeks { get; set; }
        #endregion

        #region property StylePosition
        /// <summary>
        /// Property StylePosition
        /// </summary>
        int StylePosition { get; set; }
        #endregion

        #region property EntryDate
        /// <summary>
        /// Property EntryDate
        /// </summary>
        DateTime? EntryDate { get; set; }
        #endregion

        #region property EntryOperator
        /// <summary>
        /// Property EntryOperator
        /// </summary>
        int? EntryOperator { get; set; }
        #endregion

        #region property ChangeDate
        /// <summary>
        /// Property ChangeDate
        /// </summary>
        DateTime? ChangeDate { get; set; }
        #endregion

        #region property ChangeOperator
        /// <summary>
        /// Property ChangeOperator
        /// </summary>
        int? ChangeOperator { get; set; }
        #endregion

        #region property PlanNumber
        /// <summary>
        /// Property PlanNumber
        /// </summary>
        int PlanNumber { get; set; }
        #endregion
    }
}
