// Stand-in for Unity's engine: the namespace UnityEngine.UI, which looktarget names and uses nothing of.
namespace UnityEngine.UI
{
    internal static class Namespace
    {
    }
}
