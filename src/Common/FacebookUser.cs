/*
 * Plain data holders for a user's profile fields, each property simply reading and writing its own
 * private backing field.
 */
using System;
using System.Web;
using System.Web.Script.Serialization;

namespace GroceryStore.Common
{
    public class FacebookUser
    {
        private String _id;
        private String _name;
        private String _userName;
        private String _pictureUrl;
        private String _email;
        /// <summary>
        /// The birthday is held as a string, with no parsing or validation.
        /// </summary>
        private String _birthDay;
        private FaceBookEntity _location;
        public String Id { get { return _id; } set { _id = value; } }
        public String Name { get { return _name; } set { _name = value; } }
        public String UserName { get { return _userName; } set { _userName = value; } }
        public String PictureUrl { get { return _pictureUrl; } set { _pictureUrl = value; } }
        public String Email { get { return _email; } set { _email = value; } }
        public String BirthDay { get { return _birthDay; } set { _birthDay = value; } }
        /// <summary>
        /// Location stays null until it is assigned.
        /// </summary>
        public FaceBookEntity Location { get { return _location; } set { _location = value; } }

    }

    /// <summary>
    /// Holds only an email string and is used as the nested type of FacebookUser.Location.
    /// </summary>
    public class FaceBookEntity
    {
        private string _email;
        public string email { get { return _email; } set { _email = value; } }
    }

}
