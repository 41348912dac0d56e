/*
 * Represents one video request row, mapped by attributes to the VideoRequest table with a
 * vr-prefixed column per property and vrid as primary key, and marked for data contract
 * serialization. Besides the stored fields it offers a list of video URLs derived from one
 * comma-joined column, a field-by-field equality test, and a conversion that copies the patient
 * identity fields into a new InvisalignPatient.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    [TableMapping("VideoRequest")]
    // ReSharper disable once InconsistentNaming
    public class InvisalignVideoRequest
    {
        [DataMember, PrimaryKey("vrid")]
        public int Id { get; set; }

        [DataMember, FieldMapping("vrCustomerId", SqlDbType.Int)]
        public int CustomerId { get; set; }

        [DataMember, FieldMapping("vrDatabaseId", SqlDbType.NVarChar)]
        public string DatabaseId { get; set; }

        [DataMember, FieldMapping("vrUsername", SqlDbType.NVarChar)]
        public string Username { get; set; }

        [DataMember, FieldMapping("vrPassword", SqlDbType.NVarChar)]
        public string Password { get; set; }

        [DataMember, FieldMapping("vrInvisalignUrl", SqlDbType.NVarChar)]
        public string InvisalignUrl { get; set; }

        [DataMember, FieldMapping("vrInvisalignId", SqlDbType.Int)]
        public int InvisalignId { get; set; }

        [DataMember, FieldMapping("vrFirstName", SqlDbType.NVarChar)]
        public string FirstName { get; set; }

        [DataMember, FieldMapping("vrLastName", SqlDbType.NVarChar)]
        public string LastName { get; set; }

        [DataMember, FieldMapping("vrIsCompleted", SqlDbType.Bit)]
        public bool IsCompleted { get; set; }

        [DataMember, FieldMapping("vrCompletionDate", SqlDbType.DateTime)]
        public DateTime? CompletionDate { get; set; }

        [DataMember, FieldMapping("vrVideoUrls", SqlDbType.NVarChar)]
        public string VideoUrls { get; set; }

        /// <summary>
        /// Not a DataMember or mapped field, so it is neither serialized nor stored. It is rebuilt
        /// from VideoUrls on every read, so editing the returned list leaves VideoUrls unchanged.
        /// </summary>
        public List<string> VideoUrlList
        {
            // Splits on commas only, without trimming: "a.mp4, b.mp4" yields "a.mp4" and " b.mp4".
            // An empty string yields one empty entry, and null yields null rather than an empty
            // list.
            get { return VideoUrls == null ? null : VideoUrls.Split(',').ToList(); }
        }

        [DataMember, FieldMapping("vrIsError", SqlDbType.Bit)]
        public bool IsError { get; set; }

        [DataMember, FieldMapping("vrErrorMessage", SqlDbType.NVarChar)]
        public string ErrorMessage { get; set; }

        [DataMember, FieldMapping("vrIsRetrieved", SqlDbType.Bit)]
        public bool IsRetrieved { get; set; }

        /// <summary>
        /// Value equality over all fifteen mapped properties, with VideoUrlList left out. Strings
        /// compare by content, and CompletionDate matches when both are null or both hold the same
        /// value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // For an object of any other type the cast yields null, so it compares unequal.
            var test = obj as InvisalignVideoRequest;
            if (test == null) return false;

            return Id == test.Id &&
                   CustomerId == test.CustomerId &&
                   DatabaseId == test.DatabaseId &&
                   Username == test.Username &&
                   Password == test.Password &&
                   InvisalignUrl == test.InvisalignUrl &&
                   InvisalignId == test.InvisalignId &&
                   FirstName == test.FirstName &&
                   LastName == test.LastName &&
                   IsCompleted == test.IsCompleted &&
                   CompletionDate == test.CompletionDate &&
                   VideoUrls == test.VideoUrls &&
                   IsError == test.IsError &&
                   ErrorMessage == test.ErrorMessage &&
                   IsRetrieved == test.IsRetrieved;
        }

        /// <summary>
        /// Copies only InvisalignId, FirstName and LastName into a new InvisalignPatient, so later
        /// changes to one object do not reach the other.
        /// </summary>
        public InvisalignPatient ToInvisalignPatient()
        {
            return new InvisalignPatient
            {
                InvisalignId = InvisalignId,
                FirstName = FirstName,
                LastName = LastName
            };
        }
    }
}
