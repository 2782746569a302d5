/*
 * Carries a vendor's first name, last name, email and numeric id as public fields.
 */
using Utility;

namespace GroceryStore.Common
{   
    public class VendorProfile
    {
        public string firstName;
        public string lastName;
        public string emailid;
        public int Vendorid;

        public VendorProfile() { }
    }
}
