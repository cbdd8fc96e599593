// Plain stand-in of the zipuire library (unzip helper): unpacks a zip through SharpZipLib.
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace zipuire
{
	public class Class1
	{
		public static void UnZipFiles(string zipPathAndFile, string outputFolder, string password, bool deleteZipFile)
		{
			FastZip zip = new FastZip();
			zip.Password = password;
			zip.ExtractZip(zipPathAndFile, outputFolder, null);
			if (deleteZipFile)
				File.Delete(zipPathAndFile);
		}
	}
}
