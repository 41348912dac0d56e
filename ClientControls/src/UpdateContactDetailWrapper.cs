/*
 * Pairs a contact category with its current and proposed values for an update.
 */
using Dorvolor.DataTypes.DataClasses;
using System;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class UpdateContactDetailWrapper : UpdateLinkedDetailBase
    {
        /// <summary>
        /// These auto-properties raise no change notification, unlike the base class's selection
        /// and name properties.
        /// </summary>
        public String ContactCategoryName { get; set; }

        public String CurrentValue { set; get; }

        public String NewValue { set; get; }

        public int ContactCategoryType { get; set; }

        public Object Tag { get; set; }
    }
}
