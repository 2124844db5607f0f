/*
 * ExternalBlobFile row keyed by a caller-supplied id. It repeats Obj's A–E columns, with D capped
 * at 255 characters, then adds blob size, name, extension and a nullable compression flag.
 */
using SQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    public class ExternalBlobFile
    {
        [PrimaryKey]
        public int id { get; set; }
        public virtual int A { get; set; }
        public virtual int B { get; set; }
        public virtual int C { get; set; }
        [MaxLength(255)]
        public string D { get; set; }
        public virtual int E { get; set; }

        public int BlobTable_id { get; set; }
        public int BlobSize { get; set; }
        public string OriginalName { get; set; }
        public string FileExtension { get; set; }
        public bool? IsCompressed { get; set; }
    }
}
