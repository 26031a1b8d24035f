// The engine stand-in is one process-wide world: tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
