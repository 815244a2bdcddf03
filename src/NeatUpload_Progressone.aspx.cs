/*
 * Renders a progress page for the upload named by the UploadID request value, normally opened as a
 * pop-up or dialog. Each load builds a new Progress object for that ID and fills the labels with a
 * status message, file name, speed and remaining time. While the upload is initializing or
 * running, a Refresh header makes the browser reload the page every three seconds. On completion
 * or error the Progress object is disposed and the window is set up to close. The cancel button
 * posts back to abort the upload.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class NeatUpload_Progressone : System.Web.UI.Page
{
    protected HtmlHead HEAD1;
    protected Label txt_progressinfo;
    protected Label txt_filename;
    protected Label txt_speed;
    protected Label txt_leftTime;
    protected Button btn_ok;
    protected Button btn_cancle;
    protected HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {

        // Starts disabled; only the completed branch enables it.
        btn_ok.Enabled = false;
        // Request's indexer searches the query string, form, cookies and server variables for
        // UploadID.
        Bestcomy.Web.Controls.Upload.Progress myprogress = new Bestcomy.Web.Controls.Upload.Progress(Request["UploadID"]);

        if ( myprogress.UploadStatus != Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.Error)
        {
            switch (myprogress.UploadStatus)
            {
                case Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.CompletedSuccessfully:
                    txt_progressinfo.Text = "上传任务已完成!";
                    break;
                case Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.Error:
                    txt_progressinfo.Text  ="有错误发生!";
                    break;
                case Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.Initializing:
                    txt_progressinfo.Text = "正在初始化上传任务...";
                    break;
                case Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.MovingFiles:
                    txt_progressinfo.Text = "上传即将完成,正在进行文件转储.";
                    break;
                case Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.ProcessingFormData:
                    txt_progressinfo.Text = "正在完成上传任务...";
                    break;
                case Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.Uploading:
                    txt_progressinfo.Text = "正在上传...";
                    break;
                default:
                    txt_progressinfo.Text = myprogress.UploadStatus.ToString();
                    break;


            }

            txt_filename.Text = HttpUtility.HtmlEncode(myprogress.FileName);
            // Kept in a field so the Percentage property can expose it.
            percentage = myprogress.Percent;

            if (myprogress.UploadStatus == Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.Initializing)
            {
                // Give the initializing upload a chance to get going.
                Response.AppendHeader("Refresh", "3");
            }
            else if (myprogress.UploadStatus == Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.CompletedSuccessfully)
            {
                // Replaces the file name shown above with the count of uploaded files.
                txt_filename.Text = myprogress.FileCount + "个文件已成功上传！";
                txt_speed.Text  = myprogress.GetFormatString(myprogress.Speed) + " / 秒";
                txt_leftTime.Text = "上传已完成";
                // Clean up
                myprogress.Dispose();

                btn_ok.Attributes.Add("onclick", "javascript:window.opener=self;window.close();return false;");
                btn_ok.Enabled = true;


            }
            else
            {

                txt_speed.Text  = myprogress.GetFormatString(myprogress.Speed) + " / 秒";
                txt_leftTime.Text = myprogress.LeftTime.ToString();
                // Each reload runs Page_Load again and reads fresh progress for the same UploadID.
                Response.AppendHeader("Refresh", "3");

               
            }

            if (myprogress.UploadStatus == Bestcomy.Web.Controls.Upload.Progress.UploadStatusEnum.CompletedSuccessfully)
            {
                btn_cancle.Attributes.Add("onclick", "javascript:window.opener=self;window.close();return false;");
            }
            else
            {
                // Before completion, cancel reloads the opener, taken from dialogArguments for a
                // modal dialog or window.opener otherwise. It returns true so the postback still
                // reaches btn_cancle_Click.
                btn_cancle.Attributes.Add("onclick", "javascript:var win=null;if(window.dialogArguments==undefined){win=window.opener;}else{win=dialogArguments;}win.document.location.href=win.document.location.href;return true;");
            
            }

        }
        else
        {
            // Clean up
            myprogress.Dispose();
            // Keyed by page type and name, so the close script is added only once per page.
            if (!this.ClientScript.IsClientScriptBlockRegistered(
               this.GetType(), "closeScript"))
            {

                this.ClientScript.RegisterClientScriptBlock(
                 this.GetType(), "closeScript",
                 HttpUtility.HtmlDecode("<script>window.opener=self;window.close();</script>"));
            }



        }

      



    }
    /// <summary>
    /// Builds its own Progress for the same UploadID, because the one from Page_Load is local. It
    /// aborts the upload and disables the button against a second click.
    /// </summary>
    protected void btn_cancle_Click(object sender, EventArgs e)
    {
        Bestcomy.Web.Controls.Upload.Progress myprogress = new Bestcomy.Web.Controls.Upload.Progress(Request["UploadID"]);
        myprogress.Abort();
        this.btn_cancle.Enabled = false;
    }

    double percentage ;
    public double Percentage
    {
        get
        {
            return percentage;
        }
    }
}
