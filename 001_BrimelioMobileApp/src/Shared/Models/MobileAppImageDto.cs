/*
 * Plain image record carrying raw bytes, a Base64 string, a size and an extension; nothing keeps
 * these in sync.
 */
namespace Brimelio.MobileApp.Shared.Models
{
    public class MobileAppImageDto
    {
        public int ID { get; set; }
        public string ImageName { get; set; }
        public string ImageExtension { get; set; }
        public string ImageValueBase64 { get; set; }
        public byte[] ImageValue { get; set; }
        public long ImageSize { get; set; }
    }
}
