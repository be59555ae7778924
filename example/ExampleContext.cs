/*
 * EF Core context that exposes Category and Product as sets, so the in-memory database set up in
 * ExampleServices holds both entities.
 */
using Microsoft.EntityFrameworkCore;

namespace Example
{
    /// <summary>
    /// Le DbContext de l'application.
    /// </summary>
    public class ExampleContext : DbContext
    {
        public ExampleContext(DbContextOptions<ExampleContext> options) : base(options)
        {
        }

        public DbSet<Category> Categories { get; set; }

        public DbSet<Product> Products { get; set; }
    }
}
