/*
 * Public pages of the store: the home page, sign-up and sign-in, feedback, and product search.
 * Index loads all categories and products into the session, where the customer pages later read
 * them. Authentication compares the name and password with every stored user and, on a match,
 * stores the user id and a zero cart counter in the session. It then sends Admin-role users to the
 * admin area and everyone else to the customer area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using GroceryStore.Models;

namespace GroceryStore.Controllers
{
    public class HomeController : Controller
    {
        private ProductRepository pr = new ProductRepository();
        private UserRepository ur = new UserRepository();
        private CategoryRepository cr = new CategoryRepository();
        private FeedbackRepository fr = new FeedbackRepository();
        private QueryRepository Qr = new QueryRepository();
        private int count;
        // GET: Home
        public ActionResult Index()
        {
            GCStoreDataContext d = new GCStoreDataContext();
            List<Category> c = d.Categories.ToList();
            Session["Category"] = c;
            List<Product> p = d.Products.ToList();
            Session["Product"] = p;
            
            return View();
        }
// Check User
        public JsonResult CheckUser(string Name)
        {
            // Becomes true when any stored user has exactly this name by ordinary string equality;
            // all users are loaded and compared in memory, and the answer is returned as JSON with
            // GET allowed.
            bool exists = false;
            GCStoreDataContext d = new GCStoreDataContext();
            List<User> u = d.Users.ToList();
            foreach (User u1 in u)
            {
                if (u1.Name == Name) { exists = true; }
            }
             return Json(exists, JsonRequestBehavior.AllowGet);
        }
 
        public JsonResult getComment()
        {
            GCStoreDataContext d = new GCStoreDataContext();
            List<Feedback> f = d.Feedbacks.ToList();
            return Json(f, JsonRequestBehavior.AllowGet);
        }

        public ActionResult About()
        {

           return View();
        }
        public ActionResult Contact()
        {
            return View();
        }

        public ActionResult SignIn()
        {
            return View();
        }

        public ActionResult SignUp()
        {

            return View();
        }


        /// <summary>
        /// Role is excluded from binding, so a sign-up form cannot set it; Authentication sends
        /// only users whose Role is "Admin" to the admin area.
        /// </summary>
        public ActionResult Register([Bind(Exclude = "Role")] User u)
        {
            GCStoreDataContext dc = new GCStoreDataContext();
            dc.Users.InsertOnSubmit(u);
            dc.SubmitChanges();
            return RedirectToAction("Index");
            
        }

        public ActionResult Authentication(string Name, string Password)
        {
            // The counter has to exist before Shopping casts it to int; nothing in this class
            // assigns count, so it is 0.
            Session["cartcount"] = count;
            List<User> u = ur.getAllUser();
            foreach (User u1 in u)
            {
                // The first user whose name and password both match is signed in; with no match,
                // the sign-in view is shown again.
                if ((u1.Name == Name) && (u1.Password == Password))
                {
                    Session["user"] = u1.Id;
                    if (u1.Role == "Admin")
                    {
                        return Redirect("/Admin/Index");
                   }
                    return Redirect("/Customer/Index");
                }
            }
            return View("SignIn");

        }
//Feedback
        public ActionResult Feedback()
        {

            GCStoreDataContext db = new GCStoreDataContext();
            List<Feedback> ff = fr.getFeedback();
            return View(ff);
        }
        public ActionResult ViewFeedback()
        {
           

                GCStoreDataContext db = new GCStoreDataContext();
                return View(fr.getFeedback());
           }


        public ActionResult addFeedback(Feedback f)
        {

            fr.saveFeedback(f);
            return RedirectToAction("Feedback");
        }

        public ActionResult Queries()
        {
            GCStoreDataContext db = new GCStoreDataContext();
            return View(fr.getFeedback());
        }
        public ActionResult Search(string product)
        {
            pr.getAllProductN(product);
            List<Product> p = pr.getAllProductN(product);
            return View(p);
        }
        public ActionResult SearchP(int min, int max)
        {
            // Swaps reversed bounds, so min 50 and max 10 search from 10 to 50.
            if (min > max)
            {
                int i = 0;
                i = min;
                min = max;
                max = i;
            }
            GCStoreDataContext db = new GCStoreDataContext();
            List<Product> p = pr.getAllProductP(min,max);
            return View(p);
        }

    }
}
