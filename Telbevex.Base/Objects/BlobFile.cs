/*
 * Describes a stored file: its contents, attachment order and five system attributes holding table
 * id, size, name, extension and a compression flag. The Get methods read those attributes by fixed
 * positions 0 to 4, matching the order of the Add calls in SystemAtts. IsImage and IsPdf classify
 * the file from the stored extension.
 */
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
	public class BlobFile : Obj
	{
		public enum SysAttIdx
		{
			BlobTable_id = 0,
			BlobSize,
			OriginalName,
			FileExtension,
			IsCompressed
		}

		public override ObjTypes A => ObjTypes.BlobFile;
		public int AttachmentSequence { get; set; }
		public byte[] Contents { get; set; }

		public override List<DataAtt> SystemAtts
		{
			get
			{
				if (_SystemAtts == null)
				{
					_SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1101, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "BlobTable_id", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1102, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "BlobSize", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1103, B = (int)A, C = DataAtt.DataTypes.String, D = "OriginalName", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1104, B = (int)A, C = DataAtt.DataTypes.String, D = "FileExtension", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1105, B = (int)A, C = DataAtt.DataTypes.Boolean, D = "IsCompressed", E = DataAtt.Category.System });
				}
				return _SystemAtts;
			}
		}

		/// <summary>
		/// Every dot is stripped and the text lowercased, so ".JPG" and "jpg" both count as images;
		/// a missing extension gives false.
		/// </summary>
		public bool IsImage()
		{
			var ext = GetFileExtension();
			if (ext == null)
				return false;

			var type = ext.Replace(".", "").ToLower();

			if (type == "bmp" || type == "png" || type == "jpg" || type == "jpeg")
				return true;

			return false;
		}

		public bool IsPdf()
		{
			var ext = GetFileExtension();
			if (ext == null)
				return false;

			var type = ext.Replace(".", "").ToLower();

			if (type == "pdf")
				return true;

			return false;
		}

		#region New Refactored Members
		public static string GetIconName()
		{
			return "ic_attach_blue.png";
		}

		public static string GetIconWhite()
		{
			return "ic_attach_white.png";
		}

		public int GetBlobTable_id()
		{
			// Numeric values are read as doubles and truncated to int; a missing DataRec reads as
			// 0.
			return (int)(SystemAtts[0].DataRec?.vDouble() ?? 0);
		}

		public int GetBlobSize()
		{
			return (int)(SystemAtts[1].DataRec?.vDouble() ?? 0);
		}

		public string GetOriginalName()
		{
			return SystemAtts[2].DataRec?.vString();
		}

		public string GetFileExtension()
		{
			return SystemAtts[3].DataRec?.vString();
		}

		/// <summary>
		/// Null only when no DataRec exists; a stored value that is not "1", "0" or a boolean word
		/// reads as false.
		/// </summary>
		public bool? GetIsCompressed()
		{
			return SystemAtts[4].DataRec?.vBoolean();
		}
		#endregion New Refactored Members
	}

}
