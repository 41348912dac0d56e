using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.Server.LoginLayer
{
    /// <summary>
    /// One database a customer can sign in to, as the login layer lists it.
    /// </summary>
    [DataContract]
    public class DbInfo
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid Identifier { get; set; }

        /// <summary>
        /// The offices of the database, office id to office name.
        /// </summary>
        [DataMember]
        public List<KeyValuePair<int, string>> Offices { get; set; }

        [DataMember]
        public bool UseReliable { get; set; }

        /// <summary>
        /// Bit mask of the modules enabled for the database.
        /// </summary>
        [DataMember]
        public int Modules { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
