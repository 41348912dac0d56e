/*
 * Generic record of one subscriber with its client identity, operator, role and notification
 * times; two records count as equal when they hold the same Subscriber reference.
 */
using System;
using System.ServiceModel;

namespace Dorvolor.DataTypes.DataClasses
{
    public class SubscriptionObject<T> where T:class
    {
        public System.String ComputerName { get; set; }
        public Int32 OperatorId { get; set; }
        public Int32 RoleId { get; set; }
        public DateTimeOffset SubscriptionTime { get; set; }
        public DateTimeOffset LastNotificationTime { get; set; }
        public Guid ClientInstanceId { get; set; }
        public Guid Token { get; set; }
        public T Subscriber { get; set; }


        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != typeof(SubscriptionObject<T>))
                return false;

            // Because T is only constrained to class, == here compares references; the exact type
            // check above also rejects subclasses.
            return (obj as SubscriptionObject<T>).Subscriber == Subscriber;
        }

        public override int GetHashCode()
        {
            // Hash comes from Subscriber alone, matching Equals; a null Subscriber throws here.
            return Subscriber.GetHashCode();
        }

    }

}
