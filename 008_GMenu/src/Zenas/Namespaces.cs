// Namespaces that files import and take nothing from: they only have to exist.
namespace CToolClassLib { internal static class NamespacePlaceholder { } }
namespace CToolClassLib.StringDeal { internal static class NamespacePlaceholder { } }
namespace CToolClassLib.CCriticalSyncLib { internal static class NamespacePlaceholder { } }
namespace Zenas.ClassLib.Event { internal static class NamespacePlaceholder { } }
namespace Zenas.ClassLib.Common.Tools { internal static class NamespacePlaceholder { } }
namespace Zenas.ClassLib.CTool { internal static class NamespacePlaceholder { } }
namespace Zenas.ClassLib.Win32API { internal static class NamespacePlaceholder { } }
namespace Zenas.Others { internal static class NamespacePlaceholder { } }
namespace Evrenor.ClassLib.Others { internal static class NamespacePlaceholder { } }
namespace Evrenor.ClassLib.Service { internal static class NamespacePlaceholder { } }
namespace Evrenor.ClassLib.Device { internal static class NamespacePlaceholder { } }
namespace zOSTool { internal static class NamespacePlaceholder { } }
namespace zomMedia { internal static class NamespacePlaceholder { } }
namespace zomMedia.DevMedia { internal static class NamespacePlaceholder { } }
namespace ZCore.Core.Bll { internal static class NamespacePlaceholder { } }
namespace ToolLib { internal static class NamespacePlaceholder { } }
namespace ToolClassLib { internal static class NamespacePlaceholder { } }
