using System;
using System.Text;
using System.IO;
using System.Net;
using System.Collections.Generic;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Regions
{

	/// <summary>
	/// Sends data over HTTP over to predefined URL using Multipart POST.
	/// </summary>
	public static class FormUpload
	{

        /// <summary>
        /// Represents the parameter we send to our predefined URL and Webservice.
        /// </summary>
        public class FileParameter
        {
            public byte[] File { get; set; }
            public string FileName { get; set; }
            public string ContentType { get; set; }

            public FileParameter(byte[] file) : this(file, null) { }
            public FileParameter(byte[] file, string filename) : this(file, filename, null) { }
            public FileParameter(byte[] file, string filename, string contenttype)
            {
                File = file;
                FileName = filename;
                ContentType = contenttype;
            }
        }

		/// <summary>
		/// Initiate the data and create Multipart Post
		/// </summary>
		/// <param name="postUrl">Fill URL of the webservice here.</param>
		/// <param name="userAgent">Fill UserAgent of the webservice here.</param>
		/// <param name="postParameters">Parameter we will send.</param>
		public static HttpWebResponse MultipartFormDataPost(string postUrl, string userAgent, Dictionary<string, object> postParameters)
		{
			// A new GUID per call keeps the boundary from colliding with form content; "N" format
			// gives 32 hex digits after ten dashes.
			string formDataBoundary = String.Format("----------{0:N}", Guid.NewGuid());
			string contentType = "multipart/form-data; boundary=" + formDataBoundary;

			// The body is built fully in memory first so ContentLength can be set before the
			// request stream is opened.
			byte[] formData = GetMultipartFormData(postParameters, formDataBoundary);

			return PostForm(postUrl, userAgent, contentType, formData);
		}

		/// <summary>
		/// Compile the data and create POST request to server.
		/// </summary>
		/// <param name="postUrl">Url of the webservice</param>
		/// <param name="userAgent">UserAgent of the webservice</param>
		private static HttpWebResponse PostForm(string postUrl, string userAgent, string contentType, byte[] formData)
		{
			// WebRequest.Create returns a non-HTTP request for schemes such as file or ftp; the
			// cast then yields null.
			HttpWebRequest request = WebRequest.Create(postUrl) as HttpWebRequest;

			if (request == null)
			{
				throw new NullReferenceException("request is not a http request");
			}

			// Set up the request properties
			request.Method = "POST";
			request.ContentType = contentType;
			request.UserAgent = userAgent;
			// A fresh, empty cookie container per request means no cookies are sent, but response
			// cookies are captured on this request.
			request.CookieContainer = new CookieContainer();
			// Must match the bytes written below exactly, or the request fails.
			request.ContentLength = formData.Length;
            // A null proxy sends the request directly, bypassing any system proxy setting.
            request.Proxy = null;

			// Send request and prepare to read response
			using (Stream requestStream = request.GetRequestStream())
			{
				// Push data
				requestStream.Write(formData, 0, formData.Length);
				requestStream.Close();
			}

			// The caller owns the response and must dispose it; GetResponse throws WebException on
			// HTTP error statuses.
			return request.GetResponse() as HttpWebResponse;
		}

		/// <summary>
		/// Format the data using Multipart POST standard.
		/// </summary>
		private static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
		{
			Stream formDataStream = new MemoryStream();
			// Parts are separated by a leading CRLF instead of a trailing one, so the footer's own
			// leading CRLF closes the last part.
			bool needsCLRF = false;

			foreach (var param in postParameters)
			{
				// Add a CRLF to allow multiple parameters to be added.
				// Skip it on the first parameter, add it to subsequent parameters.
				if (needsCLRF)
					formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

				needsCLRF = true;

				// Any value that is not a FileParameter is written as text via its ToString
				// result; a null value gives an empty field.
				if (param.Value is FileParameter)
				{
					FileParameter fileToUpload = (FileParameter)param.Value;

					// Add just the first part of this param, since we will write the file data directly to the Stream
					string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\";\r\nContent-Type: {3}\r\n\r\n",
						boundary,
						param.Key,
						fileToUpload.FileName ?? param.Key,
						fileToUpload.ContentType ?? "application/octet-stream");

					// Byte count and bytes both use UTF-8, so non-ASCII names are counted in
					// bytes, not characters.
					formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));

					// Write the file data directly to the Stream, rather than serializing it to a string.
					formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length);
				}
				else
				{
					// Keys and values are inserted unescaped; a quote in a key or the boundary
					// text in a value would corrupt the form.
					string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
						boundary,
						param.Key,
						param.Value);
					formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));
				}
			}

			// Add the end of the request.  Start with a newline
			string footer = "\r\n--" + boundary + "--\r\n";
			// The closing delimiter is the boundary followed by two dashes.
			formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

			// Dump the Stream into a byte[]
			formDataStream.Position = 0;
			byte[] formData = new byte[formDataStream.Length];
			// A MemoryStream read from position 0 returns all bytes in one call.
			formDataStream.Read(formData, 0, formData.Length);
			formDataStream.Close();

			return formData;
		}

        private static readonly Encoding encoding = Encoding.UTF8;
    }
	
}
