/*
 * Presents a CultureInfo whose members are each read from the culture a stored delegate returns at
 * the moment of the call, so a single instance follows whatever that delegate yields as it
 * changes. Nothing is cached: each property or method invokes the delegate again and forwards to
 * its result, and the two setters write into that target culture rather than into this object.
 */
namespace Telvimex.LabCore.UI.Renderer
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A <see cref="CultureInfo"/> that forwards all members to the culture returned by a delegate.
    /// </summary>
    public partial class RedirectingCultureInfo : CultureInfo
    {
        /// <summary>
        /// Invoked on every member access, so with CurrentCulture as the source, two reads on
        /// different threads or on either side of a culture switch can see different cultures.
        /// </summary>
        private readonly Func<CultureInfo> culture;

        /// <inheritdoc />
        public override Calendar Calendar
        {
            get { return this.culture().Calendar; }
        }

        /// <inheritdoc />
        public override CompareInfo CompareInfo
        {
            get { return this.culture().CompareInfo; }
        }

        /// <inheritdoc />
        public override DateTimeFormatInfo DateTimeFormat
        {
            get { return this.culture().DateTimeFormat; }
            // Changes the target culture's format for everything that holds that culture; a
            // read-only target, such as the invariant culture, throws InvalidOperationException.
            set { this.culture().DateTimeFormat = value; }
        }

        /// <inheritdoc />
        public override string DisplayName
        {
            get { return this.culture().DisplayName; }
        }

        /// <inheritdoc />
        public override string EnglishName
        {
            get { return this.culture().EnglishName; }
        }

        /// <inheritdoc />
        public override bool IsNeutralCulture
        {
            get { return this.culture().IsNeutralCulture; }
        }

        /// <inheritdoc />
        public override string Name
        {
            get { return this.culture().Name; }
        }

        /// <inheritdoc />
        public override string NativeName
        {
            get { return this.culture().NativeName; }
        }

        /// <inheritdoc />
        public override NumberFormatInfo NumberFormat
        {
            get { return this.culture().NumberFormat; }
            set { this.culture().NumberFormat = value; }
        }

        /// <inheritdoc />
        public override Calendar[] OptionalCalendars
        {
            get { return this.culture().OptionalCalendars; }
        }

        /// <inheritdoc />
        public override CultureInfo Parent
        {
            get { return this.culture().Parent; }
        }

        /// <inheritdoc />
        public override TextInfo TextInfo
        {
            get { return this.culture().TextInfo; }
        }

        /// <inheritdoc />
        public override string TwoLetterISOLanguageName
        {
            get { return this.culture().TwoLetterISOLanguageName; }
        }

        /// <inheritdoc />
        public override object Clone()
        {
            // The copy is of the target culture as it is at this moment, so the clone no longer
            // follows the delegate.
            return this.culture().Clone();
        }

        /// <inheritdoc />
        public override bool Equals(object value)
        {
            return this.culture().Equals(value);
        }

        /// <inheritdoc />
        public override object GetFormat(Type formatType)
        {
            return this.culture().GetFormat(formatType);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Forwarded to the same target as Equals, so hash codes stay consistent with equality.
            return this.culture().GetHashCode();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return this.culture().ToString();
        }
    }
}
