// Namespaces that the game's files import but take nothing from.
namespace dalverex.Config { }
namespace dalverex.Scripting { }
namespace dalverex.Coroutining { }
namespace dalverex.ScenarioManaging { }
namespace dalverex.Enums { }
namespace dalverex.Extensions { }
namespace dalverex.Drawing { }
namespace dalverex.Diagnostics { }
namespace dalverex.CompilerServices { }
namespace dalverex.Threading { }
namespace dalverex_ast { }
namespace Dalverex.Tools { }
namespace Dalverex.Graphics { }
