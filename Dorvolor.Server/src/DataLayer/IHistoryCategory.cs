/*
 * Declares a WCF contract for reading and saving history categories, with the default categories
 * carried separately in a DefaultHistoryCategoryHelper.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IHistoryCategory : IBaseDataLayerContract
    {
        /// <summary>
        /// Returns a list of History Categories
        /// </summary>
        [OperationContract]
        List<HistoryCategory> GetHistoryCategories();

        /// <summary>
        /// Unlike SaveDefaultHistoryCategories, this save returns a list of HistoryCategory to the
        /// caller.
        /// </summary>
        [OperationContract]
        List<HistoryCategory> SaveHistoryCategories(List<HistoryCategory> list);

        /// <summary>
        /// The defaults come back as one helper object, the same type SaveDefaultHistoryCategories
        /// takes.
        /// </summary>
        [OperationContract]
        DefaultHistoryCategoryHelper GetDefaultHistoryCategories();

        [OperationContract]
        void SaveDefaultHistoryCategories(DefaultHistoryCategoryHelper defaults);
    }
}
