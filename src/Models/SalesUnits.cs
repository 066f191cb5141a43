namespace ProductDashboardMVC.Models
{
    /// <summary>
    /// One day's revenue and units of a product.
    /// </summary>
    public class SalesUnits
    {
        public string Day { get; set; }
        public double Amount { get; set; }
        public int Units { get; set; }
        public string Company { get; set; }
        public string Product { get; set; }
    }
}
