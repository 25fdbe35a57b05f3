// Stand-in for the AjaxControlToolkit, which NuGet does not serve here. It holds only the members
// the pages use: a modal popup that shows and hides a panel, and a file upload that posts the
// chosen file with the form and raises UploadedComplete.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Keeps the popup panel hidden until its target is clicked in the browser or Show() runs in
    /// this request; Hide(), the cancel control or any later postback hides it again.
    /// </summary>
    public class ModalPopupExtender : Control
    {
        private bool shown;

        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }
        public string CancelControlID { get; set; }

        public void Show() { shown = true; }
        public void Hide() { shown = false; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            WebControl popup = (WebControl)NamingContainer.FindControl(PopupControlID);
            popup.Style["display"] = shown ? "block" : "none";
            popup.Style["position"] = "fixed";
            popup.Style["top"] = "10%";
            popup.Style["left"] = "20%";
            popup.Style["background-color"] = "white";
            popup.Style["border"] = "1px solid gray";
            popup.Style["padding"] = "10px";
            string script = "document.getElementById('" + popup.ClientID + "').style.display='{0}';return false;";
            ((WebControl)NamingContainer.FindControl(TargetControlID)).Attributes["onclick"] = string.Format(script, "block");
            if (!string.IsNullOrEmpty(CancelControlID))
            {
                ((WebControl)NamingContainer.FindControl(CancelControlID)).Attributes["onclick"] = string.Format(script, "none");
            }
        }
    }

    public class AsyncFileUploadEventArgs : EventArgs
    {
        public AsyncFileUploadEventArgs(string fileName) { FileName = fileName; }

        public string FileName { get; private set; }
    }

    /// <summary>
    /// A file input that submits the form as soon as a file is chosen. A full postback carries
    /// the file; the control then raises UploadedComplete, and SaveAs writes that file.
    /// </summary>
    public class AsyncFileUpload : WebControl, IPostBackDataHandler
    {
        private HttpPostedFile postedFile;

        public event EventHandler<AsyncFileUploadEventArgs> UploadedComplete;

        public void SaveAs(string fileName)
        {
            postedFile.SaveAs(fileName);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
            Page.Form.Enctype = "multipart/form-data";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute("onchange", "this.form.submit();");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            postedFile = Page.Request.Files[UniqueID];
            return postedFile != null && postedFile.ContentLength > 0;
        }

        public void RaisePostDataChangedEvent()
        {
            if (UploadedComplete != null)
            {
                UploadedComplete(this, new AsyncFileUploadEventArgs(postedFile.FileName));
            }
        }
    }
}
