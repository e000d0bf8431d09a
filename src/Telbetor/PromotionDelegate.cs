/*
 * Callback types for promotion events; the second also passes an integer code.
 */
namespace Telbetor
{
    public delegate void PromotionDelegate(Promotion promotion);

    public delegate void PromotionCodeDelegate(Promotion promotion, int code);
}
