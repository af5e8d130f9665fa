using Xunit;

// The engine stand-in is one static scene: test classes must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
