/*
 * Plain data holder for an admin; pages cast Session["super"] to it.
 */
namespace GroceryStore.Common
{
    public class AdminProfile
    {
        public string FullName;

        public string loginId;

        public int adminId;

        public string email;
    }
}
