// Stand-in for the AjaxControlToolkit library (not served by NuGet): only the controls the pages use,
// rendered as plain server controls.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>The page's script manager: the framework's own ScriptManager does the work.</summary>
    public class ToolkitScriptManager : ScriptManager
    {
    }

    /// <summary>Shows the panel named by PopupControlID as a popup once Show() is called.</summary>
    public class ModalPopupExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }
        public string CancelControlID { get; set; }

        bool Shown
        {
            get { return (bool)(ViewState["Shown"] ?? false); }
            set { ViewState["Shown"] = value; }
        }

        public void Show() { Shown = true; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Control popup = NamingContainer.FindControl(PopupControlID);
            if (popup is WebControl)
            {
                ((WebControl)popup).Style["display"] = Shown ? "block" : "none";
            }
            Shown = false;
        }
    }
}

namespace AjaxControlToolkit.HTMLEditor
{
    /// <summary>A rich text editor: a multi-line text box whose text is the Content.</summary>
    public class Editor : TextBox
    {
        public Editor() { TextMode = TextBoxMode.MultiLine; }

        public string Content
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
