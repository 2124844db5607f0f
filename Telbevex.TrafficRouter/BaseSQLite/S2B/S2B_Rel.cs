/*
 * Maps relations between the SQLite Rel row and Telbevex.Base.Rel.Rel in both directions. Go
 * creates the relation through RelFromType, keyed on the stored rtA code, and then copies the ids,
 * the rtB and rtC values and the sequence. GoReverse casts rtA back to int.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.S2B
{
	public static class S2B_Rel
    {

		//--------------------------------------------------------------------------------------------------------------
		public static Telbevex.Base.Rel.Rel Go(Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.Rel sqliteRel)
		{
			if (sqliteRel == null) { return null; }

			Telbevex.Base.Rel.Rel rel = Telbevex.Base.Rel.Rel.RelFromType( (Telbevex.Base.Rel.RelTypes) sqliteRel.rtA );

			// RelFromType may give no instance for an rtA code, and then the row is dropped by
			// returning null.
			if (rel == null) { return null; }

			rel.id = sqliteRel.id;
			rel.idC = sqliteRel.idC;
			rel.idP = sqliteRel.idP;
			rel.rtB = sqliteRel.rtB;
			rel.rtC = sqliteRel.rtC;
			rel.Seq = sqliteRel.Seq;

			return rel;
		}

		//--------------------------------------------------------------------------------------------------------------
		public static Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.Rel GoReverse(Telbevex.Base.Rel.Rel rel)
		{
			if (rel == null) { return null; }

			return new Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.Rel		// Telbevex.Base.Rel.Rel SQLite adapter
			{
				id = rel.id,
				idC = rel.idC,
				idP = rel.idP,
				rtA = (int)rel.rtA,
				rtB = rel.rtB,
				rtC = rel.rtC,
				Seq = rel.Seq
			};
		}

	}
}
