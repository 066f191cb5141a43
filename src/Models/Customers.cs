namespace ProductDashboardMVC.Models
{
    /// <summary>
    /// New and returning customers of one product in a month.
    /// </summary>
    public class Customers
    {
        public string Product { get; set; }
        public double NewCustomer { get; set; }
        public double OldCustomer { get; set; }
    }
}
