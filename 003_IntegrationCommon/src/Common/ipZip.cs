/*
 * Wraps DotNetZip to pack a whole folder, or a folder's files matching a pattern, into one zip at
 * best compression, and to extract a zip into a folder. Each method logs its start and end. On
 * error it logs, removes any file at the zip path when packing, and rethrows a new Exception with
 * the same message and the original as inner exception.
 */
using System.IO;
using Ionic.Zip;

namespace IntegrationCommon.Common
{
	public class ipZip
	{
		public static void ZipFolder(string ZipFullFileName, string tmpFolder)
		{
			try
			{
				ipLog.WriteMessageToLogFile("start ZipFiles");
				using (ZipFile zip = new ZipFile())
				{
					ipLog.WriteMessageToLogFile("ziping...");
					zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
					zip.AddDirectory(tmpFolder);
					if (zip.Count > 0)
					{
						zip.Save(ZipFullFileName);
						ipLog.WriteMessageToLogFile("Zip saved " + ZipFullFileName);
					}
				}
			}
			catch (System.Exception ex)
			{
				ipLog.WriteExeptionToLogFile(ex);
				if (File.Exists(ZipFullFileName))
				{
					File.Delete(ZipFullFileName);
				}
				throw new System.Exception(ex.Message, ex);
			}
			finally
			{
				ipLog.WriteMessageToLogFile("end ZipFiles");
			}
		}

		public static void ZipFiles(string ZipFullFileName, string Folder, string SearchPattern)
		{
			try
			{
				ipLog.WriteMessageToLogFile("start ZipFiles");
				using (ZipFile zip = new ZipFile())
				{
					ipLog.WriteMessageToLogFile("ziping...");
					zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
					// GetFiles searches only the top folder, and AddFile with an empty path puts
					// each file at the archive root.
					string[] files = Directory.GetFiles(Folder, SearchPattern);
					foreach (string file in files)
					{
						zip.AddFile(file, "");
					}
					// With no matching files nothing is saved and no error is raised, so the
					// caller must check that the zip exists.
					if (zip.Count > 0)
					{
						zip.Save(ZipFullFileName);
						ipLog.WriteMessageToLogFile("Zip saved " + ZipFullFileName);
					}
				}
			}
			catch (System.Exception ex)
			{
				ipLog.WriteExeptionToLogFile(ex);
				// This deletes whatever is at the target path, including a file that was there
				// before the call.
				if (File.Exists(ZipFullFileName))
				{
					File.Delete(ZipFullFileName);
				}
				throw new System.Exception(ex.Message, ex);
			}
			finally
			{
				ipLog.WriteMessageToLogFile("end ZipFiles");
			}
		}

		public static void UnZipFiles(string ZipFullFileName, string tmpFolder)
		{
			try
			{
				ipLog.WriteMessageToLogFile("start UnZipFiles");
				using (ZipFile zip = ZipFile.Read(ZipFullFileName))
				{
					ipLog.WriteMessageToLogFile("un ziping...");
					// Existing files in the target folder are overwritten without prompt.
					zip.ExtractAll(tmpFolder, ExtractExistingFileAction.OverwriteSilently);
				}
			}
			catch (System.Exception ex)
			{
				ipLog.WriteExeptionToLogFile(ex);
				throw new System.Exception(ex.Message, ex);
			}
			finally
			{
				ipLog.WriteMessageToLogFile("end UnZipFiles");
			}
		}
	}
}
