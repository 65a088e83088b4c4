using Boo.Lang;
using Boo.Lang.Runtime;

namespace dalverex
{
	[System.Runtime.CompilerServices.CompilerGlobalScope]
	public sealed partial class MathModule
	{
	}
}
