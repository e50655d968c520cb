/*
 * Represents one top-level definition as a two-case union. A Let carries an identifier, its
 * parallel starting states and an optional gate sequence, while a Funq carries an identifier and a
 * gate sequence it must have. Values are built through NewLet and NewFunq because every
 * constructor is internal, and callers tell the cases apart with IsLet, IsFunq, Tag or a type
 * test. Equality, ordering and hashing are structural: the case is checked first and then the
 * fields pairwise, so two separate instances with equal fields count as equal.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#nullable disable
namespace Interpreter;

/// <summary>
/// Abstract base with an internal constructor, so only code in this assembly can derive from it.
/// Every member below recognises just the Let and Funq cases.
/// </summary>
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[Serializable]
public abstract class Definition : IEquatable<Definition>, IStructuralEquatable, IComparable<Definition>, IComparable, IStructuralComparable
{
	/// <summary>To define teh starting state, sequence gates, and parallel gates, for each qubit</summary>
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[DebuggerTypeProxy(typeof(LetDebugTypeProxy))]
	[SpecialName]
	[Serializable]
	public class Let : Definition
	{
		/// <summary>
		/// The fields are hidden from the debugger's field view, and LetDebugTypeProxy shows them
		/// as named properties instead.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Identifier item1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly ParallelStates item2;

		/// <summary>
		/// None means the Let has no gate sequence. Comparison, equality and hashing still include
		/// it, and in ordering None comes before any Some.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FSharpOption<SequentialGates> item3;

		[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
		public Identifier Item1 => item1;

		/// <summary>List of starting states</summary>
		[CompilationMapping(SourceConstructFlags.Field, 0, 1)]
		public ParallelStates Item2 => item2;

		/// <summary>Optional: Sequential Gates</summary>
		[CompilationMapping(SourceConstructFlags.Field, 0, 2)]
		public FSharpOption<SequentialGates> Item3 => item3;

		/// <summary>
		/// Internal, so outside code goes through NewLet. The arguments are stored as given, with
		/// no null checks.
		/// </summary>
		[DebuggerNonUserCode]
		internal Let(Identifier item1, ParallelStates item2, FSharpOption<SequentialGates> item3)
		{
			this.item1 = item1;
			this.item2 = item2;
			this.item3 = item3;
		}
	}

	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[DebuggerTypeProxy(typeof(FunqDebugTypeProxy))]
	[SpecialName]
	[Serializable]
	public class Funq : Definition
	{
		/// <summary>
		/// Unlike a Let's gates, a Funq's gate sequence is not optional.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Identifier item1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly SequentialGates item2;

		[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
		public Identifier Item1 => item1;

		[CompilationMapping(SourceConstructFlags.Field, 1, 1)]
		public SequentialGates Item2 => item2;

		[DebuggerNonUserCode]
		internal Funq(Identifier item1, SequentialGates item2)
		{
			this.item1 = item1;
			this.item2 = item2;
		}
	}

	/// <summary>
	/// Lets a debugger show a Let's three fields as properties, because the fields themselves are
	/// marked never browsable. It reads the wrapped Let directly on each access.
	/// </summary>
	[SpecialName]
	internal class LetDebugTypeProxy
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Let _obj;

		[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
		public Identifier Item1 => _obj.item1;

		/// <summary>List of starting states</summary>
		[CompilationMapping(SourceConstructFlags.Field, 0, 1)]
		public ParallelStates Item2 => _obj.item2;

		/// <summary>Optional: Sequential Gates</summary>
		[CompilationMapping(SourceConstructFlags.Field, 0, 2)]
		public FSharpOption<SequentialGates> Item3 => _obj.item3;

		[DebuggerNonUserCode]
		public LetDebugTypeProxy(Let obj)
		{
			_obj = obj;
		}
	}

	/// <summary>
	/// Does the same for a Funq's two fields.
	/// </summary>
	[SpecialName]
	internal class FunqDebugTypeProxy
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Funq _obj;

		[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
		public Identifier Item1 => _obj.item1;

		[CompilationMapping(SourceConstructFlags.Field, 1, 1)]
		public SequentialGates Item2 => _obj.item2;

		[DebuggerNonUserCode]
		public FunqDebugTypeProxy(Funq obj)
		{
			_obj = obj;
		}
	}

	[DebuggerNonUserCode]
	internal Definition()
	{
	}

	[DebuggerNonUserCode]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public bool IsLet
	{
		[DebuggerNonUserCode]
		get
		{
			return this is Let;
		}
	}

	[DebuggerNonUserCode]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public bool IsFunq
	{
		[DebuggerNonUserCode]
		get
		{
			return this is Funq;
		}
	}

	/// <summary>
	/// Case number used by the ordering: Let is 0 and Funq is 1. Any instance that is not a Funq
	/// reports 0.
	/// </summary>
	[DebuggerNonUserCode]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Tag
	{
		[DebuggerNonUserCode]
		get
		{
			if (!(this is Funq))
			{
				return 0;
			}
			return 1;
		}
	}

	/// <summary>To define teh starting state, sequence gates, and parallel gates, for each qubit</summary>
	/// <returns></returns>
	[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
	public static Definition NewLet(Identifier item1, ParallelStates item2, FSharpOption<SequentialGates> item3)
	{
		return new Let(item1, item2, item3);
	}

	/// <summary>
	/// The result is typed as Definition, so callers test IsFunq or the type to reach its fields.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
	public static Definition NewFunq(Identifier item1, SequentialGates item2)
	{
		return new Funq(item1, item2);
	}

	/// <summary>
	/// Orders by case first, then field by field in declaration order using the generic comparer,
	/// and the first non-zero field result wins. A null argument sorts below any instance.
	/// </summary>
	public int CompareTo(Definition obj)
	{
		if (this == null)
		{
			if (obj != null)
			{
				return -1;
			}
			return 0;
		}
		if (obj == null)
		{
			return 1;
		}
		int thisTag = ((!(this is Funq)) ? 0 : 1);
		int otherTag = ((!(obj is Funq)) ? 0 : 1);
		if (thisTag == otherTag)
		{
			int result;
			if (this is Let)
			{
				Let let = (Let)this;
				Let let2 = (Let)obj;
				result = let.item1.CompareTo(let2.item1, LanguagePrimitives.GenericComparer);
				if (result != 0)
				{
					return result;
				}
				result = let.item2.CompareTo(let2.item2, LanguagePrimitives.GenericComparer);
				if (result != 0)
				{
					return result;
				}
				return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<SequentialGates>>(LanguagePrimitives.GenericComparer, let.item3, let2.item3);
			}
			Funq funq = (Funq)this;
			Funq funq2 = (Funq)obj;
			result = funq.item1.CompareTo(funq2.item1, LanguagePrimitives.GenericComparer);
			if (result != 0)
			{
				return result;
			}
			return funq.item2.CompareTo(funq2.item2, LanguagePrimitives.GenericComparer);
		}
		// Different cases: a Let against a Funq gives 0 - 1 = -1, so every Let sorts before every
		// Funq.
		return thisTag - otherTag;
	}

	/// <summary>
	/// The cast throws InvalidCastException for an argument that is not a Definition. A null
	/// argument passes through and yields 1.
	/// </summary>
	public int CompareTo(object obj)
	{
		return CompareTo((Definition)obj);
	}

	/// <summary>
	/// Gives the same ordering as CompareTo(Definition), but each field comparison uses the
	/// supplied comparer, so a custom comparer reaches the nested identifiers, states and gates.
	/// </summary>
	public int CompareTo(object obj, IComparer comp)
	{
		Definition definition = (Definition)obj;
		if (this == null)
		{
			if (definition != null)
			{
				return -1;
			}
			return 0;
		}
		if (definition == null)
		{
			return 1;
		}
		int thisTag = ((!(this is Funq)) ? 0 : 1);
		int otherTag = ((!(definition is Funq)) ? 0 : 1);
		if (thisTag == otherTag)
		{
			int result;
			if (this is Let)
			{
				Let let = (Let)this;
				Let let2 = (Let)definition;
				result = let.item1.CompareTo(let2.item1, comp);
				if (result != 0)
				{
					return result;
				}
				result = let.item2.CompareTo(let2.item2, comp);
				if (result != 0)
				{
					return result;
				}
				return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<SequentialGates>>(comp, let.item3, let2.item3);
			}
			Funq funq = (Funq)this;
			Funq funq2 = (Funq)definition;
			result = funq.item1.CompareTo(funq2.item1, comp);
			if (result != 0)
			{
				return result;
			}
			return funq.item2.CompareTo(funq2.item2, comp);
		}
		return thisTag - otherTag;
	}

	/// <summary>
	/// Mixes the fields from last to first using the supplied comparer. Each step adds a constant
	/// to the field hash plus the running value shifted left by 6 and right by 2. The running value
	/// starts at the case tag. For a Let it starts at 0, so its first step is just the constant
	/// plus the option hash. For a Funq it starts at 1, so its first step adds (1 &lt;&lt; 6) + (1
	/// &gt;&gt; 2) = 64 on top.
	/// </summary>
	public int GetHashCode(IEqualityComparer comp)
	{
		if (this != null)
		{
			int num = 0;
			if (this is Let)
			{
				Let let = (Let)this;
				num = 0;
				num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<SequentialGates>>(comp, let.item3) + ((num << 6) + (num >> 2)));
				num = -1640531527 + (let.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
				num = -1640531527 + (let.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
				return num;
			}
			Funq funq = (Funq)this;
			num = 1;
			num = -1640531527 + (funq.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
			num = -1640531527 + (funq.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
			return num;
		}
		return 0;
	}

	[SpecialName]
	[DebuggerNonUserCode]
	internal object __DebugDisplay()
	{
		// Renders this value with F# structured printing for the debugger display. ToString below
		// uses the plain %+A form.
		return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Definition, string>, Unit, string, string>("%+0.8A")).Invoke(this);
	}

	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Definition, string>, Unit, string, string, Definition>("%+A")).Invoke(this);
	}

	/// <summary>
	/// Sealed, so neither case can override it. It hashes with the generic equality comparer.
	/// </summary>
	public sealed override int GetHashCode()
	{
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	/// <summary>
	/// Returns false for an object that is not a Definition or for a different case. Otherwise it
	/// compares the fields in order with the supplied comparer and stops at the first mismatch.
	/// </summary>
	public bool Equals(object obj, IEqualityComparer comp)
	{
		if (this != null)
		{
			if (!(obj is Definition definition))
			{
				return false;
			}
			int thisTag = ((!(this is Funq)) ? 0 : 1);
			int otherTag = ((!(definition is Funq)) ? 0 : 1);
			if (thisTag == otherTag)
			{
				Let let;
				Let let2;
				if (this is Let)
				{
					let = (Let)this;
					let2 = (Let)definition;
					if (!let.item1.Equals(let2.item1, comp))
					{
						return false;
					}
					if (!let.item2.Equals(let2.item2, comp))
					{
						return false;
					}
					return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<SequentialGates>>(comp, let.item3, let2.item3);
				}
				Funq funq = (Funq)this;
				Funq funq2 = (Funq)definition;
				if (!funq.item1.Equals(funq2.item1, comp))
				{
					return false;
				}
				return funq.item2.Equals(funq2.item2, comp);
			}
			return false;
		}
		// For this branch a null argument gives true, and anything else gives false.
		return obj == null;
	}

	/// <summary>
	/// Field-wise equality with no external comparer. The identifier and states use their own
	/// Equals, and the optional gates go through the F# generic equality helper.
	/// </summary>
	public bool Equals(Definition obj)
	{
		if (this == null)
		{
			return obj == null;
		}
		if (obj == null)
		{
			return false;
		}
		int thisTag = ((!(this is Funq)) ? 0 : 1);
		int otherTag = ((!(obj is Funq)) ? 0 : 1);
		if (thisTag == otherTag)
		{
			Let let;
			Let let2;
			if (this is Let)
			{
				let = (Let)this;
				let2 = (Let)obj;
				if (!let.item1.Equals(let2.item1))
				{
					return false;
				}
				if (!let.item2.Equals(let2.item2))
				{
					return false;
				}
				return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<SequentialGates>>(let.item3, let2.item3);
			}
			Funq funq = (Funq)this;
			Funq funq2 = (Funq)obj;
			if (!funq.item1.Equals(funq2.item1))
			{
				return false;
			}
			return funq.item2.Equals(funq2.item2);
		}
		return false;
	}

	/// <summary>
	/// Null and non-Definition objects give false before the call reaches the typed Equals.
	/// </summary>
	public sealed override bool Equals(object obj)
	{
		if (!(obj is Definition definition))
		{
			return false;
		}
		return Equals(definition);
	}
}
