using System;
using System.Reflection;


namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    /// <summary>
    /// Helper for default(T) Extension
    /// </summary>
    internal static class DefaultValueHelper
    {
        /// <summary>
        /// GetMethod finds only public members by name, so GetDefaultImp must stay public and keep
        /// its name, or this lookup returns null.
        /// </summary>
        private static readonly MethodInfo method = typeof(DefaultValueHelper).GetMethod("GetDefaultImp");

        /// <summary>
        /// Gets the default of a given type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static Object GetDefault(Type type)
        {
            // Closes the generic method over the runtime type, so value types come back boxed with
            // their zero value and reference types come back as null.
            return method.MakeGenericMethod(new Type[] { type }).Invoke(null, new Type[] { } );
        }

        /// <summary>
        /// Gets the default value of T
        /// </summary>
        public static T GetDefaultImp<T>()
        {
            return default(T);
        }
    }
}
