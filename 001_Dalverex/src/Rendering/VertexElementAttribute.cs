/*
 * Attribute placed on vertex struct fields or properties to give their Direct3D 9 declaration type
 * and usage, which are fixed at construction. Stream and Method can be set by name, and Offset can
 * only be set inside this assembly.
 */
using System;

namespace Dalverex.Rendering
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class VertexElementAttribute : Attribute
	{
		public SlimDX.Direct3D9.DeclarationUsage Usage { get; private set; }
		public SlimDX.Direct3D9.DeclarationType Type { get; private set; }
		public int Stream { get; set; }
		public SlimDX.Direct3D9.DeclarationMethod Method { get; set; }
		internal int Offset { get; set; }

		public VertexElementAttribute(
			SlimDX.Direct3D9.DeclarationType type,
			SlimDX.Direct3D9.DeclarationUsage usage)
			: base()
		{
			Type = type;
			Usage = usage;
		}
	}
}
