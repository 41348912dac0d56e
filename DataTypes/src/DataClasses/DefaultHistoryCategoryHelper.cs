namespace Dorvolor.DataTypes.DataClasses
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Helper class for getting default history category ids
    /// </summary>
    public class DefaultHistoryCategoryHelper
    {
        /// <summary>
        /// Initializes static members of the <see cref="DefaultHistoryCategoryHelper"/> class.
        /// </summary>
        static DefaultHistoryCategoryHelper()
        {
            // Every public int property of this class is picked up through reflection, so adding a
            // new int property makes it a category automatically.
            CategoryProperties = typeof(DefaultHistoryCategoryHelper).GetProperties().Where(prop => prop.PropertyType == typeof(int)).ToList().AsReadOnly();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultHistoryCategoryHelper"/> class.
        /// </summary>
        public DefaultHistoryCategoryHelper()
        {
            // Every category id starts at 1 so no default is left at 0.
            foreach (PropertyInfo propertyInfo in CategoryProperties)
            {
                // The value is boxed as int; a non-int category property would fail here, which is
                // why only int properties are collected.
                propertyInfo.SetValue(this, 1, null);
            }
        }

        /// <summary>
        /// Gets the category properties.
        /// </summary>
        /// <value>The category properties.</value>
        public static ReadOnlyCollection<PropertyInfo> CategoryProperties { get; private set; }

        /// <summary>
        /// Gets or sets the default form category id.
        /// </summary>
        /// <value>The default form category id.</value>
        public int DefaultFormCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the default receipt category id.
        /// </summary>
        /// <value>The default receipt category id.</value>
        public int DefaultReceiptCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the invisalign video category id.
        /// </summary>
        /// <value>The invisalign video category id.</value>
        public int InvisalignVideoCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the default insurance form category id.
        /// </summary>
        /// <value>The default insurance form category id.</value>
        public int DefaultInsuranceFormCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the ortho banc category id.
        /// </summary>
        /// <value>The ortho banc category id.</value>
        public int OrthoBancCategoryId
        { get; set; }
    }
}
