using System;
using System.Linq;
using System.Reflection;
using com.evrivo.lib.parametrages.Commons.Exceptions;

namespace com.evrivo.lib.parametrages.Back.Helpers
{
    /// <summary>
    /// Assistant de réflexion.
    /// </summary>
    public static class ReflexionHelper
    {
        /// <summary>
        /// Retourne le type nommé d'une assembly.
        /// </summary>
        /// <param name="typeName">le nom ou le nom complet du type.</param>
        /// <param name="assemblyName">le nom de l'assembly.</param>
        public static Type GetTypeFromString(string typeName, string assemblyName)
        {
            // An unknown assembly name makes Assembly.Load throw before the configuration
            // exception below is reached.
            var assembly = Assembly.Load(assemblyName);
            // The full name is tried first. With a short name, the first type with that simple
            // name wins if several namespaces share it.
            return assembly.GetType(typeName)
                   ?? assembly.GetTypes().FirstOrDefault(t => t.Name == typeName)
                   ?? throw new ParametrableConfigurationException($"Le type {typeName} n'est pas présent dans l'assembly {assemblyName}");
        }
    }
}
