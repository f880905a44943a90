using Xunit;

// In-process tests share the engine stand-in's static scene: they run one at a time in the
// "Engine" collection, while the host-process tests run beside them.
[assembly: CollectionBehavior(MaxParallelThreads = 2)]
