/*
 * Tests ProductController's JSON actions against a few fixed orders and sales statuses, written to
 * App_Data before any test instance exists. The static constructor empties both files, builds one
 * controller and saves the fixed lists through it. Each test then builds a fresh controller and
 * compares one action's serialized result with a string worked out by hand from those lists.
 */
using ProductDashboardMVC.Controllers;
using ProductDashboardMVC.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Xunit;

namespace ProductDashboardMVC.Tests
{
    /// <summary>
    /// The controller's data lists are static, so every test here shares the few known orders
    /// and sales statuses that the static constructor saves in App_Data.
    /// </summary>
    public class ProductControllerTests
    {
        static ProductControllerTests()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            string ordersFile = Path.Combine(folder, "ordersdata.xml");
            string salesFile = Path.Combine(folder, "salesdata.xml");
            // CreateDirectory does nothing if the folder exists, and WriteAllText overwrites files
            // from earlier runs, so each run starts from the same data.
            Directory.CreateDirectory(folder);
            // The first controller loads these two empty lists, so the next one made loads again
            // what this one saves.
            File.WriteAllText(ordersFile, "<ArrayOfOrder />");
            File.WriteAllText(salesFile, "<ArrayOfSalesStatus />");
            ProductController controller = new ProductController();
            controller.SaveOrdersData(ordersFile, new List<Order>()
            {
                NewOrder(3, 1, "Laptop", "Northwind", true, 2),
                NewOrder(3, 1, "Laptop", "Northwind", false, 1),
                NewOrder(3, 2, "Laptop", "Northwind", false, 5),
                NewOrder(3, 2, "Phone", "Fabrikam", true, 8),
                NewOrder(4, 5, "Laptop", "Northwind", true, 3)
            });
            controller.SaveSalesData(salesFile, new List<SalesStatus>()
            {
                new SalesStatus() { Date = new DateTime(2026, 3, 1), Product = "Laptop", Completed = 4, InvalidOrders = 1, InOrder = 2, Returns = 3 },
                new SalesStatus() { Date = new DateTime(2026, 4, 1), Product = "Phone", Completed = 1 }
            });
        }

        /// <summary>
        /// Laptops cost 100 a unit and everything else 25, so for example 8 Laptop units come to
        /// 800.
        /// </summary>
        private static Order NewOrder(int month, int day, string product, string company, bool newCustomer, int units)
        {
            return new Order() { Date = new DateTime(2026, month, day), Product = product, Company = company, NewCustomer = newCustomer, Amount = product == "Laptop" ? 100 : 25, Units = units };
        }

        /// <summary>
        /// The JSON that MVC sends, with ' for " to keep the expected strings readable.
        /// </summary>
        private static string Json(JsonResult result)
        {
            return new JavaScriptSerializer().Serialize(result.Data).Replace('"', '\'');
        }

        [Fact]
        public void GetProductsGivesModelDataProducts()
        {
            Assert.Equal("['Laptop','Tablet','Phone','Monitor']", Json(new ProductController().GetProducts()));
        }

        [Fact]
        public void GetProductsRevenueGivesEachDayOfTheProductsMonth()
        {
            // Day 1 holds the two March 1 Laptop orders, 2 + 1 = 3 units, and day 2 holds the
            // 5-unit order. The April Laptop order is not in the result.
            Assert.Equal("[{'Day':'1','Amount':3,'Units':3,'Company':'Northwind','Product':'Laptop'},{'Day':'2','Amount':5,'Units':5,'Company':'Northwind','Product':'Laptop'}]",
                Json(new ProductController().GetProductsRevenue(3, "Laptop")));
        }

        [Fact]
        public void GetCategoryRevenueGivesEachCompanyOfTheMonth()
        {
            // March Laptop units are 2 + 1 + 5 = 8, at 100 each that is 800. The single Phone
            // order has 8 units at 25, which is 200.
            Assert.Equal("[{'Company':'Northwind','Amount':800,'Units':8,'Product':'Laptop'},{'Company':'Fabrikam','Amount':200,'Units':8,'Product':'Phone'}]",
                Json(new ProductController().GetCategoryRevenue(3, "Laptop")));
        }

        [Fact]
        public void GetCustomerRatioDropsAProductWithOnlyNewCustomers()
        {
            // March Laptop has one new-customer order and two returning ones, counted as orders,
            // not units. The Phone order is new-customer only.
            Assert.Equal("[{'Product':'Laptop','NewCustomer':1,'OldCustomer':2}]", Json(new ProductController().GetCustomerRatio(3)));
        }

        [Fact]
        public void GetSelectedProductSaleGivesProductAndAllRevenue()
        {
            // 800 is March Laptop revenue and 1000 is 800 plus the 200 of Phone.
            Assert.Equal("[800,1000]", Json(new ProductController().GetSelectedProductSale(3, "Laptop")));
        }

        [Fact]
        public void GetOrderStatusRatioGivesTheFourCounts()
        {
            // The four values are those of the saved March Laptop status.
            Assert.Equal("[{'Key':'Completed','Value':4},{'Key':'Invalid','Value':1},{'Key':'InOrder','Value':2},{'Key':'Total Returns','Value':3}]",
                Json(new ProductController().GetOrderStatusRatio(3, "Laptop")));
        }

        [Fact]
        public void GetOrderStatusRatioIsEmptyWithoutAStatusInThatMonth()
        {
            // The only Phone status is dated April.
            Assert.Equal("[]", Json(new ProductController().GetOrderStatusRatio(3, "Phone")));
        }

        [Fact]
        public void GetSalesRatioGivesEachProductsPercent()
        {
            // 800 of the 1000 total is 80 percent and 200 is 20, with 8 units each.
            Assert.Equal("[{'Product':'Laptop','Amount':80,'Units':8},{'Product':'Phone','Amount':20,'Units':8}]", Json(new ProductController().GetSalesRatio(3)));
        }
    }
}
