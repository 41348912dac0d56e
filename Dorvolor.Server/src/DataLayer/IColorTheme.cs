/*
 * Declares the WCF contract for color themes: the theme list as DataModel objects through the
 * alias, and one theme's colors as a string by id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataModel;
using ColorTheme=Dorvolor.DataTypes.DataModel.ColorTheme;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface IColorTheme : IBaseDataLayerContract
    {
        [OperationContract]
        string GetColors(int colorThemeId);
        [OperationContract]
        List<ColorTheme> GetColorThemes();
    }
}
