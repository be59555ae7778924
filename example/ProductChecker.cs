/*
 * The IDataChecker registered for Product. It reports as non-deletable every product with a stock
 * above zero, limited to the given ids, or among all products when ids is null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using com.evrivo.lib.parametrages.Commons.DataChecker;
using Nabu.Data;

namespace Example
{
    /// <summary>
    /// Un produit encore en stock ne peut pas être supprimé.
    /// </summary>
    public class ProductChecker : IDataChecker<Product>
    {
        private readonly IDao _dao;

        public ProductChecker(IDao dao)
        {
            _dao = dao;
        }

        public Task<List<string>> GetNonDeletable(List<string> ids)
        {
            return Task.FromResult(_dao.List<Product>()
                .Where(p => p.Stock > 0 && (ids == null || ids.Contains(p.Id)))
                .Select(p => p.Id)
                .ToList());
        }
    }
}
