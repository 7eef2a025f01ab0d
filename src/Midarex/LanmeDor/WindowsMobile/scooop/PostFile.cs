/*
 * Uploads one file as a multipart/form-data POST with Basic authentication, and reports progress,
 * cancellation and failure through static fields on TopMenu. outFile runs on a worker thread. It
 * builds the headers and the multipart prefix and suffix, then starts an asynchronous
 * request-stream call and blocks on allDone until RequestStreamCallback has streamed the body and
 * signalled. After that wait it fetches the response only if neither signal_abort nor signal_error
 * is set. The prefix, suffix and file path live in static fields shared with the callback, so only
 * one upload can run at a time.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace Midarex.LanmeDor.WindowsMobile.scooop
{
	class PostFile
	{
		/// <summary>
		/// outFile resets this manual-reset event and then waits on it. The callback always sets it
		/// at its end, and the start-up catch blocks set it too, so the wait always ends.
		/// </summary>
		public static ManualResetEvent allDone = new ManualResetEvent(false);
		private static readonly String boundary = "----MIDAREXBOUNDARY";
		
		/// <summary>
		/// Multipart header and closing-boundary bytes, built by outFile and written by
		/// RequestStreamCallback; their lengths are counted in ContentLength.
		/// </summary>
		private static byte[] startData;
		private static byte[] endData;
		private static String fileName;
		private static String filePath;
		private String url;
		private String userid;
		private String password;
		public PostFile(String _filePath, String _url, String _userid, String _password){
			filePath=_filePath;
			url =_url;
			userid=_userid;
			password=_password;
		}
		public void outFile(){
			// The shared flags and the event are cleared before each attempt, so an error or abort
			// from a previous upload does not carry over into this one.
			TopMenu.state=TopMenu.STATE_FILEPOST;
			TopMenu.signal_error=false;
			TopMenu.signal_abort=false;
			TopMenu.lastError=0;
			allDone.Reset();
			
			// Basic credentials are "userid:password" encoded as UTF-8, then Base64, and added to
			// the header directly so the first request already carries them.
			String auth=Convert.ToBase64String(Encoding.UTF8.GetBytes(userid+":"+password));

			
			fileName = Path.GetFileName(filePath);
			Encoding enc = Encoding.GetEncoding("utf-8");
			
			HttpWebRequest httpWebRequest = (HttpWebRequest) HttpWebRequest.Create(url);
			// With Expect: 100-continue off, the body follows the headers at once instead of
			// waiting for the server's go-ahead; this setting is process-wide.
			ServicePointManager.Expect100Continue = false;
			httpWebRequest.Method = "POST";
			httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
			httpWebRequest.PreAuthenticate=true;
			httpWebRequest.Headers.Add("Authorization", "Basic "+ auth);
			httpWebRequest.KeepAlive = true;
			
			String mimePart = "--" + boundary + "\r\n" +
				"Content-Disposition: form-data; name=\"File\"; filename=\"" + fileName + "\"\r\n" +
				"Content-Type: application/octet-stream\r\n\r\n";
			startData= enc.GetBytes(mimePart);
			mimePart="\r\n--" + boundary + "--\r\n";
			endData= enc.GetBytes(mimePart);
			

			
			FileInfo info = new FileInfo(filePath);
			long length = info.Length;
			
			// progress_max is the file size in bytes, and the callback advances progress_now
			// toward it for TopMenu's progress bar.
			TopMenu.progress_max=(int)length;
			// The declared length must equal what the callback writes: prefix plus file plus
			// suffix. For example, a 10,000-byte file with a 150-byte prefix and a 30-byte suffix
			// gives 10,180.
			httpWebRequest.ContentLength =length +startData.Length +endData.Length;
			
			try{
				httpWebRequest.BeginGetRequestStream(new AsyncCallback(RequestStreamCallback), httpWebRequest);
			}catch(WebException ex){
				httpWebRequest.Abort();
				TopMenu.signal_error=true;
				if(ex.Status==WebExceptionStatus.ProtocolError){
					TopMenu.lastError=((HttpWebResponse)ex.Response).StatusCode;
				}
				allDone.Set();
			}catch(Exception){
				httpWebRequest.Abort();
				TopMenu.signal_error=true;
				allDone.Set();
			}
			// Blocks until the callback, or one of the catch blocks above, sets the event; only
			// then is the request body fully written.
			allDone.WaitOne();
			// On a ProtocolError WebException, the HTTP status from the response is stored in
			// lastError, which TopMenu turns into a message.
			if(!TopMenu.signal_abort && !TopMenu.signal_error){
				HttpWebResponse httpWebResponse=null;
				Stream stream=null;
				StreamReader reader=null;
				try{
					httpWebResponse=(HttpWebResponse)httpWebRequest.GetResponse();
					stream= httpWebResponse.GetResponseStream();
					reader = new StreamReader(stream, enc);
					stream.Close();
					reader.Close();
					httpWebResponse.Close();
				}catch(WebException ex){
					httpWebRequest.Abort();
					TopMenu.signal_error=true;
					if(ex.Status==WebExceptionStatus.ProtocolError){
					TopMenu.lastError=((HttpWebResponse)ex.Response).StatusCode;
					}
				}catch(Exception){
					httpWebRequest.Abort();
					TopMenu.signal_error=true;
				}
			}else{
				// On abort or error, the request is abandoned without reading any response.
				httpWebRequest.Abort();
			}
		}
		
		/// <summary>
		/// Runs when the request stream is ready. It writes the prefix, then the file in 4096-byte
		/// chunks, checking signal_abort before each read, and then the suffix only if the upload
		/// was not aborted. allDone is set after the try/catch, so outFile is released even when an
		/// exception occurs.
		/// </summary>
		private static void RequestStreamCallback(IAsyncResult asynchronousResult) {
			try{
				
				HttpWebRequest httpWebRequest = (HttpWebRequest)asynchronousResult.AsyncState;
				Stream requestStream = httpWebRequest.EndGetRequestStream(asynchronousResult);
				FileStream fr = new FileStream(filePath, FileMode.Open, FileAccess.Read);
				
				requestStream.Write(startData,0,startData.Length);
				byte[] buffer = new Byte[4096];
				int bytesRead = 0;
				TopMenu.progress_now=0;
				// The loop stops at end of file (Read returns 0) or once Cancel sets signal_abort.
				// For example, a 10,000-byte file is read as 4096, 4096 and 1808 bytes, and a
				// fourth read returns 0.
				while(!TopMenu.signal_abort){
					bytesRead = fr.Read(buffer, 0, buffer.Length);
					if (bytesRead == 0)
						break;
					requestStream.Write(buffer, 0, bytesRead);
					TopMenu.progress_now+=bytesRead;
				}
				fr.Close();
				if(TopMenu.signal_abort==false){
				  	requestStream.Write(endData,0,endData.Length);
				}
				requestStream.Close();

			}catch(WebException ex){
				TopMenu.signal_error=true;
				if(ex.Status==WebExceptionStatus.ProtocolError){
					TopMenu.lastError=((HttpWebResponse)ex.Response).StatusCode;
				}
			}catch(Exception){
				TopMenu.signal_error=true;
			}
		      allDone.Set();
		    }
	}

}
