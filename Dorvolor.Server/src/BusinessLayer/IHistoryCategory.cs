#region Using Directives

using System.Collections.Generic;
using System.ServiceModel;
using DefaultHistoryCategoryHelper = Dorvolor.DataTypes.DataClasses.DefaultHistoryCategoryHelper;
#endregion

namespace Dorvolor.Server.BusinessLayer
{
    /// <summary>
    /// Contract for history catagories
    /// </summary>
    [ServiceContract]
    public interface IHistoryCategory : IBaseBusinessLayerContract
    {
        /// <summary>
        /// Gets the history categories list.
        /// </summary>
        /// <returns>All History Catagories</returns>
        [OperationContract]
        List<DataTypes.HistoryCategory> GetHistoryCategories();

        /// <summary>
        /// Saves the history categories list.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>Returns updates with image ids</returns>
        [OperationContract]
        List<DataTypes.HistoryCategory> SaveHistoryCategories(List<DataTypes.HistoryCategory> list);


        /// <summary>
        /// Gets the default history categories.
        /// </summary>
        /// <returns>Id report text for default categories</returns>
        [OperationContract]
        DefaultHistoryCategoryHelper GetDefaultHistoryCategories();

        /// <summary>
        /// Saves the default history categories.
        /// </summary>
        /// <param name="defaults">The defaults.</param>
        [OperationContract]
        void SaveDefaultHistoryCategories(DefaultHistoryCategoryHelper defaults);
    }
}
