/*
 * Defines the interpreter's value types as F#-style unions: Identifier wraps a string, State is
 * Zero, One or a StateExp naming an Identifier, and ParallelStates holds an F# list of State. Each
 * type supplies its own equality, hashing and ordering, and these nest. Identifier compares
 * strings ordinally. State orders by case tag first and then by Identifier. ParallelStates hands
 * off to the F# list's structural comparison, which reaches State's methods for each element.
 * ToString on every type uses F#'s structured "%+A" formatting.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Interpreter
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class Identifier : IEquatable<Identifier>, IStructuralEquatable, IComparable<Identifier>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The wrapped name; nothing rejects null here, so hashing maps a null item to 0 and
        /// equality treats two null items as equal.
        /// </summary>
        internal readonly String item;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Identifier NewIdentifier(String item)
        {
            return new Identifier(item);
        }

        internal Identifier(String item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public String Item
        {
            get { return item; }
        }

        public int Tag
        {
            get { return 0; }
        }

        /// <summary>
        /// Renders through F# printf with "%+A", so the output shows the union case and its field
        /// rather than the bare string.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Identifier, string>>(
                new PrintfFormat<FSharpFunc<Identifier, string>, Unit, string, string, Identifier>("%+A")).Invoke(this);
        }

        /// <summary>
        /// A non-null Identifier sorts after null. Names compare by UTF-16 code unit, so "B" sorts
        /// before "a" because uppercase letters have lower code points.
        /// </summary>
        public int CompareTo(Identifier obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return String.CompareOrdinal(item, obj.item);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((Identifier)obj);
        }

        /// <summary>
        /// The comparer argument is not used, so ordering is always ordinal; a non-Identifier
        /// argument makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            Identifier other = (Identifier)obj;
            if (other == null)
            {
                return 1;
            }
            return String.CompareOrdinal(item, other.item);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int itemHash = item != null ? item.GetHashCode() : 0;
            // unchecked lets the addition wrap on overflow instead of throwing; a null item hashes
            // to -1640531527 exactly.
            return unchecked(-1640531527 + itemHash);
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            Identifier other = obj as Identifier;
            if (other == null)
            {
                return false;
            }
            // Static String.Equals is ordinal and case-sensitive, which keeps equality consistent
            // with the ordinal CompareTo: equal names compare as 0.
            return String.Equals(item, other.item);
        }

        public bool Equals(Identifier obj)
        {
            if (obj == null)
            {
                return false;
            }
            return String.Equals(item, obj.item);
        }

        /// <summary>
        /// Unlike CompareTo(object), an argument of another type gives false here instead of an
        /// exception.
        /// </summary>
        public override bool Equals(object obj)
        {
            Identifier other = obj as Identifier;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class State : IEquatable<State>, IStructuralEquatable, IComparable<State>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Zero and One always return these shared instances, but Equals compares tags, not
        /// references, so correctness does not depend on that sharing.
        /// </summary>
        internal static readonly State zeroInstance = new ZeroCase();
        internal static readonly State oneInstance = new OneCase();

        internal State()
        {
        }

        public static State Zero
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return zeroInstance; }
        }

        public bool IsZero
        {
            get { return this is ZeroCase; }
        }

        public static State One
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return oneInstance; }
        }

        public bool IsOne
        {
            get { return this is OneCase; }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static State NewStateExp(Interpreter.Identifier item)
        {
            return new StateExp(item);
        }

        public bool IsStateExp
        {
            get { return this is StateExp; }
        }

        /// <summary>
        /// The tag comes from a runtime type test, and its values 0, 1 and 2 set the sort order
        /// between cases in CompareTo.
        /// </summary>
        public int Tag
        {
            get
            {
                if (this is StateExp)
                {
                    return 2;
                }
                if (this is OneCase)
                {
                    return 1;
                }
                return 0;
            }
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State, string>>(
                new PrintfFormat<FSharpFunc<State, string>, Unit, string, string, State>("%+A")).Invoke(this);
        }

        public int CompareTo(State obj)
        {
            // GenericComparer only matters when both sides are StateExp, and even then Identifier
            // ignores it.
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((State)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            State other = (State)obj;
            if (other == null)
            {
                return 1;
            }
            int thisTag = Tag;
            int otherTag = other.Tag;
            // Different cases return the tag difference. For example, Zero against a StateExp
            // gives 0 - 2 = -2, so Zero < One < every StateExp.
            if (thisTag != otherTag)
            {
                return thisTag - otherTag;
            }
            // Equal tags mean other is also a StateExp here, so the cast cannot fail; the two
            // identifiers decide the order.
            if (this is StateExp)
            {
                Identifier thisItem = ((StateExp)this).item;
                Identifier otherItem = ((StateExp)other).item;
                return thisItem.CompareTo(otherItem, comp);
            }
            // Two Zeros or two Ones carry no data and always compare equal.
            return 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            StateExp exp = this as StateExp;
            if (exp != null)
            {
                // The value 2 is StateExp's tag. (2 << 6) + (2 >> 2) = 128 + 0, so the hash is
                // -1640531527 + identifier hash + 128. Zero and One fall through and hash to their
                // tags, 0 and 1.
                int a = 2;
                return unchecked(-1640531527 + (exp.item.GetHashCode(comp) + ((a << 6) + (a >> 2))));
            }
            return Tag;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            State other = obj as State;
            if (other == null)
            {
                return false;
            }
            // Checking tags first guarantees both sides are StateExp before the casts below.
            if (Tag != other.Tag)
            {
                return false;
            }
            if (this is StateExp)
            {
                Identifier thisItem = ((StateExp)this).item;
                Identifier otherItem = ((StateExp)other).item;
                // The comparer is passed on, but Identifier's equality ignores it and compares
                // names ordinally.
                return thisItem.Equals(otherItem, comp);
            }
            return true;
        }

        public bool Equals(State obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (Tag != obj.Tag)
            {
                return false;
            }
            if (this is StateExp)
            {
                // Matching StateExp cases are equal exactly when their identifiers hold the same
                // name.
                return ((StateExp)this).item.Equals(((StateExp)obj).item);
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            // Returns false for null or any non-State object instead of throwing.
            State other = obj as State;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        [Serializable]
        internal class ZeroCase : State
        {
            internal ZeroCase()
            {
            }
        }

        [Serializable]
        internal class OneCase : State
        {
            internal OneCase()
            {
            }
        }

        [Serializable]
        public class StateExp : State
        {
            /// <summary>
            /// The only data any State case holds; Zero and One have no fields.
            /// </summary>
            internal readonly Identifier item;

            internal StateExp(Identifier item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public Identifier Item
            {
                get { return item; }
            }
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class ParallelStates : IEquatable<ParallelStates>, IStructuralEquatable, IComparable<ParallelStates>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// May be empty. Two empty lists compare and test as equal, and a list is ordered by its
        /// elements, not by its identity.
        /// </summary>
        internal readonly FSharpList<Interpreter.State> item;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static ParallelStates NewParallelStates(FSharpList<Interpreter.State> item)
        {
            return new ParallelStates(item);
        }

        internal ParallelStates(FSharpList<Interpreter.State> item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public FSharpList<Interpreter.State> Item
        {
            get { return item; }
        }

        public int Tag
        {
            get { return 0; }
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParallelStates, string>>(
                new PrintfFormat<FSharpFunc<ParallelStates, string>, Unit, string, string, ParallelStates>("%+A")).Invoke(this);
        }

        public int CompareTo(ParallelStates obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ParallelStates)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            ParallelStates other = (ParallelStates)obj;
            if (other == null)
            {
                return 1;
            }
            // F# list comparison is lexicographic: it compares elements pairwise with State's
            // ordering, and a list that is a prefix of the other sorts first.
            return ((IStructuralComparable)item).CompareTo(other.item, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The list's structural hash combines each State's hash, then the same constant offset
            // is added with wraparound.
            return unchecked(-1640531527 + ((IStructuralEquatable)item).GetHashCode(comp));
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            ParallelStates other = obj as ParallelStates;
            if (other == null)
            {
                return false;
            }
            // Element-wise equality, so lists of different length are never equal.
            return ((IStructuralEquatable)item).Equals(other.item, comp);
        }

        public bool Equals(ParallelStates obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Uses F#'s generic equality on the lists, which compares lengths and then each State
            // pair through State's Equals.
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Interpreter.State>>(item, obj.item);
        }

        public override bool Equals(object obj)
        {
            // Non-ParallelStates arguments, including null, yield false.
            ParallelStates other = obj as ParallelStates;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
