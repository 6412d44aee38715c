// Stand-in: namespaces of the Windows Phone SDK that the app names only in its using lines.
namespace System.Windows.Ink { }
namespace System.Windows.Media.Animation { }
namespace System.Data.Linq { }
