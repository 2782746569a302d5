/*
 * Plain property classes for a user profile: an id, display name, gender and object type, one
 * nested image holding a URL, and a list of emails, each with a value and a type.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;

namespace GroceryStore.Common
{
    public class googleProfile
    {

        public string Id { get; set; }
        public string DisplayName { get; set; }
        public Image Image { get; set; }
        public List<Email> Emails { get; set; }
        public string Gender { get; set; }
        public string ObjectType { get; set; }

    }

    public class Email
    {
        public string Value { get; set; }
        public string Type { get; set; }
    }

    public class Image
    {
        public string Url { get; set; }
    }
}
