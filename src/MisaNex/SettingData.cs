/*
 * Holds the app's user settings and fixed choice tables for folders, device kinds and still and
 * video sizes, and stores the settings as an encrypted text file beside the executable. save
 * writes every field on its own line after a marker number, and load reads them back in exactly
 * that order, so the two methods must always change together. A shared static ManualResetEvent is
 * reset while either method uses the file and set again when it finishes. checkEGID asks a web
 * service for node and proxyaddr, using the mail address, the password and the selected device
 * suffix.
 */
using System;
using System.Text;
using System.Threading;
using System.Drawing;
using System.IO;
using Microsoft.WindowsMobile.Status;
using Microsoft.WindowsMobile;
using System.Reflection;
using System.Net;
using System.Windows.Forms;
using MisaNex.Properties;

namespace MisaNex
{
	public class SettingData
	{
		/// <summary>
		/// Static and starts signalled, so every instance shares it; each constructor call also
		/// sets it again.
		/// </summary>
		public static ManualResetEvent fileAccessing = new ManualResetEvent(true);

		/// <summary>
		/// Index 0 is the fallback that getCameraResolution(int) returns for an index past the end.
		/// </summary>
		public static readonly Size[] cameraResos = {new Size(1600,1200), new Size(1280,960), new Size(640,480), new Size(320,240)};
		public static readonly Size[] videoResos = {new Size(640,480), new Size(352,288), new Size(320,240), new Size(177,144), new Size(128,96)};

		/// <summary>
		/// Passed to Common.Crypto by both save and load; a file can only be read back with the
		/// same value it was written with.
		/// </summary>
		private const String ENCRYPT_KEY = "ENCRYPTION_KEY_PLACEHOLDER";
		/// <summary>
		/// Written as the first line of the data file; load applies the remaining lines only when
		/// this number is read back first.
		/// </summary>
		private const int SCRATCHPAD_ID = 3845;

		public int dir_select;
		public int dev_select;
		public int boot_select;
		public int captureMode_select;
		public int stillQuality_select;
		public int stillResolution_select;
		public int videoQuality_select;
		public int videoResolution_select;
		public int videoTimeLimit_select;
		public int mediaSave_select;

		public int stillResolutionWidth;
		public int stillResolutionHeight;
		public int videoResolutionWidth;
		public int videoResolutionHeight;
		
		public int bootModeDirectCamera;

		private static readonly String[] gifs = { "logo_cas.gif", "logo_iphone.gif", "logo_wm.gif","logo_android.gif"};
		/// <summary>
		/// The last entry stands for a typed-in path rather than a folder; isDirectString and
		/// getDirStringValue treat index dirs.Length - 1 specially and use dir_direct instead.
		/// </summary>
		private static readonly String[] dirs = { "MyStorage", "MyStorage/photos", "public_html", "public_html/photos", "public_html/Share","直接入力↓"};
		/// <summary>
		/// deviceNames, deviceNamesShort and deviceSuffixes are parallel, so one index picks the
		/// same device in all three; the suffix for dev_select goes into the checkEGID query.
		/// </summary>
		private static readonly String[] deviceNames = { "CAS", "iPhone", "WindowsMobile","Android"};
		private static readonly String[] deviceNamesShort = { "CAS", "iPhone", "WM", "Android" };
		private static readonly String[] deviceSuffixes = {"nas","iphone","wm","android"};

		public String node = "";
		public String mailaddr = "";
		public String password = "";
		public String dir_direct = "";
		public String proxyaddr = "www.proxy-host.example";

		/// <summary>
		/// The default sizes 1600x1200 and 320x240 match entries in cameraResos and videoResos.
		/// </summary>
		public SettingData()
		{
			dir_select = 0;
			dev_select = 0;
			boot_select = 0;
			node = "";
			mailaddr = "";
			password = "";
			dir_direct = "";
			proxyaddr = "www.proxy-host.example";
			captureMode_select = 0;
			stillQuality_select = 0;
			stillResolution_select = 0;
			videoQuality_select = 0;
			videoResolution_select = 0;
			videoTimeLimit_select = 0;
			mediaSave_select = 0;
			stillResolutionWidth = 1600;
			stillResolutionHeight = 1200;
			videoResolutionWidth = 320;
			videoResolutionHeight = 240;
			bootModeDirectCamera = 0;
			fileAccessing.Set();
		}

