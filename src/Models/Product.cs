/*
 * Entity for a product row, with the price in Amount stored as text and a nullable quantity, plus
 * the orders that refer to it.
 */
using System;
using System.Collections.Generic;

namespace OnlineElectronicsShopping.Models
{
    public class Product
    {
        public Product()
        {
            // Orders starts as an empty set, so a new product can collect orders without a null
            // check.
            this.Orders = new HashSet<Order>();
        }
    
        public int PId { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public Nullable<int> Quatity { get; set; }
        public string Amount { get; set; }
        public string Image { get; set; }
    
        public virtual ICollection<Order> Orders { get; set; }
    }
}
