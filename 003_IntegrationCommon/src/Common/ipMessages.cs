/*
 * Loads key/value message texts from Message.xml in the client config folder into a static
 * dictionary, which GetMessage reads. FillMessage must run first, or every lookup returns an empty
 * string.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace IntegrationCommon.Common
{
	public class ipMessages
	{
		private static Dictionary<string, string> dicMessage = new Dictionary<string, string>();

		public static void FillMessage()
		{
			string filePath = "";
			try
			{
				ipLog.WriteMessageToLogFile("start FillMessage");
				filePath = Path.Combine(ipFolder.ClientConfigFolder, "Message.xml");
				// A missing file returns before Clear, so messages already loaded stay.
				if (!File.Exists(filePath))
				{
					ipLog.WriteMessageToLogFile("!File.Exists " + filePath);
					return;
				}
				dicMessage.Clear();
				using (XmlReader reader = XmlReader.Create(filePath))
				{
					while (reader.Read())
					{
						if (reader.NodeType != XmlNodeType.Element || !reader.HasAttributes)
						{
							continue;
						}
						// Only elements with attributes are read. A duplicate or absent Key makes
						// Add throw, and the catch then leaves the dictionary holding only the
						// entries before it.
						dicMessage.Add(reader["Key"], reader["Value"]);
					}
				}
			}
			catch (System.Exception ex)
			{
				ipLog.WriteExeptionToLogFile(ex);
			}
			finally
			{
				ipLog.WriteMessageToLogFile("end FillMessage", false, true);
			}
		}

		public static string GetMessage(string key)
		{
			return dicMessage.ContainsKey(key) ? dicMessage[key] : "";
		}
	}
}