		public int getDirLength()
		{
			return dirs.Length;
		}

		/// <summary>
		/// Returns null for an index at or past the end; only the upper bound is checked, so a
		/// negative index throws.
		/// </summary>
		public String getDirString(int no)
		{
			String str = null;
			if ( no < dirs.Length )
			{
				str = dirs[no];
			}
			return str;
		}

		public String getDirDirectString()
		{
			return dir_direct;
		}

		public void setDirDirectString( String str )
		{
			dir_direct = str;
		}

		public Boolean isDirectString( int no )
		{
			return no == (dirs.Length - 1);
		}

		/// <summary>
		/// With the six entries, no = 5 returns dir_direct, no = 2 returns "public_html" and no = 6
		/// returns null.
		/// </summary>
		public String getDirStringValue( int no )
		{
			String str = null;
			if ( no == ( dirs.Length - 1 ) )
			{
				str = dir_direct;
			}
			else
			{
				if ( no < dirs.Length )
				{
					str = dirs[no];
				}
			}
			return str;
		}

		public int getDeviceNamesLength()
		{
			return deviceNames.Length;
		}

		public String getDeviceNamesString( int no )
		{
			String str = null;
			if ( no < deviceNames.Length )
			{
				str = deviceNames[no];
			}
			return str;
		}
		public String getDeviceNamesShortString(int no)
		{
			String str = null;
			if (no < deviceNamesShort.Length)
			{
				str = deviceNamesShort[no];
			}
			return str;
		}

		public int getDeviceSuffixesLength()
		{
			return deviceSuffixes.Length;
		}

		public String getDeviceSuffixesString( int no )
		{
			String str = null;
			if ( no < deviceSuffixes.Length )
			{
				str = deviceSuffixes[no];
			}
			return str;
		}
		public int getCameraResolutionLength()
		{
			return cameraResos.Length;
		}

		public int getVideoResolutionLength()
		{
			return videoResos.Length;
		}

		/// <summary>
		/// An out-of-range index such as 7 gives 1600x1200 instead of failing.
		/// </summary>
		public Size getCameraResolution( int no )
		{
			Size s;
			if ( no < cameraResos.Length )
			{
				s = cameraResos[no];
			}
			else
			{
				s = cameraResos[0];
			}
			return s;
		}

		public Size getVideoResolution( int no )
		{
			Size s;
			if ( no < videoResos.Length )
			{
				s = videoResos[no];
			}
			else
			{
				s = videoResos[0];
			}
			return s;
		}

		/// <summary>
		/// Built from the stored width and height fields, which save and load keep separately from
		/// stillResolution_select.
		/// </summary>
		public Size getCameraResolution()
		{
			return new Size( stillResolutionWidth, stillResolutionHeight );
		}

		public Size getVideoResolution()
		{
			return new Size( videoResolutionWidth, videoResolutionHeight );
		}

		public Boolean isNotDone()
		{
			return node.Equals("") || mailaddr.Equals("") || password.Equals("") || proxyaddr.Equals("");
		}

		/// <summary>
		/// For an executable named MisaNex.exe in some folder, this gives MisaNex.dat in that same
		/// folder.
		/// </summary>
		private String getDatFileName()
		{
			String fileName = System.IO.Path.GetDirectoryName( Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName );
			fileName += System.IO.Path.DirectorySeparatorChar;
			fileName += System.IO.Path.GetFileNameWithoutExtension( Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName );
			fileName += ".dat";
			return fileName;
		}

