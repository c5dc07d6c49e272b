/*
 * Declares a helper class with no members beyond an empty constructor.
 */
namespace RalvoRix.Data
{
    public class MarketPlaceHelper
    {

        public MarketPlaceHelper()
        {
        }
    }
}
