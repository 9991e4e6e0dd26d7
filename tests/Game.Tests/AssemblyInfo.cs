// The game runs on one thread (Unity's main thread): its singletons are not for tests running side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
