/*
 * Pairs a display text with its description; both strings can be set freely.
 */
namespace PriteDor.Models
{
    public class Item
    {
        public string Text { get; set; }

        public string Description { get; set; }
    }
}
