using System.Web;

namespace GroceryStore.Common
{
    public class UserProfile
    {
        /// <summary>
        /// First Name 
        /// </summary>
        public string firstName;

        /// <summary>
        /// Last Name 
        /// </summary>
        public string lastName;

        /// <summary>
        /// User Id 
        /// </summary>
        public string userId;

        /// <summary>
        /// Customer Id 
        /// </summary>
        public int custid;

         /// <summary>
        /// Email 
        /// </summary>
        public string email;

    }
}
