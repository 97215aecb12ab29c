// Each test starts the program's application (one root work item, forms on the test's thread):
// they run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
