/*
 * Static utilities for plugins: picking a sized frame from an icon resource, stripping XML
 * namespaces, and composing MEF parts with clearer load errors.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace Dorvolor.Client.Integrations.PluginInterfaces
{
	public static class Helpers
	{
		/// <summary>
		/// Decodes the .ico resource at uriPath and returns the frame whose pixel height equals
		/// size, for example 24 for a 24-pixel icon; with no match the first frame is returned, and
		/// an empty BitmapImage when the icon has no frames.
		/// </summary>
		public static ImageSource GetIcon(int size, string uriPath)
		{
			var iconUri = new Uri(uriPath);

			System.Windows.Resources.StreamResourceInfo myStreamInfo = Application.GetResourceStream(iconUri);
			Stream icoStream = myStreamInfo.Stream;


			var decoder = new IconBitmapDecoder(icoStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);

			if (decoder.Frames.Count == 0)
				return new BitmapImage();

			foreach (var iconSource in decoder.Frames)
			{
				if (iconSource.PixelHeight == size)
					return iconSource;
			}
			return decoder.Frames[0];
		}

		public static XDocument RemoveNamespaces(XDocument xdoc)
		{
			// Edits the document in place and returns the same instance; for example <a:item
			// xmlns:a="urn:x" a:id="5"/> becomes <item id="5"/>.
			foreach (XElement e in xdoc.Root.DescendantsAndSelf())
			{
				if (e.Name.Namespace != XNamespace.None)
					e.Name = XNamespace.None.GetName(e.Name.LocalName);

				if (e.Attributes().Where(a => a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None).Any())
				{
					// Namespace declarations map to null, which ReplaceAttributes ignores, so they
					// are dropped; namespaced attributes are recreated under their local name.
					e.ReplaceAttributes(e.Attributes().Select(a => a.IsNamespaceDeclaration ? null : a.Name.Namespace != XNamespace.None ? new XAttribute(XNamespace.None.GetName(a.Name.LocalName), a.Value) : a));
				}
			}
			return xdoc;
		}

		/// <summary>
		/// Loads composable parts into the supplied container.
		/// </summary>
		/// <param name="containter">The container to load the parts into.</param>
		/// <param name="attributedParts">The parts to load into the containter.</param>
		public static void LoadCatalog(this System.ComponentModel.Composition.Hosting.CompositionContainer containter, params object[] attributedParts)
		{
			try
			{
				AttributedModelServices.ComposeParts(containter, attributedParts);
			}
			catch (System.ComponentModel.Composition.CompositionException)
			{
				throw; // Primarily for debugging.

			}
			catch (System.Reflection.ReflectionTypeLoadException ex)
			{
				// Loader exceptions are flattened into one message while the original exception
				// stays as the inner exception.
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("While trying to load composable parts the follwing loader exceptions were found: ");
				foreach (Exception exSub in ex.LoaderExceptions)
				{
					sb.AppendLine(exSub.Message);
				}
				throw new Exception(sb.ToString(), ex);
			}
		}
	}
}
