/*
 * Entity Framework Core context that maps the four shop tables onto SQLite, using the connection
 * string named E_ShopEntities from the application config.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace OnlineElectronicsShopping.Models
{
    public class E_ShopEntities : DbContext
    {
        public DbSet<Customer> Customers { get; set; }
        public DbSet<Admin> Admins { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<Order> Orders { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Runs for each context instance. If the named connection string is missing, the
            // indexer returns null and reading ConnectionString throws.
            optionsBuilder.UseSqlite(ConfigurationManager.ConnectionStrings["E_ShopEntities"].ConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Customer>().HasKey(c => c.CId);
            modelBuilder.Entity<Admin>().HasKey(a => a.AId);
            modelBuilder.Entity<Product>().HasKey(p => p.PId);
            modelBuilder.Entity<Order>().HasKey(o => o.OId);
            // Each order belongs to one customer through CId and one product through PId, and
            // those orders fill Customer.Orders and Product.Orders.
            modelBuilder.Entity<Order>().HasOne(o => o.Customer).WithMany(c => c.Orders).HasForeignKey(o => o.CId);
            modelBuilder.Entity<Order>().HasOne(o => o.Product).WithMany(p => p.Orders).HasForeignKey(o => o.PId);
        }
    }
}
