/*
 * Entity for an order row that links an optional customer and product through nullable CId and
 * PId, with date, amount and quantity all stored as strings.
 */
using System;

namespace OnlineElectronicsShopping.Models
{
    public class Order
    {
        public int OId { get; set; }
        public Nullable<int> CId { get; set; }
        public Nullable<int> PId { get; set; }
        public string Date { get; set; }
        public string Amount { get; set; }
        public string Quantity { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual Product Product { get; set; }
    }
}
