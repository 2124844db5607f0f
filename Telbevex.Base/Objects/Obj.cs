/*
 * Base class for every stored object, holding a type code A, three integers B, C and E whose
 * meaning each subclass assigns, a description D, an id, and system attributes whose values live
 * in DataRecs. Subclasses override A and the SystemAtts getter, which builds its list once and
 * caches it in _SystemAtts. ObjFromType creates an empty instance from a type code.
 * CleanBeforeJson pairs with RestoreAfterJson to drop attributes without values for one
 * serialization and then bring them back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Newtonsoft.Json;
using Telbevex.Base.External;

namespace Telbevex.Base.Objects
{
	public class Obj
	{
		protected List<DataAtt> _SystemAtts;

		/// <summary>
		/// Holds the full attribute list between CleanBeforeJson and the end of serialization; it
		/// is null at other times.
		/// </summary>
		private List<DataAtt> _SystemAttsBeforeClean;

		/// <summary>
		/// maximum description (Obj.D) length is limited to 250 characters
		/// </summary>
		public const int maximum_desc_length = 250;

		public virtual ObjTypes A { get; set; }

		public virtual int B { get; set; }

		public virtual int C { get; set; }

		public string D { get; set; }

		public virtual int E { get; set; }

		public int id { get; set; }

		/// <summary>
		/// Assigning a list replaces the cache; subclass getters build their list only when the
		/// cache is null, so they return an assigned list unchanged.
		/// </summary>
		public virtual List<DataAtt> SystemAtts //make the protected list accessible with {set;get;}
        {
			get
			{
				if (_SystemAtts == null)
				{
					_SystemAtts = new List<DataAtt>();
				}
				return _SystemAtts;
			}
			set { _SystemAtts = value; }
		}


		public Obj() { }

		public ObjTypes ChildType()
		{
			return 0;
		}

		private string ShortDescription()
		{
			return D.Substring(0, 2);
		}

		/// <summary>
		/// Reading SystemAtts builds the subclass list first. Each missing record gets this
		/// object's id and an empty string, and existing records are left alone.
		/// </summary>
		public void AddEmptyDataRecs()
		{
			//Add a blank data rec to any attributes that don't have one
			foreach (DataAtt dataatt in this.SystemAtts)
			{
				if (dataatt.DataRec == null)
				{
					dataatt.DataRec = new DataRec(dataatt.id, id, dataatt.C, "");
				}
			}
		}

		/// <summary>
		/// idx must be a valid position in SystemAtts, since the list indexer throws otherwise.
		/// </summary>
		protected void EnsureDataRec(int idx)
		{
			// if the attribute at index doesn't have a datarec, initialize it with empty string
			var att = SystemAtts[idx];
			if (att.DataRec == null)
			{
				att.DataRec = new DataRec(att.id, id, att.C, "");
			}
		}

		#region New Refactored Members 

		public virtual Tuple<byte, byte, byte> GetIconFontColorRGB()
		{
			return new Tuple<byte, byte, byte>(30, 144, 255);
		}

		public virtual string GetIconFont1()
		{
			return null;
		}

		public virtual string GetIconFont2()
		{
			return null;
		}

		/// <summary>
		/// Returns the datarec corresponding to the index
		/// </summary>
		public DataRec GetSystemDataRec(int index)
		{
			// An index past the end gives null, as does an attribute with no record; with 5
			// attributes, index 5 returns null because 4 is less than 5.
			if ((SystemAtts == null) || (SystemAtts.Count - 1 < index))
			{
				return null;
			}

			var dr = SystemAtts[index].DataRec;

			return dr;
		}

		#endregion New Refactored Members

		/// <summary>
		/// Type 0 returns null and any type without a case throws. Every created object gets the
		/// description "No Name", so D is set right after creation.
		/// </summary>
		public static Obj ObjFromType(ObjTypes type)
		{
			Obj obj = null;
			if (type == 0) return obj;

			switch (type)
			{
                    case ObjTypes.Root:
						obj = new Root();
						break;
					case ObjTypes.DataAtt:
						obj = new DataAtt();
						break;
					case ObjTypes.DADXObj:
						obj = new XObj();
						break;
					case ObjTypes.User:
						obj = new User();
						break;
					case ObjTypes.ActivityTemplate:
						obj = new ActivityTemplate();
						break;
					case ObjTypes.ActivityRuleset:
						obj = new ActivityRuleset();
						break;
					case ObjTypes.ActivityInstance:
						obj = new ActivityInstance();
						break;
					case ObjTypes.Client:
						obj = new Client();
						break;
					case ObjTypes.Asset:
						obj = new Asset();
						break;
					case ObjTypes.Project:
						obj = new Project();
						break;
					case ObjTypes.BlobFile:
						obj = new BlobFile();
						break;
					case ObjTypes.DbConnInfo:
						obj = new DbConnInfo();
						break;
					case ObjTypes.DeviceRegistration:
						obj = new DeviceRegistration();
						break;
					case ObjTypes.Folder:
						obj = new Folder();
						break;
					case ObjTypes.FormattedOutput:
						obj = new FormattedOutput();
						break;
					case ObjTypes.PayloadReceipt:
						obj = new PayloadReceipt();
						break;
					case ObjTypes.PivotTree:
						obj = new PivotTree.PivotTree();
						break;
					case ObjTypes.PivotTreeLevel:
						obj = new PivotTree.PivotTreeLevel();
						break;
					case ObjTypes.PivotTreeLevelScope:
						obj = new PivotTree.PivotTreeLevelScope();
						break;
					case ObjTypes.PivotTreeSavedReport:
						obj = new PivotTree.SavedReport();
						break;
					case ObjTypes.PivotTreeSavedScope:
						obj = new PivotTree.SavedScope();
						break;
					case ObjTypes.ProjectPlan:
						obj = new ProjectPlan();
						break;
					case ObjTypes.RelParentUserExtended:
						obj = new RelParentUserExtended();
						break;
					case ObjTypes.RelActivityInstanceUserCategoryExtended:
						obj = new RelActivityInstanceUserCategoryExtended();
						break;
					case ObjTypes.Team:
						obj = new Team();
						break;
					case ObjTypes.UserAccessEvent:
						obj = new UserAccessEvent();
						break;
					case ObjTypes.UserDrivenEvent:
						obj = new UserDrivenEvent();
						break;
					case ObjTypes.UserQualification:
						obj = new UserQualification();
						break;
					case ObjTypes.UserQualificationType:
						obj = new UserQualificationType();
						break;
					case ObjTypes.WorkPackage:
						obj = new WorkPackage();
						break;
					case ObjTypes.WBSSettings:
						obj = new WBSSettings();
						break;
        default:
					throw new Exception("Unsupport object type: " + type.ToString());
			}

			if (obj != null) obj.D = "No Name";
			return obj;
		}

		public override string ToString()
		{
			return D;
		}

		/// <summary>
		/// Call immediately before serializing: it snapshots the full list once, removes every
		/// attribute without a DataRec from the cached list, and relies on RestoreAfterJson to put
		/// the snapshot back. A second call before serialization keeps the first snapshot, and if
		/// serialization never runs the list stays trimmed.
		/// </summary>
		public void CleanBeforeJson()
		{
			// we don't want to send empty attributes; the full list is restored after serialization
			_SystemAttsBeforeClean ??= new List<DataAtt>(SystemAtts);
			SystemAtts.RemoveAll(da => da.DataRec == null);

		}

		/// <summary>
		/// Newtonsoft.Json calls methods marked OnSerialized after writing the object, so the
		/// trimmed list is swapped back for the full one and the snapshot is cleared.
		/// </summary>
		[OnSerialized]
		private void RestoreAfterJson(StreamingContext context)
		{
			if (_SystemAttsBeforeClean != null)
			{
				_SystemAtts = _SystemAttsBeforeClean;
				_SystemAttsBeforeClean = null;
			}
		}

	}
}
