/*
 * Customer account record keyed by CId, holding profile strings and the customer's orders as a
 * navigation collection.
 */
using System;
using System.Collections.Generic;

namespace OnlineElectronicsShopping.Models
{
    public class Customer
    {
        public Customer()
        {
            // Starts with an empty set so orders can be added before any are loaded.
            this.Orders = new HashSet<Order>();
        }
    
        public int CId { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string DOB { get; set; }
        public string Gender { get; set; }
    
        public virtual ICollection<Order> Orders { get; set; }
    }
}
