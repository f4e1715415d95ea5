using Xunit;

// One test at a time: Mono's test host crashes at times while loading classes on several threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
