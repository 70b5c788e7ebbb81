using Xunit;

// The game keeps its state in static fields, as scripts in the engine do: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
