// The game keeps its state in statics, as the engine's scripts do: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
