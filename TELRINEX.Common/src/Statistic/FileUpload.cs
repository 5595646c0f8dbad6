/*
 * Sends a byte array to a fixed reporting endpoint as one multipart form field named uploaded,
 * carrying the given file name, and logs the reply text from the server. The call blocks until the
 * response body has been read, and any exception is logged instead of thrown, so callers never see
 * a failure.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace TELRINEX.Common.Statistic
{
    /// <summary>
    /// Upload file to server
    /// </summary>
    internal class FileUpload
    {
        /// <summary>
        /// 上传文件地址
        /// </summary>
        const String UPLOAD_URL = "https://update.example/reports/RevitStatisticFileUpload.php";

        /// <summary>
        /// Upload file's statistics to release server
        /// </summary>
        /// <param name="fileName"></param>
        public static void Upload(string fileName, byte[] data)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    // The boundary embeds the current time formatted with the invariant culture,
                    // so it does not vary with the machine's regional settings.
                    using (MultipartFormDataContent formData = new MultipartFormDataContent("Upload----" + DateTime.Now.ToString(CultureInfo.InvariantCulture)))
                    {
                        formData.Add(new StreamContent(new MemoryStream(data)), "uploaded", fileName);

                        //file
                        using (Task<HttpResponseMessage> res = httpClient.PostAsync(UPLOAD_URL, formData))
                        {
                            // Result blocks the calling thread first on the post and then on
                            // reading the body.
                            string restuls = res.Result.Content.ReadAsStringAsync().Result;
                            Logs.Log.WriteAsync("Upload statistics to the server with result:" + restuls);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logs.Log.WriteAsync("Exception when upload statistics file to the server:" + ex);
            }
        }
    }
}
