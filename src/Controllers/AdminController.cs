/*
 * Admin pages for a grocery store built on a LINQ to SQL data context: adding and editing
 * categories and products, answering customer queries, reading feedback and editing the signed-in
 * user's profile. Most actions open their own GCStoreDataContext, load rows, copy posted fields
 * onto them, call SubmitChanges and then redirect to a listing page. Deletes go through the
 * repository fields instead. Profile actions read the user id from Session["user"], which sign-in
 * sets, and send the visitor home when it is absent. Category edits and deletes land on AddProduct
 * because that page lists the categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GroceryStore.Models;

namespace GroceryStore.Controllers
{
    public class AdminController : Controller
    {
        private ProductRepository pr = new ProductRepository();
        private UserRepository ur = new UserRepository();
        private CategoryRepository cr = new CategoryRepository();
        private FeedbackRepository fr = new FeedbackRepository();
        private QueryRepository Qr = new QueryRepository();
        /// <summary>
        /// Holds the id expected for the next product; add recomputes it before each use.
        /// </summary>
        private int c;

        public ActionResult Index()
        {
            
            return View();
        }

        public ActionResult AddCategory() {

            return View();
        }
        /// <summary>
        /// Inserts the posted category as model binding built it, then saves it before returning to
        /// the admin home page.
        /// </summary>
        public ActionResult AddC(Category c)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            db.Categories.InsertOnSubmit(c);
            db.SubmitChanges();
            return RedirectToAction("Index", "Admin");
        }


        public ActionResult Inbox()
        {
            GCStoreDataContext db = new GCStoreDataContext();
            List<Query> a = db.Queries.ToList();
            return View(a);
        }

        /// <summary>
        /// Saves an admin reply by loading the stored query with the posted QId and overwriting its
        /// question, reply and user fields with the posted values; First throws if no query has
        /// that QId.
        /// </summary>
        public ActionResult Sent(Query Q)
        {
            GCStoreDataContext db = new GCStoreDataContext();
           Query q= db.Queries.First(m => m.QId == Q.QId);
                q.Question = Q.Question;
                q.Reply = Q.Reply;
                q.UName = Q.UName;
                q.UId = Q.UId;
                db.SubmitChanges();
                return RedirectToAction("Index", "Admin");
        }
       
        /// <summary>
        /// Loads one query by id so its reply form can be shown; an unknown id makes First throw.
        /// </summary>
        public ActionResult ReplyR(int id)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            Query q = db.Queries.First(m => m.QId == id);
            return View(q);
        }

        public ActionResult ViewProducts()
        {
            GCStoreDataContext db = new GCStoreDataContext();
            List<Product> p = db.Products.ToList();
            return View(p);
        }

        public ActionResult ViewProfile()
        {
            GCStoreDataContext db = new GCStoreDataContext();
            // A missing entry means nobody is signed in, and checking it before the cast keeps
            // (int)Session["user"] from failing on null.
            if (Session["user"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            var p = db.Users.First(m => m.Id == (int)Session["user"]);
            return View(p);
        }

        public ActionResult EditProfile()
        {
            GCStoreDataContext db = new GCStoreDataContext();
            if (Session["user"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            var p = db.Users.First(m => m.Id == (int)Session["user"]);
            return View(p);
        }

        /// <summary>
        /// Updates the signed-in user's row, not the posted one: the row is found by the session
        /// id, and only name, password, phone and role are copied from the form, so any posted Id
        /// is ignored.
        /// </summary>
        public ActionResult Edit(User u)
        {
            GCStoreDataContext db = new GCStoreDataContext();

            if (Session["user"] == null)
            {
                return RedirectToAction("Index", "Home");
            }
            User p = db.Users.First(m => m.Id == (int)Session["user"]);
            p.Name = u.Name;
            p.Password = u.Password;
            p.PhoneNo = u.PhoneNo;
            p.Role = u.Role;
            db.SubmitChanges();
            return RedirectToAction("ViewProfile", "Admin");
        }

        public ActionResult EditProduct(int id)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            var p = db.Products.First(m => m.PId == id);
            return View(p);
        }

        /// <summary>
        /// Copies name, price, quantity, image path and category onto the stored product found by
        /// the posted PId; Brand and Amount keep their stored values.
        /// </summary>
        public ActionResult EditP(Product p1)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            Product p = db.Products.First(m => m.PId == p1.PId);
            p.PName = p1.PName;
            p.Price = p1.Price;
            p.Qty = p1.Qty;
            p.Path = p1.Path;
            p.CId = p1.CId;
            db.SubmitChanges();
            return RedirectToAction("ViewProducts", "Admin");
        }

        public ActionResult EditCategory(int id)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            var p = db.Categories.First(m => m.CId == id);
            return View(p);
        }

        public ActionResult EditC(Category p1)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            Category p = db.Categories.First(m => m.CId == p1.CId);
            p.CName = p1.CName;
            p.Desc = p1.Desc;
            p.CId = p1.CId;
            db.SubmitChanges();
            // Goes to AddProduct because that page receives the category list.
            return RedirectToAction("AddProduct", "Admin");
        }

        public ActionResult AddProduct()
        {
            GCStoreDataContext db = new GCStoreDataContext();
            List<Category> a = db.Categories.ToList();
            return View(a);
        }

        /// <summary>
        /// Builds a product from the posted fields and stores uploaded images under a name derived
        /// from the next expected product id.
        /// </summary>
        [HttpPost]
        public ActionResult add(String PName, String Brand, int Qty, decimal Price, string Amount, int CId)
        {
            GroceryStore.Models.GCStoreDataContext db = new Models.GCStoreDataContext();
            Product p = new Product();
            p.PName = PName;
            p.Brand = Brand;
            p.Price = Price;
            p.Qty = Qty;
            p.Amount = Amount;
            p.CId = CId;
            
           
           // Loads every product and takes the last one in the order returned; with no products
           // the next id counts from 0.
           Product lastProduct=db.Products.ToList().LastOrDefault();
           
            // Example: if the last product has PId 12, c is 13 and images are named
            // Img_P_13.<ext>; with an empty table c is 1.
            c = (lastProduct == null ? 0 : lastProduct.PId) + 1;
            string s = "Img_P_" + c + ".";
            for (int j = 0; j < Request.Files.Count; j++)
            {
                System.Web.HttpPostedFileBase f = Request.Files[j];
                string s1 = f.FileName;
                string s2 = s1.ToString();
                string[] n = s2.Split('.');
                // Skips files with no dot or whose last dot-separated part, lowercased, is not one
                // of the five image types, so photo.PNG passes while notes.txt and README do not.
                if (n.Length < 2 || !new[] { "jpg", "jpeg", "png", "gif", "bmp" }.Contains(n[n.Length - 1].ToLower()))
                {
                    continue;
                }
                string s3 = s + n[n.Length - 1];
                // MapPath turns the app-relative Images folder into a disk path. Every accepted
                // file shares the same base name, and Path keeps the one saved last; if no file is
                // accepted, Path is never assigned.
                f.SaveAs(Server.MapPath("~\\Images\\" + s3));
                p.Path = "/Images/" + s3;
            }
            db.Products.InsertOnSubmit(p);
            db.SubmitChanges();
            return RedirectToAction("Index", "Admin");

        }

        /// <summary>
        /// Deletion is handed to ProductRepository, and then the product list is shown again.
        /// </summary>
        public ActionResult deleteProduct(int id)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            pr.deleteProduct(id);
            return RedirectToAction("ViewProducts", "Admin");
        }

        public ActionResult deleteCategory(int id)
        {
            GCStoreDataContext db = new GCStoreDataContext();
            cr.deleteCategory(id);
            return RedirectToAction("AddProduct", "Admin");
        }

        public ActionResult ViewFeedback()
        {
            GCStoreDataContext db = new GCStoreDataContext();
            List<Feedback> a = db.Feedbacks.ToList();
            return View(a);
        }

        /// <summary>
        /// Session keys are matched without regard to case, so this clears the entry that sign-in
        /// stores as "user", and the profile actions then redirect home.
        /// </summary>
        public ActionResult Logout()
        {
            Session["User"] = null;
           return RedirectToAction("Index", "Home");
        }
    }
}
