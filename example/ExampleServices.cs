/*
 * Builds the example's dependency container and fills its database. Create registers
 * ExampleContext under the base DbContext type, so Dao, whose constructor asks for a DbContext,
 * receives it. Seed must run on the provider returned by Create, because both act on the in-memory
 * store named by databaseName.
 */
using com.evrivo.lib.parametrages.Back.Services.Implementations;
using com.evrivo.lib.parametrages.Back.Services.Interfaces;
using com.evrivo.lib.parametrages.Commons.DataChecker;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Nabu.Data;

namespace Example
{
    /// <summary>
    /// L'enregistrement des services, comme le fait l'application.
    /// </summary>
    public static class ExampleServices
    {
        public static ServiceProvider Create(string databaseName)
        {
            // The registrations are scoped, so each scope gets its own context, Dao, checker and
            // service. Every context opened with the same database name shares one in-memory
            // store.
            return new ServiceCollection()
                .AddDbContext<DbContext, ExampleContext>(o => o.UseInMemoryDatabase(databaseName))
                .AddScoped<IDao, Dao>()
                .AddScoped<IDataChecker<Product>, ProductChecker>()
                .AddScoped<IParameterBackService, ParameterBackService>()
                .BuildServiceProvider();
        }

        /// <summary>
        /// Les données de l'application : deux catégories et trois produits.
        /// </summary>
        public static void Seed(ServiceProvider provider)
        {
            // Disposing the scope disposes this context. The saved rows stay in the named
            // in-memory store, where contexts from later scopes read them.
            using var scope = provider.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<DbContext>();
            context.AddRange(
                new Category { Id = "fournitures", Label = "Fournitures" },
                new Category { Id = "mobilier", Label = "Mobilier" },
                new Product { Id = "stylo", Name = "Stylo", CategoryId = "fournitures", Stock = 40 },
                new Product { Id = "carnet", Name = "Carnet", CategoryId = "fournitures", Stock = 0 },
                new Product { Id = "chaise", Name = "Chaise", CategoryId = "mobilier", Stock = 3 });
            // The seed gives stylo a stock of 40, carnet 0 and chaise 3. ProductChecker therefore
            // reports stylo and chaise as non-deletable and leaves carnet deletable.
            context.SaveChanges();
        }
    }
}
