// Remplaçant de Nabu.Data (bibliothèque de l'éditeur, servie par aucun registre).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nabu.Data.Models;
using Nabu.Data.Querying;

namespace Nabu.Data
{
    /// <summary>
    /// Accès aux entités persistées.
    /// </summary>
    public interface IDao
    {
        Task<List<T>> ListAsync<T>(Specification<T> specification) where T : class, IEntity;

        IQueryable<T> List<T>() where T : class, IEntity;

        Task<T> FirstOrDefaultAsync<T>(Specification<T> specification) where T : class, IEntity;

        Task AddAsync<T>(T entity) where T : class, IEntity;

        Task UpdateAsync<T>(T entity) where T : class, IEntity;

        Task DeleteAsync<T>(string id) where T : class, IEntity;
    }
}
