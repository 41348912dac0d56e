using System.ServiceModel;
using System.Collections.Generic;

using Dorvolor.DataTypes;
using System.Diagnostics.CodeAnalysis;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Server.PresentationLayer {

	/// <summary>
	/// The IColorTheme service contract
	/// </summary>
	[ServiceContract]
	public interface IColorTheme : IBasePresentationLayerContract {

		/// <summary>
		/// Gets the colors off the color theme
		/// </summary>
		/// <param name="colorThemeId">the target color theme</param>
		/// <returns>the int colors</returns>
		[OperationContract]
		string GetColors( int colorThemeId );

		/// <summary>
		/// Gets the color themes
		/// </summary>
		/// <returns>the color themes</returns>
		[OperationContract]
		List<ColorTheme> GetColorThemes();
	}
}
