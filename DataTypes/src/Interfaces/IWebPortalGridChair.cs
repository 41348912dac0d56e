namespace Dorvolor.DataTypes.Interfaces
{
    /// <summary>
    /// A chair column as shown on the web portal grid.
    /// </summary>
    public interface IWebPortalGridChair
    {
        #region property ChairNumber
        /// <summary>
        /// Property ChairNumber
        /// </summary>
        int ChairNumber { get; set; }
        #endregion

        #region property Id
        /// <summary>
        /// Property Id
        /// </summary>
        int Id { get; set; }
        #endregion

        #region property TemplateId
        /// <summary>
        /// Property TemplateId
        /// </summary>
        int TemplateId { get; set; }
        #endregion

        #region property Title
        /// <summary>
        /// Property Title
        /// </summary>
        string Title { get; set; }
        #endregion
    }
}
