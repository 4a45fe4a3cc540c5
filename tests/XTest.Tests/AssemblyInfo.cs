using Xunit;

// The Windows Forms tests share Mono's drawing library, which does not stand parallel use.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
