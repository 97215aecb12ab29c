using System.Runtime.CompilerServices;

// The tests point the instrument settings (internal) at the stand-in instrument they start.
[assembly: InternalsVisibleTo("Telvimex.LC120.InstrumentManager.Tests")]
