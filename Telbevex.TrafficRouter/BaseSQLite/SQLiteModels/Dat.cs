/*
 * Auto-keyed row that shares the B, D (255 characters max) and E columns with Obj and adds several
 * integer id columns, a Seq and a text value v. ToString prints every column.
 */
using SQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{

    public class Dat
    {
        [PrimaryKey, AutoIncrement]
        public int idKey { get; set; }

        public virtual int B { get; set; }

        [MaxLength(255)]
        public string D { get; set; }

        public virtual int E { get; set; }

        public int dt { get; set; }

        public int idA { get; set; }
        public int idD { get; set; }
        public int idO { get; set; }
        public int Seq { get; set; }
        public string v { get; set; }

        public override string ToString()
        {
            return $"SQLiteModels.Dat: idKey: {idKey}, idA: {idA}, B: {B}, D: {D}, E: {E}, dt: {dt}, idD: {idD}, idO: {idO}, Seq: {Seq}, v: {v}";
        }
    }

}
