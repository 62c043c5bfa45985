// Stands in for AdColony's Zone: an ad zone the SDK was configured with.
namespace AdColony
{
    public class Zone
    {
        public string Identifier;
    }
}
