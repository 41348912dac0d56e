using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace Dorvolor.DataTypes
{
    [DataContract]
    public class Subgroup : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool _isEditing = false;

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        protected string _name;

        private Subgroup _parent;

        [DataMember]
        protected string _interOperator;

        [DataMember]
        protected int _order;

        /// <summary>
        /// IsExpanded, IsSelected and _isEditing are view state and are not serialized.
        /// </summary>
        protected bool _isExpanded;

        protected bool _isSelected;



        public bool IsEditable
        {
            // Clone(false) gives Id -1, so copies made that way count as editable. For example, 0
            // and 10000 are editable, while 1 and 9999 are not.
            get { return (Id <= 0 || Id >= 10000); } // new and user-created nodes are editable
        }

        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                if (value != _isEditing)
                {
                    _isEditing = value;
                    NotifyPropertyChanged("IsEditing");
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public bool IsFolder { get; set; }

        [DataMember]
        public int? ParentId { get; set; }
        public Subgroup Parent
        {
            get { return _parent; }
            set
            {
                if (value != _parent)
                {
                    _parent = value;
                    // ParentId is copied from the parent only when a different parent object is
                    // assigned. Assigning the same parent again leaves ParentId as it was, even if
                    // that parent's Id has changed.
                    if (_parent == null)
                        ParentId = null;
                    else
                        ParentId = Parent.Id;
                }
            }
        }

        [DataMember]
        public List<Subgroup> Children { get; set; }

        [DataMember]
        public List<SubgroupDetail> Details { get; set; }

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

        public int Order
        {
            get { return _order; }
            set
            {
                if (value != _order)
                {
                    _order = value;
                    NotifyPropertyChanged("Order");
                }
            }
        }
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    NotifyPropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }

        
        public string ElementDisplay
        {
            get
            {
                if (Details == null || Details.Count == 0)
                    return "";
                else
                {
                    StringBuilder assemblyName = new StringBuilder();

                    // The elements are set in the SP's query in order (all should have an order defined, 
                    // thus they'll already be ordered correctly)

                    List<String> elementsDisplayed = new List<string>();
                    // Duplicates are matched by description, and the first occurrence keeps its
                    // place in the list order.
                    foreach (SubgroupDetail detail in Details)
                    {
                        // The element could be in there multiple times. We do not want to display the
                        // same element more than once. The description should be the same, since the
                        // description is assigned when the element is created
                        if (!elementsDisplayed.Contains(detail.Element.Description))
                        {
                            elementsDisplayed.Add(detail.Element.Description);

                            // Every entry ends with ", ", and the return below cuts the final two
                            // characters. For example, "A, B, " (6 chars) becomes "A, B". Details
                            // is non-empty here, so at least one entry exists to cut.
                            assemblyName.AppendFormat("{0}, ", detail.Element.Description);
                        }
                    }

                    // we strip off the last ", "
                    return assemblyName.ToString().Substring(0, assemblyName.Length - 2);
                }
            }
        }
        /// <summary>
        /// For the default template, a subgroup will not contain child subgroups.
        /// 
        /// Therefore, we can still provide a constructor with no parameters.
        /// </summary>
        public Subgroup()
        {
            this.Children = new List<Subgroup>();
            this.Details = new List<SubgroupDetail>();
        }

        public static Subgroup Create(SqlDataReader sqlDataReader)
        {
            Subgroup subgroup = null;
            // A DBNull snid means the row carries no subgroup, and the caller gets null instead of
            // a node.
            if (!(sqlDataReader["snid"] is DBNull))
            {
                subgroup = new Subgroup();
                subgroup.Id = (int)sqlDataReader["snid"];
                subgroup.Name = sqlDataReader["snName"].ToString();
                subgroup.IsFolder = (bool)sqlDataReader["snIsFolder"];
                subgroup.ParentId = (sqlDataReader["snParentSNid"] is DBNull) ? (int?)null : (int?)sqlDataReader["snParentSNid"];
                subgroup.InterOperator = (sqlDataReader["snInterOperator"] is DBNull) ? (string)null : sqlDataReader["snInterOperator"].ToString();
                subgroup.Order = (int)sqlDataReader["snOrder"];
            }

            return subgroup;
        }

        /// <summary>
        /// Clearing first lets one command be reused across nodes without duplicate parameter
        /// names. An empty InterOperator is sent as NULL, the same as null.
        /// </summary>
        public void AddSqlParameters(SqlParameterCollection parameters, int operatorId)
        {
            // Clear parameters, and recollect them. As of this moment, we do not need to worry about
            // optimized usage to cut a second off of time spent...
            parameters.Clear();
            // Entry and changed stamps get the same operator and the current local time, whether
            // the row is new or updated.
            parameters.Add("@id", System.Data.SqlDbType.Int).Value = this.Id;
            parameters.Add("@entryId", System.Data.SqlDbType.Int).Value = operatorId;
            parameters.Add("@entryDate", System.Data.SqlDbType.DateTimeOffset).Value = DateTime.Now;
            parameters.Add("@changedId", System.Data.SqlDbType.Int).Value = operatorId;
            parameters.Add("@changedDate", System.Data.SqlDbType.DateTimeOffset).Value = DateTime.Now;
            parameters.Add("@name", System.Data.SqlDbType.NVarChar).Value = this.Name;
            parameters.Add("@isFolder", System.Data.SqlDbType.Bit).Value = this.IsFolder;
            // ParentId is nullable
            if (this.ParentId == null)
                parameters.Add("@parentId", System.Data.SqlDbType.Int).Value = DBNull.Value;
            else
                parameters.Add("@parentId", System.Data.SqlDbType.Int).Value = this.ParentId;
            // InterOperator is nullable
            if (this.InterOperator == null || this.InterOperator == "")
                parameters.Add("@interOperator", System.Data.SqlDbType.NVarChar).Value = DBNull.Value;
            else
                parameters.Add("@interOperator", System.Data.SqlDbType.NVarChar).Value = this.InterOperator;
            parameters.Add("@order", System.Data.SqlDbType.Int).Value = this.Order;
        }

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public void AddDetail(SubgroupDetail detail)
        {
            Details.Add(detail);
            detail.Parent = this;

            // ElementDisplay is computed from Details, so bindings only refresh when told.
            NotifyPropertyChanged("ElementDisplay");

            // If we are inserting a new detail into the end of a collection of details, we need to transfer the inter operator values
            // down the list also
            ValidateDetailOperators();
        }

        public void InsertDetail(int index, SubgroupDetail detail)
        {
            Details.Insert(index, detail);
            detail.Parent = this;

            NotifyPropertyChanged("ElementDisplay");

            ValidateDetailOperators();
        }

        /// <summary>
        /// This is used when we move details around. There is never a case when we want to remove it without moving it some place else
        /// </summary>
        /// <param name="detail"></param>
        public void RemoveDetail(SubgroupDetail detail)
        {
            Details.Remove(detail);
            detail.Parent = null;

            NotifyPropertyChanged("ElementDisplay");

            ValidateDetailOperators();
        }

        public void AddChild(Subgroup subgroup)
        {
            Children.Add(subgroup);
            // This only sets the link. The subgroup stays in another parent's Children unless
            // RemoveChild was called there first.
            subgroup.Parent = this;
        }

        public void InsertChild(int index, Subgroup subgroup)
        {
            Children.Insert(index, subgroup);
            subgroup.Parent = this;
        }

        public void RemoveChild(Subgroup subgroup)
        {
            Children.Remove(subgroup);
            subgroup.Parent = null;
        }

        // Only the final detail can have a null value for the inter operator
        private void ValidateDetailOperators()
        {
            // The last detail always ends with a null operator, and every earlier blank one
            // becomes AND. For example, [null, OR, AND] becomes [AND, OR, null]. After the last
            // detail is removed, the new last one loses its operator. An empty list is left
            // untouched.
            foreach (SubgroupDetail detail in Details)
            {
                // If this is the final detail, the inter operator needs to be null
                if (detail == Details.Last())
                    detail.InterOperator = null;
                else
                {
                    // If the details are not supposed to be a null inter operator, then make sure it is at least AND or OR
                    if (detail.InterOperator == null || detail.InterOperator.Trim() == "")
                        detail.InterOperator = "AND";
                }
            }
        }

        /// <summary>
        /// Indicates whether or not a prompt is in the details of this subgroup or of its child subgroups
        /// </summary>
        /// <returns></returns>
        public bool ContainsPrompt()
        {
            // check this subgroup's elements...
            foreach(SubgroupDetail detail in Details)
                if (detail.HasPrompt)
                    return true;

            // else, check child subgroups
            foreach (Subgroup subgroup in Children)
                if (subgroup.ContainsPrompt())
                    return true;

            return false;
        }

        public bool IsLastChild()
        {
            if (Parent == null)
                return false;

            // Returns false when this node points at a parent whose Children list does not hold it
            // last.
            return Parent.Children.Last() == this;
        }

        /// <summary>
        /// Parent is not a data member, so a deserialized tree has no parent links. This rebuilds
        /// them for every node and detail below this one. The null checks matter because
        /// DataContract deserialization skips the constructor, leaving Children or Details null
        /// when they were absent.
        /// </summary>
        public void SetParentLinks()
        {
            if (Children != null)
            {
                foreach (Subgroup subgroup in Children)
                {
                    subgroup.Parent = this;
                    subgroup.SetParentLinks();
                }
            }
            if (Details != null)
            {
                foreach (SubgroupDetail detail in Details)
                {
                    detail.Parent = this;
                }
            }
        }

        /// <summary>
        /// Positions are 0-based and follow list order at every level. For example, children [X, Y,
        /// Z] get orders 0, 1 and 2.
        /// </summary>
        public void SetChildOrder()
        {
            if (Children != null)
            {
                int order = 0;
                foreach (Subgroup subgroup in Children)
                {
                    subgroup.Order = order;
                    subgroup.SetChildOrder();
                    order++;
                }
            }
            if (Details != null)
            {
                int order = 0;
                foreach (SubgroupDetail detail in Details)
                {
                    detail.Order = order;
                    order++;
                }
            }
        }

        /// <summary>
        /// The copy gets a new Parent link only when a caller sets it. ParentId is copied as is,
        /// and Order stays 0. Details are attached directly rather than through AddDetail, so their
        /// operators are not revalidated.
        /// </summary>
        public Subgroup Clone(bool cloneIds = true)
        {
            Subgroup subgroup = new Subgroup();
            if (cloneIds)
                subgroup.Id = this.Id;
            else
                subgroup.Id = -1;
            subgroup.Name = this.Name;
            subgroup.IsFolder = this.IsFolder;
            subgroup.InterOperator = this.InterOperator;
            subgroup.ParentId = this.ParentId;
            foreach (SubgroupDetail detail in this.Details)
            {
                SubgroupDetail detailClone = detail.Clone(cloneIds);
                detailClone.Parent = subgroup;
                subgroup.Details.Add(detailClone);
            }
            foreach (Subgroup child in this.Children)
            {
                Subgroup childClone = child.Clone(cloneIds);
                childClone.Parent = subgroup;
                subgroup.Children.Add(childClone);
            }
            return subgroup;
        }

        /// <summary>
        /// Only the scalar fields are compared. Children, Details and Parent play no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Subgroup subgroup = obj as Subgroup;
            if ((object)subgroup == null)
                return false;

            return (Id == subgroup.Id
                && Name == subgroup.Name
                && IsFolder == subgroup.IsFolder
                && ParentId == subgroup.ParentId
                && InterOperator == subgroup.InterOperator
                && Order == subgroup.Order);
        }

        /// <summary>
        /// A single shared instance, so any change to it is seen by every user.
        /// </summary>
        public static Subgroup None = new Subgroup() { Name = "None"};

        /// <summary>
        /// Indicates if this node has valid responses assigned to it
        /// </summary>
        public bool HasResponses
        {
            // Only this node's own details are checked, not its children, unlike ContainsPrompt.
            get
            {
                if (Details == null || Details.Count == 0)
                    return false;
                foreach (SubgroupDetail d in Details)
                {
                    if (d.HasPrompt)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
