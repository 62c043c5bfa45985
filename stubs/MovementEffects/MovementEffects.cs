// Stand-in for the MovementEffects plug-in (More Effective Coroutines): LevelScreen imports its
// namespace and calls nothing of it, so the namespace only needs to exist.

namespace MovementEffects
{
    internal static class MovementEffectsMarker
    {
    }
}
