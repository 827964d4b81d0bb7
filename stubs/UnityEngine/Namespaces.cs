// Stand-in placeholders (not their code) for namespaces the game only names in `using` lines:
// UnityEngine.Advertisements (Unity Ads) and DG.Tweening / DG.Tweening.Core (DOTween).
// No type from them is used, so each holds one empty internal class.
namespace UnityEngine.Advertisements
{
	internal static class Placeholder { }
}

namespace DG.Tweening
{
	internal static class Placeholder { }
}

namespace DG.Tweening.Core
{
	internal static class Placeholder { }
}
