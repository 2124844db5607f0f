/*
 * Base row keyed by a caller-supplied id with columns A–E, D capped at 255 characters. The virtual
 * members allow subclasses such as UserDrivenEvent to extend it and its debug text.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class Obj
    {
        [PrimaryKey]
        public int id { get; set; }
        public virtual int A { get; set; }
        public virtual int B { get; set; }
        public virtual int C { get; set; }

        [MaxLength(255)]
        public string D { get; set; }

        public virtual int E { get; set; }

        public virtual string ToDebugString()
        {
            return $"id: {id}, A: {A}, B: {B}, C: {C}, D: {D}, E: {E}";
        }
    }
}
