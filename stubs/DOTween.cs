// Stand-in for DOTween: the scripts only import its namespace and call nothing of it.
// A namespace needs a type to exist in an assembly; this empty one is that type.
namespace DG.Tweening
{
    internal static class DOTween { }
}
