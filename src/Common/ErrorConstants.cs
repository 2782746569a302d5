/*
 * Declares ErrorConstants, which has only an empty public constructor.
 */
namespace GroceryStore.Common
{
    public class ErrorConstants
    {
        public ErrorConstants()
        {
        }
    }
}
