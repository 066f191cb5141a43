/*
 * Serves product sales figures as JSON, computed from order and sales-status lists that are static
 * and so shared by every controller instance. The constructor fills those lists once, under a
 * lock: from the two XML files in App_Data when both exist, otherwise from ModelData, after which
 * it writes both files. Each JSON action first stores its month, and often its product, in
 * SelectedMonth and SelectedProduct. The properties it then reads, such as TotalSales and
 * NewCustomerAdded, filter the lists by those values, so the assignments must come first.
 */
using ProductDashboardMVC.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Xml.Serialization;

namespace ProductDashboardMVC.Controllers
{
    public class ProductController : Controller
    {
        private string _ordersdata = String.Empty;
        private string _salesdata = String.Empty;
        private string _productsdata = String.Empty;
        /// <summary>
        /// Stays 0 until an action sets it; no DateTime has month 0, so every month filter matches
        /// nothing and the sums come out 0.
        /// </summary>
        private int selectedMonth = 0;
        /// <summary>
        /// Static, yet each constructor replaces it with a new ModelData; GetProducts uses
        /// whichever instance was assigned last.
        /// </summary>
        private static ModelData model;
        private string selectedProduct = String.Empty;
        private double selectedProductSales = 0;
        /// <summary>
        /// Used by SaveOrdersData and GetOrdersData; the one below serves the SalesStatus list in
        /// the same way.
        /// </summary>
        XmlSerializer ordersSerializer = new XmlSerializer(typeof(List<Order>));
        XmlSerializer salesStatusSerializer = new XmlSerializer(typeof(List<SalesStatus>));


        /// <summary>
        /// Empty lists mean "not loaded yet" to the constructor's check.
        /// </summary>
        private static List<Order> orders = new List<Order>();
        private static List<SalesStatus> sales = new List<SalesStatus>();
        private static readonly object dataLock = new object();

