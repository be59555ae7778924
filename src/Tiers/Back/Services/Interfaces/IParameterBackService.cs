using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using com.evrivo.lib.parametrages.Commons.DataObjects;
using com.evrivo.lib.parametrages.Commons.Interfaces;
using Nabu.Data.Models;

namespace com.evrivo.lib.parametrages.Back.Services.Interfaces
{
    /// <summary>
    /// Service d'administration des tables de paramètres, appelé par nom de type et nom d'assembly.
    /// </summary>
    public interface IParameterBackService
    {
        /// <summary>
        /// Retourne l'entête d'une entité.
        /// </summary>
        ParameterHeaderData GetParameterHeader(string entityTypeFullName, string AssemblyName);

        /// <summary>
        /// Retourne l'entête d'une entité.
        /// </summary>
        ParameterHeaderData GetParameterHeader(Type type);

        /// <summary>
        /// Retourne les enregistrements d'une entité, en ParameterEntitiesData[T].
        /// </summary>
        Task<object> GetParameterEntities(string entityTypeFullName, string AssemblyName);

        /// <summary>
        /// Retourne les enregistrements d'une entité.
        /// </summary>
        Task<ParameterEntitiesData<T>> GetParameterEntities<T>()
            where T : class, IParametrable, new();

        /// <summary>
        /// Retourne les valeurs possibles d'un champ externe : id et valeur affichée.
        /// </summary>
        Task<Dictionary<string, string>> GetSelectValues(string entityTypeFullName, string AssemblyName, string displayName);

        /// <summary>
        /// Retourne les valeurs possibles d'un champ externe : id et valeur affichée.
        /// </summary>
        Task<Dictionary<string, string>> GetSelectValues<T>(string displayName)
            where T : class, IParametrable, new();

        /// <summary>
        /// Retourne chaque enregistrement d'une entité : id et valeur de la propriété nommée.
        /// </summary>
        Task<Dictionary<string, string>> GetPropertySelectValues<T>(string propertyName)
            where T : class, IEntity, new();

        /// <summary>
        /// Ajoute ou modifie un enregistrement.
        /// </summary>
        Task AddOrUpdate(string entityTypeFullName, string AssemblyName, string serializedData);

        /// <summary>
        /// Ajoute ou modifie un enregistrement.
        /// </summary>
        Task AddOrUpdate<T>(string serializedData)
            where T : class, IParametrable, new();

        /// <summary>
        /// Supprime un enregistrement.
        /// </summary>
        Task Delete(string entityName, string assemblyName, string entityId);

        /// <summary>
        /// Supprime un enregistrement.
        /// </summary>
        Task Delete<T>(string entityId)
            where T : class, IParametrable, new();
    }
}
