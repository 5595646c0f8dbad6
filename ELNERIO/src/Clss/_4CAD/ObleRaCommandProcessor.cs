/*
 * Routes an element to the importer for its type string, both to insert it and to delete it. Each
 * of the two switches sends every known type to the importer class that matches it. Unknown types
 * only show a "Not implemented" box.
 */
using System.Windows.Forms;
using TELRINEX.Common.Interface;

namespace ELNERIO.Clss._4CAD
{
	internal static class ObleRaCommandProcessor
	{
		internal static void Insert(LSEElement element)
		{
			switch (element.type)
			{
				// Both "layout" and "section" elements go to SectionImport in Insert and in
				// Delete.
				case "layout":
					SectionImport.Import(element);
					break;
				case "section":
					SectionImport.Import(element);
					break;
				case "cloudexport":
					PointCloudImport.Import(element);
					break;
            case "vectorizergroup":
					VectorizerImport.Import(element);
					break;
				case "merger":
				  MergerImport.Import(element);
				  break;
				default:
					MessageBox.Show("Not implemented", Application.ProductName);
					break;
			}
		}

		internal static void Delete(LSEElement element)
		{
			switch (element.type)
			{
				case "layout":
					SectionImport.Delete(element);
					break;
				case "section":
					SectionImport.Delete(element);
					break;
				case "cloudexport":
					PointCloudImport.Delete(element);
					break;
				case "vectorizergroup":
					VectorizerImport.Delete(element);
					break;
				case "merger":
					MergerImport.Delete(element);
					break;
				default:
					MessageBox.Show("Not implemented", Application.ProductName);
					break;
			}
		}
	}
}
