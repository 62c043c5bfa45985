// Namespaces of the project that its files name in a `using` and that hold nothing here.

namespace Assets.NordeDor.Unity.Framework.Ads
{
}

namespace Assets.NordeDor.Unity.Framework.Ads.Events
{
}

namespace Assets.NordeDor.Unity.Framework.Models
{
}

namespace Assets.NordeDor.Unity.Framework.Utils
{
}
