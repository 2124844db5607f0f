/*
 * Defines a data attribute: the description of one field, with its data type in C, its category in
 * E and the DataRec holding its current value. Attributes in the ActivityTemplate category get six
 * system attributes of their own, built on first access. The PDF-exclusion helpers find one of
 * those by id rather than by position. Static helpers map a data type to an icon name and decide
 * from an attribute id whether it can be edited at Telbevex level. Many enum members are aliases
 * that share a value with another member.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

namespace Telbevex.Base.Objects
{
	public class DataAtt : Obj
	{
		public enum Category
		{
			System = 1,
			User = 2,
			ActivityTemplate = 3,
			Project = 4,
			ExternalSummary = 5,
			ExternalSystem = 6,
			SystemAttribute = System,
			Primary = System,
			Template = ActivityTemplate,
			Summary = ExternalSummary,
			MainSummaryAtts = ExternalSummary,
			SysAtts = ExternalSystem
		}

		/// <summary>
		/// Aliases share a value, so Email, Formula and HyperlinkBlock are all 16 and cannot be
		/// told apart after a cast from int.
		/// </summary>
		public enum DataTypes
		{
			None = 0,
			String = 1,
			Date = 2,
			Numeric = 3,
			Boolean = 4,
			Hyperlink = 5,
			Currency = 6,
			PickList = 7,
			//8 no longer used
			Barcode = 9,
			GeoCoords = 10,
			SectionHeader = 11,
			Time = 12,
			TextBlock = 13,
			ImageBlock = 14,
			AttachmentBlock = 15,
			HyperlinkBlock = 16,
			SimGroupAttribute = 17,
			Unknown = None,
			Text = String,
			Group = SectionHeader,
			Checkbox = Boolean,
			GeoTag = GeoCoords,
			Geo = GeoCoords,
			BlobFile = AttachmentBlock,
			File = AttachmentBlock,
			data_file_blob = AttachmentBlock,
			Image = ImageBlock,
			name_file_blob = ImageBlock,
			URL = Hyperlink,
			List = PickList,
			Picklist = PickList,
			Decimal = Currency,
			Email = HyperlinkBlock,
			Formula = HyperlinkBlock,
		}

		public enum SysAttId
		{
			PickListValues = 1003,	// value must match Telbevex_ATT_PickListValues in ObjectsSQL.h
			CategoryTag = 1004,	// value must match Telbevex_ATT_CategoryTag in ObjectsSQL.h
			ExcludeFromPdf = 1006	// value must match Telbevex_ATT_ExcludeFromPdf in ObjectsSQL.h
		}

		public enum SysAttIdx
		{
			LongDescription = 0,
			Required,
			PickListValues,
			CategoryTag,
			DefaultValue,
			ExcludeFromPdf
		}

		// The value must match number of system fields in ObjectsSQL.h.
		public const int SystemAttCount = (int)SysAttIdx.ExcludeFromPdf + 1;

		/// <summary>
		/// Equals 1006, the id used to look up the exclusion attribute in SystemAtts.
		/// </summary>
		public const int ATT_ExcludeFromPdf = (int)SysAttId.ExcludeFromPdf;

		public override ObjTypes A
		{
			get { return ObjTypes.DataAtt; }
		}

		public virtual DataTypes C
		{
			get { return (DataTypes)base.C; }
			set { base.C = (int)value; }
		}

		/// <summary>
		/// The category lives in the inherited integer E; SystemAtts reads it, so E must be set
		/// before SystemAtts is first accessed.
		/// </summary>
		public virtual Category E
		{
			get { return (Category)base.E; }
			set { base.E = (int)value; }
		}

		public DataRec DataRec { get; set; }

		/// <summary>
		/// Only section headers can be excluded. The result is true only when the ExcludeFromPdf
		/// attribute exists and its DataRec reads as true. An attribute outside the
		/// ActivityTemplate category has an empty system list and so always gives false.
		/// </summary>
		public bool IsExcludedFromPdf()
		{
            if (C != DataTypes.SectionHeader)
                return false; // non-section headers are automatically reference-able

            DataRec dataRec = this.SystemAtts?.FirstOrDefault(x => x.id == DataAtt.ATT_ExcludeFromPdf)?.DataRec;
			return dataRec?.vBoolean() == true;
		}

		public void SetExcludedFromPdf(bool exclude)
		{
			// Does nothing when the attribute is absent, which is the case for every category but
			// ActivityTemplate. The value is stored as the string "1" or "0", which
			// DataRec.vBoolean reads back as true or false.
			var att = this.SystemAtts?.FirstOrDefault(x => x.id == DataAtt.ATT_ExcludeFromPdf);
			if (att == null)
				return;

			if (att.DataRec == null)
			{
				att.DataRec = new DataRec(att.id, this.id, att.C, exclude ? "1" : "0");
			}
			else
			{
				att.DataRec.v = exclude ? "1" : "0";
			}
		}

		public override List<DataAtt> SystemAtts
		{
			get
			{
				if (_SystemAtts == null)
				{
					_SystemAtts = new List<DataAtt>();
					// This choice is made once: the list is cached, so changing E afterwards does
					// not add or remove these entries.
					if (E == Category.ActivityTemplate)
					{
						_SystemAtts.Add(new DataAtt { id = 1001, B = (int)A, C = DataTypes.String, D = "Long Description", E = DataAtt.Category.System });
						_SystemAtts.Add(new DataAtt { id = 1002, B = (int)A, C = DataTypes.Boolean, D = "Required", E = DataAtt.Category.System });
						_SystemAtts.Add(new DataAtt { id = (int)DataAtt.SysAttId.PickListValues, B = (int)A, C = DataTypes.String, D = "PickListValues", E = DataAtt.Category.System });
						_SystemAtts.Add(new DataAtt { id = (int)DataAtt.SysAttId.CategoryTag, B = (int)A, C = DataTypes.String, D = "CategoryTag", E = DataAtt.Category.System });
						_SystemAtts.Add(new DataAtt { id = 1005, B = (int)A, C = DataTypes.String, D = "DefaultValue", E = DataAtt.Category.System });
						_SystemAtts.Add(new DataAtt { id = (int)DataAtt.SysAttId.ExcludeFromPdf, B = (int)A, C = DataTypes.Boolean, D = "ExcludeFromPdf", E = DataAtt.Category.System });
					}
				}
				return _SystemAtts;
			}
		}

		/// <summary>
		/// Accepts ids 1301 to 1320, 1321 to 1340, 1246 to 1247 and 1581; for example 1340 is true
		/// and 1341 is false.
		/// </summary>
		public static bool CanBeEditedAtTelbevexLevel(int da_id)
		{
			if (da_id >= 1301 && da_id <= 1301 + 19)
				return true;
			if (da_id >= 1321 && da_id <= 1321 + 19)
				return true;
			if (da_id >= 1246 && da_id <= 1246 + 1)
				return true;
			if (da_id == 1581)
				return true;
			return false;
		}

		#region New Refactored Members

		/// <summary>
		/// Aliases resolve to their base type, so Email gets the hyperlink icon and Checkbox the
		/// boolean one; ImageBlock and every type without a case share the unknown icon.
		/// </summary>
		public static string GetIconName(DataTypes dt)
		{
			switch (dt)
			{
				case DataTypes.None:
					return "ic_attributes_blue.png";

				case DataTypes.String:
					return "ic_string_blue.png";

				case DataTypes.Date:
					return "ic_date_blue.png";

				case DataTypes.Numeric:
					return "ic_numeric_blue.png";

				case DataTypes.Boolean:
					return "ic_boolean_blue.png";

				case DataTypes.Hyperlink:
					return "ic_hyperlink_blue.png";

				case DataTypes.Currency:
					return "ic_currency_blue.png";

				case DataTypes.PickList:
					return "ic_pick_list_blue.png";

				case DataTypes.Barcode:
					return "ic_barcode_blue.png";

				case DataTypes.GeoCoords:
					return "ic_pin_blue.png";

				case DataTypes.HyperlinkBlock:
					return "ic_hyperlink_blue.png";

				case DataTypes.TextBlock:
					return "ic_rename2_blue.png";

				case DataTypes.ImageBlock:
					return "ic_unknown_blue.png";

				case DataTypes.AttachmentBlock:
					return "ic_attach_blue.png";

				default:
					return "ic_unknown_blue.png";
			}
		}

        /// <summary>
        /// MemberwiseClone copies references, so the clone shares its DataRec and cached system
        /// attribute list with the original, and a value changed through either one shows in both.
        /// </summary>
        public DataAtt Clone()
        {
            // shallow copy
            return (DataAtt)this.MemberwiseClone();
        }

        /// <summary>
        /// Builds a one-line summary of the typed fields and adds the long description for template
        /// attributes when present. It then appends the DataRec's own debug text, or a note that
        /// the DataRec is null.
        /// </summary>
        public string ToDebugString()
		{
			// debug only, doesn't need translation
			var s = "";

			s = $"{A}: id: {id}, B: {B}, C: {C}, D: {D}, E: {E}. ";

			// Position 0 is the Long Description attribute, which exists only in the
			// ActivityTemplate category; the category test guards this index.
			if (E == Category.ActivityTemplate && this.SystemAtts[0].DataRec != null)
				s += $"LongDesc: {this.SystemAtts[0].DataRec.vString()} ";

			if (this.DataRec == null)
				s += $"DataRec is null";
			else
				s += this.DataRec.ToDebugString();

			return s;
		}
		#endregion New Refactored Members

	}
}
