/*
 * Describes one search term: a field name, the value sought, and an optional operator that
 * ItemOperatorWithSpacing pads with a space on each side, or turns into an empty string when
 * HasContent is false for it.
 */
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes.Enumerations
{
    public class FastFindQueryItem
    {
        public string FieldName { get; set; }
        public object SearchObject { get; set; }
        public string ItemOperator { get; set; }
        public string ItemOperatorWithSpacing
        {
            get { return ItemOperator.HasContent() ? " " + ItemOperator + " " : ""; }
        }

        public FastFindQueryItem() { }

        public FastFindQueryItem(string fieldName, object searchObject) : this(fieldName, searchObject, null) { }

        public FastFindQueryItem(string fieldName, object searchObject, string itemOperator)
        {
            FieldName = fieldName;
            SearchObject = searchObject;
            ItemOperator = itemOperator;
        }
    }
}
