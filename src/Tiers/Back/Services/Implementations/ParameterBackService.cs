/*
 * Reads and writes entities whose properties carry parameter attributes, driven entirely by
 * reflection over those attributes. Each string-based entry point resolves a Type through
 * ReflexionHelper, closes the matching public generic method of this class with
 * GetGenericMethodInfo, awaits the returned Task and reads its Result by reflection. Reads build a
 * header from class and property attributes, load entities through IDao and copy only the
 * attributed properties into fresh instances, adding display strings for external items. Writes
 * check required and unique fields before adding or updating. Deletes and deletability flags ask
 * an IDataChecker<T> resolved from the service provider.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using com.evrivo.lib.parametrages.Back.Helpers;
using com.evrivo.lib.parametrages.Back.Services.Interfaces;
using com.evrivo.lib.parametrages.Commons.Attributes;
using com.evrivo.lib.parametrages.Commons.DataChecker;
using com.evrivo.lib.parametrages.Commons.DataObjects;
using com.evrivo.lib.parametrages.Commons.Enums;
using com.evrivo.lib.parametrages.Commons.Exceptions;
using com.evrivo.lib.parametrages.Commons.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Nabu.Data;
using Nabu.Data.Models;
using Nabu.Data.Querying;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using System.Threading.Tasks;

namespace com.evrivo.lib.parametrages.Back.Services.Implementations
{
    /// <summary>
    /// Holds no state between calls beyond the two injected dependencies, so every call reflects
    /// over the entity type again.
    /// </summary>
    public class ParameterBackService : IParameterBackService
    {
        /// <summary>
        /// Used only to resolve an optional IDataChecker&lt;T&gt; per entity type at call time, so
        /// checkers can be registered independently of this service.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Data access used for every list, lookup, add, update and delete; the generic methods
        /// pass it Specification&lt;T&gt; objects.
        /// </summary>
        private readonly IDao _dao;

        public ParameterBackService(IDao dao, IServiceProvider serviceProvider)
        {
            _dao = dao;
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Fonction pour récupérer l'info d'une méthode générique.
        /// </summary>
        /// <param name="type">le type de la méthode générique.</param>
        /// <param name="methodId">le nom/id de la méthode.</param>
        /// <param name="types">les types des paramètres en entrée de la méthode.</param>
        /// <returns></returns>
        private MethodInfo GetGenericMethodInfo(Type type, string methodId, Type[] types = null)
        {
            // An empty array makes GetMethod match only the overload with no parameters, which is
            // how the generic GetParameterEntities<T>() is told apart from its two-string
            // non-generic namesake.
            if (types == null)
                types = new Type[0];
            // GetMethod matches by exact parameter types, so each name has one generic and one
            // non-generic overload with different signatures. For example, "Delete" with [string]
            // selects Delete<T>(string), not Delete(string, string, string).
            var methodInfo = typeof(ParameterBackService)
                .GetMethod(
                    methodId,
                    BindingFlags.Public | BindingFlags.Instance,
                    null,
                    types,
                    null);
            // MakeGenericMethod throws if the type does not meet the method's constraints (class,
            // IParametrable or IEntity, parameterless constructor); the null check only covers a
            // method that was not found.
            var info = methodInfo?.MakeGenericMethod(type);
            if (info == null)
                throw new Exception("Erreur interne lors de la récupération d'une methodInfo.");
            return info;

        }

        /// <summary>
        /// Assistant pour la récupération des paramètres d'une entité.
        /// </summary>
        /// <param name="entityTypeFullName">le nom complet du type de l'entité.</param>
        /// <param name="AssemblyName">Le nom de l'assembly.</param>
        /// <returns>Les informations relative à l'entête pour le composant front.</returns>
        public ParameterHeaderData GetParameterHeader(string entityTypeFullName, string AssemblyName)
        {
            var type = ReflexionHelper.GetTypeFromString(entityTypeFullName, AssemblyName);
            return GetParameterHeader(type);
        }


        /// <summary>
        /// Méthode non générique pour la récupération des entitées
        /// </summary>
        /// <param name="entityTypeFullName">le nom complet du type de l'entité.</param>
        /// <param name="AssemblyName">Le nom de l'assembly.</param>
        /// <returns>Retourne un objet qui peut ensuite être convertit en ParameterEntitiesData[T]</returns>
        public async Task<object> GetParameterEntities(string entityTypeFullName, string AssemblyName)
        {
            // The type name is resolved at run time, so the generic overload cannot be called
            // directly and is invoked by reflection instead.
            var type = ReflexionHelper.GetTypeFromString(entityTypeFullName, AssemblyName);
            var info =
                GetGenericMethodInfo(type, "GetParameterEntities");
            var task = info.Invoke(this, null) as Task;
            await task;
            // The closed Task<ParameterEntitiesData<T>> type is unknown at compile time, so Result
            // is read through reflection after the await has completed it.
            return task.GetType().GetProperty("Result").GetValue(task);
        }


        /// <summary>
        /// Récupère les entitées paramétrés
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public async Task<ParameterEntitiesData<T>> GetParameterEntities<T>()
            where T : class, IParametrable, new()
        {
            // Collects each public property that has a ParameterEditAttribute; these are the only
            // properties copied into the response and the only ones driving includes.
            var parameterEditAttributes = new List<PropertyEditAttribute>();

            foreach (var propertyInfo in typeof(T).GetProperties())
            {
                var editAttribute = propertyInfo?.GetCustomAttribute<ParameterEditAttribute>();
                if (editAttribute != null)
                {
                    parameterEditAttributes.Add(new PropertyEditAttribute
                    {
                        PropertyInfo = propertyInfo,
                        EditAttribute = editAttribute
                    });
                }
            }

            // A specification with no criteria, so every entity of T is listed; the loop below
            // only adds includes to it.
            var specification = new Specification<T>();


            // Only external item properties name a related entity through EntityAttributeName, so
            // only those need their navigation loaded.
            var externalItemAttributes = parameterEditAttributes
                .Where(p => p.EditAttribute.EParameterType == EParameterType.ExternalItem || p.EditAttribute.EParameterType == EParameterType.ExternalItemList);
            foreach (var parameterEditAttribute in externalItemAttributes)
            {
                var parameterExpression = Expression.Parameter(typeof(T), "e");
                // The navigation is the property named by EntityAttributeName, not the attributed
                // property itself; that name must exist as a public property of T.
                var propertyInfo = typeof(T).GetProperty(parameterEditAttribute.EditAttribute.EntityAttributeName);

                // The parameter built above is named "e" to match the name used in this expression
                // text.
                string criteriaExpression = $"e => e.{parameterEditAttribute.EditAttribute.EntityAttributeName}";
                var expression = DynamicExpressionParser
                    .ParseLambda(new[] { parameterExpression }, propertyInfo.PropertyType, criteriaExpression);

                // Include is generic over the navigation's type, which is only known here at run
                // time, so it is closed and invoked by reflection.
                typeof(Specification<T>)
                    .GetMethod("Include")
                    .MakeGenericMethod(propertyInfo.PropertyType)
                    .Invoke(specification, new object[] { expression, false });
            }

            // One query loads all entities together with the navigations included above; Build
            // reads those navigations afterwards.
            var entities = await _dao.ListAsync(specification);

            // The checker is optional here: without one, cantRemove stays empty and every entity
            // is reported as deletable.
            var serviceChecker = _serviceProvider.GetService<IDataChecker<T>>();
            List<string> cantRemove = new List<string>();
            if (serviceChecker != null)
                cantRemove = await serviceChecker.GetNonDeletable(entities.Select(e => e.Id).ToList());

            // Build receives the same attribute list gathered above, so what is copied matches
            // what drove the includes.
            return await Build(entities, cantRemove, parameterEditAttributes);
        }


        /// <summary>
        /// Construction de l'objet complété avec les données.
        /// </summary>
        /// <typeparam name="T">le type d'objet.</typeparam>
        /// <param name="entities">les objets originaux.</param>
        /// <param name="cantRemove">les objets qui ne peuvent pas être supprimés.</param>
        /// <param name="parameterEditAttributes">les edit attributes de l'objet.</param>
        /// <returns></returns>
        private async Task<ParameterEntitiesData<T>> Build<T>(
            IEnumerable<T> entities,
            List<string> cantRemove,
            IEnumerable<PropertyEditAttribute> parameterEditAttributes)
            where T : class, IParametrable, new()
        {
            // Returns copies rather than the loaded entities, so only Id and the attributed
            // properties are filled and the rest keep the defaults of new T().
            var response = new ParameterEntitiesData<T>();
            foreach (var entity in entities)
            {
                var data = new T();
                data.Id = entity.Id;

                Dictionary<string, string> foreignData = new Dictionary<string, string>();


                foreach (var editAttribute in parameterEditAttributes)
                {
                    // SetValue assigns the value as is, so reference-type values are shared
                    // between the loaded entity and the copy.
                    var value = editAttribute.PropertyInfo.GetValue(entity);
                    editAttribute.PropertyInfo.SetValue(data, value);


                    // External items also get a readable label in ForeignData, keyed by the
                    // attribute's DisplayName.
                    if (editAttribute.EditAttribute.EParameterType == EParameterType.ExternalItem ||
                        editAttribute.EditAttribute.EParameterType == EParameterType.ExternalItemList)
                    {
                        // Looks up the navigation by EntityAttributeName among T's public
                        // properties and reports a configuration error naming the attributed
                        // property when it is absent.
                        var propInfo =
                            typeof(T).GetProperties()
                                .FirstOrDefault(p => p.Name == editAttribute.EditAttribute.EntityAttributeName);

                        if(propInfo == null)
                            throw new ParametrableConfigurationException($"Le champ {editAttribute.PropertyInfo.Name} n'a pas été trouvé dans la liste des attributs de {typeof(T)}");
                        
                        var externalValue = propInfo.GetValue(entity);
                        // The label is the EntityPropertyName property of the navigation's runtime
                        // type; a null navigation, or one without that property, gives an empty
                        // string.
                        var dataToDisplay = externalValue?.GetType().GetProperties().FirstOrDefault(p=>p.Name == editAttribute.EditAttribute.EntityPropertyName);
                        var stringValue = dataToDisplay != null ? dataToDisplay.GetValue(externalValue) : "";
                        // Dictionary.Add throws if two external item attributes on T share the
                        // same DisplayName.
                        foreignData.Add(editAttribute.EditAttribute.DisplayName,
                            stringValue?.ToString() ?? "");
                    }
                }

                // CanBeDeleted is false only for ids the checker listed; a Contains over the list
                // is done for each entity.
                var parameterEntityData = new ParameterEntityData<T>
                {
                    CanBeDeleted = !cantRemove.Contains(entity.Id),
                    Data = data,
                    ForeignData = foreignData
                };
                // Entities keep the order returned by the DAO.
                response.Datas.Add(parameterEntityData);
            }



            return response;
        }


        /// <summary>
        /// Retourne les valeurs paramètrables d'une entité pour la liste
        /// </summary>
        /// <param name="displayName">la dénomination de la liste de donnée à afficher</param>
        /// <param name="entityTypeFullName">le entityTypeFullName de l'entité.</param>
        /// <param name="AssemblyName">Le nom de l'assembly.</param>
        /// <returns></returns>
        public async Task<Dictionary<string, string>> GetSelectValues(string entityTypeFullName, string AssemblyName, string displayName)
        {
            // Same reflection dispatch as GetParameterEntities, but to the overload taking the
            // display name as its only parameter.
            var type = ReflexionHelper.GetTypeFromString(entityTypeFullName, AssemblyName);
            var info = GetGenericMethodInfo(type, "GetSelectValues", new[] {typeof(string)});
            var task = info.Invoke(this, new object[] {displayName}) as Task;
            await task;
            // A null result or a result of another type becomes an empty dictionary instead of
            // propagating.
            return task.GetType().GetProperty("Result").GetValue(task) as Dictionary<string, string> ?? 
                   new Dictionary<string, string>();
        }

        /// <summary>
        /// Retourne les valeurs paramètrables d'une entité pour la liste
        /// </summary>
        /// <param name="displayName">la dénomination de la liste de donnée à afficher</param>
        /// <typeparam name="T">Le type de l'entité.</typeparam>
        /// <returns></returns>
        public async Task<Dictionary<string, string>> GetSelectValues<T>(string displayName)
            where T : class, IParametrable, new()
        {
            var type = typeof(T);
            // Searches the edit attributes on all of T's properties and keeps the first whose
            // DisplayName equals the requested one; the comparison is exact and case-sensitive.
            var editAttribute = type
                                    .GetProperties()
                                    .SelectMany(att => att.GetCustomAttributes<ParameterEditAttribute>())
                                    .FirstOrDefault(p => p.DisplayName == displayName) ??
                                throw new ParametrableConfigurationException($"La propriété avec le displayName {displayName} n'est pas présente pour l'entitée {typeof(T)}");
            // The related type is the declared type of the property named by EntityAttributeName;
            // GetPropertySelectValues requires it to be an IEntity class with a parameterless
            // constructor, otherwise MakeGenericMethod throws.
            var externalType = type.GetProperty(editAttribute.EntityAttributeName).PropertyType;
            var method = GetGenericMethodInfo(externalType, nameof(GetPropertySelectValues), new[] {typeof(string)});
            // EntityPropertyName chooses which property of the related entity becomes the option
            // label.
            var task = method.Invoke(this, new object[] {editAttribute.EntityPropertyName}) as Task;
            await task;
            // Unlike the non-generic overload, there is no fallback to an empty dictionary here.
            return task.GetType().GetProperty("Result").GetValue(task) as Dictionary<string, string>;
        }

        /// <summary>
        /// Retourne les valeurs paramètrables d'une entité pour la liste
        /// </summary>
        /// <param name="propertyName">la dénomination de la propriété à afficher d'un objet externe qui serait une entité pour l'affichage.</param>
        /// <typeparam name="T">Le type de l'entité.</typeparam>
        /// <returns></returns>
        public async Task<Dictionary<string, string>> GetPropertySelectValues<T>(string propertyName)
            where T : class, IEntity, new()
        {
            // No criteria, so all entities of T become options.
            var specification = new Specification<T>();
            // The query runs before the property name is checked, so an unknown name still costs
            // one listing.
            var entities = await _dao.ListAsync(specification);
            var responses = new Dictionary<string, string>();

            // Fails with a configuration error when T has no public property with that name.
            var propertyInfo = typeof(T).GetProperty(propertyName) ??
                               throw new ParametrableConfigurationException($"La propriété {propertyName} n'est pas présente pour l'entitée {typeof(T)}");

            foreach (var entity in entities)
            {
                // Maps Id to the property's text. For example, {Id = "a1", Label = "Red"} gives
                // "a1" → "Red", and a null Label gives "a1" → "". Add throws if two entities share
                // an Id.
                responses.Add(entity.Id, propertyInfo?.GetValue(entity)?.ToString() ?? "");
            }

            return responses;
        }


        /// <summary>
        /// Vérifie que les champs uniques qui n'ont pas le même nom (groupe) sont bien uniques
        /// </summary>
        /// <param name="data">l'objet à vérifier.</param>
        /// <param name="exceptId">la valeur de l'id qui ne doit pas être prise en compte</param>
        /// <typeparam name="T">le type de l'objet.</typeparam>
        /// <returns></returns>
        private async Task<bool> CheckUniqueRestrictions<T>(T data, string exceptId = null)
            where T : class, IParametrable, new()
        {
            // Only properties marked with ParameterUniqueAttribute take part; with none, groups
            // stays empty and the method returns true.
            var uniqueRestrictions = typeof(T)
                .GetProperties()
                .Where(p => p.GetCustomAttributes(typeof(ParameterUniqueAttribute)).Any());

            // Classement par groupe
            Dictionary<int, List<PropertyInfo>> groups = new Dictionary<int, List<PropertyInfo>>();
            foreach (var r in uniqueRestrictions)
            {
                // Properties sharing a group number form one composite key, so a duplicate needs
                // every property in the group to match at once.
                var group = r.GetCustomAttribute<ParameterUniqueAttribute>()?.Group ?? 0;
                if (!groups.ContainsKey(group))
                    groups.Add(group, new List<PropertyInfo>());
                groups[group].Add(r);
            }


            // Récupération des enregistrements existants.
            var references = !string.IsNullOrEmpty(exceptId) ?
                (await _dao.ListAsync(new Specification<T>(e => e.Id != exceptId)))
                : _dao.List<T>().ToList();

            // With no other records nothing can collide.
            if (!references.Any())
                return true;
           
            foreach (var (_, value) in groups)
            {
                // Each group starts again from all reference records and narrows them one property
                // at a time.
                var duplicates = references.ToList();
                foreach (var propertyInfo in value)
                {
                    // Values are compared as strings after ToString, with null mapped to "", so
                    // null and empty count as equal and the comparison is ordinal and
                    // case-sensitive.
                    var propValue = propertyInfo.GetValue(data)?.ToString() ?? "";
                    // Example: group 1 holds Code and Year, and data has Code "A", Year 2020. A
                    // stored row with Code "A", Year 2021 survives the Code filter but is dropped
                    // by Year, so the group reports no duplicate.
                    duplicates = duplicates
                        .Where(e => (propertyInfo.GetValue(e)?.ToString() ?? "") == propValue)
                        .ToList();
                }
                // Any record left after all filters of any group makes the data non-unique.
                if (duplicates.Any())
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Récupère les restritions requised des propriétés.
        /// </summary>
        /// <param name="data">les données à vérifier</param>
        /// <typeparam name="T">les données à vérifier.</typeparam>
        /// <returns></returns>
        private bool CheckRequiredRestrictions<T>(T data)
            where T : class, IParametrable, new()
        {
            // Required flags come from the header, so only properties that have both
            // ParameterEditAttribute and ParameterRequiredAttribute are checked.
            var parameterHeader = GetParameterHeader(typeof(T));
            var restrictions = parameterHeader.EntityHeaders.Where(h => h.IsRequired);

            foreach (var restriction in restrictions)
            {
                var propertyInfo = typeof(T).GetProperty(restriction.PropertyName);
                if(propertyInfo == null)
                    throw new ParametrableInternalException("Erreur lors de la récupération de la propertyInfo dans la vérification du RequiredRestrictions.");

                var value = propertyInfo.GetValue(data);
                // A value counts as missing when it is null or its text is empty. An int 0 gives
                // "0", so it passes; an empty string fails.
                if (value == null || string.IsNullOrEmpty(value.ToString()))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Fonction pour la récupération des headers d'une entité.
        /// </summary>
        /// <param name="type">le type d'entité</param>
        /// <returns></returns>
        public ParameterHeaderData GetParameterHeader(Type type)
        {
            ParameterHeaderData response = new ParameterHeaderData();
            // Adding and deleting are switched on by class-level attributes; the front component
            // reads these flags.
            response.Addable = type.GetCustomAttribute<ParameterAddAttribute>() != null;
            response.Deletable = type.GetCustomAttribute<ParameterDeleteAttribute>() != null;

            // Properties without a ParameterEditAttribute produce no column.
            var parameterEntityInfos = from p in type.GetProperties()
                                       where p.GetCustomAttributes<ParameterEditAttribute>().Any()
                                       select p;

            foreach (var parameterEntityInfo in parameterEntityInfos)
            {
                var editAttribute = parameterEntityInfo?.GetCustomAttribute<ParameterEditAttribute>();
                if (editAttribute == null)
                    continue;

                var parameterDocTypeAttribute = parameterEntityInfo?.GetCustomAttribute<ParameterDocTypeAttribute>();
                // Allowed document types are joined with commas, for example ["pdf","png"] gives
                // "pdf,png"; with no doc type attribute the value is "*".
                var docTypes = parameterDocTypeAttribute != null ? string.Join(",", parameterDocTypeAttribute.Types) : "*";
                var isRequired = parameterEntityInfo?.GetCustomAttribute<ParameterRequiredAttribute>() != null;

                // PropertyName keeps the real property name, while Name is the display label;
                // CheckRequiredRestrictions and AddOrUpdate rely on PropertyName to find
                // properties again.
                response.EntityHeaders.Add(new ParameterHeaderData.ParameterHeaderColumn
                {
                    EParameterDisplayType = editAttribute.EParameterDisplayType,
                    EParameterType = editAttribute.EParameterType,
                    Name = editAttribute.DisplayName,
                    PropertyName = parameterEntityInfo.Name,
                    EntityAttributeName = editAttribute.EntityAttributeName,
                    IsRequired = isRequired,
                    DocTypes = docTypes
                });
            }

            // Each hierarchy attribute on the type links a child type name to its foreign key for
            // the front component.
            var hierarchyAttributes = type.GetCustomAttributes<ParameterHierarchyAttribute>().ToList();

            foreach (var hierarchyAttribute in hierarchyAttributes)
            {
                response.ChildsData.Add(hierarchyAttribute.TypeName, hierarchyAttribute.ForeignKey);
            }

            return response;

        }


        /// <summary>
        /// Point d'entrée en mode non générique pour réaliser un ajout ou une modification
        /// </summary>
        /// <param name="entityTypeFullName">le namespace complet de l'entité.</param>
        /// <param name="serializedData"></param>
        public async Task AddOrUpdate(string entityTypeFullName, string AssemblyName, string serializedData)
        {
            // Dispatches to AddOrUpdate<T>(string) for the resolved type and awaits it; nothing is
            // returned.
            var type = ReflexionHelper.GetTypeFromString(entityTypeFullName, AssemblyName);
            var info = GetGenericMethodInfo(type, "AddOrUpdate", new[] { typeof(string) });
            await (info.Invoke(this, new object[] { serializedData }) as Task);
        }

        /// <summary>
        /// Ajout ou modification d'une entité.
        /// </summary>
        /// <param name="serializedData">les données d'entrée</param>
        public async Task AddOrUpdate<T>(string serializedData)
            where T : class, IParametrable, new()
        {
            // The whole payload becomes a new T; Id decides below whether this is an add or an
            // update.
            var data = JsonConvert.DeserializeObject<T>(serializedData);
            // Required fields are checked before uniqueness, so a payload failing both reports the
            // missing field.
            if (!CheckRequiredRestrictions(data))
                throw new ParametrableRequiredException("Un champ obligatoire n'a pas été saisi.");

            // Vérification de la validité des propriétés uniques.
            if (!await CheckUniqueRestrictions(data, data.Id))
                throw new ParametrableUniqueFieldException("L'élément renseigné existe déjà.");

            // Je ne veux pas que la donnée soit traquéee par EF si l'entité n'est pas autorisée à être modifiée.
            var parameterData = await _dao.FirstOrDefaultAsync<T>(new Specification<T>(e => e.Id == data.Id));
            // No stored entity with that Id, which includes an empty Id, so the payload is treated
            // as new.
            if (parameterData == null)
            {
                // Adding needs ParameterAddAttribute on the class; updates below need no
                // class-level attribute.
                if (typeof(T).GetCustomAttribute<ParameterAddAttribute>() == null)
                    throw new ParametrableConfigurationException(
                        $"L'entité {typeof(T).FullName} n'est pas configuré pour autoriser l'ajout");
                // A new GUID is generated only for an empty Id; a non-empty Id that is not found
                // is inserted with that Id.
                if (string.IsNullOrEmpty(data.Id))
                    data.Id = Guid.NewGuid().ToString();

                // DAO failures are wrapped in ParametrableDatabaseException so callers get one
                // exception type for storage errors.
                try
                {
                    await _dao.AddAsync(data);
                }
                catch (Exception ex)
                {
                    throw new ParametrableDatabaseException(ex);
                }
            }
            else
            {
                // The update copies only header properties, those with ParameterEditAttribute,
                // from the payload onto the loaded entity, so the other stored values are kept.
                var type = typeof(T);
                var parameterHeaders = GetParameterHeader(type);
                var parameterHeadersProperties = parameterHeaders.EntityHeaders;

                foreach (var parameterHeadersProperty in parameterHeadersProperties)
                {
                    var propertyInfo = type.GetProperty(parameterHeadersProperty.PropertyName);
                    var valueToUpdate = propertyInfo?.GetValue(data);
                    // A header name that does not match a public property is skipped.
                    if (propertyInfo != null)
                    {
                        propertyInfo.SetValue(parameterData, valueToUpdate);
                    }
                }
                try
                {
                    // The loaded instance is the one updated, not the deserialized payload.
                    await _dao.UpdateAsync(parameterData);
                }
                catch (Exception ex)
                {
                    throw new ParametrableDatabaseException(ex);
                }
            }


        }

        /// <summary>
        /// Supprime une donnée
        /// </summary>
        /// <param name="entityName">le nom ou le nom complet de l'entité</param>
        /// <param name="assemblyName">Le nom de l'assemble.</param>
        /// <param name="entityId">L'id de la donnée à supprimer</param>
        public async Task Delete(string entityName, string assemblyName, string entityId)
        {
            var type = ReflexionHelper.GetTypeFromString(entityName, assemblyName);

            // The ParameterDeleteAttribute check is done only on this string-based path, before
            // the generic method is reached.
            if (type.GetCustomAttribute<ParameterDeleteAttribute>() == null)
                throw new ParametrableConfigurationException("L'entité " + type.FullName +
                                                             " n'est pas configuré pour autoriser la suppression");

            var info = GetGenericMethodInfo(type, "Delete", new Type[] { typeof(string) });
            // If the invoked method does not return a Task, an internal exception is thrown
            // instead of awaiting null.
            await (info.Invoke(this, new object[] { entityId }) as Task ?? throw new ParametrableInternalException("Erreur interne lors de la suppression d'une entité."));
        }

        /// <summary>
        /// Supprime une donnée
        /// </summary>
        /// <param name="entityId">L'id de la donnée à supprimer</param>
        public async Task Delete<T>(string entityId)
            where T : class, IParametrable, new()
        {
            // Unlike the listing path, a checker is mandatory here, so deleting is refused when
            // none is registered for T.
            var entityChecker = _serviceProvider.GetService<IDataChecker<T>>();
            if (entityChecker == null)
                throw new ParametrableConfigurationException(
                    "Impossible de supprimer une entité sans avoir chargé l'assembly de l'implémentaition de son DataChecker");

            // The checker is called with null instead of a list of ids, and the whole list it
            // returns is searched for entityId.
            var nonDeletable = await entityChecker.GetNonDeletable(null);
            if (nonDeletable.Any(e => e == entityId))
                throw new ParametrableDeleteException("Impossible de supprimer l'élément");
            try
            {
                // Runs only after the checker has allowed it, and storage errors are wrapped the
                // same way as in AddOrUpdate.
                await _dao.DeleteAsync<T>(entityId);
            }
            catch (Exception ex)
            {
                throw new ParametrableDatabaseException(ex);
            }
        }

        /// <summary>
        /// Classe intermédiaire pour réaliser les créations d'expression.
        /// </summary>
        private class PropertyEditAttribute
        {
            /// <summary>
            /// Pairs a property with its edit attribute, so Build can read and write through the
            /// PropertyInfo while testing the attribute's parameter type without reflecting again.
            /// </summary>
            public PropertyInfo PropertyInfo { get; set; }
            public ParameterEditAttribute EditAttribute { get; set; }
        }
    }
}
