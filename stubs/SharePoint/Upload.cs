// Stands in for SharePoint's upload page of a document library ({web URL}/_layouts/Upload.aspx?List={list id},
// registered in web.config): a form with a file field; the file posted by a user who may add items becomes an item of the
// library of that web (FileLeafRef its name, FileRef its server-relative URL, its bytes kept with it), then the browser
// goes to "Source" or the web.
using System;
using System.IO;
using System.Web;

namespace Microsoft.SharePoint.WebPartPages
{
    public class UploadPage : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string path = context.Request.Path;
            SPWeb web = new SPSite().OpenWeb(path.Substring(0, path.IndexOf("/_layouts/", StringComparison.OrdinalIgnoreCase) + 1));
            SPList list = web.Lists[new Guid(context.Request.QueryString["List"])];
            if (!list.DoesUserHavePermissions(SPBasePermissions.AddListItems)) throw new HttpException(403, "Erişim reddedildi.");
            HttpPostedFile file = context.Request.Files["file"];
            if (file != null && file.FileName.Length > 0)
            {
                string name = Path.GetFileName(file.FileName);
                SPListItem item = list.Items.Add();
                item["FileLeafRef"] = name;
                item["FileRef"] = list.RootFolder.ServerRelativeUrl + "/" + name;
                item.FileContent = new BinaryReader(file.InputStream).ReadBytes(file.ContentLength);
                item.Update();
                context.Response.Redirect(context.Request.QueryString["Source"] ?? web.ServerRelativeUrl);
                return;
            }
            context.Response.Write("<!DOCTYPE html>\n<html>\n<head><title>" + HttpUtility.HtmlEncode(list.Title) + "</title></head>\n<body>\n"
                + "<form method=\"post\" enctype=\"multipart/form-data\">\n<input type=\"file\" name=\"file\" />\n<input type=\"submit\" value=\"Yükle\" />\n</form>\n</body>\n</html>\n");
        }
    }
}
