/*
 * Checks ModelData's random sample data by properties that hold for any draw, not by exact values.
 */
using ProductDashboardMVC.Models;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace ProductDashboardMVC.Tests
{
    public class ModelDataTests
    {
        [Fact]
        public void GetSalesStatusGivesEveryProductAndMonthItsOrderCount()
        {
            ModelData model = new ModelData();
            List<Order> orders = model.GetOrders();
            List<SalesStatus> sales = model.GetSalesStatus(orders);

            // Expects one status per product and month. With at least two orders a day, a product
            // absent for a whole month is very unlikely but not impossible.
            Assert.Equal(12 * model.GetProduct().Count, sales.Count);
            Assert.All(sales, sale =>
            {
                Assert.Equal(orders.Count(order => order.Product == sale.Product && order.Date.Month == sale.Date.Month), sale.Completed);
                // Next(Count / 4) gives 0 up to Count/4 − 1, for example 0 to 29 for 120 orders.
                // It gives 0 when Count is below 4, so every count stays under Completed, which is
                // at least 1.
                Assert.True(sale.InvalidOrders < sale.Completed && sale.InOrder < sale.Completed && sale.Returns < sale.Completed);
            });
        }

        [Fact]
        public void GetProductNamesTheProductsOfGetOrders()
        {
            ModelData model = new ModelData();
            Assert.Equal(model.GetProduct().OrderBy(name => name), model.GetOrders().Select(order => order.Product).Distinct().OrderBy(name => name));
        }
    }
}
