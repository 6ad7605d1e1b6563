/*
 * Downloads an HTTP resource to a local file with a GET request, reading the response in 50 KB
 * chunks. The response's ContentLength decides when to stop: with a known length the loop reads
 * exactly that many bytes, and with an unknown (negative) length it reads until the stream ends.
 * Every failure is logged and reported as false rather than thrown.
 */
using System;
using System.IO;
using System.Net;

namespace Siemens.OptiClient.SharedServices.AppShareService
{
    public class Http
    {
        /// <summary>
        /// 51200 bytes, i.e. 50 KB per read.
        /// </summary>
        private static readonly int BUFFER_SIZE = 51200;

        private static void log(string sText)
        {
            if (!Siemens.Diagnostics.Trace.Active)
            {
                return;
            }
            Siemens.Diagnostics.Trace.WriteLine(sText, "AppShareService");
        }

        /// <summary>
        /// Downloads the contents of the given remote resource file to the local directory.
        /// Returns true on success.
        /// </summary>
        public static Boolean Download(String localresource, String remoteresource, int timeout = -1)
        {
            // timeout is in milliseconds, as HttpWebRequest.Timeout takes it; the default -1 means
            // no timeout.
            try
            {
                HttpWebRequest request = WebRequest.Create(remoteresource) as HttpWebRequest;

                request.Timeout = timeout;
                request.ContentType = "application/octet-stream";
                request.Method = "GET";

                int byte_count = 0;
                byte[] buf = new byte[BUFFER_SIZE];

                // The local file is created or truncated before the request is sent, so a failed
                // download can leave an empty or partial file behind.
                using (FileStream fs = new FileStream(localresource, FileMode.Create, FileAccess.Write))
                {
                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {
                        using (Stream instream = response.GetResponseStream())
                        {
                            long bytes_total = 0;
                            // Loops until ContentLength bytes have been written, or forever when
                            // the length is unknown, leaving only through the zero-byte read
                            // below.
                            while (response.ContentLength < 0 || bytes_total < response.ContentLength)
                            {
                                // Limits the last read to the bytes still expected. Example:
                                // ContentLength 60000 gives a first read of up to 51200, then up
                                // to 60000 - 51200 = 8800; Read may return fewer, and the loop
                                // just continues.
                                if (response.ContentLength >= 0 && (response.ContentLength - bytes_total - buf.Length) < 0)
                                {
                                    byte_count = (int)(response.ContentLength - bytes_total);
                                }
                                else
                                {
                                    byte_count = buf.Length;
                                }

                                byte_count = instream.Read(buf, 0, byte_count);
                                // A zero-byte read means the stream ended; that is the normal end
                                // for an unknown length but an error when fewer than ContentLength
                                // bytes arrived.
                                if (byte_count == 0)
                                {
                                    if (response.ContentLength < 0)
                                    {
                                        break;
                                    }
                                    throw new IOException("Connection closed before all content was received.");
                                }
                                fs.Write(buf, 0, byte_count);
                                bytes_total += byte_count;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log("AppShareService Http.Download exception: " + ex.Message);
                return false;
            }
        }
    }
}
