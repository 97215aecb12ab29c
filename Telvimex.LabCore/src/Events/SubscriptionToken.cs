using System;

namespace Telvimex.LabCore.Events
{
    /// <summary>
    /// Describes a subscription to a <see cref="CompositeEvent{TPayload}"/>.
    /// </summary>
    /// <seealso cref="CompositeEvent{TPayload}"/>
    public class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubscriptionToken"/> class.
        /// </summary>
        public SubscriptionToken()
        {
            // A fresh GUID per token makes every token distinct. Equality and hashing rest only on
            // this value.
            Token = Guid.NewGuid();
        }

        /// <summary>
        /// Returns the identifier for the subscription.
        /// </summary>
        /// <value>The token.</value>
        public Guid Token { get; private set; }

        /// <overloads>
        ///   <summary>
        ///     Determines whether the specified
        ///     <see cref="System.Object">Object</see>
        ///     is equal to the current <see cref="SubscriptionToken" />.
        ///   </summary>
        /// </overloads>
        /// <summary>
        /// Determines whether the specified <see cref="SubscriptionToken"/> is equal to the current <see cref="SubscriptionToken"/>.
        /// </summary>
        /// <param name="other">The subscription token to compare with the current object.</param>
        /// <returns><see langword="true"/> if the specified <see cref="SubscriptionToken"/> is equal to the current <see cref="SubscriptionToken"/>; otherwise, <see langword="false"/>.</returns>
        public bool Equals(SubscriptionToken other)
        {
            // A null token compares unequal.
            var result = false;

            if (other != null)
            {
                // Both Guids are boxed and compared by value, so two token objects carrying the
                // same Guid are equal.
                result = object.Equals(Token, other.Token);
            }

            return result;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The same reference is equal without further checks.
            var result = true;

            if (!ReferenceEquals(this, obj))
            {
                // Any object that is not a SubscriptionToken becomes null through the cast and
                // compares unequal.
                result = Equals(obj as SubscriptionToken);
            }

            return result;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="SubscriptionToken"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Agrees with Equals: equal tokens share a Token and therefore a hash code.
            return Token.GetHashCode();
        }
    }
}
