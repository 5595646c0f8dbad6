/*
 * Loads a point cloud file into the active drawing by sending a PC:LoadPCloud Lisp command with
 * the file path and a one-letter unit code. The command is built only when the file extension
 * passes the supported-type check. Delete does nothing.
 */
using System;
using System.Linq;
using ELNERIO.Clss._4CAD;
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ELNERIO.Clss._4CAD
{
	static class PointCloudImport
	{
		internal static void Import(LSEElement element)
		{
			try
			{
				// "E" is the meter code, so versions up to 3.3 always load in meters.
				var cadUnit = "E";
				if (InterfaceListener.LSE_VERSION > 3.3M)
				{
					cadUnit = GetCADUnit(element.Export.unit);
				}

				var filePath = InterfaceListener.LSE_VERSION > 3.3M ? element.Process.References.FilePath[0].Value : element.Process.FilePath.Value;
				// The type is the text after the last dot; a path with no dot yields the whole
				// path.
				var type = filePath.Split('.').Last();
				if (IsPointCloudTypeSupported(type))
				{
					// Backslashes and double quotes in the path are escaped so the Lisp string
					// argument stays intact, and the trailing space submits the command.
					var cmd = "(PC:LoadPCloud \"" + filePath.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\" \"" + cadUnit + "\" \"\") ";
					BCADCommandUtil.SendCommand(cmd, "");

					UtilsBricsCAD.BringViewForward();
				}
			}
			catch (FormatException e)
			{
				Log.WriteAsync("Caught FormatException." + e);
			}

		}

		/// <summary>
		/// "ft" and "usft" both map to "F", and any unlisted unit falls back to "Y", the same code
		/// as yard.
		/// </summary>
		private static string GetCADUnit(string unit)
		{
			switch (unit)
			{
				case "meter":
					unit = "E";
					break;
				case "centimeter":
					unit = "C";
					break;
				case "millimeter":
					unit = "L";
					break;
				case "inch":
					unit = "I";
					break;
				case "ft":
					unit = "F";
					break;
				case "usft":
					unit = "F";
					break;
				case "yard":
					unit = "Y";
					break;
				default:
					unit = "Y";
					break;
			}
			return unit;
		}

		static bool IsPointCloudTypeSupported(string type)
		{
			var supportedTypes = "E57, LAS, LAZ, PTS, PTX, XYZ, RCP, RCS";
			// This is a substring test on the upper-cased extension, so "las" becomes "LAS" and is
			// found in the list.
			if (supportedTypes.Contains(type.ToUpper()))
				return true;

			BCADCommandUtil.WriteMessage("Point Cloud Type not supported: " + type);
			BCADCommandUtil.WriteMessage("\nSupported types: " + supportedTypes + "\n");
			return false;
		}

		internal static void Delete(LSEElement element)
		{
		}
	}
}
