using System;

namespace ProductDashboardMVC.Models
{
    /// <summary>
    /// One sample order: Amount is the unit price, so its revenue is Amount × Units.
    /// </summary>
    public class Order
    {
        public DateTime Date { get; set; }
        public string Product { get; set; }
        public string Company { get; set; }
        public bool NewCustomer { get; set; }
        public double Amount { get; set; }
        public int Units { get; set; }
    }
}
