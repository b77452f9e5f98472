// Each test starts its own host process; two at a time keep a two-core machine busy without starving them.
[assembly: Xunit.CollectionBehavior(MaxParallelThreads = 2)]
