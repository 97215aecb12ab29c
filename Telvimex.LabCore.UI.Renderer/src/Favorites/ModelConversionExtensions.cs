/*
 * Converts favorites in both directions between the in-memory FavoriteModel and FavoriteTarget and
 * the data forms FavoriteData and FavoriteDataTarget. The favorite-level methods copy the privacy
 * flag, creation timestamp, new flag and description field by field, and hand the target to the
 * target-level overloads, mapping a null target to null. Target conversion keeps a null parameter
 * list null, so a parameterless target stays distinct from one with an empty list. Parameter types
 * are cast between Type and SerializableType, and on the way back each FavoriteParameter is
 * rebuilt.
 */
using System;
using System.Linq;

using Telvimex.LabCore.Collections;

namespace Telvimex.LabCore.UI.Renderer.Favorites
{
    internal static class ModelConversionExtensions
    {
        public static FavoriteModel ToModel(this FavoriteData originalInstance)
        {
            // No null check on originalInstance; a null Target maps to a null model target.
            var model = new FavoriteModel
                            {
                                Target = originalInstance.Target != null ? originalInstance.Target.ToModel() : null,
                                IsPrivate = originalInstance.IsPrivate,
                                CreationTimestamp = originalInstance.CreationTimestamp,
                                IsNew = originalInstance.IsNew,
                                Description = originalInstance.Description,
                            };
            return model;
        }

        /// <summary>
        /// Calls the constructor overload that takes FavoriteParameter, which copies the list
        /// without the persistence filter, so every stored parameter that passes validation is
        /// kept.
        /// </summary>
        public static FavoriteTarget ToModel(this FavoriteDataTarget originalInstance)
        {
            Guard.ArgumentIsNotNull(originalInstance, () => originalInstance);
            // A missing parameter list maps to a parameterless target, keeping Parameters null
            // rather than empty.
            if (originalInstance.Parameters == null)
            {
                // The constructor's guard rejects a stored null or empty ResourceName here, and
                // also does so on the parameter path.
                return new FavoriteTarget(originalInstance.ResourceName);
            }

            // Each stored parameter is revalidated, so a stored type outside AllowedTypes throws
            // here.
            return
                new FavoriteTarget(
                    originalInstance.ResourceName,
                    originalInstance.Parameters.Select(p => new FavoriteParameter(p.Name, p.Value, (Type)p.ParameterType)));
        }

        /// <summary>
        /// Unlike the favorite-level ToModel, this direction guards its argument, while a null
        /// Target still maps to null.
        /// </summary>
        public static FavoriteData ToData(this FavoriteModel originalInstance)
        {
            Guard.ArgumentIsNotNull(originalInstance, () => originalInstance);
            var data = new FavoriteData
                           {
                               Target = originalInstance.Target != null ? originalInstance.Target.ToData() : null,
                               IsPrivate = originalInstance.IsPrivate,
                               CreationTimestamp = originalInstance.CreationTimestamp,
                               IsNew = originalInstance.IsNew,
                               Description = originalInstance.Description,
                           };
            return data;
        }

        public static FavoriteDataTarget ToData(this FavoriteTarget originalInstance)
        {
            Guard.ArgumentIsNotNull(originalInstance, () => originalInstance);
            // Preserves null Parameters so a round trip through ToModel yields an equal target.
            if (originalInstance.Parameters == null)
            {
                return new FavoriteDataTarget { ResourceName = originalInstance.ResourceName };
            }

            // Select keeps the parameter order, which FavoriteTarget equality and hashing depend
            // on.
            return
                new FavoriteDataTarget
                    {
                        ResourceName = originalInstance.ResourceName,
                        Parameters =
                            originalInstance.Parameters.Select(
                                p => new FavoriteDataParameter { Name = p.Name, Value = p.Value, ParameterType = (SerializableType)p.ParameterType })
                                .ToCollection()
                    };
        }
    }
}
