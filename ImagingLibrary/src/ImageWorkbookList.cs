/*
 * Holds a text description and a list of image workbooks as WPF dependency properties, so both can
 * take part in data binding; each instance starts with its own empty workbook list.
 */
using System.Collections.Generic;
using Dorvolor.DataTypes.Enumerations;
using System.Windows;

namespace ImagingLibrary
{
    public class ImageWorkbookList : DependencyObject
    {

        #region Properties

        public static readonly DependencyProperty DescriptionProperty =
                    DependencyProperty.Register("Description", typeof(string), typeof(ImageWorkbookList), new UIPropertyMetadata(""));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The registered default is null, so without the constructor's assignment the getter would
        /// return null until a list is set.
        /// </summary>
        public static readonly DependencyProperty ImageWorkbooksProperty =
            DependencyProperty.Register("ImageWorkbooks", typeof(List<ImageWorkbook>), typeof(ImageWorkbookList), new UIPropertyMetadata(null));

        public List<ImageWorkbook> ImageWorkbooks
        {
            get { return (List<ImageWorkbook>)GetValue(ImageWorkbooksProperty); }
            set { SetValue(ImageWorkbooksProperty, value); }
        }

        #endregion
        public ImageWorkbookList():base()
        {
            // Gives each instance its own list, so a fresh object never returns null and no two
            // instances share one list.
            ImageWorkbooks = new List<ImageWorkbook>();
        }

        /// <summary>
        /// Chaining to the parameterless constructor creates the workbook list before the
        /// description is set.
        /// </summary>
        public ImageWorkbookList(string description) :this()
        {
            Description = description;   
        }
    }

}
