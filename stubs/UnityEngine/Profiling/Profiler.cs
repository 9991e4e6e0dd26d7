// Stand-in for UnityEngine.Profiling.Profiler: the managed heap size.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long usedHeapSizeLong { get { return System.GC.GetTotalMemory(false); } }
    }
}
