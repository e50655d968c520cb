// The library's example: builds a small program's tree and does each job once.
using System;
using System.Collections.Generic;
using Interpreter;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using QuantumProgram = Interpreter.Program;

// first and second are built separately from the same gate name, so the equality and hash checks
// below compare tree content and not references; other differs only in its gate name.
QuantumProgram first = Build("H");
QuantumProgram second = Build("H");
QuantumProgram other = Build("Z");

// The cast holds because Build puts the Let definition first. Its state list holds Zero, One and
// StateExp p, so this prints 3.
var let = (Definition.Let)first.Item.Head;
Console.WriteLine($"qubit {let.Item1.Item} starts in {let.Item2.Item.Length} states");
Console.WriteLine(first);
Console.WriteLine($"built alike: equal {first.Equals(second)}, same hash {first.GetHashCode() == second.GetHashCode()}");
Console.WriteLine($"another gate: equal {first.Equals(other)}");

var definitions = new List<Definition>(first.Item);
// Reversing puts Funq ahead of Let, so the sort has an order to undo. Definitions order by case,
// which sorts Let before Funq and prints "Let, Funq".
definitions.Reverse();
definitions.Sort();
Console.WriteLine($"sorted: {string.Join(", ", definitions.ConvertAll(d => d.IsLet ? "Let" : "Funq"))}");
// The two programs differ only in gate names, so the comparison reaches the identifier strings,
// where "H" precedes "Z".
Console.WriteLine($"H program before Z program: {first.CompareTo(other) < 0}");

static Identifier Id(string name) => Identifier.NewIdentifier(name);

static FSharpList<T> List<T>(params T[] items) => ListModule.OfArray(items);

// Builds one parallel step holding the given gate and X, followed by a Log step.
static SequentialGates Gates(string gate) =>
    SequentialGates.NewSequentialGates(List(ParallelGates.NewParallelGates(List(Id(gate), Id("X"))), ParallelGates.Log));

static QuantumProgram Build(string gate) => QuantumProgram.NewProgram(List(
    Definition.NewLet(Id("q"), ParallelStates.NewParallelStates(List(State.Zero, State.One, State.NewStateExp(Id("p")))),
        FSharpOption<SequentialGates>.Some(Gates(gate))),
    Definition.NewFunq(Id("f"), Gates(gate))));
