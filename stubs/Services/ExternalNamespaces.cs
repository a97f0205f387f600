// Stand-in: the namespaces of outside packages (the Spine animation runtime and the GameAnalytics SDK)
// that src/ imports but never calls.
namespace Spine
{
}

namespace Spine.Unity
{
}

namespace GameAnalyticsSDK
{
}
