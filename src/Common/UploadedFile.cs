/*
 * Holds upload sizes, counts and paths as static properties, so one copy is shared by every
 * request and every user in the application rather than kept per page or per session.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GroceryStore.Common
{
    /// <summary>
    /// Each property only reads or writes its private static backing field, with no checks. The
    /// ints start at 0 and the paths at null until some code assigns them, and requests that set
    /// the same property overwrite one another.
    /// </summary>
    public class UploadedFile
    {
        private static int _imageSize;
        public static int ImageFileSize
        {
            get { return UploadedFile._imageSize; }
            set { UploadedFile._imageSize = value; }
        }
       
        private static int _videoSize;
        public static int VideoFileSize
        {
            get { return UploadedFile._videoSize; }
            set { UploadedFile._videoSize = value; }
        }

        private static int _imgCount;
        public static int ImageCount
        {
            get { return UploadedFile._imgCount; }
            set { UploadedFile._imgCount = value; }
        }

        private static int _vidCount;
        public static int VideoCount
        {
            get { return UploadedFile._vidCount; }
            set { UploadedFile._vidCount = value; }
        }

        private static string _imagePath;
        public static string imgPath
        {
            get { return UploadedFile._imagePath; }
            set { UploadedFile._imagePath = value; }
        }

        private static string _vidPath;
        public static string vidPath
        {
            get { return UploadedFile._vidPath; }
            set { UploadedFile._vidPath = value; }
        }
    }
}
