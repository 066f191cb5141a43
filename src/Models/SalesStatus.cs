using System;

namespace ProductDashboardMVC.Models
{
    /// <summary>
    /// Order counts of one product in the month of Date.
    /// </summary>
    public class SalesStatus
    {
        public DateTime Date { get; set; }
        public string Product { get; set; }
        public int Completed { get; set; }
        public int InvalidOrders { get; set; }
        public int InOrder { get; set; }
        public int Returns { get; set; }
    }
}
