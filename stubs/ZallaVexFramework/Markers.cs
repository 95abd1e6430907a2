// Stand-in for ZallaVexFramework's Ioc and Components namespaces, which the game imports but does not use (the ZallaVexFramework library is not available here).
namespace ZallaVexFramework.Ioc
{
    internal static class IocNamespaceMarker
    {
    }
}

namespace ZallaVexFramework.Components
{
    internal static class ComponentsNamespaceMarker
    {
    }
}
