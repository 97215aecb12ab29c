using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    /// <summary>
    /// Represents the navigation target of a favorite.
    /// </summary>
    public sealed class FavoriteTarget
    {
        /// <summary>
        /// Null when built from the resource-name-only constructor; Equals, GetHashCode and ToData
        /// all treat null as distinct from an empty list.
        /// </summary>
        private readonly ReadOnlyCollection<FavoriteParameter> parameters;
        /// <summary>
        /// Computed once on first GetHashCode; safe only because ResourceName and parameters are
        /// never changed after construction.
        /// </summary>
        private int? hashCodeCache;

        private bool Equals(FavoriteTarget other)
        {
            // ResourceName is compared ordinally and case-sensitively.
            return string.Equals(this.ResourceName, other.ResourceName) && Equals(this.parameters, other.parameters);
        }

        private static bool Equals(ReadOnlyCollection<FavoriteParameter> collection1, ReadOnlyCollection<FavoriteParameter> collection2)
        {
            if (collection1 == null)
            {
                return collection2 == null;
            }
            else if (collection2 == null)
            {
                return false;
            }

            // Lists of different length are never equal, which also keeps collection2[i] below in
            // range.
            if (collection1.Count != collection2.Count)
            {
                return false;
            }

            // Order matters: the same parameters in another order are not equal. ParameterType is
            // not compared, so values equal under Object.Equals with different declared types
            // still match.
            return
                !collection1.Where((t, i) => t.Name != collection2[i].Name || !Equals(t.Value, collection2[i].Value)).Any();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current object.</param>
        /// <returns>
        /// true if the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return obj is FavoriteTarget && this.Equals((FavoriteTarget)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            if (!this.hashCodeCache.HasValue)
            {
                // The 397 multiplier spreads the name hash before XOR so name and parameter hashes
                // do not cancel easily.
                this.hashCodeCache = (((this.ResourceName != null) ? this.ResourceName.GetHashCode() : 0) * 397)
                                     ^ ((this.parameters != null) ? GetHashCode(this.parameters) : 0);
            }

            return this.hashCodeCache.Value;
        }

        private static int GetHashCode(IEnumerable<FavoriteParameter> collection)
        {
            // Order-sensitive fold seeded with 1. It leaves out ParameterType, as Equals does,
            // so equal targets always hash alike.
            return collection.Aggregate(1,
                                        (current, t) =>
                                        current * 997 ^ t.Name.GetHashCode() * 137
                                        ^ (t.Value != null ? t.Value.GetHashCode() * 401 : 0));
        }


        /// <summary>
        /// Keeps only the last path segment and drops any query string, e.g.
        /// "views/Sample.xaml?id=3" becomes "Sample.xaml".
        /// </summary>
        private static string GetFileName(string originalString)
        {
            string adjustedString = originalString;
            if (adjustedString.Contains('?'))
            {
                adjustedString = adjustedString.Split('?').First();
            }
            return Path.GetFileName(adjustedString);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteTarget" /> class.
        /// </summary>
        /// <param name="requestData">The request data.</param>
        /// <exception cref="System.ArgumentNullException">data.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">When parameters are used, the common denominators of all types must not exceed 255 elements.</exception>
        public FavoriteTarget(RequestData requestData)
        {
            Guard.ArgumentIsNotNull(requestData, () => requestData);
            // Uses OriginalString, so the name comes from the URI exactly as written, not a
            // normalized form.
            this.ResourceName = GetFileName(requestData.RequestUri.OriginalString);
            // Non-persistent parameters and unsupported types are silently dropped, not rejected,
            // so the FavoriteParameter constructor never throws on type here.
            this.parameters =
                new ReadOnlyCollection<FavoriteParameter>(
                    requestData.Parameters.Where(this.CanPersist)
                               .Select(s => new FavoriteParameter(s.Name, s.Value, s.ValueType))
                               .ToList());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteTarget"/> class.
        /// </summary>
        /// <param name="resourceName">The resource name.</param>
        /// <exception cref="ArgumentNullException">resourceName is <c>null</c> or empty.</exception>
        public FavoriteTarget(string resourceName)
        {
            // Leaves parameters null, which is distinct from an empty list for equality and
            // conversion.
            Guard.ArgumentIsNotNullOrEmpty(resourceName, () => resourceName);
            this.ResourceName = resourceName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteTarget" /> class.
        /// </summary>
        /// <param name="resourceName">The resource name.</param>
        /// <param name="parameters">The parameters.</param>
        /// <exception cref="InvalidOperationException">Encountered an unexpected parameter type while creating a URI.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="resourceName"/> or <paramref name="parameters"/> is <c>null</c> or empty.</exception>
        public FavoriteTarget(string resourceName, params IParameter[] parameters)
            : this(resourceName, (IEnumerable<IParameter>)parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteTarget"/> class.
        /// </summary>
        /// <param name="resourceName">The resource name.</param>
        /// <param name="parameters">The parameters.</param>
        /// <exception cref="ArgumentNullException"><paramref name="resourceName"/> or <paramref name="parameters"/> is <c>null</c> or empty.</exception>
        public FavoriteTarget(string resourceName, IEnumerable<IParameter> parameters)
        {
            Guard.ArgumentIsNotNullOrEmpty(resourceName, () => resourceName);
            Guard.ArgumentIsNotNull(parameters, () => parameters);
            this.ResourceName = resourceName;
            // Filtering happens before conversion, so unsupported parameter types are skipped
            // rather than throwing.
            this.parameters =
                new ReadOnlyCollection<FavoriteParameter>(
                    parameters.Where(this.CanPersist)
                               .Select(s => new FavoriteParameter(s.Name, s.Value, s.ValueType))
                               .ToList());
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteTarget"/> class.
        /// </summary>
        /// <param name="resourceName">The resource name.</param>
        /// <param name="parameters">The parameters.</param>
        /// <exception cref="ArgumentNullException"><paramref name="resourceName"/> or <paramref name="parameters"/> is <c>null</c> or empty.</exception>
        public FavoriteTarget(string resourceName, IEnumerable<FavoriteParameter> parameters)
        {
            Guard.ArgumentIsNotNullOrEmpty(resourceName, () => resourceName);
            Guard.ArgumentIsNotNull(parameters, () => parameters);
            this.ResourceName = resourceName;
            // Copied to a new list, so later changes to the caller's sequence do not affect this
            // target or its cached hash.
            this.parameters = new ReadOnlyCollection<FavoriteParameter>(parameters.ToList());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FavoriteTarget" /> class.
        /// </summary>
        /// <param name="resourceName">The resource name.</param>
        /// <param name="parameters">The parameters.</param>
        /// <exception cref="System.ArgumentNullException">
        /// resourceName or parameters is <c>null</c> or empty.
        /// </exception>
        public FavoriteTarget(string resourceName, params FavoriteParameter[] parameters)
            : this(resourceName, (IEnumerable<FavoriteParameter>)parameters)
        {
        }

        private bool CanPersist(IParameter parameter)
        {
            // Both conditions are needed: IsPersistent marks intent, and the type check keeps the
            // FavoriteParameter constructor from throwing.
            return parameter.IsPersistent && FavoriteParameter.AllowedTypes.Contains(parameter.ValueType);
        }

        /// <summary>
        /// Gets the name of the resource.
        /// </summary>
        /// <value>
        /// The name of the resource.
        /// </value>
        public string ResourceName { get; private set; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        public ReadOnlyCollection<FavoriteParameter> Parameters
        {
            // May return null for targets created from a resource name alone.
            get
            {
                return this.parameters;
            }
        }
    }
}
