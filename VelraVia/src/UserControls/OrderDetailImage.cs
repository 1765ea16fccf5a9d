/*
 * Downloads an image from a URL on a background thread and shows it in a PictureEdit. All state is
 * static, so only the latest request counts: a new call aborts a running download and replaces the
 * URL and target before starting another thread. The finished image is handed to the control's UI
 * thread with BeginInvoke.
 */
using System;
using DevExpress.XtraEditors;
using System.Threading;
using System.IO;
using System.Net;
using System.Drawing;

namespace VelraVia.UserControls
{
    public class OrderDetailImage
    {
        static string imageurl;
        static PictureEdit pictureimg;
        private static Thread thread1;
        private static Image downimg;
        public  static void showimagebyurl(PictureEdit picture_img, string url)
        {
            // An empty URL clears the picture at once without starting a thread.
            if (string.IsNullOrEmpty(url))
            {                    
                picture_img.Image = null;
                return;
            }
            pictureimg = picture_img;
            imageurl = url;
            if (thread1 != null)
            {
                if (thread1.IsAlive)
                {
                    thread1.Abort();
                }
            }
            thread1 = new Thread(new ThreadStart(run));
            thread1.Start();
        }

        private static void run()
        {
            WebRequest imgRequest;
            // Any exception during the download or decode is swallowed, and the picture keeps its
            // previous image.
            try
            {
                imgRequest = WebRequest.Create(imageurl);
                using (WebResponse imgResponse = imgRequest.GetResponse())
                {
                    MemoryStream imgBytes = new MemoryStream();
                    imgResponse.GetResponseStream().CopyTo(imgBytes);
                    downimg = Image.FromStream(imgBytes);
                }
                // The image is set on the control's own thread; nothing is shown if the control
                // has been disposed.
                if (!pictureimg.IsDisposed)
                    pictureimg.BeginInvoke(new System.EventHandler(pictureimg_showimg));
            }
            catch { }
        }

        private static void pictureimg_showimg(object sender, EventArgs e)
        {
            pictureimg.Image = downimg;
        }
    }
}
