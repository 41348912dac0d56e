namespace Dorvolor.DataTypes.DataClasses
{
    using System;
    using Dorvolor.DataTypes.Enumerations;

    /// <summary>
    /// Credentials to connect to edge animations members site
    /// </summary>
    public class EdgeAnimationsMobileCredentials
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>The device id.</value>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the type of the os.
        /// </summary>
        /// <value>The type of the os.</value>
        public MobileOsType OsType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is debug.
        /// </summary>
        /// <value><c>true</c> if this instance is debug; otherwise, <c>false</c>.</value>
        public bool IsDebug { get; set; }

        /// <summary>
        /// Gets or sets the customer email.
        /// </summary>
        /// <value>The customer email.</value>
        public string CustomerEmail { get; set; }

        /// <summary>
        /// Gets or sets the customer number.
        /// </summary>
        /// <value>The customer number.</value>
        public int CustomerNumber { get; set; }

        #region Resident fields

        /// <summary>
        /// Gets or sets the resident email.
        /// </summary>
        /// <value>The resident email.</value>
        public string ResidentEmail { get; set; }

        /// <summary>
        /// Gets or sets the resident name.
        /// </summary>
        /// <value>The resident name.</value>
        public string ResidentName { get; set; }

        /// <summary>
        /// Gets or sets the resident university.
        /// </summary>
        /// <value>The resident university.</value>
        public string ResidentUniversity { get; set; }

        /// <summary>
        /// Gets or sets the resident graduation year.
        /// </summary>
        /// <value>The resident graduation year.</value>
        public int ResidentGraduationYear { get; set; }

        #endregion Resident args

        /// <summary>
        /// Gets a value indicating whether this instance is customer registration.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is customer registration; otherwise, <c>false</c>.
        /// </value>
        public bool IsCustomerRegistration
        {
            // A customer email marks a customer sign-up; otherwise the resident fields apply.
            get
            {
                return !string.IsNullOrEmpty(CustomerEmail);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this object parameters are valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                // The two sign-up kinds are checked against separate field sets.
                if (IsCustomerRegistration)
                {
                    // CustomerNumber may be 0; only negative numbers are rejected.
                    return !string.IsNullOrEmpty(CustomerEmail) && CustomerNumber >= 0;
                }
                else
                {
                    // Resident sign-up needs name, email and university all non-empty.
                    bool valid = !string.IsNullOrEmpty(ResidentName) &&
                                               !string.IsNullOrEmpty(ResidentEmail) &&
                                               !string.IsNullOrEmpty(ResidentUniversity);

                    // The graduation year must be the current year or later, judged by the local
                    // clock, so a resident graduating this year is still accepted.
                    valid = valid && ResidentGraduationYear >= DateTime.Now.Year;

                    return valid;
                }
            }
        }
    }
}
