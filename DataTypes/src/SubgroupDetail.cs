/*
 * Holds one detail line of a Subgroup: a report field, an operator, a stored value with its
 * display text, optional prompt text, parentheses strings and an inter-operator, plus its order
 * and parent id. Instances come from a SqlDataReader row through Create and go back as SQL
 * parameters through AddSqlParameters. GetValues and SetValues translate between the
 * comma-separated Value string and integer keys. The Parent property keeps ParentId in step and
 * receives an ElementDisplay notification when Element changes. The string, prompt and smart-value
 * setters raise PropertyChanged on this object only when the value differs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class SubgroupDetail : INotifyPropertyChanged
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public ReportField Element
        {
            get { return _element; }
            set
            {
                // Element changes notify the parent's ElementDisplay instead of this object, and
                // nothing is raised while Parent is null. HasMultipleValues, which also reads
                // Element, gets no notification here.
                if (value != _element)
                {
                    _element = value;
                    if (Parent != null)
                    {
                        Parent.NotifyPropertyChanged("ElementDisplay");
                    }
                } 
            }
        }
        private ReportField _element;

        [DataMember]
        public string Operator
        {
            get { return _operator; }
            set
            {
                if (value != _operator)
                {
                    _operator = value;
                    NotifyPropertyChanged("Operator");
                }
            }
        }
        protected string _operator;

        [DataMember]
        public string InterOperator
        {
            get { return _interOperator; }
            set
            {
                if (value != _interOperator)
                {
                    _interOperator = value;
                    NotifyPropertyChanged("InterOperator");
                }
            }
        }
        protected string _interOperator;


        [DataMember]
        public string Value
        {
            get { return _value; }
            set
            {
                if (value != _value)
                {
                    _value = value;
                    NotifyPropertyChanged("Value");
                }
            }
        }
        protected string _value;

        [DataMember]
        public string DisplayValue
        {
            get { return _displayValue; }
            set
            {
                if (value != _displayValue)
                {
                    _displayValue = value;
                    NotifyPropertyChanged("DisplayValue");
                    // HasMultipleValues is derived from DisplayValue, so it is re-announced
                    // whenever DisplayValue changes.
                    NotifyPropertyChanged("HasMultipleValues");
                }
            }
        }
        protected string _displayValue;

        public bool HasMultipleValues
        {
            // True only when the field has a selection list and the display text holds a comma.
            // For example "Red, Blue" on a selection-list field gives true, while the same text on
            // a field without a list gives false.
            get { return (Element != null && Element.HasSelectionList && DisplayValue != null && DisplayValue.Contains(",")); }
        }

        [DataMember]
        public bool HasPrompt
        {
            get { return _hasPrompt; }
            set
            {
                if (value != _hasPrompt)
                {
                    _hasPrompt = value;
                    NotifyPropertyChanged("HasPrompt");
                }
            }
        }
        protected bool _hasPrompt;

        [DataMember]
        public string PromptText
        {
            get { return _promptText; }
            set
            {
                if (value != _promptText)
                {
                    _promptText = value;
                    NotifyPropertyChanged("PromptText");
                }
            }
        }
        protected string _promptText;

        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public SubgroupSmartValue SmartValue
        {
            get { return _smartValue; }
            set
            {
                if (value != _smartValue)
                {
                    _smartValue = value;
                    NotifyPropertyChanged("SmartValue");
                }
            }
        }
        protected SubgroupSmartValue _smartValue;

        [DataMember]
        public string OpenParentheses
        {
            get { return _openParentheses; }
            set
            {
                if (value != _openParentheses)
                {
                    _openParentheses = value;
                    NotifyPropertyChanged("OpenParentheses");
                }
            }
        }
        protected string _openParentheses;

        [DataMember]
        public string CloseParentheses
        {
            get { return _closeParentheses; }
            set
            {
                if (value != _closeParentheses)
                {
                    _closeParentheses = value;
                    NotifyPropertyChanged("CloseParentheses");
                }
            }
        }
        protected string _closeParentheses;

        [DataMember]
        public int ParentId { get; set; }
        /// <summary>
        /// Parent is not a data member, so after serialization only ParentId survives and Parent
        /// must be set again.
        /// </summary>
        public Subgroup Parent 
        { 
            get { return _parent; }
            set
            {
                if (value != _parent)
                {
                    _parent = value;
                    // Assigning null leaves ParentId at the old parent's id. Assigning a parent
                    // copies its Id, overwriting any ParentId read earlier.
                    if (_parent != null)
                    {
                        ParentId = _parent.Id;
                    }
                }
            }
        }
        private Subgroup _parent = null;

        public List<int> GetValues()
        {
            char[] delimiter = new char[] {','};
            // Value must not be null here, since Split is called on it directly.
            string[] strValues = Value.Split(delimiter);
            List<int> values = new List<int>();
            int iValue;
            foreach (string strValue in strValues)
            {
                // Parsing stops at the first entry that is not an integer and returns what was
                // read so far: "3,7,x,9" gives [3, 7], and an empty Value gives an empty list.
                // int.TryParse accepts surrounding spaces, so "3, 7" still yields both numbers.
                if (!int.TryParse(strValue, out iValue))
                {
                    return values;
                }
                values.Add(iValue);
            }
            return values;
        }

        public void SetValues(List<KeyValuePair<int,string>> values)
        {
            string strValue = "";
            string strDisplayValue = "";
            foreach (KeyValuePair<int, string> pair in values)
            {
                strValue += pair.Key + ",";
                strDisplayValue += pair.Value + ", ";
            }
            // Each key and text was followed by a separator, so the last one is cut off. Pairs
            // (1,"A") and (2,"B") build "1,2," and "A, B, ", which are stored as "1,2" and "A, B".
            // An empty list sets neither property, leaving the previous Value and DisplayValue in
            // place.
            if (strValue.Length > 0)
            {
                Value = strValue.Substring(0, strValue.Length - 1);
            }
            if (strDisplayValue.Length > 0)
            {
                DisplayValue = strDisplayValue.Substring(0, strDisplayValue.Length - 2);
            }
        }

        public static SubgroupDetail Create(SqlDataReader sqlDataReader)
        {
            SubgroupDetail subgroupDetail = null;
            // A DBNull sdid yields null instead of an object, so callers must check the result.
            if (!(sqlDataReader["sdid"] is DBNull))
            {
                // Element and SmartValue are built from the same reader row. sdHasPrompt, sdOrder
                // and sdSNid are cast directly and throw on DBNull. InterOperator and PromptText
                // stay null on DBNull, while the other text columns become empty strings through
                // ToString. Parent is not set, only ParentId.
                subgroupDetail = new SubgroupDetail()
                {
                    Id = (int)sqlDataReader["sdid"],
                    Element = ReportField.Create(sqlDataReader),
                    Operator = sqlDataReader["sdOperator"].ToString(),
                    InterOperator = sqlDataReader["sdInterOperator"] is DBNull ? null : sqlDataReader["sdInterOperator"].ToString(),
                    Value = sqlDataReader["sdValue"].ToString(),
                    DisplayValue = sqlDataReader["sdDisplayValue"].ToString(),
                    HasPrompt = (bool)sqlDataReader["sdHasPrompt"],
                    PromptText = sqlDataReader["sdPromptText"] is DBNull ? null : sqlDataReader["sdPromptText"].ToString(),
                    Order = (int)sqlDataReader["sdOrder"],
                    ParentId = (int)sqlDataReader["sdSNid"],
                    SmartValue = SubgroupSmartValue.Create(sqlDataReader),
                    OpenParentheses = sqlDataReader["sdOpenParentheses"].ToString(),
                    CloseParentheses = sqlDataReader["sdCloseParentheses"].ToString()
                };
            }
            return subgroupDetail;
        }

        /// <summary>
        /// Used with the Update and InsertWithIdReturn methods of the SqlHelper
        /// </summary>
        /// <param name="parameters"></param>
        public void AddSqlParameters(SqlParameterCollection parameters)
        {
            // Clearing first lets the same command be reused for each detail without duplicate
            // parameter names.
            parameters.Clear();
            parameters.Add("@id", SqlDbType.Int).Value = Id;
            // Element must be set, since its Id is read without a null check.
            parameters.Add("@fieldId", SqlDbType.Int).Value = Element.Id;
            parameters.Add("@subgroupId", SqlDbType.Int).Value = ParentId;
            parameters.Add("@operator", SqlDbType.NVarChar).Value = Operator;
            // Blank inter-operator and prompt text and a missing smart value are sent as DBNull.
            // Operator, Value, DisplayValue and the parentheses strings are sent as they are, so a
            // null in them is not converted.
            if (InterOperator == null || InterOperator == "")
            {
                parameters.Add("@interOperator", SqlDbType.NVarChar).Value = DBNull.Value;
            }
            else
            {
                parameters.Add("@interOperator", SqlDbType.NVarChar).Value = InterOperator;
            }
            
            parameters.Add("@value", SqlDbType.NVarChar).Value = Value;
            parameters.Add("@displayValue", SqlDbType.NVarChar).Value = DisplayValue;
            parameters.Add("@hasPrompt", SqlDbType.Bit).Value = HasPrompt;
            if (PromptText == null || PromptText == "")
            {
                parameters.Add("@promptText", SqlDbType.NVarChar).Value = DBNull.Value;
            }
            else
            {
                parameters.Add("@promptText", SqlDbType.NVarChar).Value = PromptText;
            }
            parameters.Add("@order", SqlDbType.Int).Value = Order;
            if (SmartValue == null)
            {
                parameters.Add("@smartValueId", SqlDbType.Int).Value = DBNull.Value;
            }
            else
            {
                parameters.Add("@smartValueId", SqlDbType.Int).Value = SmartValue.Id;
            }
            parameters.Add("@openParentheses", SqlDbType.NVarChar).Value = OpenParentheses;
            parameters.Add("@closeParentheses", SqlDbType.NVarChar).Value = CloseParentheses;
        }

        public bool IsLastChild()
        {
            // Uses ==, which compares references here, so a clone or a copy that is equal by
            // Equals is not treated as the last child.
            return (Parent == null) ? false : (Parent.Details.Last() == this);
        }

        public SubgroupDetail Clone(bool cloneId = true)
        {
            // The copy shares the same Element and SmartValue objects and takes ParentId but not
            // Parent, so it has no parent link until one is assigned.
            SubgroupDetail newDetail = new SubgroupDetail();
            if (cloneId)
            {
                newDetail.Id = Id;
            }
            else
            {
                // With cloneId false the copy gets Id -1 and so carries no existing detail id.
                newDetail.Id = -1;
            }
            newDetail.Value = Value;
            newDetail.HasPrompt = HasPrompt;
            newDetail.DisplayValue = DisplayValue;
            newDetail.InterOperator = InterOperator;
            newDetail.Operator = Operator;
            newDetail.PromptText = PromptText;
            newDetail.Element = Element;
            newDetail.SmartValue = SmartValue;
            newDetail.ParentId = ParentId;
            newDetail.Order = Order;
            newDetail.OpenParentheses = OpenParentheses;
            newDetail.CloseParentheses = CloseParentheses;
            return newDetail;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            SubgroupDetail testDetail = obj as SubgroupDetail;
            if (testDetail == null)
            {
                return false;
            }

            // Element and SmartValue are compared by Id only, and Parent is ignored, so a clone
            // made with cloneId true equals its source.
            return (Id == testDetail.Id && Value == testDetail.Value && HasPrompt == testDetail.HasPrompt &&
                    DisplayValue == testDetail.DisplayValue && InterOperator == testDetail.InterOperator &&
                    Operator == testDetail.Operator && PromptText == testDetail.PromptText &&
                    (Element == null ? testDetail.Element == null : testDetail.Element != null && Element.Id == testDetail.Element.Id) &&
                    (SmartValue == null ? testDetail.SmartValue == null : testDetail.SmartValue != null && SmartValue.Id == testDetail.SmartValue.Id) &&
                    ParentId == testDetail.ParentId && Order == testDetail.Order && OpenParentheses == testDetail.OpenParentheses &&
                    CloseParentheses == testDetail.CloseParentheses);

        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name when anyone is subscribed; the setters above
        /// call it only after storing a new value.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

    }
}
