/*
 * Defines two F#-style union types that describe groups of gates, with the structural equality,
 * ordering, hashing and printing such types need so they can sit in F# lists, sets and maps.
 * `ParallelGates` has two cases: a list of `Identifier` values (tag 0) or the field-less `Log`
 * case (tag 1), which is served from one shared instance. `SequentialGates` has a single case
 * holding an ordered list of `ParallelGates`. Every comparison, equality and hash first checks
 * which case each value is, then hands the lists to FSharpList's own structural operations, so the
 * element types decide the rest. `ToString` and the debugger text come from F#'s `%A` structured
 * formatter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Interpreter
{
  /// <summary>
  /// Abstract base whose only subclasses are the nested `_ParallelGates` and `_Log`; `Tag`,
  /// `CompareTo`, `Equals` and `GetHashCode` tell the cases apart by testing for `_Log`, so
  /// anything else counts as the list case.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class ParallelGates : IEquatable<ParallelGates>, IComparable<ParallelGates>, IComparable, IStructuralEquatable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ParallelGates _unique_Log = new _Log();

    [DebuggerNonUserCode]
    internal ParallelGates()
    {
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ParallelGates NewParallelGates(FSharpList<Identifier> item)
    {
      // The list is stored as given with no check, and an empty list is a valid gate group.
      return new _ParallelGates(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsParallelGates
    {
      [DebuggerNonUserCode]
      get
      {
        return this is _ParallelGates;
      }
    }

    /// <summary>
    /// The gates of a ParallelGates case, for FSharp.Core's formatter: it looks for the case's
    /// field on a nested class named like the case, which C# can't declare, and then on this type.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<Identifier> ParallelGatesItem
    {
      get
      {
        // The cast throws `InvalidCastException` when this is the `Log` case, so read
        // `IsParallelGates` first.
        return ((_ParallelGates)this).item;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ParallelGates Log
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get
      {
        return _unique_Log;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLog
    {
      [DebuggerNonUserCode]
      get
      {
        return this is _Log;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        // This tag is the number `CompareTo` orders by first, so every list case sorts before
        // `Log`.
        return this is _Log ? 1 : 0;
      }
    }

    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
      // The debugger display uses the same structured formatter as `ToString`, with a different
      // format string.
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ParallelGates, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ParallelGates, string>, Unit, string, string, ParallelGates>("%+A")).Invoke(this);
    }
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(_ParallelGatesDebugTypeProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class _ParallelGates : ParallelGates
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<Identifier> item;

      [DebuggerNonUserCode]
      internal _ParallelGates(FSharpList<Identifier> item)
         : base()
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public FSharpList<Identifier> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(_LogDebugTypeProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _Log : ParallelGates
    {
      [DebuggerNonUserCode]
      internal _Log()
         : base()
      {
      }
    }
    [SpecialName]
    internal class _ParallelGatesDebugTypeProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal _ParallelGates _obj;

      [DebuggerNonUserCode]
      public _ParallelGatesDebugTypeProxy(_ParallelGates obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public FSharpList<Identifier> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
    [SpecialName]
    internal class _LogDebugTypeProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal _Log _obj;

      [DebuggerNonUserCode]
      public _LogDebugTypeProxy(_Log obj)
      {
        this._obj = obj;
      }
    }

    public int CompareTo(ParallelGates obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // Tags come from the same `_Log` test as `Tag`; for example, a list case against `Log`
          // gives 0 - 1 = -1, so it sorts first.
          int thisTag = this is _Log ? 1 : 0;
          int otherTag = obj is _Log ? 1 : 0;
          if (thisTag == otherTag)
          {
            if (this is _ParallelGates)
            {
              _ParallelGates thisGates = (_ParallelGates)this;
              _ParallelGates otherGates = (_ParallelGates)obj;
              // Equal tag 0 means both values are `_ParallelGates`, so both casts succeed; F# list
              // comparison is element by element, so a list that is a prefix of the other sorts
              // first.
              return thisGates.item.CompareTo(otherGates.item, LanguagePrimitives.GenericComparer);
            }
            // Both values are `Log`, which has no fields, so they are equal.
            return 0;
          }
          return thisTag - otherTag;
        }
        // Any non-null value sorts after null.
        return 1;
      }
      if (obj != null)
      {
        return -1;
      }
      return 0;
    }

    public int CompareTo(object obj)
    {
      // A non-null argument of another type makes the cast throw `InvalidCastException`; a null
      // argument reaches the typed overload and gives 1.
      return this.CompareTo((ParallelGates)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // Unlike the typed overload, this passes the caller's comparer down into the list
      // comparison, so a custom comparer decides how elements are ordered.
      ParallelGates parallelGates = (ParallelGates)obj;
      if (this != null)
      {
        if (parallelGates != null)
        {
          int thisTag = this is _Log ? 1 : 0;
          int otherTag = parallelGates is _Log ? 1 : 0;
          if (thisTag == otherTag)
          {
            if (this is _ParallelGates)
            {
              _ParallelGates thisGates = (_ParallelGates)this;
              _ParallelGates otherGates = (_ParallelGates)parallelGates;
              return thisGates.item.CompareTo(otherGates.item, comp);
            }
            return 0;
          }
          return thisTag - otherTag;
        }
        return 1;
      }
      if (parallelGates != null)
      {
        return -1;
      }
      return 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        if (this is _ParallelGates)
        {
          // The hash is the list hash plus -1640531527.
          return -1640531527 + ((_ParallelGates)this).item.GetHashCode(comp);
        }
        // `Log` hashes to the constant 1; it has no fields that could vary.
        return this is _Log ? 1 : 0;
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      // Uses F#'s generic equality comparer so the hash agrees with `Equals`, which also compares
      // the lists structurally.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        // Because of `as`, an object of another type gives false instead of throwing, unlike
        // `CompareTo(object)`.
        ParallelGates parallelGates = obj as ParallelGates;
        if (parallelGates != null)
        {
          int thisTag = this is _Log ? 1 : 0;
          int otherTag = parallelGates is _Log ? 1 : 0;
          if (thisTag == otherTag)
          {
            if (this is _ParallelGates)
            {
              _ParallelGates thisGates = (_ParallelGates)this;
              _ParallelGates otherGates = (_ParallelGates)parallelGates;
              // The caller's comparer is used for the element-wise list equality, matching
              // `GetHashCode(IEqualityComparer)`.
              return thisGates.item.Equals(otherGates.item, comp);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    public bool Equals(ParallelGates obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisTag = this is _Log ? 1 : 0;
          int otherTag = obj is _Log ? 1 : 0;
          if (thisTag == otherTag)
          {
            if (this is _ParallelGates)
            {
              _ParallelGates thisGates = (_ParallelGates)this;
              _ParallelGates otherGates = (_ParallelGates)obj;
              // F#'s equivalence-relation equality compares the two lists element by element, in
              // order.
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisGates.item, otherGates.item);
            }
            return true;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      ParallelGates parallelGates = obj as ParallelGates;
      if (parallelGates != null)
      {
        // Both object overloads end up in the typed `Equals`, so `Equals` and `GetHashCode` agree
        // for use in hash tables.
        return this.Equals(parallelGates);
      }
      return false;
    }
  }
  /// <summary>
  /// Single-case union wrapping an ordered list of `ParallelGates`; with only one case, no tag test
  /// is needed in comparison or equality.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class SequentialGates : IEquatable<SequentialGates>, IComparable<SequentialGates>, IComparable, IStructuralEquatable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<ParallelGates> item;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static SequentialGates NewSequentialGates(FSharpList<ParallelGates> item)
    {
      // Stores the list as given; order matters, since the list's comparison and equality go
      // element by element.
      return new SequentialGates(item);
    }

    [DebuggerNonUserCode]
    internal SequentialGates(FSharpList<ParallelGates> item)
    {
      this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    public FSharpList<ParallelGates> Item
    {
      [DebuggerNonUserCode]
      get
      {
        return item;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        // Always 0, because this type has one case.
        return 0;
      }
    }

    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SequentialGates, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      // Formats through F# `%A`, which prints each nested `ParallelGates` through its own
      // structured form.
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SequentialGates, string>, Unit, string, string, SequentialGates>("%+A")).Invoke(this);
    }

    public int CompareTo(SequentialGates obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // Ordering is the lexicographic order of the two lists, so the first differing
          // `ParallelGates` decides, using the ordering defined above.
          return item.CompareTo(obj.item, LanguagePrimitives.GenericComparer);
        }
        return 1;
      }
      if (obj != null)
      {
        return -1;
      }
      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((SequentialGates)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // As in `ParallelGates`, a non-null argument of another type makes this cast throw, while
      // null sorts below any value.
      SequentialGates sequentialGates = (SequentialGates)obj;
      if (this != null)
      {
        if (sequentialGates != null)
        {
          return item.CompareTo(sequentialGates.item, comp);
        }
        return 1;
      }
      if (sequentialGates != null)
      {
        return -1;
      }
      return 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        // Uses the same constant offset as the `ParallelGates` list case, added to the list's
        // structural hash.
        return -1640531527 + item.GetHashCode(comp);
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        SequentialGates sequentialGates = obj as SequentialGates;
        if (sequentialGates != null)
        {
          // The comparer given is passed to the list, which applies it to each `ParallelGates`
          // element in turn.
          return item.Equals(sequentialGates.item, comp);
        }
        return false;
      }
      return obj == null;
    }

    public bool Equals(SequentialGates obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // An element-wise list check that calls `ParallelGates` equality for each pair of
          // elements.
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(item, obj.item);
        }
        return false;
      }
      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      // Objects of other types and null give false; matching objects go to the typed `Equals`.
      SequentialGates sequentialGates = obj as SequentialGates;
      if (sequentialGates != null)
      {
        return this.Equals(sequentialGates);
      }
      return false;
    }
  }
}