        public ProductController()
        {
            _ordersdata = AppDomain.CurrentDomain.BaseDirectory + "//App_Data//ordersdata.xml";
            _salesdata = AppDomain.CurrentDomain.BaseDirectory + "//App_Data//salesdata.xml";
            // Assigned before the lock, so GetProducts has a model even when the constructor
            // returns early.
            model = new ModelData();
            // First requests may come at once: one at a time fills the lists and writes the files.
            lock (dataLock)
            {
                //  If there is already data
                if (orders.Count > 0 && sales.Count > 0)
                {
                    // Both lists already hold data. If only one of them has items, the else branch
                    // reloads both.
                    return;
                }
                else
                {
                    //  Check if xml is already saved
                    if (System.IO.File.Exists(_ordersdata) && System.IO.File.Exists(_salesdata))
                    {
                        // A file that cannot be deserialized makes this throw out of the
                        // constructor.
                        orders = GetOrdersData(_ordersdata);
                        sales = GetSalesData(_salesdata);
                    }
                    else
                    {
                        orders = model.GetOrders();
                        // Sales status is derived from the orders, so the orders must be built
                        // first.
                        sales = model.GetSalesStatus(orders);
                        // Saved when either file is missing, so both files are written anew.
                        SaveOrdersData(_ordersdata, orders);
                        SaveSalesData(_salesdata, sales);
                    }
                }
            }
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Product()
        {
            return View();
        }

        /// <summary>
        /// Filters to one product in one month and groups by day of the month. A day's Amount is
        /// its revenue divided by 100 and rounded: a day totalling 250 gives 2.5, which Math.Round
        /// takes to the even 2. Company and Product are taken from the day's first order.
        /// </summary>
        public JsonResult GetProductsRevenue(int SelMonth, string SelProduct)
        {
            SelectedMonth = SelMonth;
            SelectedProduct = SelProduct;
            var prodSales = orders.Where(order => order.Date.Month == SelMonth && order.Product == SelProduct)
                .GroupBy(order => order.Date.Day)
                .Select(grpOrder => new SalesUnits()
                {
                    Day = grpOrder.First().Date.Day.ToString(),
                    Amount = Math.Round(grpOrder.Sum(x => x.Amount * x.Units) / 100),
                    Units = grpOrder.Sum(x => x.Units),
                    Company = grpOrder.First().Company,
                    Product = grpOrder.First().Product
                });

            // ToList runs the deferred query here, against the static list.
            return Json(prodSales.ToList(), JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetProducts()
        {
            return Json(model.GetProduct(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Groups the month's orders by company, summing revenue and units. Product is taken from
        /// the first order in each company group.
        /// </summary>
        public JsonResult GetCategoryRevenue(int SelMonth, string SelProduct)
        {
            SelectedMonth = SelMonth;

            var prodSales = orders.Where(order => order.Date.Month == SelectedMonth)
                .GroupBy(order => order.Company)
                .Select(grpOrder => new ProductRevenue()
                {
                    Company = grpOrder.First().Company,
                    Amount = grpOrder.Sum(x => x.Amount * x.Units),
                    Units = grpOrder.Sum(x => x.Units),
                    Product = grpOrder.First().Product
                });          

            return Json(prodSales.ToList(), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Counts the month's new-customer orders per product. Because of the earlier OrderBy,
        /// GroupBy yields products in the order of their first order date. Each read of the
        /// property runs the query again.
        /// </summary>
        public IEnumerable NewCustomerAdded
        {
            get
            {
                var newCustomers = orders.Where(order => order.NewCustomer && order.Date.Month == SelectedMonth)
                    .OrderBy(order => order.Date)
                    .GroupBy(order => order.Product)
                        .Select(grpOrders => new KeyValuePair<string, double>
                            (grpOrders.First().Product, grpOrders.Count()));

                return newCustomers.ToList();
            }
        }

        /// <summary>
        /// Same as NewCustomerAdded, but for orders whose NewCustomer flag is false.
        /// </summary>
        public IEnumerable ExistingCustomers
        {
            get
            {
                var existingCustomers = orders.Where(order => !order.NewCustomer
                     && order.Date.Month == SelectedMonth)
                    .OrderBy(order => order.Date)
                    .GroupBy(order => order.Product)
                        .Select(grpOrders => new KeyValuePair<string, double>
                            (grpOrders.First().Product, grpOrders.Count()));

                return existingCustomers.ToList();
            }
        }

        /// <summary>
        /// Pairs each product's new and existing counts. A product is listed only when it has both
        /// kinds of order that month: with A at 2 new and 5 existing, and B at 1 new and none
        /// existing, only A is returned, as NewCustomer 2 and OldCustomer 5.
        /// </summary>
        public JsonResult GetCustomerRatio(int SelMonth)
        {
            List<Customers> customerList = new List<Customers>();
            SelectedMonth = SelMonth;
            foreach (KeyValuePair<string, double> newCustomer in NewCustomerAdded)
            {
                // ExistingCustomers is a property, so its query runs again for every new-customer
                // product. The break stops the search at the first matching key.
                foreach (KeyValuePair<string, double> existingCust in ExistingCustomers)
                {
                    if (existingCust.Key == newCustomer.Key)
                    {
                        Customers cust = new Customers();
                        cust.Product = newCustomer.Key;
                        cust.NewCustomer = newCustomer.Value;
                        cust.OldCustomer = existingCust.Value;
                        customerList.Add(cust);
                        break;
                    }
                }
            }
            return Json(customerList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Revenue (Amount times Units) of SelectedProduct in SelectedMonth; 0 when no order
        /// matches.
        /// </summary>
        private double SelectedProductSales
        {
            get
            {
                return orders.Where(order => order.Product == SelectedProduct
                    && order.Date.Month == SelectedMonth).Select(order => order.Amount * order.Units).Sum();
            }
        }

        public JsonResult GetSelectedProductSale(int SelMonth, string SelProduct)
        {
            SelectedMonth = SelMonth;
            SelectedProduct = SelProduct;
            // Returns a two-element array: the product's revenue first, then the whole month's
            // revenue. Both read the fields assigned just above.
            return Json(new double[] { SelectedProductSales, TotalSales }, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetOrderStatusRatio(int SelMonth, string SelProduct)
        {
            SelectedMonth = SelMonth;
            SelectedProduct = SelProduct;
            // Every matching row shares one month, so the grouping gives at most one group.
            // FirstOrDefault returns null when there are no rows, and the action then returns an
            // empty list.
            var statusSales = sales.Where(sale => sale.Product == SelectedProduct && sale.Date.Month == SelectedMonth)
                                    .GroupBy(sale => sale.Date.Month)
                                    .Select(grpSales => new { CompletedOrders = grpSales.Sum(x => x.Completed),
                                        InvalidOrders = grpSales.Sum(x => x.InvalidOrders),
                                        InOrder = grpSales.Sum(x => x.InOrder),
                                        TotalReturns = grpSales.Sum(x => x.Returns) })
                                    .FirstOrDefault();
            List<KeyValuePair<string, double>> dataList = new List<KeyValuePair<string, double>>();
            if(statusSales != null)
            {
                dataList.Add(new KeyValuePair<string, double>("Completed", statusSales.CompletedOrders));
                dataList.Add(new KeyValuePair<string, double>("Invalid", statusSales.InvalidOrders));
                dataList.Add(new KeyValuePair<string, double>("InOrder", statusSales.InOrder));
                dataList.Add(new KeyValuePair<string, double>("Total Returns", statusSales.TotalReturns));
            }
                
            return Json(dataList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Gives each product's share of the month's revenue as a whole-number percentage. A
        /// product with 300 of 1200 gets 25. TotalSales is evaluated again for each group. A month
        /// without orders produces no groups, so the division never runs.
        /// </summary>
        public JsonResult GetSalesRatio(int SelMonth)
        {
            SelectedMonth = SelMonth;
            var prodSales = orders.Where(order => order.Date.Month == SelectedMonth)
                .GroupBy(order => order.Product)
                .Select(grpOrder => new
                {
                    Product = grpOrder.First().Product,
                    Amount = Math.Round((grpOrder.Sum(x => x.Amount * x.Units) / TotalSales) * 100),
                    Units = grpOrder.Sum(x => x.Units)
                }).ToList();

            return Json(prodSales, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// For a month with no orders both sums are 0, and the double division yields NaN.
        /// </summary>
        public double SalesPercentage
        {
            get
            {
                return (SelectedProductSales / TotalSales) * 100;
            }
        }

        /// <summary>
        /// Revenue of all products in SelectedMonth, summed as Amount times Units.
        /// </summary>
        public double TotalSales
        {
            get
            {
                return orders.Where(order => order.Date.Month == SelectedMonth).Select(order => order.Amount * order.Units).Sum();
            }
        }

        public int SelectedMonth
        {
            get
            {
                return selectedMonth;
            }
            set
            {
                selectedMonth = value;
            }
        }

        public string SelectedProduct
        {
            get
            {
                return selectedProduct;
            }
            set
            {
                selectedProduct = value;
            }
        }

        public void SaveOrdersData(string fileName, List<Order> orderList)
        {
            // File.Create replaces any existing file, so each save rewrites the whole list.
            using (var stream = System.IO.File.Create(fileName))
            {
                ordersSerializer.Serialize(stream, orderList);
            }
        }

        public List<Order> GetOrdersData(string fileName)
        {
            using (var stream = System.IO.File.OpenRead(fileName))
            {
                // The cast matches the type the serializer was built for, List<Order>.
                return (List<Order>)ordersSerializer.Deserialize(stream);
            }
        }
        public void SaveSalesData(string fileName, List<SalesStatus> salesList)
        {
            using (var stream = System.IO.File.Create(fileName))
            {
                salesStatusSerializer.Serialize(stream, salesList);
            }
        }

        public List<SalesStatus> GetSalesData(string fileName)
        {
            using (var stream = System.IO.File.OpenRead(fileName))
            {
                // Same as GetOrdersData, but for the sales-status file and serializer.
                return (List<SalesStatus>)salesStatusSerializer.Deserialize(stream);
            }
        }

    }
}
