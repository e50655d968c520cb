/*
 * Checks that the quantum program syntax tree types behave as structural values. A built tree can
 * be read back field by field and printed as nested case text. Trees are equal and hash by
 * content, and they order by case and then by fields. The helpers wrap the F# constructors, and
 * Tree varies only the first state and the gate name, so each test can change one field at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Interpreter;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

public class SyntaxTreeTests
{
    static Identifier Id(string name) => Identifier.NewIdentifier(name);

    static FSharpList<T> List<T>(params T[] items) => ListModule.OfArray(items);

    /// <summary>
    /// Every named gate goes into a single parallel step, which is always followed by a Log step.
    /// </summary>
    static SequentialGates Gates(params string[] gates) =>
        SequentialGates.NewSequentialGates(List(ParallelGates.NewParallelGates(List(Array.ConvertAll(gates, Id))), ParallelGates.Log));

    /// <summary>
    /// The state list is always the given first state, then One, then StateExp p. A null gates
    /// argument becomes None.
    /// </summary>
    static Definition Let(string qubit, State first, SequentialGates gates) =>
        Definition.NewLet(Id(qubit), ParallelStates.NewParallelStates(List(first, State.One, State.NewStateExp(Id("p")))),
            gates == null ? FSharpOption<SequentialGates>.None : FSharpOption<SequentialGates>.Some(gates));

    static Interpreter.Program Tree(State first, string gate) =>
        Interpreter.Program.NewProgram(List(Let("q", first, Gates(gate, "X")), Definition.NewFunq(Id("f"), Gates(gate))));

    [Fact]
    public void BuildsATreeAndReadsItBack()
    {
        var tree = Tree(State.Zero, "H");
        var let = (Definition.Let)tree.Item.Head;
        Assert.Equal("q", let.Item1.Item);
        // Tags number the State cases in declaration order: Zero 0, One 1, StateExp 2.
        Assert.Equal(new[] { 0, 1, 2 }, Array.ConvertAll(ListModule.ToArray(let.Item2.Item), s => s.Tag));
        Assert.Equal("p", ((State.StateExp)let.Item2.Item[2]).Item.Item);
        var steps = let.Item3.Value.Item;
        Assert.Equal("X", ((ParallelGates._ParallelGates)steps.Head).Item[1].Item);
        Assert.True(steps[1].IsLog);
        var funq = (Definition.Funq)tree.Item[1];
        // Funq is the second Definition case, so its tag is 1.
        Assert.Equal(1, funq.Tag);
        Assert.Equal("f", funq.Item1.Item);
    }

    [Fact]
    public void ShowsEveryCaseAsText()
    {
        var program = Interpreter.Program.NewProgram(List(
            Let("q", State.Zero, Gates("H")), Let("r", State.Zero, null), Definition.NewFunq(Id("f"), Gates("H"))));
        // The absent gate list prints as None, and long cases wrap with the indentation shown, so
        // the literal must match exactly apart from line endings.
        Assert.Equal("""
            Program
              [Let
                 (Identifier "q", ParallelStates [Zero; One; StateExp (Identifier "p")],
                  Some (SequentialGates [ParallelGates [Identifier "H"]; Log]));
               Let
                 (Identifier "r", ParallelStates [Zero; One; StateExp (Identifier "p")],
                  None);
               Funq (Identifier "f", SequentialGates [ParallelGates [Identifier "H"]; Log])]
            """, program.ToString(), ignoreLineEndingDifferences: true);
    }

    [Fact]
    public void EqualTreesAreEqualAndHashAlike()
    {
        var tree = Tree(State.Zero, "H");
        // The lookup with a freshly built equal tree succeeds only if Equals and GetHashCode both
        // work on content.
        var keys = new Dictionary<Interpreter.Program, string> { [tree] = "first" };
        Assert.Equal("first", keys[Tree(State.Zero, "H")]);
        Assert.NotEqual(tree, Tree(State.One, "H"));
        Assert.NotEqual(tree, Tree(State.Zero, "Z"));
        Assert.False(tree.Equals((object)Tree(State.Zero, "Z"), StructuralComparisons.StructuralEqualityComparer));
        Assert.NotEqual(Let("q", State.Zero, null), Let("q", State.Zero, Gates("H")));
        Assert.NotEqual(Definition.NewFunq(Id("q"), Gates("H")), Let("q", State.Zero, Gates("H")));
        // Comparing with an object of another type returns false instead of throwing.
        Assert.False(tree.Equals("Program"));
        Assert.False(State.Zero.Equals((object)Id("Zero")));
    }

    [Fact]
    public void OrdersByCaseThenFields()
    {
        var funq = Definition.NewFunq(Id("a"), Gates("H"));
        // Let sorts before Funq whatever the identifiers are. Between the two Lets, the Zero first
        // state sorts before One.
        var defs = new List<Definition> { funq, Let("z", State.One, null), Let("z", State.Zero, null) };
        defs.Sort();
        Assert.Equal(new[] { Let("z", State.Zero, null), Let("z", State.One, null), funq }, defs);
        Assert.True(State.Zero.CompareTo(State.One) < 0);
        Assert.True(State.One.CompareTo(State.NewStateExp(Id("a"))) < 0);
        Assert.True(ParallelGates.NewParallelGates(List(Id("Z"))).CompareTo(ParallelGates.Log) < 0);
        // prefix holds only the first definition of Tree(State.Zero, "H"), so the shorter list
        // compares as less.
        var prefix = Interpreter.Program.NewProgram(List(Let("q", State.Zero, Gates("H", "X"))));
        Assert.True(prefix.CompareTo(Tree(State.Zero, "H")) < 0);
        Assert.True(Tree(State.Zero, "H").CompareTo(Tree(State.Zero, "Z")) < 0);
        // A null argument always compares as greater and returns 1.
        Assert.Equal(1, prefix.CompareTo(null));
        Assert.Equal(1, funq.CompareTo(null));
        Assert.Equal(1, State.Zero.CompareTo(null));
        // Unlike Equals, CompareTo given an object of another type throws.
        Assert.Throws<InvalidCastException>(() => prefix.CompareTo((object)"Program"));
        Assert.Throws<InvalidCastException>(() => Id("q").CompareTo((object)State.Zero));
    }
}
