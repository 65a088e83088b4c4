/*
 * A Boo compiler macro that rewrites `setattr obj, name, value` into the expression
 * obj.GetType().GetProperty(name).SetValue(obj, value, null), building the syntax tree node by
 * node. Only the generator expansion does work; the plain expansion throws
 * NotImplementedException. The first macro argument is lifted twice into the output, so its
 * expression runs twice when the generated code executes.
 */
using System;
using System.Collections.Generic;

using Boo.Lang;
using Boo.Lang.Compiler;
using Boo.Lang.Compiler.Ast;

namespace SlimORM 
{
	[System.Serializable]
	public sealed class SetattrMacro : LexicalInfoPreservingGeneratorMacro
	{
		private Boo.Lang.Compiler.Ast.MacroStatement __macro;

		public SetattrMacro()
		{
		}

		/// <summary>
		/// A null context is rejected immediately rather than failing later during expansion.
		/// </summary>
		public SetattrMacro(Boo.Lang.Compiler.CompilerContext context) : base(context) {
			if (null == context) throw new ArgumentNullException("context");
		} 

		/// <summary>
		/// The chain is built inside out: GetType on argument 0, GetProperty with argument 1, then
		/// SetValue on the result. A single expression node is yielded in place of the macro
		/// statement.
		/// </summary>
		protected override System.Collections.Generic.IEnumerable<Boo.Lang.Compiler.Ast.Node> ExpandGeneratorImpl(Boo.Lang.Compiler.Ast.MacroStatement setattr)
		{
			if (setattr == null) throw new ArgumentNullException("setattr");
			this.__macro = setattr;

			var getTypeRef = new MemberReferenceExpression();
			getTypeRef.Name = "GetType";
			getTypeRef.Target = Expression.Lift(setattr.Arguments[0]);

			var getTypeCall = new MethodInvocationExpression();
			getTypeCall.Target = getTypeRef;

			var getPropertyRef = new MemberReferenceExpression();
			getPropertyRef.Name = "GetProperty";
			getPropertyRef.Target = getTypeCall;

			var getPropertyCall = new MethodInvocationExpression();
			getPropertyCall.Target = getPropertyRef;
			getPropertyCall.Arguments = ExpressionCollection.FromArray(new Expression[] { Expression.Lift(setattr.Arguments[1]) });

			var setValueRef = new MemberReferenceExpression();
			setValueRef.Name = "SetValue";
			setValueRef.Target = getPropertyCall;

			var setValueCall = new MethodInvocationExpression();
			setValueCall.Target = setValueRef;
			// The trailing null is the index argument of PropertyInfo.SetValue, used for
			// properties that take no index.
			setValueCall.Arguments = ExpressionCollection.FromArray(new Expression[] {
				Expression.Lift(setattr.Arguments[0]),
				Expression.Lift(setattr.Arguments[2]),
				new NullLiteralExpression()
			});

			yield return setValueCall;
		} 

		protected override Boo.Lang.Compiler.Ast.Statement ExpandImpl(Boo.Lang.Compiler.Ast.MacroStatement setattr)
		{
			throw new System.NotImplementedException("Boo installed version is older than the new macro syntax 'setattr' is using. Read BOO-1077 for more info.");
		}
	}
}