		/// <summary>
		/// The line order here is the file format that load expects. Any failure while writing is
		/// swallowed, so the caller gets no error.
		/// </summary>
		public void save()
		{
			String fileName = getDatFileName();
			String dataStr = SCRATCHPAD_ID.ToString() + "\r\n";
			dataStr += dir_select.ToString() + "\r\n";
			dataStr += dev_select.ToString() + "\r\n";
			dataStr += boot_select.ToString() + "\r\n";
			dataStr += node + "\r\n";
			dataStr += proxyaddr + "\r\n";
			dataStr += mailaddr + "\r\n";
			dataStr += password + "\r\n";
			dataStr += dir_direct + "\r\n";
			dataStr += captureMode_select.ToString() + "\r\n";
			dataStr += stillQuality_select + "\r\n";
			dataStr += stillResolution_select + "\r\n";
			dataStr += videoQuality_select + "\r\n";
			dataStr += videoResolution_select + "\r\n";
			dataStr += videoTimeLimit_select + "\r\n";
			dataStr += mediaSave_select + "\r\n";
			dataStr += stillResolutionWidth + "\r\n";
			dataStr += stillResolutionHeight + "\r\n";
			dataStr += videoResolutionWidth + "\r\n";
			dataStr += videoResolutionHeight + "\r\n";
			dataStr += bootModeDirectCamera + "\r\n";
			try
			{
				// Waits until no other read or write holds the file, then resets the event so
				// later callers wait for this one.
				fileAccessing.WaitOne();
				fileAccessing.Reset();
				this.EncryptStringToFile( fileName, dataStr, ENCRYPT_KEY );
			}
			catch ( Exception ) { }
			finally
			{
				fileAccessing.Set();
			}
		}

		/// <summary>
		/// A line that is not a number becomes 0. If the text has run out, ReadLine gives null and
		/// int.Parse throws a non-format exception, which reaches load's outer catch.
		/// </summary>
		private int intReadFromStream( StringReader sr )
		{
			try
			{
				return int.Parse( sr.ReadLine() );
			}
			catch ( FormatException )
			{
				return 0;
			}
		}

		/// <summary>
		/// A missing file leaves every field as it was. On any exception, the select fields, node,
		/// mailaddr, password and dir_direct go back to 0 or "", while proxyaddr and the four size
		/// fields keep their current values.
		/// </summary>
		public void load()
		{
			String fileName = getDatFileName();
			if (! File.Exists( fileName ) )
			{
				return;
			}
			try
			{
				fileAccessing.WaitOne();
				fileAccessing.Reset();
				String dataStr = this.DecryptFileReturnString( fileName, ENCRYPT_KEY );
				StringReader sr = new StringReader( dataStr );
				// If the marker does not match, the method leaves all fields unchanged.
				if ( intReadFromStream( sr ) == SCRATCHPAD_ID )
				{
					dir_select = intReadFromStream( sr );
					dev_select = intReadFromStream( sr );
					boot_select = intReadFromStream( sr );
					node = sr.ReadLine();
					proxyaddr = sr.ReadLine();
					mailaddr = sr.ReadLine();
					password = sr.ReadLine();
					dir_direct = sr.ReadLine();
					captureMode_select = intReadFromStream( sr );
					stillQuality_select = intReadFromStream( sr );
					stillResolution_select = intReadFromStream( sr );
					videoQuality_select = intReadFromStream( sr );
					videoResolution_select = intReadFromStream( sr );
					videoTimeLimit_select = intReadFromStream( sr );
					mediaSave_select = intReadFromStream( sr );
					stillResolutionWidth = intReadFromStream( sr );
					stillResolutionHeight = intReadFromStream( sr );
					videoResolutionWidth = intReadFromStream( sr );
					videoResolutionHeight = intReadFromStream( sr );
					bootModeDirectCamera = intReadFromStream( sr );
				}
			}
			catch ( Exception ) {
				dir_select = dev_select = boot_select = 0;
				node = mailaddr = password = dir_direct = "";
				captureMode_select = stillQuality_select = stillResolution_select = 
					videoQuality_select = videoResolution_select = videoTimeLimit_select = mediaSave_select = 
					bootModeDirectCamera = 0;
			}
			finally
			{
				fileAccessing.Set();
			}
		}

		/// <summary>
		/// Deletes any existing file before encrypting and writing, so an exception after the
		/// delete leaves no file. Exceptions are rethrown; the method returns true only if the
		/// write finished.
		/// </summary>
		public Boolean EncryptStringToFile(String Filename, String FileContents, String EncryptionKey)
		{
			Boolean isSuccess = false;
			System.Text.Encoding utf8Enc = System.Text.Encoding.GetEncoding("utf-8");
			System.IO.FileStream file = null;

			try
			{
				if (System.IO.File.Exists(Filename) == true)
				{
					System.IO.File.Delete(Filename);
				}

				byte[] EncryptedBytes = Common.Crypto.Encrypt(EncryptionKey, utf8Enc.GetBytes(FileContents));

				file = new System.IO.FileStream(Filename, System.IO.FileMode.Create);
				System.IO.BinaryWriter writer = new System.IO.BinaryWriter(file);
				writer.Write(EncryptedBytes);
				writer.Close();
				file.Close();
				isSuccess = true;
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (file != null) file.Close();
			}

			return isSuccess;
		}

