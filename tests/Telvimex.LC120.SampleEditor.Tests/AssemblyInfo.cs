using Xunit;

// Each test runs the program's shell on its own thread; the Windows Forms stand-ins keep static
// state, so one shell runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
