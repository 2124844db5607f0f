/*
 * A flat row shape with nine nullable string and five int auto-properties, all publicly settable,
 * plus a constant colCount that callers can read without an instance.
 */
namespace Telbevex.Base.Business.Admin
{
    public class RecentAccessRecord
    {
        public string? s1 { get; set; }
        public string? s2 { get; set; }
        public string? s3 { get; set; }
        public string? s4 { get; set; }
        public string? s5 { get; set; }
        public string? s6 { get; set; }
        public string? s7 { get; set; }
        public string? s8 { get; set; }
        public string? s9 { get; set; }
        public int i1 { get; set; }
        public int i2 { get; set; }
        public int i3 { get; set; }
        public int i4 { get; set; }
        public int i5 { get; set; }
        public const int colCount = 13;
    }
}
