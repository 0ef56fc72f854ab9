// Stand-in for namespaces of outside SDKs (Amazon, Prime31 P31RestKit) and company framework parts that the game only names in `using` lines; C# needs a type for a namespace to exist.
namespace Amazon { internal static class NamespacePlaceholder { } }
namespace P31RestKit { internal static class NamespacePlaceholder { } }
namespace DaldeVel.BroadcastReceivers { internal static class NamespacePlaceholder { } }
namespace DaldeVel.Game.InApp { internal static class NamespacePlaceholder { } }
namespace DaldeVel.Manager.Exceptions { internal static class NamespacePlaceholder { } }
namespace DaldeVel.Util.Element { internal static class NamespacePlaceholder { } }
namespace DaldeVel.Util.Element.Component { internal static class NamespacePlaceholder { } }
namespace DaldeVel.Util.Element.Tween { internal static class NamespacePlaceholder { } }
namespace DaldeVel.Util.PersistenceHandlers { internal static class NamespacePlaceholder { } }
namespace Util.Extensions { internal static class NamespacePlaceholder { } }
