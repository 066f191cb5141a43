namespace ProductDashboardMVC.Models
{
    /// <summary>
    /// Revenue and units of one company in a month.
    /// </summary>
    public class ProductRevenue
    {
        public string Company { get; set; }
        public double Amount { get; set; }
        public int Units { get; set; }
        public string Product { get; set; }
    }
}
