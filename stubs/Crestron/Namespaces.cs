// Stand-in for the Crestron SDK: namespaces that the SIMPL+ modules name only in using lines.
// A namespace reaches another assembly only through a type, so each holds one empty marker.
namespace Amib.Threading { internal class Marker { } }
namespace Crestron.SimplSharpPro { internal class Marker { } }
namespace Crestron.SimplSharpPro.CrestronThread { internal class Marker { } }
namespace Crestron.SimplSharpPro.Diagnostics { internal class Marker { } }
namespace Crestron.SimplSharpPro.CrestronSockets { internal class Marker { } }
namespace Crestron.SimplSharpPro.DeviceSupport { internal class Marker { } }
namespace Crestron.SimplSharp.CrestronIO { internal class Marker { } }
namespace Crestron.SimplSharp.Ssh { internal class Marker { } }
namespace Crestron.SimplSharp.Ssh.Common { internal class Marker { } }
namespace Crestron.Logos.SplusLibrary { internal class Marker { } }
namespace SimplSharpArrayHelper { internal class Marker { } }
namespace SimplSharpArrayHelper.Dictionaries { internal class Marker { } }
namespace SimplSharpArrayHelper.Interfaces { internal class Marker { } }
