using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ImagingClasses
{
    /// <summary>
    /// A default timepoint keeps track of the ids and names of the default time points in the prefs (like zero visit)
    /// </summary>    
    [DataContract]
    public class DefaultTimePoint
    {
        /// <summary>
        /// The id of the timepoint in the database, so we don't delete anything when we don't have to.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// The display name for the timepoint
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Order
        /// Ascending order.
        /// </summary>
        [DataMember]
        public int Order { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DefaultTimePoint(int id)
        {
            // Order stays 0 for this constructor.
            this.Id = id;
            this.Name = "New Time Point";
        } // DefaultTimePoint()

        public DefaultTimePoint(int id, string name, int order)
        {
            this.Id = id;
            this.Name = name;
            this.Order = order;
        } // DefaultTimePoint()

        /// <summary>
        /// Compares every field; GetHashCode is not overridden to match, so these objects are
        /// unreliable as hash keys.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            DefaultTimePoint timePoint = obj as DefaultTimePoint;
            if (timePoint == null)
                return false;

            return ((this.Id == timePoint.Id)
                    && (this.Name == timePoint.Name)
                    && (this.Order == timePoint.Order));
        }

        /// <summary>
        /// This is the deep clone.
        /// </summary>
        /// <returns></returns>
        public DefaultTimePoint Clone()
        {
            // All fields are values or immutable strings, so this copy is fully independent.
            DefaultTimePoint timePoint = new DefaultTimePoint(this.Id, this.Name, this.Order);
            return timePoint;
        } // Clone()
    } // class DefaultTimePoint
} // namespace Dorvolor.DataTypes.ImagingClasses
