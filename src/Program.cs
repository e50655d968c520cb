/*
 * Wraps a whole program as one ordered F# list of Definition values in a single-case union.
 * Construction goes through NewProgram. Equality, ordering and hashing all delegate to the list,
 * which in turn relies on each Definition's structural members, so two programs match only if they
 * hold equal definitions in the same order.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#nullable disable
namespace Interpreter;

/// <summary>
/// Sealed single-case type. Tag is always 0, and the constructor stores the list reference without
/// null checks.
/// </summary>
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[Serializable]
public sealed class Program : IEquatable<Program>, IStructuralEquatable, IComparable<Program>, IComparable, IStructuralComparable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FSharpList<Definition> item;

	[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
	public FSharpList<Definition> Item => item;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Tag => 0;

	[DebuggerNonUserCode]
	internal Program(FSharpList<Definition> item)
	{
		this.item = item;
	}

	[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
	public static Program NewProgram(FSharpList<Definition> item)
	{
		return new Program(item);
	}

	[SpecialName]
	[DebuggerNonUserCode]
	internal object __DebugDisplay()
	{
		return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Program, string>, Unit, string, string>("%+0.8A")).Invoke(this);
	}

	public override string ToString()
	{
		return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Program, string>, Unit, string, string, Program>("%+A")).Invoke(this);
	}

	/// <summary>
	/// A null argument sorts below this instance. Otherwise the list comparison decides element by
	/// element with the generic comparer, so the first differing Definition settles the order and a
	/// strict prefix sorts first.
	/// </summary>
	public int CompareTo(Program obj)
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
		return item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
	}

	/// <summary>
	/// Throws InvalidCastException when given something other than a Program.
	/// </summary>
	public int CompareTo(object obj)
	{
		return CompareTo((Program)obj);
	}

	public int CompareTo(object obj, IComparer comp)
	{
		Program program = (Program)obj;
		if (this == null)
		{
			if (program != null)
			{
				return -1;
			}
			return 0;
		}
		if (program == null)
		{
			return 1;
		}
		return item.CompareTo(program.item, comp);
	}

	/// <summary>
	/// Passing comp down lets a custom comparer hash every Definition in the list.
	/// </summary>
	public int GetHashCode(IEqualityComparer comp)
	{
		if (this != null)
		{
			// The list hash plus -1640531527. It must stay consistent with Equals.
			return -1640531527 + item.GetHashCode(comp);
		}
		return 0;
	}

	public sealed override int GetHashCode()
	{
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	/// <summary>
	/// Uses the supplied comparer for every list element, and an object that is not a Program gives
	/// false.
	/// </summary>
	public bool Equals(object obj, IEqualityComparer comp)
	{
		if (this != null)
		{
			if (!(obj is Program program))
			{
				return false;
			}
			return item.Equals(program.item, comp);
		}
		return obj == null;
	}

	/// <summary>
	/// Null equals only null. Otherwise the two lists are compared element by element through F#
	/// generic equality.
	/// </summary>
	public bool Equals(Program obj)
	{
		if (this == null)
		{
			return obj == null;
		}
		if (obj == null)
		{
			return false;
		}
		return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Definition>>(item, obj.item);
	}

	public sealed override bool Equals(object obj)
	{
		if (!(obj is Program program))
		{
			return false;
		}
		return Equals(program);
	}
}
