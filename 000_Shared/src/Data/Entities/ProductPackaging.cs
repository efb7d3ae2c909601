/*
 * A product's packaging; production runs are matched to it by GTIN.
 */
namespace Shared.Data.Entities
{
    public class ProductPackaging : Entity
    {
        public string GTIN { get; set; } = string.Empty;
    }
}
