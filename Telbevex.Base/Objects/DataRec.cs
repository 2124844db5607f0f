/*
 * Holds one attribute value for one object as an untyped v together with its data type, and
 * converts that value to bool, date, double or display text on request.
 */
using System;

using Newtonsoft.Json;

namespace Telbevex.Base.Objects
{
	public class DataRec
	{
		public DataAtt.DataTypes dt { get; set; }

		public int idA { get; set; }

		public int idD { get; set; }

		public int idO { get; set; }

		public object v { get; set; }


		public DataRec()
		{
		}

		/// <summary>
		/// In the calls shown, idA receives the attribute id and idO the owning object id; this
		/// constructor leaves idD at 0.
		/// </summary>
		public DataRec(int idA, int idO, DataAtt.DataTypes dt, string v)
		{
			this.idA = idA;
			this.idO = idO;
			this.dt = dt;
			this.v = v;
		}

		public DataRec(int idA, int idD, int idO, DataAtt.DataTypes dt, object v)
		{
			this.idA = idA;
			this.idD = idD;
			this.idO = idO;
			this.dt = dt;
			this.v = v;
		}

		/// <summary>
		/// Null values, and values that are neither string nor bool, give false. The strings "1"
		/// and "0" are checked first; bool.TryParse then accepts "true" or "false" in any case, and
		/// anything else gives false.
		/// </summary>
		public bool vBoolean()
		{
			if (v == null)
			{
				return false;
			}

			if (v is bool)
			{
				return (bool)v;
			}

			if (v is string)
			{
				if ((string)v == "1")
				{
					return true;
				}
				if ((string)v == "0")
				{
					return false;
				}
				bool bpassed = false;
				if (!Boolean.TryParse((string)v, out bpassed))
					return false;
				return bpassed;
			}

			return false;
		}

		public DateTime? vDate()
		{
			return Helpers.DateFromObject(v);
		}

		public double vDouble()
		{
			return Helpers.DoubleFromObject(v);
		}

		public string vString()
		{
			return ToString();
		}

		/// <summary>
		/// Formats by data type: a Boolean prints as "1" or "0", a Numeric through its double, and
		/// a Date only when v is a string or long. Other types print only when v is already a
		/// string, and null or DBNull gives an empty string.
		/// </summary>
		public override string ToString()
		{
			if (v == null) return "";
			if (v is DBNull) return "";

			if (dt == DataAtt.DataTypes.String) return (v).ToString();
			if (dt == DataAtt.DataTypes.GeoCoords) return (string)v;

			if (dt == DataAtt.DataTypes.Boolean)
			{
				return Convert.ToInt32(this.vBoolean()).ToString();
			}

			if (dt == DataAtt.DataTypes.Numeric)
			{
				return vDouble().ToString();
			}
			if (dt == DataAtt.DataTypes.Date)
			{
				if ((v is string) || (v is long))
				{
					DateTime? dtyear = vDate();
					if (dtyear == null) return "";
					return dtyear.Value.ToShortDateString();
				}
				else return "";
			}
			if (v is string) return (string)v;
			return "";
		}

		[JsonIgnore]
		public DateTime? LastModified_Date { get; set; }

		[JsonIgnore]
		public int? LastModified_UserId { get; set; }

		[JsonIgnore]
		public string LastModified_User { get; set; }

		/// <summary>
		/// Only the five core fields are copied; the LastModified values stay null and v is shared
		/// by reference.
		/// </summary>
		public DataRec Clone()
		{
            // shallow copy
            return new DataRec(idA, idD, idO, dt, v);
        }

        public string ToDebugString()
		{
			return "";
		}
	}

}
