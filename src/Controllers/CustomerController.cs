/*
 * Customer shopping flow: browsing products, a cart kept in the session, checkout into sales
 * records, queries to the store and profile edits. The session holds the state: "user" is the
 * signed-in id, "Product" is the list Index shows, "cart" is a list of Item, and "cartcount"
 * counts the units added. Inbox, Total and Shopping cast these entries directly, so sign-in must
 * store "user" and "cartcount" before they run. Total turns the cart into a Sale with
 * LineOfProduct rows and then empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GroceryStore.Models;

namespace GroceryStore.Controllers
{
    public class CustomerController : Controller
    {
        private ProductRepository pr = new ProductRepository();
        private UserRepository ur = new UserRepository();
        private CategoryRepository cr = new CategoryRepository();
        private FeedbackRepository fr = new FeedbackRepository();
        private QueryRepository Qr = new QueryRepository();

        public ActionResult Index()
        {
            
            // Shows whichever list was stored last: all products after the home page, or one
            // category after Category; if neither has run, the view gets null.
            List<Product> p = (List<Product>)Session["Product"];
            return View(p);

        }

        public ActionResult Inbox()
        {

            int i = (int)Session["user"];
            GCStoreDataContext db = new GCStoreDataContext();
            // The session user's queries come from the repository; the cast throws if nobody is
            // signed in.
            List<Query> a =Qr.UserQuery(i);
            return View(a);
        }

        public ActionResult Query()
        {
            return View();
        }

        public ActionResult QueryR(Query q)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            Qr.saveQuery(q);
            return RedirectToAction("Query", "Customer");
        }
        
        /// <summary>
        /// Checks out the cart: for each line it checks and lowers stock, builds a line record and
        /// adds to the total, then saves the sale and all of its lines in one SubmitChanges.
        /// </summary>
        public ActionResult Total()
        {
            Decimal total = 0;
            GCStoreDataContext dc = new GCStoreDataContext();
            List<GroceryStore.Models.Sale> s = dc.Sales.ToList();
            // The new sale's line records are tagged with this count plus one, so with 4 sales
            // stored each line gets SId 5.
            int c = s.Count();
         
            List<Item> l = (List<Item>)Session["cart"];
            // With no cart there is nothing to buy, so the customer goes back to the product page.
            if (l == null) return RedirectToAction("Index", "Customer");
            Models.Sale s1 = new Models.Sale();
            int u = (int)Session["user"];
            s1.Id =u;
            s1.Date = DateTime.Now;
            {


                foreach (Item i in l)
                {
                    Product p1 = dc.Products.First(m => m.PId == i.p.PId);
                    // If any line asks for more than is in stock, the method returns before
                    // SubmitChanges, so none of this checkout's stock changes, lines or sale are
                    // saved.
                    if (p1.Qty < i.Qty) return RedirectToAction("Index", "Customer");
                    p1.Qty = p1.Qty - i.Qty;
                    Models.LineOfProduct p = new Models.LineOfProduct();
                    p.PId = i.p.PId;
                    p.PName = i.p.PName;
                    p.Qty = i.Qty;
                    // Example: 3 units at 2.50 give a subtotal of 7.50, which is added to the
                    // running total.
                    p.Subtotal = i.p.Price * i.Qty;
                    total = total + p.Subtotal;
                    p.SId = c + 1;
                    dc.LineOfProducts.InsertOnSubmit(p);
                }

            }
            s1.Total = total;
            dc.Sales.InsertOnSubmit(s1);
            dc.SubmitChanges();
            List<Item> l1 = (List<Item>)Session["cart"];

            // The receipt view gets the cart list before the session entries are cleared for the
            // next order.
            ViewBag.Cart = l1;
            ViewBag.total = total;
            Session["cartcount"] = 0;
            Session["cart"] = null;
            Session["count"] = null;
            return View();
        }

        public ActionResult Category(int id)
        {

            GCStoreDataContext db = new GCStoreDataContext();



            // Products in the chosen category are copied into a list, so the session holds loaded
            // objects rather than a query; an unknown id gives an empty list.
            IQueryable<Product> p = db.Products.Select(a => a).Where(m => m.CId == id);
            List<Product> p1 = new List<Product>();
            if (p.Count() != 0)
            {
                foreach (Product p2 in p)
                {
                    p1.Add(p2);
                }
            }
            Session["Product"] = null;
            Session["Product"] = p1;
            return RedirectToAction("Index", "Customer");

        }
        public ActionResult ViewProfile()
        {
            GCStoreDataContext db = new GCStoreDataContext();
            var p = db.Users.First(m => m.Id == (int)Session["user"]);
            return View(p);
        }

        public ActionResult EditProfile()
        {
            int u = (int)Session["user"];
            ur.getUser(u);
            GCStoreDataContext db = new GCStoreDataContext();
            var p = db.Users.First(m => m.Id == (int)Session["user"]);
            return View(p);
        }

        public ActionResult Edit(User u)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            // Id comes from the session and Role from the stored row, so the posted form can
            // change neither; the rest is saved through the repository.
            u.Id = (int)Session["user"];
            u.Role = db.Users.First(m => m.Id == u.Id).Role;
            ur.EditUser(u);
            return RedirectToAction("ViewProfile", "Customer");
        }

        public ActionResult SignOut()
        {


            // Clears the user and the cart entries, and resets cartcount to 0 rather than null
            // because Shopping casts it to int.
            Session["user"] = null;
            Session["cartcount"] = 0;
            Session["cart"] = null;
            Session["count"] = null;
            return RedirectToAction("Index", "Home");
        }


        /// <summary>
        /// Adds one unit of product i to the session cart. A missing cart is created with one Item,
        /// a matching line has its quantity raised, and otherwise a new line is appended; cartcount
        /// rises by one each time.
        /// </summary>
        public ActionResult Shopping(int i)
        {

            GCStoreDataContext dc = new GCStoreDataContext();
            bool found = false;
            decimal total = 0;
            if (Session["cart"] == null)
            {
                List<Item> l = new List<Item>();
                Product p = dc.Products.First(m => m.PId == i);
                Item it = new Item(p, 1);
                l.Add(it);
                int c = (int)Session["cartcount"];
                c++;
                Session["cartcount"] = c;
                Session["cart"] = l;
            }
            else
            {
                List<Item> l = (List<Item>)Session["cart"];
                foreach (Item it in l)
                {
                    if (i == it.p.PId)
                    {
                        found = true;
                        it.Qty += 1;
                        int c = (int)Session["cartcount"];
                        c++;
                        Session["cartcount"] = c;
                        break;
                    }
                }
                if (found == false)
                {
                    Product p = dc.Products.First(m => m.PId == i);
                    Item it = new Item(p, 1);
                    l.Add(it);
                    int c = (int)Session["cartcount"];
                    c++;
                    Session["cartcount"] = c;
                }
                Session["cart"] = l;
            }
            // Example: 2 units at 3.50 and 1 at 2.00 give a view total of 9.00.
            foreach (Item i1 in (List<Item>)Session["cart"])
            { total = total + (i1.p.Price * i1.Qty); }
            ViewBag.total = total;

            return View();
        }

}
}
