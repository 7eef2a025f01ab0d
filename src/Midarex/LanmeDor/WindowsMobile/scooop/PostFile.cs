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
		public static ManualResetEvent allDone = new ManualResetEvent(false);
		private static readonly String boundary = "----MIDAREXBOUNDARY";
		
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
			TopMenu.state=TopMenu.STATE_FILEPOST;
			TopMenu.signal_error=false;
			TopMenu.signal_abort=false;
			TopMenu.lastError=0;
			allDone.Reset();
			
			String auth=Convert.ToBase64String(Encoding.UTF8.GetBytes(userid+":"+password));

			
			fileName = Path.GetFileName(filePath);
			Encoding enc = Encoding.GetEncoding("utf-8");
			
			HttpWebRequest httpWebRequest = (HttpWebRequest) HttpWebRequest.Create(url);
			ServicePointManager.Expect100Continue = false;
			httpWebRequest.Method = "POST";
			httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
			httpWebRequest.PreAuthenticate=true;
			httpWebRequest.Headers.Add("Authorization", "Basic "+ auth);
			httpWebRequest.KeepAlive = true;
			
			String mimePart1 = "";
			mimePart1 = "--" + boundary + "\r\n" +
				"Content-Disposition: form-data; name=\"File\"; filename=\"" + fileName + "\"\r\n" +
				"Content-Type: application/octet-stream\r\n\r\n";
			startData= enc.GetBytes(mimePart1);
			mimePart1="\r\n--" + boundary + "--\r\n";
			endData= enc.GetBytes(mimePart1);
			

			
			FileInfo info = new FileInfo(filePath);
			long length = info.Length;
			
			TopMenu.progress_max=(int)length;
			httpWebRequest.ContentLength =length +startData.Length +endData.Length;
			
			try{
				httpWebRequest.BeginGetRequestStream(new AsyncCallback(ReadCallback), httpWebRequest);
			}catch(WebException ex){
				httpWebRequest.Abort();
				TopMenu.signal_error=true;
				if(ex.Status==WebExceptionStatus.ProtocolError){
					TopMenu.lastError=((HttpWebResponse)ex.Response).StatusCode;
				}
				allDone.Set();
			}catch(Exception ex){
				httpWebRequest.Abort();
				TopMenu.signal_error=true;
				allDone.Set();
			}
			allDone.WaitOne();
			if(!TopMenu.signal_abort && !TopMenu.signal_error){
				HttpWebResponse httpWebResponce=null;
				Stream stream=null;
				StreamReader srea=null;
				try{
					httpWebResponce=(HttpWebResponse)httpWebRequest.GetResponse();
					stream= httpWebResponce.GetResponseStream();
					srea = new StreamReader(stream, enc);
					stream.Close();
					srea.Close();
					httpWebResponce.Close();
				}catch(WebException ex){
					httpWebRequest.Abort();
					TopMenu.signal_error=true;
					if(ex.Status==WebExceptionStatus.ProtocolError){
					TopMenu.lastError=((HttpWebResponse)ex.Response).StatusCode;
					}
				}catch(Exception ex){
					httpWebRequest.Abort();
					TopMenu.signal_error=true;
				}
			}else{
				httpWebRequest.Abort();
			}
		}
		
		private static void ReadCallback(IAsyncResult asynchronousResult) {
			try{
				
				HttpWebRequest httpWebRequest2 = (HttpWebRequest)asynchronousResult.AsyncState;
				Stream resStream = httpWebRequest2.EndGetRequestStream(asynchronousResult);
				FileStream fr = new FileStream(filePath, FileMode.Open, FileAccess.Read);
				
				resStream.Write(startData,0,startData.Length);
				byte[] buffer = new Byte[4096];
				int bytesRead = 0;
				TopMenu.progress_now=0;
				while(!TopMenu.signal_abort){
					bytesRead = fr.Read(buffer, 0, buffer.Length);
					if (bytesRead == 0)
						break;
					resStream.Write(buffer, 0, bytesRead);
					TopMenu.progress_now+=bytesRead;
				}
				fr.Close();
				if(TopMenu.signal_abort==false){
				  	resStream.Write(endData,0,endData.Length);
				}
				resStream.Close();

			}catch(WebException ex){
				TopMenu.signal_error=true;
				if(ex.Status==WebExceptionStatus.ProtocolError){
					TopMenu.lastError=((HttpWebResponse)ex.Response).StatusCode;
				}
			}catch(Exception ex){
				TopMenu.signal_error=true;
			}
		      allDone.Set();
		    }
	}

}
