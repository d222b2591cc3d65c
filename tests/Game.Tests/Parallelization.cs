using Xunit;

// The engine stand-in, the clients and the game model are process-wide singletons: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
