// Stand-in for the parts of the author's own framework that the program imports but does not use:
// the namespaces are declared empty so that the first commit's using lines compile.
namespace System.Fire { }
namespace System.Fire.Data { }
namespace System.Fire.Kathara { }
namespace System.Fire.FS { }
namespace System.Fire.Tcp { }
namespace System.Fire.Tcp.Message { }
namespace Leah { }
