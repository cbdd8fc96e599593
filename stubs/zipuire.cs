// Plain stand-in of the zipuire library (unzip helper): unpacks a zip through SharpZipLib; an empty
// file is no archive and fails as a bad one does (SharpZipLib alone takes it for a new, empty one).
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace zipuire
{
	public class Class1
	{
		public static void UnZipFiles(string zipPathAndFile, string outputFolder, string password, bool deleteZipFile)
		{
			if (new FileInfo(zipPathAndFile).Length == 0)
				throw new ZipException("Cannot find central directory");
			FastZip zip = new FastZip();
			zip.Password = password;
			zip.ExtractZip(zipPathAndFile, outputFolder, null);
			if (deleteZipFile)
				File.Delete(zipPathAndFile);
		}
	}
}
