// Remplaçant de Nabu.Data (bibliothèque de l'éditeur, servie par aucun registre) : le travail est confié à EF Core.
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Nabu.Data.Models;
using Nabu.Data.Querying;

namespace Nabu.Data
{
    /// <summary>
    /// Accès aux entités par le DbContext de l'application.
    /// </summary>
    public class Dao : IDao
    {
        private readonly DbContext _context;

        public Dao(DbContext context)
        {
            _context = context;
        }

        private IQueryable<T> Query<T>(Specification<T> specification)
            where T : class, IEntity
        {
            IQueryable<T> query = _context.Set<T>();
            if (specification.Criteria != null)
                query = query.Where(specification.Criteria);
            foreach (var include in specification.Includes)
                query = query.Provider.CreateQuery<T>(Expression.Call(
                    typeof(EntityFrameworkQueryableExtensions), nameof(EntityFrameworkQueryableExtensions.Include),
                    new[] { typeof(T), include.ReturnType }, query.Expression, Expression.Quote(include)));
            return query;
        }

        public Task<List<T>> ListAsync<T>(Specification<T> specification) where T : class, IEntity
        {
            return Query(specification).ToListAsync();
        }

        public IQueryable<T> List<T>() where T : class, IEntity
        {
            return _context.Set<T>();
        }

        public Task<T> FirstOrDefaultAsync<T>(Specification<T> specification) where T : class, IEntity
        {
            return Query(specification).FirstOrDefaultAsync();
        }

        public async Task AddAsync<T>(T entity) where T : class, IEntity
        {
            _context.Add(entity);
            await _context.SaveChangesAsync();
        }

        public async Task UpdateAsync<T>(T entity) where T : class, IEntity
        {
            _context.Update(entity);
            await _context.SaveChangesAsync();
        }

        public async Task DeleteAsync<T>(string id) where T : class, IEntity
        {
            _context.Remove(await _context.Set<T>().FindAsync(id));
            await _context.SaveChangesAsync();
        }
    }
}
