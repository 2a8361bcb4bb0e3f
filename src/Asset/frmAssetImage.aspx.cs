/*
 * Uploads an image for an asset code and serves the page's script with asset code suggestions and
 * stored image records. lnkUpload_Click checks that the file's extension is claimed by an
 * installed image decoder and saves the file under ~/AssetImages with a unique name. It then
 * records the image's virtual path with the remarks and user, and tells the browser to reload the
 * asset's images. The two static web methods are called from page script: one returns asset code
 * suggestions, the other returns image records as JSON.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Reflection;
using System.Web.Services;
using System.Collections.Generic;
using DataAccess.BAL;
using Newtonsoft.Json;
using AssetMobileApplication.BLL.Master;

namespace AssetMobileApplication.Asset
{
    public partial class frmAssetImage : System.Web.UI.Page
    {
        string sSelect = "--Select--";
        string sFormName = "frmAssetImage";
        bool bStatus;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void lnkUpload_Click(object sender, EventArgs e)
        {
            string setpath = "";
            string imgpath = "";
            string dirPath = "";
            bStatus = false;
            try
            {
               
                // There are three cases: a file whose extension no decoder claims is refused, any
                // other file is saved, and no file at all gives a prompt.
                if (fuimage.HasFile && !IsImageFileName(Path.GetFileName(fuimage.FileName)))
                {
                    JSAlert.Show("Please Select an Image File");
                }
                else if (fuimage.HasFile)
                {
                    dirPath = "~/AssetImages";
                    // Each upload gets a name of its own, so an image of the same file name
                    // does not replace one already stored for this or another asset.
                    string sFileName = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(fuimage.FileName);
                    
                    // Server.MapPath turns the virtual folder into a disk path for SaveAs, while
                    // imgpath keeps the virtual form for the stored record.
                    setpath = Path.Combine(Server.MapPath(dirPath), sFileName);
                    
                    fuimage.SaveAs(setpath);
                    imgpath = dirPath + "/" + sFileName;
                    // Session["UserName"] must be set; if it is missing, the call throws and the
                    // catch shows the message.
                    bStatus = AssetMobileApplication.BLL.Master.clsAssetDetails.fncSaveAssetImage(txtAssetCode.Text.Trim(), imgpath, txtRemarks.Text.Trim(), Session["UserName"].ToString().Trim());
                    if (bStatus)
                    {
                        // After a save, the asset code box becomes read-only so further uploads go
                        // to the same asset, and only the remarks are cleared.
                        txtAssetCode.Attributes.Add("readonly", "readonly"); txtRemarks.Text = "";
                        JSAlert.Show("Asset Image Saved Successfully..!");
                    }
                }
                else
                {
                    JSAlert.Show("Please Select File");
                }
                // This runs after every branch, so the page script reloads the image list for the
                // current asset code even when nothing was saved.
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "GetAssetImages('" + txtAssetCode.Text.Trim() + "');", true);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message); DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        private static bool IsImageFileName(string fileName)
        {
            string sExt = Path.GetExtension(fileName);
            if (string.IsNullOrEmpty(sExt))
                return false;
            // Each decoder lists patterns such as "*.BMP;*.DIB"; each pattern is split on ';' and
            // its extension is compared with the file's, ignoring case, so "photo.bmp" matches
            // ".BMP".
            return ImageCodecInfo.GetImageDecoders().Any(c => (c.FilenameExtension ?? "").Split(';')
                .Any(p => string.Equals(Path.GetExtension(p.Trim()), sExt, StringComparison.OrdinalIgnoreCase)));
        }
        [WebMethod]
        public static string[] SearchAssetCodeForAssetImage(string prefix)
        {
            DataTable dtData = new DataTable();
            List<string> data = new List<string>();
            try
            {
                dtData = clsAssetDetails.fncSearchAssetCodeForAssetImage("SearchAsset", prefix);
                for (int i = 0; i <= dtData.Rows.Count - 1; i++)
                {
                    // Each suggestion is the trimmed code twice, joined by '|'.
                    data.Add(string.Format("{0}", dtData.Rows[i]["AssetCode"].ToString().Trim()) + "|" + string.Format("{0}", dtData.Rows[i]["AssetCode"].ToString().Trim()));
                };
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message); DBAccess.clsErrorLog.ErrIns.WriteLog("frmAssetImage", MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {  dtData?.Dispose();
            }
            return data.ToArray();
        }
        [WebMethod]
        public static string GetAssetImageDetails(string Mode, string AssetCode)
        {
            DataTable dtData = new DataTable();
            string json = string.Empty;
            
            try
            {
                dtData = clsAssetDetails.fncGetAllAssetImage(Mode, AssetCode);
                // Json.NET writes the table as an array of objects, one per row keyed by column
                // name; on failure the empty string is returned instead.
                json = JsonConvert.SerializeObject(dtData);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message); DBAccess.clsErrorLog.ErrIns.WriteLog("frmAssetImage", MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {  dtData?.Dispose();
            }
            return json;
          
        }
    }
}
