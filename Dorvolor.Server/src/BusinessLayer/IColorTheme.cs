#region Imports

using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;

#endregion

namespace Dorvolor.Server.BusinessLayer
{
    /// <summary>
    /// Interface that provices business layer methods for Color Themes functionality
    /// </summary>
    [ServiceContract]
    public interface IColorTheme : IBaseBusinessLayerContract
    {
        /// <summary>
        /// This returns a string, while GetColorThemes returns typed objects.
        /// </summary>
        [OperationContract]
        string GetColors(int colorThemeId);

        [OperationContract]
        List<ColorTheme> GetColorThemes();
    }
}
