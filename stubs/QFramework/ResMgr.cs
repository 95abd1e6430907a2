// Stand-in for QFramework's ResMgr (the QFramework library is not available here).
namespace QFramework
{
    /// <summary>
    /// Resource manager start-up hook; the UnityEngine stand-in's Resources needs no set-up,
    /// so it only records that it ran.
    /// </summary>
    public static class ResMgr
    {
        public static bool Inited { get; private set; }

        public static void Init()
        {
            Inited = true;
        }
    }
}
