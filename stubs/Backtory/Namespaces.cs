// A plain stand-in for namespaces of the Backtory SDK, not the real SDK. FreeCoinScript names them
// in its usings (and aliases Backtory.Clouds.Request as BackRequest) but calls nothing in them;
// each holds one empty type so that the usings resolve.
namespace Backtory.Authentications
{
    internal static class NamespaceMarker { }
}

namespace Backtory.Authentications.Request
{
    internal static class NamespaceMarker { }
}

namespace Backtory.Clouds
{
    public class Request { }
}

namespace Backtory.DeviceAccess
{
    internal static class NamespaceMarker { }
}

namespace Backtory.InstallationAccess
{
    internal static class NamespaceMarker { }
}
