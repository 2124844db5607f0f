/*
 * Bundles a file's name, extension and raw bytes; Length is set separately and is not derived from
 * BinaryData.
 */
namespace Telbevex.Base.Business {
    public class FileAddition
    {
        public int Length { get; set; }
        public string? Filename { get; set; }
        public string? FileExtension { get; set; }
        public byte[]? BinaryData { get; set; }
        public FileAddition()
        {
        }
    }
}