		/// <summary>
		/// Returns "" when the file does not exist. Otherwise it reads the whole file into one
		/// buffer, decrypts it and decodes it as UTF-8; exceptions are rethrown to the caller.
		/// </summary>
		public String DecryptFileReturnString(String Filename, String EncryptionKey)
		{
			String DecryptedContents = "";
			System.Text.Encoding utf8Enc = System.Text.Encoding.GetEncoding("utf-8");

			if (System.IO.File.Exists(Filename) == false)
			{
				return DecryptedContents;
			}
			System.IO.FileStream file = null;

			try
			{
				//復号化をファイルから読み取る場合
				file = new System.IO.FileStream(Filename, System.IO.FileMode.Open);
				//全データを読み込む場合
				System.IO.BinaryReader reader = new System.IO.BinaryReader(file);
				byte[] DecryptedBytes = Common.Crypto.Decrypt(EncryptionKey, reader.ReadBytes((int)file.Length));
				reader.Close();
				file.Close();

				DecryptedContents = utf8Enc.GetString(DecryptedBytes, 0, DecryptedBytes.Length);

			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (file != null) file.Close();
			}

			return DecryptedContents;
		}

		/// <summary>
		/// Mail address and password are URI-escaped into the query string; the device suffix comes
		/// from dev_select. Returns true only when the reply yields both a non-empty host and a
		/// non-empty proxy.
		/// </summary>
		public Boolean checkEGID()
		{
			String url = "http://egid-service.example/api/getegid.jsp?mail_addr=" + Uri.EscapeDataString( mailaddr ) + "&password=" + Uri.EscapeDataString( password ) + "&suffix=" + getDeviceSuffixesString( dev_select );
			String RegString = "";
			String gNode = "";
			String gProxy = "";
			Boolean rslt = false;

			Connection Conn = new Connection();
			// Called before the request is built, and outside the try, so an exception from it is
			// not caught here.
			Conn.DoTcpConnection();

			try
			{
				ASCIIEncoding asen = new ASCIIEncoding();
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create( url );
				req.Method = "GET";
				HttpWebResponse res = (HttpWebResponse)req.GetResponse();
				Stream ResponseStream = res.GetResponseStream();

				// The reply is decoded as ASCII.
				StreamReader sr = new StreamReader( ResponseStream, asen );
				RegString = sr.ReadToEnd();
				sr.Close();

				if ( RegString != null )
				{
					// Only lines ending in '\n' are checked, so a final line without one is
					// skipped. A later matching line overwrites an earlier one. For
					// "snhost=h1\nproxy=p1\n", gNode becomes "h1" and gProxy becomes "p1". With
					// CRLF line ends, the '\r' stays at the end of each value.
					while ( true ) {
						int iLF = RegString.IndexOf( "\n" );
						if ( iLF < 0) {
							break;
						}
						String oneLine = RegString.Substring( 0, iLF );
						int iWkr;
						iWkr = oneLine.IndexOf( "snhost=" );
						if ( iWkr >= 0 ) {
							gNode = oneLine.Substring( iWkr + "snhost=".Length );
						}
						iWkr = oneLine.IndexOf( "proxy=" );
						if ( iWkr >= 0 ) {
							gProxy = oneLine.Substring( iWkr + "proxy=".Length );
						}
						RegString = RegString.Substring( iLF + 1 );
					}
				}
				else
				{
					rslt = false;
				}

			}
			catch ( WebException )
			{
				//何かエラーが起こった場合
				MessageBox.Show( Resources.ErrorConnection, "Scooop", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
				return rslt;
			}
			catch ( Exception ) { return rslt; }

			// Reached only when the request succeeded. The fields are overwritten even when a key
			// was missing, which leaves that field "".
			node = gNode;
			proxyaddr = gProxy;
			if ( node != "" && proxyaddr != "" )
			{
				rslt = true;
			}
			return rslt;
		}
	}
}
