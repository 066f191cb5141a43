using System;
using System.Collections.Generic;
using System.Linq;

namespace ProductDashboardMVC.Models
{
    /// <summary>
    /// Makes the random sample data that ProductController saves on first use: a few orders on
    /// every day of this year, and the sales statuses of those orders.
    /// </summary>
    public class ModelData
    {
        // Each product is made by one company and sold at one unit price.
        private static readonly string[] products = { "Laptop", "Tablet", "Phone", "Monitor" };
        private static readonly string[] companies = { "Northwind", "Contoso", "Fabrikam", "Litware" };
        private static readonly double[] prices = { 900, 450, 600, 250 };
        private readonly Random random = new Random();

        public List<string> GetProduct()
        {
            return products.ToList();
        }

        public List<Order> GetOrders()
        {
            List<Order> orders = new List<Order>();
            DateTime start = new DateTime(DateTime.Today.Year, 1, 1);
            for (DateTime day = start; day < start.AddYears(1); day = day.AddDays(1))
            {
                for (int count = random.Next(2, 7); count > 0; count--)
                {
                    int index = random.Next(products.Length);
                    orders.Add(new Order()
                    {
                        Date = day,
                        Product = products[index],
                        Company = companies[index],
                        NewCustomer = random.Next(2) == 0,
                        Amount = prices[index],
                        Units = random.Next(1, 6)
                    });
                }
            }
            return orders;
        }

        /// <summary>
        /// One status per product and month: Completed counts the orders, the other counts are
        /// smaller random numbers.
        /// </summary>
        public List<SalesStatus> GetSalesStatus(List<Order> orders)
        {
            return orders.GroupBy(order => new { order.Product, Month = new DateTime(order.Date.Year, order.Date.Month, 1) })
                .Select(grpOrders => new SalesStatus()
                {
                    Date = grpOrders.Key.Month,
                    Product = grpOrders.Key.Product,
                    Completed = grpOrders.Count(),
                    InvalidOrders = random.Next(grpOrders.Count() / 4),
                    InOrder = random.Next(grpOrders.Count() / 4),
                    Returns = random.Next(grpOrders.Count() / 4)
                }).ToList();
        }
    }
}
